/// <summary>
/// メールの並び替え種別(並び替え列の選択位置)
/// </summary>
public enum enMailSortType
{
	enIgnore = -1,	// 未選択
	enNewJun = 0,	// 新しい順
	enOldJun,		// 古い順
}
