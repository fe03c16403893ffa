/// <summary>
/// ポップアップの定数
/// </summary>
public static class PopupConst
{
	// ポップアップの種類( PopUpManager.Create の m_popUpPrefabs の番号 ): 標準のポップアップ
	public enum PopType
	{
		NonButton = 0,		// ボタンは ChangeButtonType で決める
	}
}
