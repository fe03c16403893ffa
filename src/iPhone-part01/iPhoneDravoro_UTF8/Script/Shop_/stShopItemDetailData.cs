/// <summary>
/// ショップ商品一覧の商品データ(shop_item_detail)
/// </summary>
public struct stShopItemDetailData
{
	public int					m_shopItemId;		// ショップアイテムID
	public string				m_shopItemName;		// ショップアイテム名
	public string				m_shopItemDetail;	// ショップアイテム詳細
	public int					m_memberId;			// メンバーID
	public int					m_variationId;		// バリエーションID
	public int					m_accessoryId;		// アクセサリID
	public string				m_thumbnailImage;	// サムネイル画像
	public int					m_currrencyId;		// 通貨ID
	public int					m_price;			// 価格
	public stShopImageData[]	m_imageData;		// 詳細画像リスト
}
