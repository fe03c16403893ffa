// 卒業によるネットワーク通信を司るクラス
public class ByeChara_NW_Manager : Network_NW_ManagerBase
{
	// ここで必要な通信クラスを列挙する
	public enum eAccessKind
	{
		// 卒業通信
		eByeChara,
		// 卒業によるチケット獲得状態の取得通信
		eGetCharaTicketInfo,
	}
	
	// 自分自身を格納する変数
	private static ByeChara_NW_Manager	g_srcInst;
	// 呼ばれた通信情報を一時的に格納しておくための変数
	private eAccessKind m_eAccessKind_Now;
	// 通信の実体クラスクラスを格納しておく配列（eAccessKindと同じ順番になるように配置する）
	private Network_NW_Base[] m_scrNetworkList = new Network_NW_Base[]
	{
		new ByeChara_NW_ByeChara(),
		new ByeChara_NW_GetCharaTicketList(),
	};
	
	// 親クラスで無効にしたのでメソッド化する
	public void Awake()
	{
		// 自分の情報を記憶する
		g_srcInst = this;

		// 初期化
		InitAccess();
	}
	
	// インスタンスの取得
	public static ByeChara_NW_Manager GetInst()
	{
		// Returns the instance stored by the latest Awake, or null before any Awake has run.
		return g_srcInst;
	}

	/// <summary>
	/// 卒業によるチケット獲得状態の取得
	/// </summary>
	/// <returns> チケット獲得状態情報配列 </returns>
	public Common_Struct.stTicketInfo[] GetCharaTicketInfoList()
	{
		// The cast relies on m_scrNetworkList keeping the same order as eAccessKind.
		ByeChara_NW_GetCharaTicketList scrData = (ByeChara_NW_GetCharaTicketList)m_scrNetworkList[(int)eAccessKind.eGetCharaTicketInfo];
		return scrData.GetTicketInfoList();
	}

	/// <summary>
	/// 卒業結果情報取得
	/// </summary>
	/// <returns> 卒業結果情報 </returns>
	public Common_Struct.stByeCharaRewardInfo GetByeCharaRewardInfo()
	{
		ByeChara_NW_ByeChara scrData = (ByeChara_NW_ByeChara)m_scrNetworkList[(int)eAccessKind.eByeChara];
		return scrData.GetByeCharaRewardInfo();
	}
	
	// 初期化
	private void InitAccess()
	{
		// Resets only the step; the access kind stays as it was.
		m_eAccessStep = eAccessStep.eInit;
	}

	// 通信の開始命令
	public void StartAccess(eAccessKind eKind)
	{
		// 最初に通信状態に移行する
		m_eAccessStep = eAccessStep.eAccess;
		
		// 指示された通信の種類を記憶する
		m_eAccessKind_Now = eKind;

		// 次に通信クラスに通信内容の実行を移譲する
		switch(m_eAccessKind_Now)
		{
		case eAccessKind.eByeChara:				// 卒業通信
		case eAccessKind.eGetCharaTicketInfo:	// 卒業によるチケット獲得状態の取得通信
			// Both kinds take the entry whose array index equals the enum value and hand it to the
			// base class to run.
			SetAccessDelegate(m_scrNetworkList[(int)m_eAccessKind_Now]);
			break;
			
		// Reached only by values outside eAccessKind, which end the access as an error without
		// sending a request.
		default:
			// サポートしていない通信要求だったので、エラー扱い
			m_eAccessStep = eAccessStep.eEnd_Error;
			break;
		}
	}

	/// <summary>
	/// 卒業によるお別れ
	/// </summary>
	/// <param name="param"> お別れメンバーID </param>
	public void ByeCharaAPI(int[] param)
	{
		// お別れメンバー情報をセットする
		ByeChara_NW_ByeChara scrData = (ByeChara_NW_ByeChara)m_scrNetworkList[(int)eAccessKind.eByeChara];
		// The member IDs are stored first, so the request that StartAccess launches carries them.
		scrData.SetOwakareChara(param);
		// ネットワーク開始
		StartAccess(eAccessKind.eByeChara);
	}

	/// <summary>
	/// 卒業によるチケット獲得状態の取得
	/// </summary>
	public void GetCharaTicketInfoAPI()
	{
		// ネットワーク開始
		StartAccess(eAccessKind.eGetCharaTicketInfo);
	}
}
