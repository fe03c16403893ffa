/// <summary>
/// BOXダスで選べるバリエーション1つ分の情報( gacha_box_material_list )
/// </summary>
public struct BoxSelnezaVariationData
{
	public int							variation;			// バリエーションID
	public int							accessory;			// アクセサリID
	public int							color;				// 属性
	public int							rarity;				// レア度
	public int							status;				// 選択状態( 1:選択済み )
	public int							maxVariationCount;	// 排出される最大数
	public int							sortNumber;			// 並び順
	public bool							isNew;				// 新しく追加されたか
	public BoxSelnezaVariationCount[]	variationCount;		// メンバーごとの排出済み数
}
