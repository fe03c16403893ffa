/*
 * Holds one set of network request objects for the result screen, indexed by eAccessKind, and
 * starts them through the base manager's access step. Awake registers the instance for GetInst and
 * sets the step to eInit. ReqestScoreRankingAPI stores the ranking type on the shared score
 * ranking request before starting it. The getters and the reset read or clear that same request
 * object, so they see the most recently analysed result for each type.
 */
using UnityEngine;

public class Result_NW_Manager : Network_NW_ManagerBase
{
    public enum eAccessKind
    {
        eGetResultScoreRanking =    0 ,
    };


    private static Result_NW_Manager g_srcInst;
    private eAccessKind m_eAccessKind_Now;

    /// <summary>
    /// Array positions must match the eAccessKind values, because StartAccess and the helper
    /// methods index this array with the enum cast to int; eGetResultScoreRanking is 0.
    /// </summary>
    private Network_NW_Base[] m_scrNetworkList = new Network_NW_Base[]
    {
        new Result_NW_GetScoreRanking()
    };

    public Result_NW_Manager()
    {
    }

    public void Awake()
    {
        g_srcInst = this;
        InitAccess();
    }
    //=========================================================================
    //	Public.
    //=========================================================================
    public static Result_NW_Manager GetInst()
    {
        return g_srcInst;
    }

    //=========================================================================
    //	Private.
    //=========================================================================
    private void InitAccess()
    {
        m_eAccessStep = eAccessStep.eInit;
    }

    //-----------------------------------------------------
    //  通信start
    //-----------------------------------------------------
    public void StartAccess( eAccessKind eKind )
    {
        m_eAccessStep = eAccessStep.eAccess;
        m_eAccessKind_Now = eKind;

        switch( m_eAccessKind_Now )
        {
        case eAccessKind.eGetResultScoreRanking:      SetAccessDelegate( m_scrNetworkList[ (int)m_eAccessKind_Now ] ); break;

        // A kind without a case sets eEnd_Error instead of assigning a delegate, so no request
        // runs for it.
        default:                            m_eAccessStep = eAccessStep.eEnd_Error; break;
        }
    }

    /// <summary>
    /// 通信リザルトランキング
    /// </summary>
    public void ReqestScoreRankingAPI(int type)
    {
        Result_NW_GetScoreRanking netWork = (Result_NW_GetScoreRanking)m_scrNetworkList[(int)eAccessKind.eGetResultScoreRanking];
        netWork.SetParam(type);
        StartAccess(eAccessKind.eGetResultScoreRanking);
    }

    public stResultScorerankingInfo GetFriendRanking()
    {
        Result_NW_GetScoreRanking network = (Result_NW_GetScoreRanking)m_scrNetworkList[(int)eAccessKind.eGetResultScoreRanking];
        return network.GetFriendRnakingInfo();
    }

    public stResultScorerankingInfo GetAllRanking()
    {
        Result_NW_GetScoreRanking network = (Result_NW_GetScoreRanking)m_scrNetworkList[(int)eAccessKind.eGetResultScoreRanking];
        return network.GetAllRnakingInfo();
    }

    public void ResetScoreRankingParam()
    {
        Result_NW_GetScoreRanking network = (Result_NW_GetScoreRanking)m_scrNetworkList[(int)eAccessKind.eGetResultScoreRanking];
        network.ResetParam();
    }
}
