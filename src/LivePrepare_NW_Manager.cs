/*
 * Runs the live-preparation network accesses. Awake stores the instance for GetInst and sets the
 * access step to init. StartAccess, which RequestLpDecrement calls, sets the step to access and
 * hands the matching request object to the base class through SetAccessDelegate.
 */
using UnityEngine;
using DG.Tweening;

public class LivePrepare_NW_Manager : Network_NW_ManagerBase {

	// アクセス種別
	public enum eAccessKind {
		eLpDecrement = 0,
	};
	
	// クラスのインスタンス
	private static LivePrepare_NW_Manager g_srcInst;
	
	// アクセス管理
	private eAccessKind m_eAccessKind_Now;
	
	// HTTPアクセス生成
	private Network_NW_Base[] m_scrNetworkList = new Network_NW_Base[]{
		new LivePrepare_NW_LpDecrement(),
	};
	
	public LivePrepare_NW_Manager() {

	}
	
	// クラスのインスタンス取得
	public static LivePrepare_NW_Manager GetInst() {
		return( g_srcInst );
	}

	// Use this for initialization
	new public void Awake () {
		g_srcInst = this;
		InitAccess();
	}

	// 通信初期化
	private void InitAccess() {
		m_eAccessStep = eAccessStep.eInit;
	}

	// アクセス開始
	public void StartAccess( eAccessKind eKind ) {
		m_eAccessStep = eAccessStep.eAccess;
		m_eAccessKind_Now = eKind;
		
		// 利用するHTTPアクセスのシミュレータを登録
		switch( m_eAccessKind_Now ){
			case( eAccessKind.eLpDecrement ):
				// ライブパート詳細情報 取得
				SetAccessDelegate( m_scrNetworkList[ (int)m_eAccessKind_Now ] );
				break;
			default:
				// Any kind without a case registers no request and puts the step straight into the
				// error end state.
				m_eAccessStep = eAccessStep.eEnd_Error;
				break;
		}	
	}

	// HPの減少
	public void RequestLpDecrement() {
		StartAccess( eAccessKind.eLpDecrement );
	}

}
