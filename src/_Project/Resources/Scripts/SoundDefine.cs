/// <summary>
/// SE・ボイスの番号の定義( SEは EnSE と同じ音 )
/// </summary>
public static class SoundDefine
{
	public const int SE_CHOICE = (int)EnSE.Select;	// 選択の決定

	// メンバーのボイス( SoundManager.PlayVO の番号、システムボイス 0～5 )
	public static class VOICE_STATUS
	{
		public const int KE_NYU = 0;	// 加入
	}
}
