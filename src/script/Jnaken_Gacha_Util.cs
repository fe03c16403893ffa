/*
 * StJankenInfo is the value type copied between the janken requests and the manager. It holds the
 * round's hands, win counts, step and the member won.
 */
using Ionic.Zlib;

public struct StJankenInfo
{
    public JankenHand m_CPU_Hand;
    public JankenJadge m_jadge;
    public int m_totalWin;
    public int m_maxWin;
    public int m_winNum;
    public int m_otoishi;
    public float m_battleTime;
    public int m_jankenType;
    public EJankenStep m_jankenStep;

    public UnitParameter unitParam;
    public NewCharacterInfo	m_newinfo;
    public int              m_SendMailCount;

    /// <summary>
    /// Reset gives known defaults: Choki as the CPU hand, Draw as the judgement, zero counts, the
    /// eNONE step, and a new NewCharacterInfo whose voice array is null.
    /// </summary>
    public void Reset()
    {
        m_CPU_Hand = JankenHand.Choki;
        m_jadge = JankenJadge.Draw;
        m_totalWin = 0;
        m_maxWin = 0;
        m_winNum = 0;
        m_otoishi = 0;
        m_battleTime = 0.0f;
        m_jankenType = 0;
        m_jankenStep = EJankenStep.eNONE; 

        unitParam.Reset();
        m_newinfo = new NewCharacterInfo();
		m_newinfo.m_newVoice	= null;
        m_SendMailCount = 0;
    }
}
