/// <summary>
/// ガチャ画面右上に出すチケット情報( gacha_list のプラグイン GACHA_TICKET_UI )
/// </summary>
public struct stSelnezaTicketUIInfo
{
	public string	m_description;		// 表示する文言
	public int		m_count;			// 所持枚数
	public int[]	m_selnezaIDList;	// 表示対象のガチャIDリスト
}
