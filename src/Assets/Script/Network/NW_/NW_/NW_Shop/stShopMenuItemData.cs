/// <summary>
/// ショップメニューの1項目( shop_menu_list の LIST )
/// </summary>
public struct stShopMenuItemData
{
	public int		m_menuId;		// メニューID
	public string	m_menuTitle;	// メニュー名
	public int		m_categoryId;	// カテゴリーID
	public string	m_menuImage;	// メニュー画像
	public string	m_nextScene;	// 遷移先
	public int		m_newStockFlg;	// 新入荷フラグ
	public int		m_saleFlg;		// セールフラグ
}
