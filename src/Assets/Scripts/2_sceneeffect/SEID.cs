/// <summary>
/// SEの番号の呼び名( 値は EnSE と同じ音 )
/// </summary>
public static class SEID
{
	public const int SE_MENU = (int)EnSE.Select;	// メニューの決定
	public const int SE_BACK = (int)EnSE.Cancel;	// 戻る
}
