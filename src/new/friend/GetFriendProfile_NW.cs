/*
 * Fetches one friend's full profile for the id stored through RequestFriendProfile and stores it
 * with SetProfileData. Analysis builds a single MyPageInfo in stages: top-level fields first, then
 * UNIT_INFO for totals and the member list, then BADGE_INFO for badge counts and entries, then
 * FRIENDSHIP_INFO. Each stage calls SetMainJsonObj before reading, because GetInt and GetString
 * read from the object selected last. Nothing reaches the manager until every stage has finished.
 */
using UnityEngine;

public class GetFriendProfile_NW : Network_NW_Base
{
    //-------------------------------------------------------------
    protected override void InitNetwork()
    {

    }

    //-------------------------------------------------------------
    protected override void SetFormParam()
    {
        DebugPrint_Normal("GetFriendProfile_NW : START");

        AddField("api_ver", "" + GameDefine.sc_iAPIVersion);
        AddField("page", "friend");
        AddField("func", "friend_profile");
        // Only friend_id is sent with the fixed fields, without the player's aol_id that the list
        // requests include.
        AddField("friend_id", Friend_NW_Manager.GetInst().GetTargetId());
    }

    //-------------------------------------------------------------
    protected override void Analysis(Network_NW_Base.stReceivedApiData stData)
    {
        SetMainJsonObj(stData.jsonApiData);

        MyPageInfo work = default(MyPageInfo);
        work.m_aolId = 				GetInt("FRIEND_ID");					//AOLのID.
        work.m_groupID = 			GetInt("GROUP_ID");						//グループのId 同じグループは100000000番台
        work.m_userName = 			GetString("NAME");					//指揮官名
        // TITLE_ID is 1-based: a value of 1 selects the text at EQUIPMENT_TITLE_TOP.
        work.m_supporterTitle = 	SystemGlobalText.Instance.GetText(0, (int)TextGlobal.eID.EQUIPMENT_TITLE_TOP + GetInt("TITLE_ID") - 1);
        work.m_clearChallengeNum = 	GetInt("MISSION_CLEAR_NUM");
        work.m_exp = 				GetInt("EXP");							//EXP
        work.m_expMax = 			GetInt("EXP_MAX");						//EXP最大
        work.m_life = 				GetInt("LIVEPOINT");					//ライフポイント
        work.m_lifeMax = 			GetInt("LIVEPOINT_MAX");				//ライフ最大
        work.m_heart = 				GetInt("HEART");						//ハート
        work.m_heartMax = 			GetInt("HEART_MAX");					//ハート最大
        // The completion counts come from FAVORITE_*_COMP keys here, not from the MEMBER_COMP,
        // PICTURE_COMP and VOICE_COMP keys that the list parsers read.
        work.m_oshimenCompleteNum = GetInt("FAVORITE_MEM_COMP");			//推しメンのメンバー完成度
        work.m_photoCompleteNum =	GetInt("FAVORITE_PIC_COMP");			//推しメンの写真完成度
        work.m_voiceCompleteNum = GetInt("FAVORITE_VO_COMP");				//推しメンのボイス完成度
        work.m_Group_ClearChallengeNum = GetInt("MISSION_GROUP_CLEAR_NUM");	//クリアグループ数
        work.m_Group_MotionCompleteNum = GetInt("GROUP_MOTION_COMP");				//グループのモーション完成度
        work.m_Group_PhotoCompleteNum = GetInt("FAVORITE_GROUP_PIC_COMP");				//推しグループの写真完成度
        work.m_Group_OshimenCompleteNum = GetInt("FAVORITE_GROUP_MEM_COMP");				//推しメンバーいるグループのメンバー完成度
        work.m_Group_voiceCompleteNum = GetInt("FAVORITE_GROUP_VO_COMP");				//推しグループのボイス完成度

        work.m_oshimenID = GetInt("FAVORITE_MEMBER");						//推しメンID
        work.m_oshimenPhotoID = GetInt("FAVORITE_PICTURE");					//推しメンの写真
        work.m_rank = GetInt("RANK");										//ランキング
        work.lastUpdate = GetInt("LAST_UPDATE_TIME");						//最終取得時間
        work.m_motionCompleteNum = GetInt("MOTION_COMP");				//モーション達成率


        work.m_oneWord = GetString("INFO");
        // True only when the value is 1.
        work.m_friendShipTabCheck = GetInt("FRIENDSHIP_TAB_DISP") == 1 ? true : false;


        //ユニット情報の取得
        SetMainJsonObj(stData.jsonApiData.GetField("UNIT_INFO"));

        // These totals are read from UNIT_INFO, which was selected just above, not from the top
        // level.
        work.m_totalPperformance = GetInt("PERFORMANCE_TOTAL");
        work.m_totaltotalMemtal = GetInt("MENTAL_TOTAL");

        // MEMBER_COUNT sizes the array and bounds the loop, so MEMBER_LIST must hold at least that
        // many entries. A count of 0 leaves an empty array.
        int memberCount = GetInt("MEMBER_COUNT");
        work.m_unitData = new UnitParameter[memberCount];
        JSONObject memberArray = stData.jsonApiData.GetField("UNIT_INFO").GetField("MEMBER_LIST");
        for (int count = 0; count < memberCount; count++)
        {
            // Each member is selected in turn, so the reads below take that member's fields.
            SetMainJsonObj(memberArray[count]);

            // A new UnitParameter is created for each member, filled, and then stored at its
            // index.
            UnitParameter tmpParam = new UnitParameter();
            tmpParam.originalId = GetInt("CHARACTER_SEQ");
            tmpParam.id = GetInt("MEMBER_ID");
            tmpParam.kind = GetInt("VARIATION_ID");
            tmpParam.accessory = GetInt("ACCESSORY_ID");
            tmpParam.rarity = GetInt("RARITY");
            tmpParam.perf = GetInt("PERFORMANCE");
            tmpParam.perfMax = GetInt("PERFORMANCE_MAX");
            tmpParam.ment = GetInt("MENTAL");
            tmpParam.mentMax = GetInt("MENTAL_MAX");
            tmpParam.evoNum = GetInt("EVOL_COUNT");
            tmpParam.uniqSkilID = GetInt("SKILL_NAME"); ;
            tmpParam.skillEffect = GetInt("SKILL_EFFECT");
            tmpParam.skillTrigger = GetInt("SKILL_TRIGGER");
            tmpParam.attr = GetInt("ATTRIBUTE");
            tmpParam.growth_average = GetInt("GROWTH_AVERAGE");
            tmpParam.friendship = GetInt("FRIENDSHIP");
            tmpParam.friendshipMax = GetInt("FRIENDSHIP_MAX");
            tmpParam.friendshipRank = GetInt("FRIENDSHIP_RANK");
            tmpParam.akbFlag = GetInt("AKB_FLG") == 1 ? true : false;
            tmpParam.skeFlag = GetInt("SKE_FLG") == 1 ? true : false;
            tmpParam.nmbFlag = GetInt("NMB_FLG") == 1 ? true : false;
            tmpParam.hktFlag = GetInt("HKT_FLG") == 1 ? true : false;

            work.m_unitData[count] = tmpParam;
        }

        //バッジ情報の取得
        SetMainJsonObj(stData.jsonApiData.GetField("BADGE_INFO"));

        // BADGE_INFO is now selected. num and max go into m_badgeInfo, while the group badge
        // values go onto work itself.
        work.m_badgeInfo = new BadgeData();
        work.m_badgeInfo.num = GetInt("BADGE_NUM");
        work.m_badgeInfo.max = GetInt("BADGE_MAX");
        work.Group_badgenum = GetInt("BADGE_GROUP_NUM");
        work.Group_badgeMax = GetInt("BADGE_GROUP_MAX");
        // BADGE_COUNT sizes badgeList and bounds the loop, in the same way as MEMBER_COUNT above.
        int badgeCount = GetInt("BADGE_COUNT");
        work.m_badgeInfo.badgeList = new BadgeInfo[badgeCount];
        JSONObject badgeArray = stData.jsonApiData.GetField("BADGE_INFO").GetField("BADGE_LIST");
        for (int count = 0; count < badgeCount; count++)
        {
            SetMainJsonObj(badgeArray[count]);
            // The fields are written directly into the array element. ID is read as a string,
            // while the other badge fields are integers.
            work.m_badgeInfo.badgeList[count].id = GetString("ID");
            work.m_badgeInfo.badgeList[count].type = GetInt("TYPE");
            work.m_badgeInfo.badgeList[count].category01 = GetInt("CATEGORY1");
            work.m_badgeInfo.badgeList[count].category02 = GetInt("CATEGORY2");
            work.m_badgeInfo.badgeList[count].category03 = GetInt("CATEGORY3");
            work.m_badgeInfo.badgeList[count].seqId = GetInt("SEQ_ID");
        }
        // Switches to FRIENDSHIP_INFO, so every read below comes from this section, including
        // PHOTO_ID for m_photoID.
        SetMainJsonObj(stData.jsonApiData.GetField("FRIENDSHIP_INFO"));

        work.m_friendShipInfo.memberId01 = GetInt("MEMBER_ID_1ST");
        work.m_friendShipInfo.memberId02 = GetInt("MEMBER_ID_2ND");
        work.m_friendShipInfo.memberId03 = GetInt("MEMBER_ID_3RD");
        work.m_photoID = GetInt("PHOTO_ID");
        work.m_friendShipInfo.friendShip = GetInt("FRIENDSHIP");
        work.m_friendShipInfo.nextRewardPoint = GetInt("NEXTREWARDPOINT");
        work.m_friendShipInfo.nextReward = GetString("NEXTREWARD");
        work.m_friendShipInfo.getClothesCount = GetInt("GET_CLOTHES_COUNT");
        work.m_friendShipInfo.albumClothesCount = GetInt("ALBUM_CLOTHES_COUNT");
        work.m_friendShipInfo.friendshipMaxClothesCount = GetInt("FRIENDSHIP_MAX_CLOTHES_COUNT");
        work.m_friendShipInfo.progress = GetInt("PROGRESS");
        work.m_friendShipInfo.webviewUrl = GetString("WEBVIEW_URL");

        // Stored last, replacing the value whose m_aolId RequestFriendProfile set to -1.
        Friend_NW_Manager.GetInst().SetProfileData(work);
    }
}
