// 通信クラス( ByeChara_NW_* )は中の構造体を Common_Struct. を付けずに使うので、全体から見えるようにする
global using static Common_Struct;

/// <summary>
/// 通信で共通に使う構造体
/// </summary>
public static class Common_Struct
{
	/// <summary>
	/// 卒業によるチケット獲得状態( character_ticket )
	/// </summary>
	public struct stTicketInfo
	{
		public int	m_index;	// リスト内の番号
		public int	m_ticket;	// 獲得できるチケット数
		public int	m_heart;	// 獲得できるハート数
	}

	/// <summary>
	/// 卒業( お別れ )の報酬( character_remove )
	/// </summary>
	public struct stByeCharaRewardInfo
	{
		public int	m_getTicket;	// 獲得したチケット数
		public int	m_getHeart;		// 獲得したハート数
	}
}
