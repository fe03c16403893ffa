/*
 * Runs the member selection and favorite member requests through the base manager's access flow.
 * Awake registers this component as the instance GetInst returns, and m_scrNetworkList holds one
 * request object per eAccessKind. Callers set parameters on a request (the MemberSetAPI
 * overloads), then StartAccess hands it to SetAccessDelegate. The getters read results back from
 * the same instances, so they hold the last parsed response.
 */
using UnityEngine;

public class FirstUserSelectMember_NW_Manager : Network_NW_ManagerBase
{

	// Defines

	public enum eAccessKind
	{
		eGetMemberList,			// メンバーリスト取得

		eMemberSet,				// メンバー登録

		eFavoriteMemberList,	// お気に入りメンバーリスト取得

		eFavoriteMemberSet,		// お気に入りメンバー登録
	};

	// Members

	private static FirstUserSelectMember_NW_Manager g_srcInst;

	private eAccessKind			m_eAccessKind_Now;
	
	/// <summary>
	/// Positions must follow eAccessKind's values, since every lookup indexes by a cast kind and
	/// casts the result to a concrete type; a mismatch throws InvalidCastException.
	/// </summary>
	private Network_NW_Base[]	m_scrNetworkList = new Network_NW_Base[]
	{
		new FirstUserSelectMember_NW_GetMember(),					//メンバーリスト取得
		new FirstUserSelectMember_NW_UserSelectMemberSet(),				//メンバー登録
		new FirstUserSelectMember_NW_Favorite_Member_List(),		//お気に入りメンバーリスト取得
		new FirstUserSelectMember_NW_Favorite_Member_Set(),			//お気に入りメンバー登録
	};

	#region public functions

	public void Awake()
	{
		// GetInst returns null until an instance has run Awake.
		g_srcInst = this ;
		InitAccess();
	}
	public static FirstUserSelectMember_NW_Manager GetInst()
	{
		return g_srcInst;
	}

	public UnitParameter[] GetFavoriteMemberList()
	{
		FirstUserSelectMember_NW_Favorite_Member_List cs = (FirstUserSelectMember_NW_Favorite_Member_List)m_scrNetworkList[(int)eAccessKind.eFavoriteMemberList];
		return cs.GetMemberList();
	}

	public UnitParameter[] GetMemberList()
	{
		FirstUserSelectMember_NW_GetMember cs = (FirstUserSelectMember_NW_GetMember)m_scrNetworkList[(int)eAccessKind.eGetMemberList];
		return cs.GetMemberList();
	}

	public	UnitParameter[]		GetSubMemberList()
	{
		FirstUserSelectMember_NW_GetMember cs = (FirstUserSelectMember_NW_GetMember)m_scrNetworkList[(int)eAccessKind.eGetMemberList];
		return cs.GetSubMemberList();
	}

	#endregion

	#region private functions

	private void InitAccess()
	{
		m_eAccessStep = eAccessStep.eInit;
	}

	public void StartAccess( eAccessKind eKind )
	{
		m_eAccessStep		= eAccessStep.eAccess;
		m_eAccessKind_Now	= eKind;
		
		switch( m_eAccessKind_Now )
		{
		case eAccessKind.eGetMemberList:			//メンバーリスト取得
		case eAccessKind.eMemberSet:				//メンバー登録
		case eAccessKind.eFavoriteMemberList:		//お気に入りメンバーリスト取得
		case eAccessKind.eFavoriteMemberSet:		//お気に入りメンバー登録
		{
			SetAccessDelegate( m_scrNetworkList[(int)m_eAccessKind_Now] );
		}
		break;
		// Reached only by a value cast into eAccessKind outside its four members; the access then
		// ends as an error without a request.
		default:
		{
			m_eAccessStep = eAccessStep.eEnd_Error;	//不明なタイプ
		}
		break;
		}
	}

	public	void	GetFavoriteMemberListAPI()
	{
		StartAccess( eAccessKind.eFavoriteMemberList );
	}
	public	void	GetMemberListAPI()
	{
		StartAccess( eAccessKind.eGetMemberList );
	}
	/// <summary>
	/// A single ID goes to the favorite member set request; the array overload below goes to the
	/// user select member set, with a tutorial type of 1 unless given.
	/// </summary>
	public	void	MemberSetAPI( int memberId )
	{
		FirstUserSelectMember_NW_Favorite_Member_Set cs = (FirstUserSelectMember_NW_Favorite_Member_Set)m_scrNetworkList[(int)eAccessKind.eFavoriteMemberSet];	
		cs.SetMember( memberId );

		StartAccess( eAccessKind.eFavoriteMemberSet );
	}
	public	void	MemberSetAPI( int[ ] member, int TutorialType = 1)
	{
		FirstUserSelectMember_NW_UserSelectMemberSet cs = (FirstUserSelectMember_NW_UserSelectMemberSet)m_scrNetworkList[(int)eAccessKind.eMemberSet];
		cs.SetMembers( member );
		cs.SetTutorialType( TutorialType );

		StartAccess( eAccessKind.eMemberSet );
	}

	#endregion
}
