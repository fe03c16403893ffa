/// <summary>
/// ライブの評価ランク( ScoreControl.ResultRank の値 )
/// </summary>
public static class RANK
{
	public const int SS		= 0;
	public const int S		= 1;
	public const int A		= 2;
	public const int B		= 3;
	public const int C		= 4;
	public const int SSS	= 5;	// ResultRank は返さない
}
