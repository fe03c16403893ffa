/// <summary>
/// ポップアップの種類( PopUpManager.m_popUpPrefabs の番号 )
/// </summary>
public enum POPUP_OBJECT
{
	OBJ_TEXT_BTN = 0,	// 文章とボタンの標準のポップアップ
}
