/// <summary>
/// マスターデータの種別の定義
/// </summary>
public static class MasterDataMaster
{
	// ガチャの種類( gacha_list の GACHA_CLASS : stGachaPageInfo.selnezaType )
	public enum GachaType
	{
		NORMAL				= 0,	// 通常ガチャ
		DIAMOND_ONLY		= 1,	// 有償石のみのガチャ
		PERSONAL_DISCOUNT	= 2,	// 個人割引( 初心者 )ガチャ
	}
}
