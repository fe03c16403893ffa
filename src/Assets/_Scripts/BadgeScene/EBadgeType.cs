/// <summary>
/// バッジリストの種別(badge_list の type)
/// </summary>
public enum EBadgeType
{
	eAll = 0,	// 全て
	eGrowth,	// 育成
	eLimited,	// 期間限定
}
