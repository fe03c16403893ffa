/// <summary>
/// 推しメン選択( StartUp )画面で鳴らすSEの呼び名( 番号は EnSE と同じ音 )
/// </summary>
public enum SEID
{
	SE_MENU	= EnSE.Select,	// メニュー選択・決定
	SE_BACK	= EnSE.Cancel,	// もどる
}
