/*
 * Requests the global_ranking API for one ranking type and parses the reply into a ranking info
 * record kept in one of two slots: type 1 fills the all-player slot and type 2 fills the friend
 * slot. Callers set the type with SetParam before the request starts. The base class then calls
 * SetFormParam to build the form and Analysis with the response. ResetParam puts both slots back
 * to state eNone; until it is called, results from an earlier request stay readable.
 */
using UnityEngine;

public class Result_NW_GetScoreRanking : Network_NW_Base
{

    /// <summary>
    /// Ranking type sent as the type field and also used to pick the slot for the parsed result;
    /// only 1 and 2 store anything.
    /// </summary>
    private int m_type;

    private stResultScorerankingInfo m_friendRanking;
    private stResultScorerankingInfo m_allRanking;



    public Result_NW_GetScoreRanking()
    {

    }

    public void ResetParam()
    {
        m_friendRanking = new stResultScorerankingInfo();
        m_allRanking = new stResultScorerankingInfo();
        m_friendRanking.m_state = ERankingState.eNone;
        m_allRanking.m_state = ERankingState.eNone;
    }


    public void SetParam(int type)
    {
        m_type = type;
    }


    public stResultScorerankingInfo GetFriendRnakingInfo()
    {
        return m_friendRanking;
    }

    public stResultScorerankingInfo GetAllRnakingInfo()
    {
        return m_allRanking;
    }





    protected override void InitNetwork()
    {
        SetApiName("global_ranking");
    }

    protected override void SetFormParam()
    {
        AddField("api_ver", "" + GameDefine.sc_iAPIVersion, false);
        AddField("page", "ranking", false);
        AddField("func", "global_ranking", false);
        AddField("rgid", GameStateManager.g_LiveData.GameId);
        AddField("aol_id", GameStateManager.GetAolId());
        AddField("type", m_type);
        AddField("platform", GameDefine.GetPlatForm());
    }

    protected override void Analysis(stReceivedApiData stData)
    {
        SetMainJsonObj(stData.jsonApiData);

        stResultScorerankingInfo information = new stResultScorerankingInfo();

        // These header values are read from the root object, so they must be read before the loop
        // below moves the main JSON object to list entries.
        information.m_state         = (ERankingState)GetInt("STATE");
        information.m_myRank        = GetInt("MYRANK");
        information.m_myScore       = GetInt("MYSCR");
        information.m_timeInfo      = GetString("INFO");

        JSONObject rankingList = stData.jsonApiData.GetField("LIST");

        // Without a LIST field the header values are still stored, with m_rankingDataList left
        // unset; any type other than 1 or 2 discards them.
        if (rankingList == null)
        {
            if (m_type == 1)
            {
                m_allRanking = information;
            }
            else if (m_type == 2)
            {
                m_friendRanking = information;
            }
            return;
        }

        // CNT is read from the root object while it is still the main object. It sizes the array,
        // and the loop indexes LIST by this count rather than by the list's own length.
        int rankingCount = GetInt("CNT");

        information.m_rankingDataList = new stResultScoreRankingData[rankingCount];

        for (int rankingID = 0; rankingID < rankingCount; rankingID++)
        {
            SetMainJsonObj(rankingList[rankingID]);
            information.m_rankingDataList[rankingID].m_aolid       = GetInt("AID");
            information.m_rankingDataList[rankingID].m_scoreRank   = GetInt("RANK");
            information.m_rankingDataList[rankingID].m_highScore    = GetInt("SCR");
            information.m_rankingDataList[rankingID].m_userName     = GetString("NAME");
            information.m_rankingDataList[rankingID].m_MemberID     = GetInt("MEMBER");
            information.m_rankingDataList[rankingID].m_photoID      = GetInt("PICTURE");
            information.m_rankingDataList[rankingID].m_userrank     = GetInt("URANK");
        }

        if (m_type == 1)
        {
            m_allRanking = information;
        }
        else if (m_type == 2)
        {
            m_friendRanking = information;
        }
    }
}
