/// <summary>
/// ガチャ1回分の消費通貨( gacha_list の COST )
/// </summary>
public struct stSelnezaCostData
{
	public int	m_useStone;				// 1回引くときの消費数
	public int	m_continueUseStone;		// 10連で引くときの消費数
	public int	m_primaryCurrencyId;	// 消費する通貨ID( 100以上はチケット )
	public int	m_secondaryCurrencyId;	// 足りない時に使う通貨ID( 0ならなし )
}
