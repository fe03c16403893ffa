/// <summary>
/// SystemGlobalText.GetText で引くテキストのシート( ファイル番号 )
/// </summary>
public enum TableKey
{
	MEMBER			= 4,	// メンバー名
	REAL_CARD_TYPE	= 9,	// 衣装( バリエーション )名
	CHARA_KIND		= 10,	// アクセサリ名
}
