/*
 * Singleton that runs the title screen's API calls. Each eAccessKind value is the index of its
 * request object in m_scrNetworkList. The Request methods call StartAccess, which sets the step to
 * eAccess and hands that object to SetAccessDelegate. SetTutorialStepAPI passes its data to the
 * request object first. GetTutorialData and GetResultType read results back from the same
 * GetTutorialStep_NW instance after its call has finished.
 */
using UnityEngine;

/// <summary>
/// Title画面用ネットワーク管理用クラスへのアクセスクラス(シングルトン).
/// </summary>
public class Title_NW_Manager : Network_NW_ManagerBase {
	/// <summary>
	/// Set in Awake, so GetInst returns null until this component has woken.
	/// </summary>
	private static Title_NW_Manager g_srcInst = null;
	/// <summary>アクセス種別（この種類が増えたらm_scrNetworkListのNew分も増やすこと）</summary>
	public enum eAccessKind {
		/// <summary>
		/// Each value doubles as an array index into m_scrNetworkList, so reordering either list
		/// makes the casts below pick the wrong request type.
		/// </summary>
		eLogin = 0,
		eGetTutorialStep = 1,
		eSetTutorialStep = 2,
		eCheckEvent = 3,
		eTutorialUpdate = 4 // 順番変えないこと
	}

	/// <summary>
	/// Holds the kind of the last call that was started, and is overwritten by each StartAccess.
	/// </summary>
	private eAccessKind m_eAccessKind_Now;							//**< 今回のアクセス主目的
	
	//****************************************************************
	//各処理に応じたクラス(この数増やしたら、eAccessKindの数も増やすこと。)
	private Network_NW_Base[] m_scrNetworkList = new Network_NW_Base[]{new Login_NW(),
		new GetTutorialStep_NW(),
		new SetTutorialStep_NW(),
		new CheckEventMode_NW(),
		new TutorialUpDate_NW()
	};
	
	/// <summary>コンストラクタ</summary>
	public Title_NW_Manager() {
	}
	
	/// <summary>GameObject初期化用関数群</summary>
	public void Awake() {
		g_srcInst = this;
		InitAccess();
	}

	/// <summary>シングルトン.</summary>
	public static Title_NW_Manager GetInst() {
		return g_srcInst;
	}

	public TutorialData[] GetTutorialData() {
		// Results come from the same instance that ran the request, so they are valid only after a
		// GetTutorialStep call.
		var scrGetTutorialStep = (GetTutorialStep_NW)m_scrNetworkList[(int)eAccessKind.eGetTutorialStep];
		return scrGetTutorialStep.GetTutorialData();
	}

	// 取得が成功したかを判定できる値を返す
	public int GetResultType() {
		var api = (GetTutorialStep_NW)m_scrNetworkList[(int)eAccessKind.eGetTutorialStep];
		return api.GetResultType();
	}

	//********************************************************
	//********************************************************
	// 以下はAPIアクセス処理
	//********************************************************
	//********************************************************
	/// <summary>通信開始用のStep分け処理Initial</summary>
	private void InitAccess() {
		m_eAccessStep = eAccessStep.eInit;
	}

	/// <summary>通信開始用のStep分け処理</summary>
	/// <param name="eKind">アクセス種別</param>
	public void StartAccess(eAccessKind eKind) {
		// The step is set to eAccess before the kind is checked, and a kind outside the five cases
		// turns it into eEnd_Error with no request started.
		m_eAccessStep = eAccessStep.eAccess;

		m_eAccessKind_Now = eKind;
		switch(m_eAccessKind_Now) {
		case eAccessKind.eLogin:
		case eAccessKind.eGetTutorialStep:
		case eAccessKind.eSetTutorialStep:
		case eAccessKind.eCheckEvent:
		case eAccessKind.eTutorialUpdate:
			SetAccessDelegate(m_scrNetworkList[(int)m_eAccessKind_Now]);
			break;
		default:
			m_eAccessStep = eAccessStep.eEnd_Error;
			return;
		}
	}

	/// <summary>
	/// ログインリクエスト指示用.
	/// </summary>
	public void RequestLogin()
	{
		StartAccess(eAccessKind.eLogin);
		return;
	}

	/// <summary>
	/// tutorial_step取得リクエスト指示用.
	/// </summary>
	public void GetTutorialStepListAPI()
	{
		StartAccess(eAccessKind.eGetTutorialStep);
		return;
	}

	/// <summary>
	/// tutorial_step更新リクエスト指示用.
	/// </summary>
	public void SetTutorialStepAPI(TutorialData data)
	{
		// Parameters go into the shared request object before the access starts, so it builds its
		// form from this data.
		var scriptSetClearStage = (SetTutorialStep_NW)m_scrNetworkList[(int)eAccessKind.eSetTutorialStep];
		scriptSetClearStage.SetParam(data);
		
		StartAccess(eAccessKind.eSetTutorialStep);
		return;
	}

	/// <summary>
	/// イベントチェックリクエスト指示用.
	/// </summary>
	public void RequestCheckEvent()
	{
		StartAccess(eAccessKind.eCheckEvent);
		return;
	}

	/// <summary>
	/// tutorial_update指示用.
	/// </summary>
	public void RequestTutorialUpdate()
	{
		StartAccess(eAccessKind.eTutorialUpdate);
		return;
	}
}
