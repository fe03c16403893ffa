/// <summary>
/// 画面をまたいで使う定義( ポップアップの作り方 )
/// </summary>
public static class GlobalDefine
{
	// ポップアップの種類( PopUpManager.Createの番号 = m_popUpPrefabsの番号 )
	public static class PopUpType
	{
		public const int NORMAL		= 0;	// 標準のポップアップ
	}

	// ポップアップの出し方( PopUpManager.Createの深度 )
	public static class PopUpSet
	{
		public const int OK_ONLY	= -1;	// 深度の指定無し( ボタンは作った後に決める )
	}
}
