/// <summary>
/// ストアから受け取った商品情報(InAppPurchase)
/// </summary>
public class GoodsData
{
	public string productId;	// プロダクトID
	public string price;		// 表示価格
	public string json;			// レシート(json)
	public string signature;	// 署名
}
