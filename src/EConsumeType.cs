/// <summary>
/// 消費( 報酬 )するものの種類
/// </summary>
public enum EConsumeType
{
	eSTONE = 1,
	ePAYSTONE,
	eHEART,
	eTICKET,
	GOLD,
	AP_FREE_GOLD,
	FRIENDSHIP,
	SP,
	SP_TICKET,
	STONE,
	STONE_FREE,
	GIFT_TICKET,
}
