/// <summary>
/// プレゼント( ITEM_DATA.ItemType )の種類
/// </summary>
public enum PresentItemType
{
	CHARACTER = 2,	// キャラクター( 立ち絵を出す )
}
