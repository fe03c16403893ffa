/*
 * Singleton front for the purchase history request. Awake registers the instance and resets the
 * access step. GetInfoAPI hands the single network entry to the base class through
 * SetAccessDelegate, and GetInfo reads the parsed list back from that same entry. Callers poll
 * IsAccessEnd from the base class before reading GetInfo.
 */
using UnityEngine;
using Network_NW;

public class PurchaseHistory_NW_Manager : Network_NW_ManagerBase {

	private static PurchaseHistory_NW_Manager	g_srcInst;				// 自身.
	private	eAccessKind							m_eAccessKind_Now;	// 現在の通信種別.

	//ネットワーク群.
	private	Network_NW_Base[]	m_scrNetworkList =  new Network_NW_Base[]
		{
		new PurchaseHistory_NW_GetInfo(),
		};

	/// <summary>
	/// Each value is an index into m_scrNetworkList, so the order here must match the order of the
	/// array's entries.
	/// </summary>
	public enum eAccessKind{
		// 情報取得.
		eGetInfo,
		
	}

	//------------------------------------------------------------------------------------------------------------------.
	/// <summary>
	///  初期化、インスタンス取得	
	/// </summary>
	//==============================================================================.
	public void Awake()
	{
		// GetInst returns the instance whose Awake ran last, and null before any has run.
		g_srcInst = this;
		InitAccess();
	}

	public static PurchaseHistory_NW_Manager GetInst()
	{
		return( g_srcInst );
	}

	public PurchaseHistoryInfo[] GetInfo()
	{
		PurchaseHistory_NW_GetInfo scr = (PurchaseHistory_NW_GetInfo)m_scrNetworkList[ (int)PurchaseHistory_NW_Manager.eAccessKind.eGetInfo ];
		return scr.GetInfo();
	}
	
	//------------------------------------------------------------------------------------------------------------------.
	/// <summary>
	///  通信開始・アクセス告知.
	/// </summary>
	//==============================================================================.
	private void InitAccess()
	{
		m_eAccessStep = eAccessStep.eInit;
	}

	public void StartAccess( PurchaseHistory_NW_Manager.eAccessKind eKind )
	{
		m_eAccessStep = eAccessStep.eAccess;
		m_eAccessKind_Now = eKind;
		switch( m_eAccessKind_Now )
		{
		case eAccessKind.eGetInfo:
			SetAccessDelegate( m_scrNetworkList[ (int)m_eAccessKind_Now ] );
			break;
			
		default:
			// Any kind without a case ends the access as an error instead of sending a request.
			m_eAccessStep = eAccessStep.eEnd_Error;
			break;
		}
	}
	
	//------------------------------------------------------------------------------------------------------------------.
	/// <summary>
	///  インフォメーション取得	
	/// </summary>
	//==============================================================================.
	public void GetInfoAPI()
	{
		StartAccess( eAccessKind.eGetInfo );
	}

}
