/*
 * Sends the chosen members for the current aol id together with platform, tutorial type and
 * selected group; Analysis stops on an error status.
 */
using UnityEngine;

public class FirstUserSelectMember_NW_UserSelectMemberSet : Network_NW_Base
{

	// Member

	private int[] m_members = null;
	private int m_TutorialType = 1;

	#region private functions

	protected override void InitNetwork()
	{
		SetApiName( "user_select_member_set" );
	}

	public void SetMembers( int[] param )
	{
		// Must be called before the request is built, because SetFormParam reads m_members.Length,
		// which throws while it is null.
		m_members = param;
	}

	public void SetTutorialType( int TutorialType )
	{
		m_TutorialType = TutorialType;
	}

	//送信するパラメータ
	protected override void SetFormParam()
	{
		AddField( "api_ver", GameDefine.sc_iAPIVersion + "");
		AddField( "page", "user" );
		AddField( "func", "user_select_member_set" );
		AddField( "aol_id", GameStateManager.GetAolId() );
		for ( int i = 0; i < m_members.Length; i++ )
		{
			// Fields are numbered from 1: members {12, 7} are sent as member_id_1 = 12 and
			// member_id_2 = 7.
			AddField( "member_id_" + (i + 1), m_members[i] );
		}
		AddField( "platform", GameDefine.GetPlatForm() );
		AddField( "tutorial", m_TutorialType );
		AddField( "group_id", GameStateManager.g_selectedGroup + "" );
	}

	// 受信パラメータ解析
	protected override void Analysis(stReceivedApiData stData)
	{
		if ( IsApiStatusError( stData.iApiStatus ) ) { return; }

		SetMainJsonObj( stData.jsonApiData );
	}

	#endregion
}
