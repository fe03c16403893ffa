/// <summary>
/// ポップアップのボタンの種類( PopUpManager.ChangeButtonType )
/// </summary>
public enum eBUTTON_TYPE
{
	NONE = 0,			// ボタン無し
	SELECT,				// はい / いいえ
	CONFIRM,			// OK
	SELECT_SCREEN,		// 画面選択
	UPDATE,				// アップデート
	EVENT_IINEWARUINE,	// イベント いいね / わるいね
}
