/// <summary>
/// ガシャ画面のSEの呼び名( 番号は EnSE と同じ音 )
/// </summary>
public enum SEEnum
{
	SYS07 = EnSE.Select,	// ボタン決定
}
