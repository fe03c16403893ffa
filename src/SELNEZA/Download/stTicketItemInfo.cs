/// <summary>
/// チケット交換の商品情報( ticket_trade_list / special_ticket_trade_list )
/// </summary>
public struct stTicketItemInfo
{
	public int				m_id;			// リスト内の番号
	public int				m_ticketNum;	// 交換に必要なチケット枚数
	public UnitParameter	m_unitParam;	// 交換で手に入るメンバー
	public int				m_photoId;		// 写真ID( 0なら写真なし )
}
