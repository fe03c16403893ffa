/*
 * Fetches a score ranking for one rhythm game, either the full list or the list around the player,
 * and stores it for Ranking_NW_Manager. The manager calls SetParam just before starting the
 * access. InitNetwork and SetFormParam both read the stored flag to pick between the two API
 * names. Analysis then reads the state and the entries from the reply.
 */
using UnityEngine;



public class Ranking_NW_GetScoreRanking : Network_NW_Base
{
    int m_rhythm_game_id;
    bool m_bMySelf;
    private stScoreRankingInfo[] m_rankingList;
    private ERankingState m_state = ERankingState.eNormal;

    //ランキング状態取得
    public ERankingState GetState()
    {
        return m_state;
    }

    public void SetParam(int rhythm_game_id, bool bMyself)
    {
        m_rhythm_game_id = rhythm_game_id;
        m_bMySelf = bMyself;
    }
    public stScoreRankingInfo[] GetScoreRankingList()
    {
        return m_rankingList;
    }


    //--初期
    protected override void InitNetwork()
    {
        // The myself flag picks the API name here and the matching func field in SetFormParam, so
        // the two must change together.
        if (m_bMySelf == true)
        {
            SetApiName("rhythm_game_ranking_data_myself");
        }
        else
        {
            SetApiName("rhythm_game_ranking_data");
        }
    }

    //--api追加フィールドをセット
    protected override void SetFormParam()
    {
        AddField("api_ver", "" + GameDefine.sc_iAPIVersion);
        AddField("page", "ranking");
        if (m_bMySelf == true)
        {
            AddField("func", "rhythm_game_ranking_data_myself");
        }
        else
        {
            AddField("func", "rhythm_game_ranking_data");
        }
        AddField("rhythm_game_id", m_rhythm_game_id);
        AddField("aol_id", GameStateManager.GetAolId());
        AddField("platform", GameDefine.GetPlatForm());
    }


    //--受信後処理
    protected override void Analysis(stReceivedApiData stData)
    {
        SetMainJsonObj(stData.jsonApiData);
        JSONObject subobj = stData.jsonApiData.GetField("LIST");

        if (subobj == null)
        {
            return;
        }
        // STATE and COUNT are read from the root object before the loop points the JSON reader at
        // each LIST entry. If LIST is absent, the earlier state and list are left unchanged.
        m_state = (ERankingState)GetInt("STATE");
        int rankingListLen = GetInt("COUNT");
        m_rankingList = new stScoreRankingInfo[rankingListLen];
        for (int i = 0; i < rankingListLen; i++)
        {
            stScoreRankingInfo info = new stScoreRankingInfo();
            SetMainJsonObj(subobj[i]);
            info.m_aolid = GetInt("AOL_ID");
            info.m_scoreRank = GetInt("RANK");
            info.m_highScore = GetInt("HIGH_SCORE");
            info.m_userName = GetString("HANDLE_NAME");
            info.m_MemberID = GetInt("FAVORITE_MEMBER");
            info.m_photoID = GetInt("FAVORITE_PICTURE");
            info.m_userrank = GetInt("USER_RANK");
            info.eventRankMoveType = (eRankingMoveIconType)GetInt("MOVE_ICON");
            m_rankingList[i] = info;
        }
    }
}
