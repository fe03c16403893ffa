/*
 * Requests the tutorial live setup for the current aol id and copies the response into liveData,
 * which GetLiveData returns: song, stage, difficulty and rhythm game IDs, plus a helper whose
 * center member is built from the HELPER_ fields.
 */
using UnityEngine;

public class FirstUserSelectMember_NW_GetTutorialSong : Network_NW_Base
{

	private	LiveData	liveData;

	#region public functions

	public	LiveData	GetLiveData()
	{
		return	liveData;
	}

	#endregion

	#region private functions

	protected override void InitNetwork()
	{
		SetApiName("tutorial_kouen_info");
	}
	
	//送信するパラメータ
	protected override void SetFormParam()
	{
		AddField( "api_ver", GameDefine.sc_iAPIVersion + "");
		AddField( "aol_id", GameStateManager.GetAolId() );
		AddField( "page", "tutorial" );
		AddField( "func", "tutorial_kouen_info" );
	}

	// 受信パラメータ解析
	protected override void Analysis(stReceivedApiData stData)
	{
		SetMainJsonObj( stData.jsonApiData );

		liveData.SongNo = GetInt("MUSIC_ID");
		liveData.StageNo = GetInt("STAGE_ID");
		liveData.Difficulty = GetInt("DIFFICULTY_RANK");

		liveData.GameId = GetInt("RHYTHM_GAME_ID");

		liveData.HelperAOLId = GetInt("HELPER_AOL_ID");
		// A new MyPageInfo is made on every parse, and its aol id copies the helper id just read.
		liveData.HelperData = new MyPageInfo();
		liveData.HelperData.m_aolId = liveData.HelperAOLId;
		liveData.HelperData.m_centerMemberParam.id = GetInt("HELPER_MEMBER_ID");
		liveData.HelperData.m_centerMemberParam.kind = GetInt("HELPER_VARIATION_ID");
		liveData.HelperData.m_centerMemberParam.accessory = GetInt("HELPER_ACCESSORY_ID");
		liveData.HelperData.m_centerMemberParam.rarity = GetInt("HELPER_RARITY");
		// Helper group flags are true only when the value is exactly 1.
		liveData.HelperData.m_centerMemberParam.akbFlag = ( GetInt("HELPER_AKB_FLG") != 1 ? false : true );
		liveData.HelperData.m_centerMemberParam.skeFlag = ( GetInt("HELPER_SKE_FLG") != 1 ? false : true );
		liveData.HelperData.m_centerMemberParam.nmbFlag = ( GetInt("HELPER_NMB_FLG") != 1 ? false : true );
		liveData.HelperData.m_centerMemberParam.hktFlag = ( GetInt("HELPER_HKT_FLG") != 1 ? false : true );

		// Friend status and unit 0 are fixed here rather than taken from the response.
		liveData.isFriend = true;
		liveData.UnitNo = 0;
	}

	#endregion
}
