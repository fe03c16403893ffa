/// <summary>
/// Sends a friend search request with the player id and the manager's target string, then parses
/// the reply into MyPageInfo records. Analysis reads COUNT. Zero or less sets return id -1 and text
/// 312. Otherwise it sets return id 1, builds one record per LIST entry including its unit, badge
/// and friendship sub-objects, stores the array, and builds a message from the last record's name.
/// GetInt and GetString read from whatever object SetMainJsonObj last set, so each block re-points
/// it before reading.
/// </summary>
public class SearchFriend_NW : Network_NW_Base {
	protected override void InitNetwork()
	{}

	protected override void SetFormParam()
	{
		DebugPrint_Normal("SearchFriend_NW : START");
		// Concatenating with an empty string turns the API version into text.
		AddField("api_ver", string.Empty+GameDefine.sc_iAPIVersion);
		AddField("page", "friend");
		AddField("func", "friend_search");
		AddField("aol_id", GameStateManager.GetAolId());
		AddField("friend_code", Friend_NW_Manager.GetInst().GetTargetString());
	}
	
	protected override void Analysis(stReceivedApiData stData)
	{
		// The whole reply is made current so COUNT is read at the top level.
		SetMainJsonObj(stData.jsonApiData);
		JSONObject pageList = stData.jsonApiData.GetField("LIST");
		// Without LIST, neither the return id nor the message is set.
		if(pageList == null)
		{
			return;
		}
		
		// COUNT sizes the result array and sets how many LIST entries are indexed.
		int pageNum		= GetInt("COUNT");				
		
		if(pageNum <= 0)
		{
			Friend_NW_Manager.GetInst().SetReturnId(-1);
			Friend_NW_Manager.GetInst().SetReturnMessage(SystemGlobalText.Instance.GetText(SystemGlobalText.eTypeList.Friend, 312));
		}
		else
		{	
			Friend_NW_Manager.GetInst().SetReturnId(1);
			
			MyPageInfo[]	myPageInfo = new MyPageInfo[pageNum];
			for(int iLoop = 0; iLoop < pageNum; ++iLoop)
			{
				MyPageInfo	pageInfo	= new MyPageInfo();
				// Re-points the readers at the current LIST entry before reading its fields.
				SetMainJsonObj(pageList[iLoop]);
				pageInfo.m_aolId				= GetInt("FRIEND_ID");
				pageInfo.m_userName				= GetString("NAME");				
				// The title text id is 136 + TITLE_ID − 1; for example, TITLE_ID 1 gives 136 and
				// TITLE_ID 3 gives 138.
				pageInfo.m_supporterTitle		= SystemGlobalText.Instance.GetText(SystemGlobalText.eTypeList.Friend, ( 136 + GetInt("TITLE_ID") - 1 ));
	
				pageInfo.m_clearChallengeNum	= GetInt("MISSION_CLEAR_NUM");	
				pageInfo.m_exp					= GetInt("EXP");	
				pageInfo.m_expMax				= GetInt("EXP_MAX");	
				pageInfo.m_life					= GetInt("LIVEPOINT");	
				pageInfo.m_lifeMax				= GetInt("LIVEPOINT_MAX");	
				pageInfo.m_heart				= GetInt("HEART");	
				pageInfo.m_heartMax				= GetInt("HEART_MAX");	
				pageInfo.m_oshimenCompleteNum	= GetInt("FAVORITE_MEM_COMP");	
				pageInfo.m_photoCompleteNum		= GetInt("FAVORITE_PIC_COMP");	
				pageInfo.m_voiceCompleteNum		= GetInt("FAVORITE_VO_COMP");
				pageInfo.m_Group_ClearChallengeNum	= GetInt("MISSION_GROUP_CLEAR_NUM");	
				pageInfo.m_Group_OshimenCompleteNum	= GetInt("FAVORITE_GROUP_MEM_COMP");	
				pageInfo.m_Group_PhotoCompleteNum	= GetInt("FAVORITE_GROUP_PIC_COMP");	
				pageInfo.m_Group_voiceCompleteNum	= GetInt("FAVORITE_GROUP_VO_COMP");
				pageInfo.m_Group_MotionCompleteNum	= GetInt("GROUP_MOTION_COMP");
				pageInfo.m_oshimenID			= GetInt("FAVORITE_MEMBER");	
				pageInfo.m_oshimenPhotoID		=  GetInt("FAVORITE_PICTURE"); 
				pageInfo.m_rank					= GetInt("RANK");	
				pageInfo.lastUpdate				= GetInt("LAST_UPDATE_TIME");	
				pageInfo.m_motionCompleteNum	= GetInt("MOTION_COMP");
				pageInfo.m_oneWord				= GetString("INFO");
				// True only when the value equals 1.
				pageInfo.m_friendShipTabCheck	= GetInt("FRIENDSHIP_TAB_DISP") == 1;
				pageInfo.m_groupID				= GetInt("GROUP_ID");

				// m_photoID is assigned again from FRIENDSHIP_INFO below, and that later value is
				// the one kept.
				pageInfo.m_photoID				= GetInt("PHOTO_ID");
				// The totals and MEMBER_COUNT are read from the UNIT_INFO sub-object.
				SetMainJsonObj(pageList[iLoop].GetField("UNIT_INFO"));
				pageInfo.m_totalPperformance	=  GetInt("PERFORMANCE_TOTAL");
				pageInfo.m_totaltotalMemtal		=  GetInt("MENTAL_TOTAL");
				// MEMBER_COUNT sizes the unit array and bounds the walk over MEMBER_LIST.
				int unitNum = GetInt("MEMBER_COUNT");				
				pageInfo.m_unitData				= new UnitParameter[unitNum];
				JSONObject unitList = pageList[iLoop].GetField("UNIT_INFO").GetField("MEMBER_LIST");
				for(int unitLoop = 0; unitLoop < unitNum; ++unitLoop)
				{
					// Each unit is read from its own MEMBER_LIST element.
					SetMainJsonObj(unitList[unitLoop]);
					UnitParameter unit		= new UnitParameter();
					unit.originalId			= GetInt("CHARACTER_SEQ");
					unit.id					= GetInt("MEMBER_ID");				
					unit.kind				= GetInt("VARIATION_ID");	
					unit.accessory			= GetInt("ACCESSORY_ID");				
					unit.rarity				= GetInt("RARITY");				
					unit.perf				= GetInt("PERFORMANCE");				
					unit.perfMax			= GetInt("PERFORMANCE_MAX");				
					unit.ment				= GetInt("MENTAL");				
					unit.mentMax			= GetInt("MENTAL_MAX");				
					unit.evoNum				= GetInt("EVOL_COUNT");				
					unit.uniqSkilID			= GetInt("SKILL_NAME");				
					unit.skillEffect		= GetInt("SKILL_EFFECT");				
					unit.skillTrigger		= GetInt("SKILL_TRIGGER");				
					unit.attr				= GetInt("ATTRIBUTE");				
					unit.growth_average		= GetInt("GROWTH_AVERAGE");				
					unit.friendship			= GetInt("FRIENDSHIP");
					unit.friendshipMax		= GetInt("FRIENDSHIP_MAX");
					unit.friendshipRank		= GetInt("FRIENDSHIP_RANK");
					// Each group flag is true only when its value is exactly 1.
					unit.akbFlag			= GetInt("AKB_FLG") == 1;
					unit.skeFlag			= GetInt("SKE_FLG") == 1;
					unit.nmbFlag			= GetInt("NMB_FLG") == 1;
					unit.hktFlag			= GetInt("HKT_FLG") == 1;
					pageInfo.m_unitData[unitLoop]	= unit;
				}
				
				// Badge totals and BADGE_COUNT are read from BADGE_INFO.
				SetMainJsonObj(pageList[iLoop].GetField("BADGE_INFO"));
				pageInfo.m_badgeInfo.num	=  GetInt("BADGE_NUM");	//	獲得バッジ数	
				pageInfo.m_badgeInfo.max	=  GetInt("BADGE_MAX");	//	最大バッジ数		
				// BADGE_COUNT sizes the badge array and bounds the walk over BADGE_LIST.
				int badgeNum = GetInt("BADGE_COUNT");				
				pageInfo.m_badgeInfo.badgeList			= new BadgeInfo[badgeNum];
				JSONObject badgeList = pageList[iLoop].GetField("BADGE_INFO").GetField("BADGE_LIST");
				for(int badgeLoop = 0; badgeLoop < badgeNum; ++badgeLoop)
				{
					SetMainJsonObj(badgeList[badgeLoop]);
					pageInfo.m_badgeInfo.badgeList[badgeLoop].id				= GetString("ID");	//	バッジ固有ID	
					pageInfo.m_badgeInfo.badgeList[badgeLoop].type			= GetInt("TYPE");	//	バッジ種別ID	
					pageInfo.m_badgeInfo.badgeList[badgeLoop].category01		= GetInt("CATEGORY1");	//	バッジカテゴリ1ID	CATEGORY1
					pageInfo.m_badgeInfo.badgeList[badgeLoop].category02		= GetInt("CATEGORY2");	//	バッジカテゴリ2ID	CATEGORY2
					pageInfo.m_badgeInfo.badgeList[badgeLoop].category03		= GetInt("CATEGORY3");	//	バッジカテゴリ3ID	CATEGORY3
					pageInfo.m_badgeInfo.badgeList[badgeLoop].seqId			= GetInt("SEQ_ID");	//	枝番	SEQ_ID
				}

				// The remaining fields come from the FRIENDSHIP_INFO sub-object.
				SetMainJsonObj(pageList[iLoop].GetField("FRIENDSHIP_INFO"));
				pageInfo.m_friendShipInfo.memberId01			= GetInt("MEMBER_ID_1ST");	//	メンバーID	MEMBER_ID
				pageInfo.m_friendShipInfo.memberId02			= GetInt("MEMBER_ID_2ND");	//	メンバーID	MEMBER_ID
				pageInfo.m_friendShipInfo.memberId03			= GetInt("MEMBER_ID_3RD");	//	メンバーID	MEMBER_ID
				pageInfo.m_photoID								= GetInt("PHOTO_ID");	//	写真ID	PHOTO_ID
				pageInfo.m_friendShipInfo.friendShip			= GetInt("FRIENDSHIP");	//	現在のフレンドシップランク	FRIENDSHIP
				pageInfo.m_friendShipInfo.nextRewardPoint		= GetInt("NEXTREWARDPOINT");	//	次回報酬獲得で必要なポイント	NEXTREWARDPOINT
				pageInfo.m_friendShipInfo.nextReward			= GetString("NEXTREWARD");	//	次回報酬獲得時に内容	NEXTREWARD
				pageInfo.m_friendShipInfo.getClothesCount		= GetInt("GET_CLOTHES_COUNT");	//	獲得衣装数	GET_CLOTHES_COUNT
				pageInfo.m_friendShipInfo.albumClothesCount		= GetInt("ALBUM_CLOTHES_COUNT");	//	アルバムの衣装数	ALBUM_CLOTHES_COUNT
				pageInfo.m_friendShipInfo.friendshipMaxClothesCount	= GetInt("FRIENDSHIP_MAX_CLOTHES_COUNT");	//	フレンドシップで獲得できる最大の衣装数	FRIENDSHIP_MAX_CLOTHES_COUNT
				pageInfo.m_friendShipInfo.progress				= GetInt("PROGRESS");	//	イベント進行状況	PROGRESS
				pageInfo.m_friendShipInfo.webviewUrl			= GetString("WEBVIEW_URL");	//	覚醒アニメーション用webview URL	WEBVIEW_URL
				
				// The finished record goes to the same index as its LIST entry.
				myPageInfo[iLoop]	= pageInfo;
			}
			Friend_NW_Manager.GetInst().SetFriendInfo(myPageInfo);
			// The message is built from the last record's name followed by text 203; with a single
			// result, that is the found friend.
			Friend_NW_Manager.GetInst().SetReturnMessage(myPageInfo[pageNum - 1].m_userName + SystemGlobalText.Instance.GetText(SystemGlobalText.eTypeList.Friend, 203));
		}
	}
}
