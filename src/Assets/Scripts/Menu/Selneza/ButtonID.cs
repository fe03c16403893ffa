/// <summary>
/// ポップアップで押されたボタン( PopUpManager.m_returnData : はい = 1 / いいえ = 0 )
/// </summary>
public enum ButtonID
{
	BUTTON_YES = 1,		// はい
}
