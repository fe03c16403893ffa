/// <summary>
/// ガシャの消費通貨ID( stSelnezaCostData.m_primaryCurrencyId / m_secondaryCurrencyId )
/// ( 100以上はチケット )
/// </summary>
public enum enGameCurrencyType
{
	eGameCurrencyType_EXPENDABLE_CURRENCY	= 1,	// 石
	etGameCurrencyType_BLUE_STONE			= 60,	// 青い石( 足りない時の通貨が無ければ消費確認を出す )
}
