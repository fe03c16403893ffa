/// <summary>
/// ゲーム共通の定義
/// </summary>
public static class CGameCommonDefine
{
	// テーマ( 画面の色 )の種類( GameStateManager.g_themeFlag の番号 )
	public enum eTHEME_TYPE
	{
		ePINK = 0,
		eGREEN,
		eORANGE,
	}
}
