/// <summary>
/// ポイント交換の景品の種類( ITEM_DATA.ItemType )
/// </summary>
public enum E_ITEM_TYPE
{
	ITEM		= 1,	// アイテム
	CHARACTER	= 2,	// メンバー
}
