/// <summary>
/// SystemGlobalText のシート番号( ニックネーム入力画面の呼び名 )
/// </summary>
public enum eTEXT
{
	eSYSTEM		= 0,	// システム文言
	eMESSAGE	= 3,	// 初回起動・チュートリアルのメッセージ( 推しメン選択のポップアップと同じシート )
}
