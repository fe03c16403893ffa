/// <summary>
/// キャラ一覧の絞り込み
/// </summary>
public enum enFirterType
{
	enNone = 0,
	enOnlyRare,
	enOnlyRare1,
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
	enOnlyRed,
	enOnlyBlue,
	enOnlyGreen,
	enOnlyYellow,
	enOnlyPurple,
	enOnlyAzuki,
	enOnlyOshimen,
	enIgnore,
}
