/// <summary>
/// アイテムの種類
/// </summary>
public enum EItemType
{
	ETC = 0,
	CARD,
	eCONSUME,
	eMEMBER,
	eUNIT,
}
