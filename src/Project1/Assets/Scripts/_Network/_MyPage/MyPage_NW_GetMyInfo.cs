/// <summary>
/// Requests the player's profile from the user_profile API and builds a MyPageInfo from it.
/// Analysis reads with GetInt and GetString from whichever object SetMainJsonObj last selected. It
/// moves in turn through the root, UNIT_INFO and each member, BADGE_INFO and each badge, and
/// FRIENDSHIP_INFO, so the order of those calls decides which object each key comes from. The user
/// name, center member, favourite ids, rank, experience, heart and life values are not in the
/// response; they are copied from GameStateManager at the moment the response is parsed.
/// GetMyPageInfo returns the result, and MyPage_NW_Manager reaches it through GetMyInfo.
/// </summary>
public class MyPage_NW_GetMyInfo : Network_NW_Base
{
    /// <summary>
    /// Analysis updates this in place; after a status error it keeps the earlier response's values.
    /// </summary>
    MyPageInfo m_info;                  //情報
    bool m_dispEventTab;                //NW判定用情報

    //------------------------------------------------

    public MyPage_NW_GetMyInfo() {
    }

    //initialize network parameters
    protected override void InitNetwork() {
        SetApiName("user_profile");
    }

    //main profile data
    public MyPageInfo GetMyPageInfo() {
        return m_info;
    }

    //イベントタブ表示判定
    public bool IsDispEventTab() {
        return m_dispEventTab;
    }

    //set back parameters
    protected override void SetFormParam() {
        AddField("api_ver",     "" + GameDefine.sc_iAPIVersion);
        AddField("page",        "user");
        AddField("func",        "user_profile");
        AddField("aol_id",      GameStateManager.GetAolId());
        AddField("platform",    GameDefine.GetPlatForm());
    }

    //analysis api data
    protected override void Analysis(stReceivedApiData stData) {

        if (IsApiStatusError(stData.iApiStatus)) {
            return;
        }

        // Keys are read from the response root until the switch to UNIT_INFO below.
        SetMainJsonObj(stData.jsonApiData);

        //ユーザー情報
        m_info.m_userName = GameStateManager.g_userName;
        // Title ids map to consecutive text entries starting at 136: TITLE_ID 1 reads entry 136,
        // and TITLE_ID 4 reads entry 139.
        m_info.m_supporterTitle = SystemGlobalText.Instance.GetText(0, 136 + GetInt("TITLE_ID")-1);   //#2074
        m_info.m_clearChallengeNum = GetInt("MISSION_CLEAR_NUM");
        m_info.m_Group_ClearChallengeNum = GetInt("MISSION_GROUP_CLEAR_NUM");   //#2193

        //推しメン達成
        m_info.m_oshimenCompleteNum = GetInt("FAVORITE_MEM_COMP");
        m_info.m_Group_OshimenCompleteNum = GetInt("FAVORITE_GROUP_MEM_COMP");  //#2193

        //フォトカード達成
        m_info.m_photoCompleteNum = GetInt("FAVORITE_PIC_COMP");
        m_info.m_Group_PhotoCompleteNum = GetInt("FAVORITE_GROUP_PIC_COMP");    //#2193

        //ボイス達成
        m_info.m_voiceCompleteNum = GetInt("FAVORITE_VO_COMP");
        m_info.m_Group_voiceCompleteNum = GetInt("FAVORITE_GROUP_VO_COMP");     //#2193

        //モーション達成
        m_info.m_motionCompleteNum = GetInt("MOTION_COMP");
        m_info.m_Group_MotionCompleteNum = GetInt("GROUP_MOTION_COMP");         //#2193
        //ユーザー一言
        m_info.m_oneWord = GetString("INFO");

        // This is true only when the server value equals eOpenRank.OPEN; any other value gives
        // false.
        m_info.m_friendShipTabCheck = (GetInt("FRIENDSHIP_TAB_DISP") == (int)eOpenRank.OPEN);

        //現在アサインしているメンバーのパラメーター
        SetMainJsonObj(stData.jsonApiData.GetField("UNIT_INFO"));
        m_info.m_totalPperformance = GetInt("PERFORMANCE_TOTAL");
        m_info.m_totaltotalMemtal = GetInt("MENTAL_TOTAL");

        int myPartyCont = GetInt("MEMBER_COUNT");
        // MEMBER_COUNT alone sets both the array size and the loop bound. A count of 0 gives an
        // empty array and skips the loop.
        m_info.m_unitData = new UnitParameter[myPartyCont];
        // The list is taken from the raw response because SetMainJsonObj will point at single
        // members inside the loop.
        JSONObject temp = stData.jsonApiData.GetField("UNIT_INFO").GetField("MEMBER_LIST");

        for (int myPartyLoop = 0; myPartyLoop < myPartyCont; ++myPartyLoop) {

            SetMainJsonObj(temp[myPartyLoop]);
            UnitParameter PartyData = new UnitParameter();

            PartyData.originalId= GetInt("CHARACTER_SEQ");
            PartyData.id= GetInt("MEMBER_ID");
                                                                            // Memberid = キャラID
            PartyData.kind= GetInt("VARIATION_ID");
                                                                            // Cardid = メンバーID
            PartyData.accessory= GetInt("ACCESSORY_ID");
            PartyData.rarity= GetInt("RARITY");
                                                                            // rarity = レアリティ
            PartyData.perf= GetInt("PERFORMANCE");
                                                                            // パフォーマンス
            PartyData.perfMax= GetInt("PERFORMANCE_MAX");
                                                                            // パフォーマンス最大値
            PartyData.ment= GetInt("MENTAL");
                                                                            // メンタル
            PartyData.mentMax= GetInt("MENTAL_MAX");
                                                                            // メンタル最大値
            PartyData.evoNum= GetInt("EVOL_COUNT");
                                                                            // 進化回数
            PartyData.uniqSkilID = GetInt("SKILL_NAME");
                                                                            // ユニークスキルタイトル
            PartyData.skillEffect = GetInt("SKILL_EFFECT");
                                                                            // スキルエフェクト
            PartyData.skillTrigger = GetInt("SKILL_TRIGGER");
                                                                            // スキルトリガー
            PartyData.attr = GetInt("ATTRIBUTE");                           // attr = 属性
            PartyData.growth_average = GetInt("GROWTH_AVERAGE");            // growth_average = 育成平均値

            PartyData.friendship = GetInt("FRIENDSHIP");                    // フレンドシップ
            PartyData.friendshipMax = GetInt("FRIENDSHIP_MAX");             // フレンドシップ最大値
            PartyData.friendshipRank = GetInt("FRIENDSHIP_RANK");           // フレンドシップランク
            // Each group flag is true only when its value equals WebViewDefinition.OnOff.On.
            PartyData.akbFlag = (GetInt("AKB_FLG") == (int)WebViewDefinition.OnOff.On);
            PartyData.skeFlag = (GetInt("SKE_FLG") == (int)WebViewDefinition.OnOff.On);
            PartyData.nmbFlag = (GetInt("NMB_FLG") == (int)WebViewDefinition.OnOff.On);
            PartyData.hktFlag = (GetInt("HKT_FLG") == (int)WebViewDefinition.OnOff.On);

            m_info.m_unitData[myPartyLoop] = PartyData;


        }

        //バッジ情報
        SetMainJsonObj(stData.jsonApiData.GetField("BADGE_INFO"));
        // A new BadgeData replaces the previous one, and the badge list is sized by BADGE_COUNT in
        // the same way the member list is sized by MEMBER_COUNT.
        m_info.m_badgeInfo = new BadgeData();
        m_info.m_badgeInfo.num = GetInt("BADGE_NUM");
        m_info.m_badgeInfo.max = GetInt("BADGE_MAX");
        //#2193 セット
        m_info.Group_badgenum = GetInt("BADGE_GROUP_NUM");
        m_info.Group_badgeMax = GetInt("BADGE_GROUP_MAX");

        //バッジ所持リスト
        int badgeCount = GetInt("BADGE_COUNT");
        m_info.m_badgeInfo.badgeList = new BadgeInfo[badgeCount];
        JSONObject badgeTemp = stData.jsonApiData.GetField("BADGE_INFO").GetField("BADGE_LIST");

        for (int badgeLoop = 0; badgeLoop < badgeCount; ++badgeLoop) {
            SetMainJsonObj(badgeTemp[badgeLoop]);
            // Entries are written straight into the array slots created above, with each badge
            // entry selected as the current object first.
            m_info.m_badgeInfo.badgeList[badgeLoop].id = GetString("ID");
            m_info.m_badgeInfo.badgeList[badgeLoop].type = GetInt("TYPE");
            m_info.m_badgeInfo.badgeList[badgeLoop].category01 = GetInt("CATEGORY1");
            m_info.m_badgeInfo.badgeList[badgeLoop].category02 = GetInt("CATEGORY2");
            m_info.m_badgeInfo.badgeList[badgeLoop].category03 = GetInt("CATEGORY3");
            m_info.m_badgeInfo.badgeList[badgeLoop].seqId = GetInt("SEQ_ID");
        }

        //フレンドシップ情報
        SetMainJsonObj(stData.jsonApiData.GetField("FRIENDSHIP_INFO"));
        // These keys come from FRIENDSHIP_INFO. PHOTO_ID is stored on m_info itself, not in
        // m_friendShipInfo.
        m_info.m_friendShipInfo.memberId01 = GetInt("MEMBER_ID_1ST");
        m_info.m_friendShipInfo.memberId02 = GetInt("MEMBER_ID_2ND");
        m_info.m_friendShipInfo.memberId03 = GetInt("MEMBER_ID_3RD");
        m_info.m_photoID = GetInt("PHOTO_ID");
        m_info.m_friendShipInfo.friendShip = GetInt("FRIENDSHIP");
        m_info.m_friendShipInfo.nextRewardPoint = GetInt("NEXTREWARDPOINT");
        m_info.m_friendShipInfo.nextReward = GetString("NEXTREWARD");

        m_info.m_friendShipInfo.getClothesCount = GetInt("GET_CLOTHES_COUNT");
        m_info.m_friendShipInfo.albumClothesCount = GetInt("ALBUM_CLOTHES_COUNT");
        m_info.m_friendShipInfo.friendshipMaxClothesCount = GetInt("FRIENDSHIP_MAX_CLOTHES_COUNT");
        m_info.m_friendShipInfo.progress = GetInt("PROGRESS");
        m_info.m_friendShipInfo.webviewUrl = GetString("WEBVIEW_URL");

        //プロフィールセンター
		m_info.m_centerMemberParam = GameStateManager.g_UnitData[GameStateManager.g_mainUnitNum, 0];

        //推しID
        m_info.m_oshimenID = GameStateManager.g_oshimenId;
        m_info.m_oshimenPhotoID = GameStateManager.g_oshimenPictureId;

        //ランクデータ
        m_info.m_rank = GameStateManager.g_userRank;
        m_info.m_exp = GameStateManager.g_expNum;
        m_info.m_expMax = GameStateManager.g_expMaxNum;

        //ハート
        m_info.m_heart = GameStateManager.g_heartNum;
        m_info.m_heartMax = GameStateManager.g_heartMaxNum;

        //ライフ
        m_info.m_life = GameStateManager.g_lifePointNum;
        m_info.m_lifeMax = GameStateManager.g_lifePointMaxNum;
    }


};
