/// <summary>
/// 有償石ショップの商品情報(master_otoisi_shop)
/// </summary>
public struct stGoldShopInfo
{
	public int		iID;			// ショップID
	public string	sProductID;		// ストアのプロダクトID
	public string	sName;			// 商品名
	public string	sPrice;			// 表示価格(ストアから取得)
	public float	fRawPrice;		// 価格(数値)
	public int		iGain;			// 獲得個数
	public int		iSpriteID;		// 画像ID
	public string	sActionKey;		// アクションキー
	public int		sSaleNum;		// 残り購入可能回数
	public int		sCurrencyId;	// 通貨ID(1:石 60:- 100~:チケット)
	public int		sQuantity;		// 数量
	public int		sSaleFlg;		// セール中フラグ
	public int		sNewStockFlg;	// 新商品フラグ
}
