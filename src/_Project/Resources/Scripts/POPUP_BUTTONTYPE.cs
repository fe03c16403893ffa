/// <summary>
/// ポップアップのボタンの種類の呼び名( 値は eBUTTON_TYPE )
/// </summary>
public enum POPUP_BUTTONTYPE
{
	KETTEI = eBUTTON_TYPE.SELECT,	// 決定 / いいえ
}
