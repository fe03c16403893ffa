/// <summary>
/// キャラ一覧の絞り込み( 絞り込みウィンドウのボタン番号 )
/// </summary>
public enum enFirterType
{
	enIgnore = -1,		// 未選択
	enNone = 0,			// 絞り込み無し
	enOnlyRed,			// 属性( 1～ )
	enOnlyBlue,
	enOnlyGreen,
	enOnlyYellow,
	enOnlyPurple,
	enOnlyOshimen,
	enOnlyAzuki,
	enOnlyRare1 = 8,	// レア度( 番号 - 8 + 1 )
	enOnlyRare2,
	enOnlyRare3,
	enOnlyRare4,
	enOnlyRare5,
	enOnlyRare6,
	enOnlyRare7,
	enOnlyRare8,
	enOnlyRare9,
	enUnderRare3,
	enOverRare4,
}
