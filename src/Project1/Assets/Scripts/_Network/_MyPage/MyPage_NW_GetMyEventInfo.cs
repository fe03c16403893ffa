/// <summary>
/// Fetches the player's event standing from the user_profile_event API and turns it into a
/// MyPageEventInfo: points, next reward threshold, rank, rank movement icon, whether an event is
/// running, and the next reward. SetFormParam builds the request from the global account id, and
/// Analysis reads the root JSON object once the status check passes. The reward is kept both as its
/// raw type, ids and count and as up to three display strings chosen by reward type; GetEventInfo
/// hands the result to the caller.
/// </summary>
public class MyPage_NW_GetMyEventInfo : Network_NW_Base {
    //------------------------------------------------

    MyPageEventInfo m_eventInfo;

    //------------------------------------------------

    public MyPage_NW_GetMyEventInfo() {
    }

    //initialize network parameters
    protected override void InitNetwork() {
        SetApiName("user_profile_event");
    }

    //main profile data
    public MyPageEventInfo GetEventInfo() {
        return m_eventInfo;
    }

    //set back parameters
    protected override void SetFormParam() {
        AddField("api_ver",     "" + GameDefine.sc_iAPIVersion);
        AddField("page",        "user");
        AddField("func",        "user_profile_event");
        AddField("aol_id",      GameStateManager.GetAolId());
        AddField("platform",    GameDefine.GetPlatForm());
    }

    //analysis api data
    protected override void Analysis(stReceivedApiData stData) {

        // On a status error nothing is read, so the values from the previous successful response
        // stay in place.
        if (IsApiStatusError(stData.iApiStatus)) {
            return;
        }

        SetMainJsonObj(stData.jsonApiData);

        m_eventInfo.m_bDispVoteButton = GetBool("DISP_VOTE_BUTTON");

        m_eventInfo.m_TotalEventPoint = GetInt("EVENT_POINT");
        m_eventInfo.m_NextRewardPoint = GetInt("NEXT_POINT");
        m_eventInfo.m_YesterDayranking = GetInt("EVENT_RANK");
        m_eventInfo.m_bEvent = (GetInt("EVENT_PERIOD") == 1);
        m_eventInfo.rewarditemtype = (EItemType)GetInt("NEXT_REWARD_TYPE");
        m_eventInfo.rewardData1 = GetInt("NEXT_REWARD_ID1");
        m_eventInfo.rewardData2 = GetInt("NEXT_REWARD_ID2");
        m_eventInfo.rewardData3 = GetInt("NEXT_REWARD_ID3");
        // 表示枠情報クリア
        m_eventInfo.rarity = 0;
        // Rarity and attribute apply only to unit rewards, so they are zeroed here and set again
        // only in the unit branch.
        m_eventInfo.attr = 0;
        m_eventInfo.rewardnum = GetInt("NEXT_REWARD_COUNT");
        // 表示文字クリア
        m_eventInfo.m_NextReward = new string[3];
        // A fresh three-slot array of empty strings means branches that fill fewer slots, such as
        // the item branch, leave the other lines empty rather than showing text from an earlier
        // response.
        m_eventInfo.m_NextReward[0] = string.Empty;
        m_eventInfo.m_NextReward[1] = string.Empty;
        m_eventInfo.m_NextReward[2] = string.Empty;

        m_eventInfo.eventRankMoveType = (eRankingMoveIconType)GetInt("EVENT_MOVE_ICON");

        if (GetInt("NEXT_REWARD_TYPE") == (int)EItemType.eUNIT) {
            // メンバー
            m_eventInfo.rarity = GetInt("NEXT_REWARD_RARITY");
            m_eventInfo.attr = GetInt("NEXT_REWARD_ATTRIBUTE");
            {
                int id = GetInt("NEXT_REWARD_ID1");
                int memberid = GetInt("NEXT_REWARD_ID2");
                int clothesId = GetInt("NEXT_REWARD_ID3");
                int rewardnum = GetInt("NEXT_REWARD_COUNT");
                m_eventInfo.m_NextReward[0] = SystemGlobalText.Instance.GetText(4, id);
                m_eventInfo.m_NextReward[1] = SystemGlobalText.Instance.GetText(9, memberid);
                m_eventInfo.m_NextReward[2] = SystemGlobalText.Instance.GetText(10, clothesId);
                // A count above one adds a multiplier to the third line. For example, a count of 3
                // gives the costume text followed by " × 3". If there is no costume text, the
                // result is just " × 3", because a null text is first turned into an empty string.
                if (rewardnum > 1) {
                    // 複数取得
                    if (string.IsNullOrEmpty(m_eventInfo.m_NextReward[2])) {
                        // 衣装情報なし
                        m_eventInfo.m_NextReward[2] = string.Empty;
                    }
                    m_eventInfo.m_NextReward[2] += " × " + rewardnum;
                }
            }
        } else if (GetInt("NEXT_REWARD_TYPE") == (int)EItemType.eCONSUME) {
            // アイテム
            {
                EConsumeType itemType = (EConsumeType)GetInt("NEXT_REWARD_ID1");
                int num = GetInt("NEXT_REWARD_COUNT");

                // Both stone kinds share one label. In this case and in the heart and ticket
                // cases, the count and a counter word are appended only when the count is
                // positive, so a count of 0 shows the bare label.
                if (itemType == EConsumeType.eSTONE || itemType == EConsumeType.ePAYSTONE){
                        m_eventInfo.m_NextReward[0] = SystemGlobalText.Instance.GetText(0,177);      
                        if (num > 0){
                            m_eventInfo.m_NextReward[0] += num.ToString()+"個";
                        }
                }else if (itemType == EConsumeType.eHEART){
                        m_eventInfo.m_NextReward[0] = SystemGlobalText.Instance.GetText(0,179);      
                        if (num > 0){
                            m_eventInfo.m_NextReward[0] += num.ToString()+"個";
                        }
                }else if (itemType == EConsumeType.eTICKET){
                        m_eventInfo.m_NextReward[0] = SystemGlobalText.Instance.GetText(0,178);      
                        if (num > 0){
                            m_eventInfo.m_NextReward[0] += num.ToString()+"枚";
                        }
                }else{
                    // Any other consumable kind gets a fixed label with no count.
                    m_eventInfo.m_NextReward[0] = SystemGlobalText.Instance.GetText(0,176);
                }
            }
        } else {
            // Rewards that are neither units nor consumables show three fixed lines taken from the
            // popup's text ids.
            m_eventInfo.m_NextReward[0] = SystemGlobalText.Instance.GetText(0, (int)MyPage_GUI_EventRankRewardPopup.etext.POINT_UP_PRIZE_GET);
            m_eventInfo.m_NextReward[1] = SystemGlobalText.Instance.GetText(0, (int)MyPage_GUI_EventRankRewardPopup.etext.POINT_UP_PRIZE_GET_2);
            m_eventInfo.m_NextReward[2] = SystemGlobalText.Instance.GetText(0, (int)MyPage_GUI_EventRankRewardPopup.etext.POINT_UP_PRIZE_GET_3);
        }


    }
}
