/// <summary>
/// 所持しているチケット( 通貨 )の数( CURRENCY_LIST )
/// </summary>
public struct stHaveTicketData
{
	public int	m_currencyId;	// 通貨ID
	public int	m_haveNum;		// 所持数
}
