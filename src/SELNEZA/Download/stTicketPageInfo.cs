/// <summary>
/// 特別チケット交換のページ情報( special_ticket_trade_list の TLIST )
/// </summary>
public struct stTicketPageInfo
{
	public int					m_currencyID;	// 交換に使うチケットの通貨ID
	public string				m_bannerURL;	// バナー画像のパス
	public int					m_ticketCount;	// 所持チケット枚数
	public stTicketItemInfo[]	m_itemList;		// 交換できる商品一覧
}
