/// <summary>
/// ポップアップの動作モード
/// </summary>
public enum eMODE
{
	SINGLE = 0,		// 1枚のテキスト
	TEXT_LIST,		// テキストのリストを順に表示
}
