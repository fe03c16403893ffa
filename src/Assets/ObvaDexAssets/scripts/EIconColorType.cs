/// <summary>
/// リズムアイコンの色
/// </summary>
public enum EIconColorType
{
	eCOLOR_TYPE_RED = 0,
	eCOLOR_TYPE_BLUE,
	eCOLOR_TYPE_GREEN,
	eCOLOR_TYPE_YELLOW,
	eCOLOR_TYPE_PURPRE,
}
