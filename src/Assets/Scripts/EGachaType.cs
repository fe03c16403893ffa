/// <summary>
/// ガチャの引き方( gacha_normal の gacha_type としてサーバーへ送る )
/// </summary>
public enum EGachaType
{
	eNORMAL		= 1,	// 1回引き
	e10TIMES	= 2,	// 10連
}
