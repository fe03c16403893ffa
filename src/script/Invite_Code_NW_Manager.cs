/*
 * Sends an invite code to the server through a single API object. CodeInputAPI stores the code in
 * m_InputCodeAPI and then starts the access, which hands that object to the base class through
 * SetAccessDelegate. GetResult later reads the outcome from the same object.
 */
using UnityEngine;

//招待コードの情報をサーバーへ送るクラス。
//オブジェクトにアタッチする
public class Invite_Code_NW_Manager : Network_NW_ManagerBase {
	//定数・列挙定義
	public enum eAccessKind {
		eCodeInput = 0
	};

	//静的メンバ変数定義
	static private Invite_Code_NW_Manager	g_srcInst;

	//メンバ変数定義
	eAccessKind				m_eAccessKind_Now;
	Invite_Code_NW_CodeInput	m_InputCodeAPI		= new Invite_Code_NW_CodeInput();

	//メソッド定義
	public void Awake()
	{
		//静的初期化
		g_srcInst = this;

		//アクセス可能に
		InitAccess();
	}

	//静的メソッド定義
	static public Invite_Code_NW_Manager GetInst()
	{
		return g_srcInst;
	}

	public ECheckInviteCode GetResult() {
		return m_InputCodeAPI.GetResult();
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
		m_eAccessStep = eAccessStep.eAccess;

		m_eAccessKind_Now = eKind;
		switch(m_eAccessKind_Now) {
		case eAccessKind.eCodeInput:
			SetAccessDelegate(m_InputCodeAPI);
			break;
		// This branch is reached only with a value cast from an int outside the enum. The access
		// then ends in the error step and no delegate is set.
		default:
			m_eAccessStep = eAccessStep.eEnd_Error;
			break;
		}
	}

	public void CodeInputAPI(string code) {
		m_InputCodeAPI.SetParams(code);
		StartAccess(eAccessKind.eCodeInput);
	}
}
