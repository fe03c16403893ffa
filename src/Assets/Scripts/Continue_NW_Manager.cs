/*
 * Scene singleton that starts the continue request. Awake publishes the instance for GetInst and
 * sets the step to init. RequestContinue, or StartAccess directly, sets the step to access and
 * passes the matching Network_NW_Base from m_scrNetworkList to SetAccessDelegate.
 */
using UnityEngine;

public class Continue_NW_Manager : Network_NW_ManagerBase
{
	public enum eAccessKind
	{
		eSample = 0,
	};
	
	//アクセスクラス
	Network_NW_Base[] m_scrNetworkList = new Network_NW_Base[]
	{
		new Continue_NW(),
	};

	//外部からアクセスするためのスタティック変数
	static Continue_NW_Manager g_srcInst = null;

	//ローカル変数
	//今のアクセス情報
	eAccessKind m_eAccessKind_Now = eAccessKind.eSample;

	//-----------------------------------------------
	//以下よりメソッド
	//-----------------------------------------------
	//環境構築
	//既にインスタンス化されている場合上書き消滅させる
	public void Awake()
	{
		//外部インターフェース用スタティック変数
		g_srcInst = this;

		//初期化
		InitAccess();
	}

	//インスタンス取出し
	public static Continue_NW_Manager GetInst()
	{
		return g_srcInst;
	}

	//-----------------------------------------------
	//アクセス準備
	void InitAccess()
	{
		m_eAccessStep = eAccessStep.eInit;
	}

	//アクセス開始
	public void StartAccess(eAccessKind eKind)
	{
		m_eAccessStep = eAccessStep.eAccess;
		m_eAccessKind_Now = eKind;
		
		// The enum value doubles as the list index, so eSample (0) selects the single Continue_NW
		// entry.
		switch( m_eAccessKind_Now )
		{
			case eAccessKind.eSample :
			{
				SetAccessDelegate( m_scrNetworkList[ (int)m_eAccessKind_Now ] );
				break;
			}
			
			default :
			{
				// A kind without a case ends in the error step, and no request is made.
				m_eAccessStep = eAccessStep.eEnd_Error;
				break;
			}
		}
	}

	//通常モード
	public void RequestContinue()
	{
		StartAccess( eAccessKind.eSample );
	}
	
};
