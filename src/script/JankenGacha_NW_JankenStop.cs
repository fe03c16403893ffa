using UnityEngine;

/// <summary>
/// Tells the janken_stop API to end the current janken run and parses the reply into a
/// StJankenInfo. The reply carries the win counts, the member won and the CPU hand. The manager
/// passes in a copy of the current info through SetJankenInfo, and GetJankenInfo returns the
/// updated copy.
/// </summary>
public class JankenGacha_NW_JankenStop : Network_NW_Base {
    //メンバ変数
    private StJankenInfo  m_result;

	//初期化
	protected override void InitNetwork()
	{
		SetApiName("janken_stop");
    }

    public void SetJankenInfo(ref StJankenInfo info)
    {
        m_result = info;
    }

    public StJankenInfo GetJankenInfo()
    {
        return m_result;
    }


    protected override void SetFormParam()
	{
        AddField ("api_ver", string.Empty + GameDefine.sc_iAPIVersion);
		AddField ("page", "janken");
		AddField ("func", "janken_stop");
		AddField ("aol_id", GameStateManager.GetAolId());
        AddField("platform", GameDefine.GetPlatForm());
    }

    protected override void Analysis(stReceivedApiData stData)
    {
        //エラー時は終了
        if (IsApiStatusError(stData.iApiStatus)) return;

        // Fields the reply does not carry, such as m_jadge, m_otoishi and m_battleTime, keep the
        // values passed in through SetJankenInfo.
        SetMainJsonObj(stData.jsonApiData);
        m_result.m_totalWin       = GetInt("TOTAL_WIN");
        m_result.m_maxWin         = GetInt("MAX_WIN");
        m_result.m_winNum         = GetInt("WIN_COUNT");
        m_result.m_jankenType     = GetInt("JANKEN_TYPE");
        m_result.m_jankenStep     = (EJankenStep)GetInt("JANKEN_STEP");

        m_result.unitParam.id     = GetInt("MEMBER_ID");
        m_result.unitParam.kind   = GetInt("VARIATION_ID");
        m_result.unitParam.accessory = GetInt("ACCESSORY_ID");
        m_result.unitParam.perf   = GetInt("PERFORMANCE");
        m_result.unitParam.ment   = GetInt("MENTAL");
        m_result.unitParam.growth_average   = GetInt("GROWTH_AVERAGE");
        m_result.unitParam.attr   = GetInt("ATTRIBUTE");
        m_result.unitParam.uniqSkilID  = GetInt("SKILL_NAME");
        m_result.unitParam.skillEffect = GetInt("SKILL_EFFECT");
        m_result.unitParam.skillTrigger= GetInt("SKILL_TRIGGER");
        m_result.unitParam.rarity      = GetInt("RARITY");
        m_result.unitParam.evoNum      = GetInt("EVOL_COUNT");
        // Reduces JOIN_RESULT to a count: 1 when it equals eJoinMail, otherwise 0.
        m_result.m_SendMailCount       = (GetInt("JOIN_RESULT") == (int)EJoinMemberResult.eJoinMail) ? 1 : 0;
        m_result.m_CPU_Hand            = (JankenHand)GetInt("CPU_HAND") ;
    }
}
