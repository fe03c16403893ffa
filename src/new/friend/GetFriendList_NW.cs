/*
 * Fetches one page of the player's friends for the page number stored by RequestFriendList.
 * Analysis selects the top-level response to read COUNT and TOTAL_COUNT. It then selects each LIST
 * element in turn and fills one MyPageInfo per entry. Finally it stores the array, the total and a
 * page count in Friend_NW_Manager.
 */
using UnityEngine;

public class GetFriendList_NW : Network_NW_Base{
	//-------------------------------------------------------------
	protected override void InitNetwork()
	{
	}

	//-------------------------------------------------------------
	protected override void SetFormParam()
	{
		DebugPrint_Normal("GetFriendList_NW : START");
	
		AddField("api_ver",	""+GameDefine.sc_iAPIVersion);
		AddField("page", "friend");
		AddField("func", "friend_list");
		AddField("aol_id",	GameStateManager.GetAolId());
		AddField("page_id", Friend_NW_Manager.GetInst().GetPageNum());
	}
	
	//-------------------------------------------------------------
	protected override void Analysis(stReceivedApiData stData)
	{
		SetMainJsonObj(stData.jsonApiData);
		
		JSONObject listObj = stData.jsonApiData.GetField("LIST");
		
		// If LIST is missing, the method returns without storing anything, and the manager keeps
		// its previous friend list, total and page count.
		if(listObj == null)
		{
			return;
		}
		
		//フレンドの数
		int friendNum = GetInt("COUNT");
		//フレンドの数
		int totalFriendNum = GetInt("TOTAL_COUNT");
		//表示ページ数
		int viewPage = 5;
		// Five entries fit on a page and the result is rounded up. For example, 5 friends give
		// exactly 1 page, 6 give 2, and 0 gives 0, which is raised to 1 below.
		int viewPageNum = totalFriendNum / viewPage;
		if(totalFriendNum % viewPage != 0)
		{
			viewPageNum++;
		}
		viewPageNum = Mathf.Max(1, viewPageNum);
		
		// The array length comes from COUNT, the number of entries on this page, and the loop
		// indexes LIST up to that count.
		MyPageInfo[] info = new MyPageInfo[friendNum];
		
		for(int count = 0;count < friendNum;count++)
		{
			MyPageInfo work = default(MyPageInfo);
			
			// Each entry is selected before reading, so the GetInt calls below take this friend's
			// fields.
			SetMainJsonObj(listObj[count]);
			
			
			work.m_aolId = 				GetInt("FRIEND_ID");					//AOLのID.
			work.m_userName = 			GetString("NAME");				//指揮官名
			
			// TITLE_ID is 1-based here as well, so the offset subtracts one from
			// EQUIPMENT_TITLE_TOP plus the id.
			work.m_supporterTitle = 	SystemGlobalText.Instance.GetText(0,(int)TextGlobal.eID.EQUIPMENT_TITLE_TOP + GetInt("TITLE_ID") - 1);
			work.m_clearChallengeNum = 	GetInt("MISSION_CLEAR_NUM");
			work.m_exp = 				GetInt("EXP");
			work.m_expMax = 			GetInt("EXP_MAX");
			work.m_life = 				GetInt("LIVEPOINT");
			work.m_lifeMax= 			GetInt("LIVEPOINT_MAX");
			work.m_heart = 				GetInt("HEART");
			work.m_heartMax = 			GetInt("HEART_MAX");
			work.m_oshimenCompleteNum = GetInt("MEMBER_COMP");
			work.m_photoCompleteNum =	GetInt("PICTURE_COMP");
			work.m_voiceCompleteNum =	GetInt("VOICE_COMP");
			
			//表示するセンター

			work.m_centerMemberParam.id = 				GetInt("CENTER_MEMBER");
			work.m_centerMemberParam.kind = 			GetInt("CENTER_VARIATION");
			work.m_centerMemberParam.accessory = 		GetInt("CENTER_ACCESSORY");
			work.m_centerMemberParam.perf = 			GetInt("CENTER_PERFORMANCE");
			work.m_centerMemberParam.ment = 			GetInt("CENTER_MENTAL");
			work.m_centerMemberParam.attr = 			GetInt("CENTER_ATTRIBUTE");
			work.m_centerMemberParam.rarity = 			GetInt("CENTER_RARITY");
			work.m_centerMemberParam.uniqSkilID =		GetInt("CENTER_SKILL_NAME");		
			work.m_centerMemberParam.skillEffect= 		GetInt("CENTER_SKILL_EFFECT");
			work.m_centerMemberParam.skillTrigger = 	GetInt("CENTER_SKILL_TRIGGER");
			work.m_centerMemberParam.evoNum = 			GetInt("CENTER_EVOL_COUNT");
			// Only the value 1 gives true for each group flag.
			work.m_centerMemberParam.akbFlag			= GetInt("CENTER_AKB_FLG")	== 1 ? true : false;
			work.m_centerMemberParam.skeFlag 			= GetInt("CENTER_SKE_FLG")	== 1 ? true : false;
			work.m_centerMemberParam.nmbFlag			= GetInt("CENTER_NMB_FLG")	== 1 ? true : false;
			work.m_centerMemberParam.hktFlag			= GetInt("CENTER_HKT_FLG")	== 1 ? true : false;

			//推しメンの写真
			work.m_oshimenID =							GetInt("FAVORITE_MEMBER");
			work.m_oshimenPhotoID =						GetInt("FAVORITE_PICTURE");
			work.m_rank	=								GetInt("RANK");
			work.m_groupID = 							GetInt("GROUP_ID");						//グループのId 同じグループは100000000番台
			work.lastUpdate = 							GetInt("LAST_UPDATE_TIME");
			
			work.m_active 								= GetInt("ACTIVE") == 1 ? true : false;
			
			info[count] = work;
		}
		
		Friend_NW_Manager.GetInst().SetFriendInfo(info);
		// TOTAL_COUNT goes to SetFriendNum, while the array holds only the current page's COUNT
		// entries.
		Friend_NW_Manager.GetInst().SetFriendNum(totalFriendNum);
		
		//ページ数計算
		Friend_NW_Manager.GetInst().SetViewPageNum(viewPageNum);
	}
}
