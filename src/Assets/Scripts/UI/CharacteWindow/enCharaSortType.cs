/// <summary>
/// キャラ一覧の並び順(昇順 / 降順)
/// </summary>
public enum enCharaSortType
{
	enIgnore = -1,	// 未選択
	enGetJun = 0,
	enGetJunGyaku,
	enRareSyoJun,
	enRareKoJun,
	enPerfSyoJun,
	enPerfKoJun,
	enMentalSyoJun,
	enMentalKoJun,
	enGrowthSyoJun,
	enGrowthKoJun,
	enABCSyoJun,
	enABCKoJun,
	enIsyoNameSyojun,
	enIsyoNameKojun,
}
