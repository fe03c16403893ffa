/*
 * Runs the janken API requests through one shared access flow in the base class. Each request
 * object sits in m_scrNetworkList at the index of its eAccessKind value. The public request
 * methods set that object's inputs, then StartAccess hands the object to the base class with
 * SetAccessDelegate. The result getters cast the same entries to read what their Analysis left
 * behind. Awake publishes the instance for GetInst.
 */
using UnityEngine;

//じゃんけんガチャの情報をサーバーから取得してくるクラス。
//オブジェクトにアタッチする
public class JankenGacha_NW_Manager : Network_NW_ManagerBase
{
	//定数・列挙定義
	public enum eAccessKind
	{
		eJankenStart = 0,
        eJankenJadge,
        eJankenBattle,
        eJankenStop,
        eJankenScore
	};

	//静的メンバ変数定義
	static private JankenGacha_NW_Manager	g_srcInst;

	//メンバ変数定義
	eAccessKind				m_eAccessKind_Now;
	/// <summary>
	/// The order must match eAccessKind: Start 0, Jadge 1, Battle 2, Stop 3, Score 4. The getters
	/// and setup methods cast by that index, so a mismatch throws an InvalidCastException.
	/// </summary>
	Network_NW_Base[] m_scrNetworkList	= new Network_NW_Base[]{
		new JankenGacha_NW_JankenStart(),
		new JankenGacha_NW_Jadge(),
		new JankenGacha_NW_JankenBattle(),
		new JankenGacha_NW_JankenStop(),
		new JankenGacha_NW_JankenScore()
	};

	//メソッド定義
	public void Awake()
	{
		//静的初期化
		g_srcInst = this;

		//アクセス可能に
        InitAccess();
	}

	//静的メソッド定義
	static public JankenGacha_NW_Manager GetInst()
	{
		// Returns null until some instance's Awake has run. If there are several instances, the
		// last one to wake is returned.
		return g_srcInst;
	}

    public stJankenVsMemberInfo GetVSMember()
	{
		JankenGacha_NW_JankenStart female = (JankenGacha_NW_JankenStart)m_scrNetworkList[(int)eAccessKind.eJankenStart];
		return female.GetVsMemberInfo();
	}

    public StJankenInfo GetJankenJadgeResult()
    {
        JankenGacha_NW_Jadge female = (JankenGacha_NW_Jadge)m_scrNetworkList[(int)eAccessKind.eJankenJadge];
        return female.GetJankenResult();
    }

    public StJankenInfo GetJankenBattleResult()
    {
        JankenGacha_NW_JankenBattle female = (JankenGacha_NW_JankenBattle)m_scrNetworkList[(int)eAccessKind.eJankenBattle];
        return female.GetJankenInfo();
    }

    public StJankenInfo GetJankenStopResult()
    {
        JankenGacha_NW_JankenStop female = (JankenGacha_NW_JankenStop)m_scrNetworkList[(int)eAccessKind.eJankenStop];
        return female.GetJankenInfo();
    }

    public StJankenInfo GetJankenScoreResult()
    {
        JankenGacha_NW_JankenScore female = (JankenGacha_NW_JankenScore)m_scrNetworkList[(int)eAccessKind.eJankenScore];
        return female.GetJankenResult();
    }

	//アクセス状態を初期化するメソッド
	void InitAccess()
	{
		//状態をリセット
		m_eAccessStep = eAccessStep.eInit;
	}

	//アクセスを開始するメソッド
	//APIアクセスする情報をセットした後にコールすこと
	public void StartAccess(eAccessKind eKind)
	{
		// The step is set to eAccess before the switch so that the default branch can overwrite it
		// with the error step.
		m_eAccessStep		= eAccessStep.eAccess;
		m_eAccessKind_Now	= eKind;

		switch(m_eAccessKind_Now)
		{
		case eAccessKind.eJankenStart:
			SetAccessDelegate(m_scrNetworkList[(int)eAccessKind.eJankenStart]);
			break;
		case eAccessKind.eJankenJadge:
            SetAccessDelegate(m_scrNetworkList[(int)eAccessKind.eJankenJadge]);
			break;
		case eAccessKind.eJankenBattle:
            SetAccessDelegate(m_scrNetworkList[(int)eAccessKind.eJankenBattle]);
			break;
		case eAccessKind.eJankenStop:
            SetAccessDelegate(m_scrNetworkList[(int)eAccessKind.eJankenStop]);
			break;
		case eAccessKind.eJankenScore:
            SetAccessDelegate(m_scrNetworkList[(int)eAccessKind.eJankenScore]);
            break;

			
		// This branch is reached only with a value cast from an int outside the enum, and no
		// delegate is set.
		default:
			//存在しないAPI処理がよばれたら、、、
			m_eAccessStep = eAccessStep.eEnd_Error;
			break;
			
		};
	}

	public void JankenStart()
	{
        StartAccess(eAccessKind.eJankenStart);
    }

	/// <summary>
	/// The info is copied into the request object here, so later changes to the caller's variable
	/// do not reach the request. The updated result comes back through GetJankenJadgeResult.
	/// </summary>
	public void JankenJadge(JankenHand janken, ref StJankenInfo info)
    {
        JankenGacha_NW_Jadge	female	= (JankenGacha_NW_Jadge)m_scrNetworkList[(int)eAccessKind.eJankenJadge];
        female.SetParam(janken);
        female.SetJankenInfo(ref info);
        StartAccess(eAccessKind.eJankenJadge);
    }

    public void JankenBattle(KoubouInput input, ref StJankenInfo info)
    {
        JankenGacha_NW_JankenBattle female = (JankenGacha_NW_JankenBattle)m_scrNetworkList[(int)eAccessKind.eJankenBattle];
        female.Set(input);
        female.SetJankenInfo(ref info);
        StartAccess(eAccessKind.eJankenBattle);
    }

    public void JankenStop(ref StJankenInfo info)
    {
        JankenGacha_NW_JankenStop female = (JankenGacha_NW_JankenStop)m_scrNetworkList[(int)eAccessKind.eJankenStop];
        female.SetJankenInfo(ref info);
        StartAccess(eAccessKind.eJankenStop);
    }

    public void JankenScore()
    {
        StartAccess(eAccessKind.eJankenScore);
    }

}
