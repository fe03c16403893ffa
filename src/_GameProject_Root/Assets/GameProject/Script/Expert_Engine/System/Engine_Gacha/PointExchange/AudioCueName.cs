/// <summary>
/// ポイント交換画面のSEの呼び名( 番号は EnSE と同じ音 )
/// </summary>
public enum AudioCueName
{
	SE_CUE_026 = EnSE.Select,	// はい
	SE_CUE_028 = EnSE.Cancel,	// いいえ
}
