/// <summary>
/// ショップメニューの情報(shop_menu_list)
/// </summary>
public struct stShopMenuInfo
{
	public bool					m_bError;			// エラー
	public string				m_errorMsg;			// エラーメッセージ
	public string				m_resumeSceneName;	// 跳ね返された時に戻るシーン名
	public string				m_Notes;			// お知らせ
	public stShopMenuItemData[]	m_Items;			// メニュー項目リスト
}
