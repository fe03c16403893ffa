/// <summary>
/// BOXダスのレアリティごとのバリエーション情報( gacha_box_material_list の VARIATION_INFO )
/// </summary>
public struct BoxSelnezaVariationInfo
{
	public int							rarity;				// レア度
	public int							selectableCount;	// 選択できる数
	public BoxSelnezaVariationData[]	variationList;		// 選べるバリエーション一覧
}
