/*
 * Routes the group event requests through one shared manager. Awake publishes the instance for
 * GetInst, and a fixed array holds one request object per eAccessKind, indexed by the enum value.
 * Each API wrapper stores its parameter on the matching object and then calls StartAccess.
 * StartAccess marks the access as running and hands that object to SetAccessDelegate. The getters
 * read the parsed result back from the same object. Only one kind is tracked as current, so
 * starting another access overwrites m_eAccessKind_Now.
 */
using UnityEngine;

// 劇場選択で使用する通信
/// <summary>
/// 通信マネージャ
/// 同時通信のテストの為アクセスを細分化しています
/// </summary>
public class GroupEvent_NW_Manager : Network_NW_ManagerBase
{
	// 種類の定義
	public enum eAccessKind
	{
		/// <summary>
		/// The values must stay in the same order as m_scrNetworkList, because each kind is cast to
		/// an index into it. eKick is 5, and a mismatch would make a wrapper's cast throw.
		/// </summary>
		eList,
		eInEvent,
		eTheaterDetail,
		eEventRanking,
		eOutEvent,
		eKick,	//抜刀一
	}

	#region 変数
	// インスタンスゲッター追加
	private static GroupEvent_NW_Manager g_srcInst;

	// 現在のアクセス種別
	eAccessKind		m_eAccessKind_Now;

	//! 通信スクリプト保持配列
	Network_NW_Base[]	m_scrNetworkList = new Network_NW_Base[] {
		new GroupEvent_NW_GetList(),		//0		
		new GroupEvent_NW_InEvent(),				//1
		new GroupEvent_NW_TheaterDetail(),	//2
		new GroupEvent_NW_Ranking(),//3
		new GroupEvent_NW_OutEvent(),		//4
		new GroupEvent_NW_Kick(),		//5
	};
	#endregion

	#region GetSetメソッド
	public void Awake()
	{
		// A later Awake replaces the instance, and GetInst returns null until one has run.
		g_srcInst = this;
		InitAccess();
	}

	// インスタンス取得
	public static GroupEvent_NW_Manager GetInst()
	{
		return g_srcInst;
	}

	//! 初期化
	private void InitAccess()
	{
		m_eAccessStep = eAccessStep.eInit;
	}
	#endregion

	#region 通信メソッド
	/// <summary>
	/// 通信開始
	/// </summary>
	/// <param name='eKind'>
	/// 使用する通信
	/// </param>
	public void StartAccess(eAccessKind eKind)
	{
		m_eAccessStep = eAccessStep.eAccess;		// アクセス開始

		// 通常処理
		m_eAccessKind_Now = eKind;
		// All six defined kinds share one branch. Only a value cast from an int outside the enum
		// reaches the default case and ends as eEnd_Error.
		switch( m_eAccessKind_Now ){
		case eAccessKind.eList:
		case eAccessKind.eInEvent:
		case eAccessKind.eTheaterDetail:
		case eAccessKind.eEventRanking:
		case eAccessKind.eOutEvent:
		case eAccessKind.eKick:
			SetAccessDelegate( m_scrNetworkList[(int)m_eAccessKind_Now] );
			break;
		default:
			m_eAccessStep = eAccessStep.eEnd_Error;
			break;
		}
	}

	//劇場一覧取得
	public void GroupEventListAPI( E_GROUPEVENT_TYPE type )
	{
		GroupEvent_NW_GetList scp = (GroupEvent_NW_GetList)m_scrNetworkList[(int)eAccessKind.eList];
		scp.SetFilterType( type );
		StartAccess( eAccessKind.eList );
	}

	//検索ID
	public void SetSearchID( int id = 0 ){
		// Only stores the ID. It takes effect on the next GroupEventListAPI call and stays for
		// later ones, and calling with no argument resets it to 0.
		GroupEvent_NW_GetList scp = (GroupEvent_NW_GetList)m_scrNetworkList[(int)eAccessKind.eList];
		scp.SetFilterID( id );
	}

	public TheaterData GetTheaterData(){
		GroupEvent_NW_GetList scp = (GroupEvent_NW_GetList)m_scrNetworkList[(int)eAccessKind.eList];
		return scp.GetTheaterData();
	}

	//劇場詳細取得
	public TheaterDatailData GetTheaterDetailData(){
		GroupEvent_NW_TheaterDetail scp = (GroupEvent_NW_TheaterDetail)m_scrNetworkList[(int)eAccessKind.eTheaterDetail];
		return scp.GetTheaterDetailData();
	}

	//イベント参加開始
	public void InEventAPI( int id )
	{
		GroupEvent_NW_InEvent scp = (GroupEvent_NW_InEvent)m_scrNetworkList[(int)eAccessKind.eInEvent];
		scp.SetId( id );
		StartAccess( eAccessKind.eInEvent );
	}

	//イベント撤退
	public void OutEventAPI( int id )
	{
		GroupEvent_NW_OutEvent scp = (GroupEvent_NW_OutEvent)m_scrNetworkList[(int)eAccessKind.eOutEvent];
		scp.SetId( id );
		StartAccess( eAccessKind.eOutEvent );
	}

	//イベント劇場詳細
	public void GroupEventDetailAPI( )
	{
		// Takes no parameter, because the detail request sends only the common fields.
		StartAccess( eAccessKind.eTheaterDetail );
	}
	
	//ランキングデータ取得
	public EventRankingInfo GetEventRankingInfo(){
		GroupEvent_NW_Ranking scp = (GroupEvent_NW_Ranking)m_scrNetworkList[(int)eAccessKind.eEventRanking];
		return scp.GetRankInfo();
	}

	//! アピに入るための結果の取得
	public E_GROUPEVENT_IN_RESULT GetInResult()
	{
		GroupEvent_NW_InEvent scp = (GroupEvent_NW_InEvent)m_scrNetworkList[(int)eAccessKind.eInEvent];
		return scp.GetResult();
	}

	//! アピから撤退するための結果の取得
	public E_GROUPEVENT_OUT_RESULT GetOutResult()
	{
		GroupEvent_NW_OutEvent scp = (GroupEvent_NW_OutEvent)m_scrNetworkList[(int)eAccessKind.eOutEvent];
		return scp.GetResult();
	}

	//! ランキング情報の取得
	public void GroupEventRanking( int page )
	{
		GroupEvent_NW_Ranking scp = (GroupEvent_NW_Ranking)m_scrNetworkList[(int)eAccessKind.eEventRanking];
		scp.SetPage( page );
		StartAccess( eAccessKind.eEventRanking );
	}

	//! 抜刀情報の取得
	public void GroupEventKick( int[] member )
	{
		GroupEvent_NW_Kick scp = (GroupEvent_NW_Kick)m_scrNetworkList[(int)eAccessKind.eKick];
		scp.SetMember( member);
		StartAccess( eAccessKind.eKick );
	}

	//抜刀結果
	public int GetKickResult(){
		GroupEvent_NW_Kick scp = (GroupEvent_NW_Kick)m_scrNetworkList[(int)eAccessKind.eKick];
		return scp.m_result;
	}
	#endregion
}
