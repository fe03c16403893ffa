/// <summary>
/// ライブのランク(ScoreControl.ResultRank の値、OutputResultData.rank)
/// </summary>
public static class RANK
{
	public const int SSS	= -1;	// SSの上(ScoreControlは出さない)
	public const int SS		= 0;
	public const int S		= 1;
	public const int A		= 2;
	public const int B		= 3;
	public const int C		= 4;
}
