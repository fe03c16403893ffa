/*
 * Request for the profile of a player picked from a ranking. SetParam stores the id that
 * SetFormParam sends as friend_id. Analysis builds a MyPageInfo from the top-level response
 * fields, and GetProf returns it.
 */
using UnityEngine;
using Network_NW;


//==================================================================================================================.
/// <summary>
///  ランキング掲載者プロフィール通信
/// </summary>
public class Ranking_NW_GetRankinProf : Network_NW_Base {
	
	//------------------------------------------------------------------------------------------------------------------.
	/// <summary>
	///  通信初期化
	/// </summary>
	//==============================================================================.
	private int m_requestId;
	/// <summary>
	/// A new object is created on each successful parse, so a reference kept from an earlier
	/// request is not changed by later ones.
	/// </summary>
	private MyPageInfo m_info;
	
	/// <summary>
	/// Needs to be called before the form is built, since SetFormParam sends this value as
	/// friend_id.
	/// </summary>
	public void SetParam(int id)
	{
		m_requestId = id;
	}
	
	public MyPageInfo GetProf(){return m_info;}
	
	protected override void InitNetwork()
	{
		// API名設定.
		SetApiName( "friend_profile" );
	}
	
	//------------------------------------------------------------------------------------------------------------------.
	/// <summary>
	///  パラメータセット.
	/// </summary>
	//==============================================================================.
	protected override void SetFormParam()
	{
		AddField( "api_ver", "" + GameDefine.sc_iAPIVersion );
		AddField( "page", "friend" );
		AddField( "func", "friend_profile" );  
		AddField( "aol_id", GameStateManager.GetAolId());
		AddField("friend_id", m_requestId );
		AddField( "platform", GameDefine.GetPlatForm());

	}
	
	//------------------------------------------------------------------------------------------------------------------.
	/// <summary>
	///  結果解析.
	/// </summary>
	/// <param name="stData"> 
	/// 受け取ったデータ 
	/// </param>
	//==============================================================================.
	protected override void Analysis( stReceivedApiData stData )
	{
		// An error status skips parsing entirely, so GetProf keeps returning the previous profile,
		// or null if none was parsed.
		if (IsApiStatusError (stData.iApiStatus))
		{
			return;
		}
		SetMainJsonObj (stData.jsonApiData);

		m_info = new MyPageInfo();
		m_info.m_userName = GetString("NAME" );
		// TITLE_ID is one-based and offsets into system text starting at index 136: TITLE_ID 1
		// gives text 136 and TITLE_ID 3 gives text 138.
		m_info.m_supporterTitle = SystemGlobalText.Instance.GetText( 0, 136 + GetInt("TITLE_ID") -1 );
		m_info.m_clearChallengeNum = GetInt("MISSION_CLEAR_NUM");
		m_info.m_exp = GetInt("EXP"  );
		m_info.m_expMax = GetInt("EXP_MAX"  );
		
		m_info.m_life = GetInt("LIVEPOINT"  );
		m_info.m_lifeMax = GetInt("LIVEPOINT_MAX" );
		m_info.m_heart = GetInt("HEART"  );
		m_info.m_heartMax = GetInt("HEART_MAX" );
		
		m_info.m_oshimenCompleteNum = GetInt("FAVORITE_MEM_COMP" );
		m_info.m_photoCompleteNum = GetInt("FAVORITE_PIC_COMP"  );
		m_info.m_voiceCompleteNum = GetInt("FAVORITE_VO_COMP"  );
		
		// The CENTER_ keys fill the center member parameters one key per field; CENTER_SKILL_NAME
		// is read as an integer into uniqSkilID.
		m_info.m_centerMemberParam.id = GetInt("CENTER_MEMBER"  );
		m_info.m_centerMemberParam.kind = GetInt("CENTER_VARIATION"  );
		m_info.m_centerMemberParam.accessory = GetInt("CENTER_ACCESSORY"  );
		m_info.m_centerMemberParam.perf  = GetInt("CENTER_PERFORMANCE"  );
		m_info.m_centerMemberParam.ment = GetInt("CENTER_MENTAL"  );
		m_info.m_centerMemberParam.attr = GetInt("CENTER_ATTRIBUTE"  );
		m_info.m_centerMemberParam.rarity  = GetInt("CENTER_RARITY"  );
		m_info.m_centerMemberParam.skillEffect  = GetInt("CENTER_SKILL_EFFECT"  );
		m_info.m_centerMemberParam.skillTrigger  = GetInt("CENTER_SKILL_TRIGGER"  );
		m_info.m_centerMemberParam.uniqSkilID = GetInt("CENTER_SKILL_NAME"  );
		
		m_info.m_oshimenID = GetInt("FAVORITE_MEMBER" );
		m_info.m_oshimenPhotoID = GetInt("FAVORITE_PICTURE" );
		
		m_info.m_rank = GetInt("RANK" );

		m_info.lastUpdate = GetInt("LAST_UPDATE_TIME" );
	}
}
