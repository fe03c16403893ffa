/// <summary>
/// テキストファイル( シート )の呼び名( 番号は SystemGlobalText のシート番号 )
/// </summary>
public enum eTEXT
{
	eSYSTEM = 0,	// システム
	eMESSAGE = 3,	// メッセージ( 入力画面などの確認・エラー )
}
