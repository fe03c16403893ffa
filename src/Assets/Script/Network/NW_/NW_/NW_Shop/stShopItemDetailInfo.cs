/// <summary>
/// ショップ商品一覧の情報(shop_item_detail)
/// </summary>
public struct stShopItemDetailInfo
{
	public bool						m_bError;			// エラー
	public string					m_errorMsg;			// エラーメッセージ
	public string					m_resumeSceneName;	// 跳ね返された時に戻るシーン名
	public int						m_restTicketCount;	// 交換券所持数
	public int						m_characterCount;	// キャラクター数
	public int						m_warehouseMax;		// キャラクター保管上限
	public stShopItemDetailData[]	m_Items;			// 商品リスト
}
