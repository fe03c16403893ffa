/*
 * Fetches the request-song ranking from the reqhour_music_rank API and keeps the parsed result for
 * the Ranking_NW_Manager getters. The base class drives the call: InitNetwork names the API,
 * SetFormParam adds the form fields, and Analysis fills the fields below from the reply. The
 * values stay in place until a later reply that has a LIST array replaces them.
 */
using UnityEngine;


public class Ranking_NW_GetRequestSongRanking : Network_NW_Base
{
    private stRequestSongRankingInfo[] m_rankingList;
    public bool m_canVote;
    public stRequestSongRankingData m_rankingInfo;
    private ERankingState m_state = ERankingState.eNormal;

    //ランキング状態取得
    public ERankingState GetState()
    {
        return m_state;
    }

    //投票可能状態取得
    public bool IsCanVote()
    {
        return m_canVote;
    }

    public stRequestSongRankingInfo[] GetRequestSongRanking()
    {
        return m_rankingList;
    }
    public stRequestSongRankingData GetSongRankingData()
    {
        return m_rankingInfo;
    }

    //--初期
    protected override void InitNetwork()
    {
        SetApiName("reqhour_music_rank");
    }

    //--api追加フィールドをセット
    protected override void SetFormParam()
    {
        AddField("api_ver", "" + GameDefine.sc_iAPIVersion);
        AddField("page", "reqhour");
        AddField("func", "reqhour_music_rank");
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

        // Root-level fields are read before the loop because each SetMainJsonObj call below
        // switches which object GetInt and GetString read from. Voting is allowed only while END
        // is 0.
        m_canVote = (GetInt("END") == 0);
        int rankingListLen = GetInt("CNT");
        m_state = (ERankingState)GetInt("STT");
        m_rankingInfo = new stRequestSongRankingData();
        m_rankingInfo.m_startTimeStr = GetString("REQ_OP");
        m_rankingInfo.m_endTimeStr = GetString("REQ_CL");
        m_rankingInfo.m_totalHeartNum = GetInt("OWN_VT");
        // The array length comes from CNT, not from the size of LIST. A CNT of 0 gives an empty
        // array, which the ranking screen treats as having no ranking.
        m_rankingList = new stRequestSongRankingInfo[rankingListLen];

        for(int i = 0; i < rankingListLen; i++)
        {
            stRequestSongRankingInfo info = new stRequestSongRankingInfo();
            SetMainJsonObj(subobj[i]);
            info.m_rankNum = GetInt("RANK");
            info.m_songid = GetInt("OBJ_ID"); 
            info.m_TodayheartNum = GetInt("VT"); 
            info.eventRankMoveType = (eRankingMoveIconType)GetInt("MV_ICN");
            m_rankingList[i] = info;
        }
    }
}
