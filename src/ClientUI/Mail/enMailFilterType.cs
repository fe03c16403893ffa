/// <summary>
/// メールの絞込み種別(絞込み列の選択位置)
/// </summary>
public enum enMailFilterType
{
	enIgnore = -1,	// 未選択
	enAll = 0,		// 全て
	enPresent,		// プレゼント
	enInfo,			// お知らせ
}
