/// <summary>
/// システムシート( 0 )の文言の番号.
/// </summary>
public enum SystemTextIndex
{
	eSYSTEM_87	= 87,		//	ハート( フレンド以外 )
	eSYSTEM_88	= 88,		//	ハート( フレンド )
	eSYSTEM_301	= 301,		//	最終ログイン
	eSYSTEM_302	= 302,		//	分前
	eSYSTEM_303	= 303,		//	時間前
	eSYSTEM_304	= 304,		//	日前
}
