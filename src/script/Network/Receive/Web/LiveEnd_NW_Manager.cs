/*
 * Keeps one static instance and starts a request by picking a Network_NW_Base from a fixed list,
 * using the enum value directly as the index, so eSample selects LiveEnd_NW and eMemberRanking
 * selects MemberRanking_NW.
 */
using UnityEngine;

public class LiveEnd_NW_Manager : Network_NW_ManagerBase
{
	/// <summary>
	/// Set in Awake, so GetInst returns null until this component has awoken.
	/// </summary>
	private static LiveEnd_NW_Manager		g_srcInst;
		
	/// <summary>
	/// The order of these values must match m_scrNetworkList, because StartAccess casts the value
	/// to an index.
	/// </summary>
	public enum eAccessKind
	{
		eSample,							// サンプル
		eMemberRanking,						//　個別ランキング
	}
	
	private eAccessKind				m_eAccessKind_Now;
	
	// 通信手段
	private Network_NW_Base[] 		m_scrNetworkList =	new Network_NW_Base[]
	{
		new LiveEnd_NW(),
		new MemberRanking_NW(),
	};
	//=========================================================================
	/**
		コールバック
	 */
	public void Awake()
	{
		g_srcInst = this;
		InitAccess();
	}
	
	//=========================================================================
	/**
		インスタンスの取得

		@return	LiveEnd_NW_Managerのインスタンス
	*/
	public static LiveEnd_NW_Manager GetInst()
	{
		return g_srcInst;
	}
	
	//=========================================================================
	/**
		初期化
	*/
	void	InitAccess()
	{
		m_eAccessStep		= eAccessStep.eInit;
	}
	
	//=========================================================================
	/**
		通信開始

		@param	eKind : 通信種類
	*/
	public	void	StartAccess(eAccessKind eKind)
	{
		m_eAccessStep		= eAccessStep.eAccess;
		m_eAccessKind_Now	= eKind;

		switch(m_eAccessKind_Now)
		{
			case eAccessKind.eSample:
			case eAccessKind.eMemberRanking:
				SetAccessDelegate(m_scrNetworkList[(int)m_eAccessKind_Now]);
				break;
			default:
				// Only values outside the two listed reach this, ending in the error step with no
				// delegate set.
				m_eAccessStep	= eAccessStep.eEnd_Error;
				break;
		}
	}
	
	//=========================================================================
	/**
		リクエスト
	*/
	public void RequestLiveEnd()
	{
		StartAccess( eAccessKind.eSample );
	}
	
	//=========================================================================
	/**
	 * 　個別ランキング
	 */
	public void RequestMemberRanking()
	{
		StartAccess( eAccessKind.eMemberRanking );
	}
}
