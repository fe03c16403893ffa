/*
 * Requests the kouen_friend_list API for the current unit and turns the returned LIST into an
 * array of HELPER_DATA, which it hands to Select_NW_Manager.SetHelperInfo. SetFormParam reads the
 * unit number from Select_NW_Manager, so that manager must exist when the request is built.
 * Analysis reads COUNT from the root object first. It then moves the main JSON object to each list
 * entry in turn, so the GetInt and GetString calls read that entry's fields.
 */
using UnityEngine;



public class GetHelperList_NW : Network_NW_Base
{
	//=========================================================================
	//	Public.
	//=========================================================================
	public GetHelperList_NW() {}				///< コンストラクタ.
	//=========================================================================
	//	Private.
	//=========================================================================
	#region ApiExec仮想関数.
	//-----------------------------------------------------
	/// オーバーライド.
	//-----------------------------------------------------
	/// 【通信】コンストラクタ時の初期化.
	protected override void InitNetwork() {}
	#endregion

	#region ApiExec仮想関数(通信関数).
	//-----------------------------------------------------
	/// オーバーライド（通信関数）.
	//-----------------------------------------------------
	/// 【通信】パラメータ設定.
	protected override void SetFormParam()
	{
		DebugPrint_Normal( "GetHelperList_NW : START" );
		AddField( "api_ver",	"" + GameDefine.sc_iAPIVersion	, false );
		AddField( "page" ,		"kouen"				, false );
		AddField( "func" ,		"kouen_friend_list"	, false );
		AddField( "aol_id",		GameStateManager.GetAolId() );
		int unitNo	= Select_NW_Manager.GetInst().GetUnitNo();
			// The unit number from Select_NW_Manager is converted by
			// GameStateManager.GetInputUnitId before it is sent.
			AddField( "unit_id",	GameStateManager.GetInputUnitId( unitNo ) );
	}

	/// 【通信】データ解析.
	protected override void Analysis( stReceivedApiData stData )
	{
		SetMainJsonObj( stData.jsonApiData );
		JSONObject friendList = stData.jsonApiData.GetField("LIST");
		// With no LIST the method returns without calling SetHelperInfo, so the manager keeps
		// whatever helper list it already had.
		if( friendList == null ){	return;	}			// NotHit.

		// COUNT, not the JSON list's own length, sizes the array and drives the loop. It must be
		// read before SetMainJsonObj switches to an entry.
		int			friendNum	= GetInt( "COUNT" );
		HELPER_DATA[]	pHelperList	= new HELPER_DATA[ friendNum ];
		for( int p=0; p<friendNum; p++ )
		{
			HELPER_DATA		tmpData	= new HELPER_DATA();
			SetMainJsonObj( friendList[p] );
			// Any nonzero FRIEND_FLAG counts as a friend, whereas the CENTER_*_FLG fields below
			// are true only when they equal exactly 1.
			tmpData.isFriend		=  GetInt( "FRIEND_FLAG" )==0? false : true;
			tmpData.aolId			=  GetInt( "FRIEND_ID" );
			tmpData.info.m_userName	=  GetString( "NAME" );
			tmpData.info.m_oshimenID=  GetInt( "FAVORITE_MEMBER" );
			tmpData.info.m_oshimenPhotoID =  GetInt( "FAVORITE_PICTURE" );
			// TITLE_ID is 1-based and offsets into the system texts starting at 136: TITLE_ID 1
			// reads text 136 and TITLE_ID 3 reads text 138.
			string titlePacket	=  SystemGlobalText.Instance.GetText( (int)SystemGlobalText.enSheetType.system, 136 + GetInt( "TITLE_ID" )-1 );
			tmpData.info.m_supporterTitle = titlePacket;


			tmpData.info.m_rank =  GetInt( "RANK" );
			tmpData.info.m_heart=  GetInt( "HEART" );
			tmpData.info.m_heartMax			=  GetInt( "HEART_MAX" );
			tmpData.info.m_exp				=  GetInt( "EXP" );
			tmpData.info.m_expMax			=  GetInt( "EXP_MAX" );
			tmpData.info.m_life				=  GetInt( "LIVEPOINT" );
			tmpData.info.m_lifeMax			=  GetInt( "LIVEPOINT_MAX" );
			tmpData.info.m_clearChallengeNum=  GetInt( "MISSION_CLEAR_NUM" );
			tmpData.info.m_oshimenCompleteNum=  GetInt( "MEMBER_COMP" );
			tmpData.info.m_photoCompleteNum	=  GetInt( "PICTURE_COMP" );
			tmpData.info.m_voiceCompleteNum	=  GetInt( "VOICE_COMP" );

			tmpData.info.m_centerMemberParam.id				= GetInt( "CENTER_MEMBER" );
			tmpData.info.m_centerMemberParam.kind			= GetInt( "CENTER_VARIATION" );
			tmpData.info.m_centerMemberParam.accessory		= GetInt( "CENTER_ACCESSORY" );
			tmpData.info.m_centerMemberParam.perf			= GetInt( "CENTER_PERFORMANCE" );
			tmpData.info.m_centerMemberParam.ment			= GetInt( "CENTER_MENTAL" );
			tmpData.info.m_centerMemberParam.growth_average	= GetInt( "CENTER_GROWTH_AVERAGE" );
			tmpData.info.m_centerMemberParam.attr			= GetInt( "CENTER_ATTRIBUTE" );
			tmpData.info.m_centerMemberParam.rarity			= GetInt( "CENTER_RARITY" );
			tmpData.info.m_centerMemberParam.uniqSkilID		= GetInt( "CENTER_SKILL_NAME" );
			tmpData.info.m_centerMemberParam.skillEffect	= GetInt( "CENTER_SKILL_EFFECT" );
			tmpData.info.m_centerMemberParam.skillTrigger	= GetInt( "CENTER_SKILL_TRIGGER" );
			tmpData.info.m_centerMemberParam.evoNum			= GetInt( "CENTER_EVOL_COUNT" );
			tmpData.info.m_centerMemberParam.akbFlag		= GetInt( "CENTER_AKB_FLG" ) == 1 ? true : false;
			tmpData.info.m_centerMemberParam.skeFlag		= GetInt( "CENTER_SKE_FLG" ) == 1 ? true : false;
			tmpData.info.m_centerMemberParam.nmbFlag		= GetInt( "CENTER_NMB_FLG" ) == 1 ? true : false;
			tmpData.info.m_centerMemberParam.hktFlag		= GetInt( "CENTER_HKT_FLG" ) == 1 ? true : false;
			tmpData.info.lastUpdate							= GetInt( "LAST_UPDATE_TIME" );

			tmpData.friendType				=  GetInt( "FRIEND_TYPE" );

			// Next.
			pHelperList[p]	= tmpData;
        }

        // The whole array replaces the manager's helper info in one call, after every entry has
        // been parsed.
        Select_NW_Manager.GetInst().SetHelperInfo( pHelperList );
    }
    #endregion
}
