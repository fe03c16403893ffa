using UnityEngine;

/// <summary>
/// ゲームで鳴らすキューの番号
/// SEは SoundManager.PlaySE、オプションは SoundManager.PlayOption に渡す( 番号は EnSE と同じ音 )
/// </summary>
public class CueInfo
{
	// システムSE
	public enum eSE_CUE
	{
		eCUE_OK		= EnSE.Select,		// 決定
		eCUE_CANCEL	= EnSE.Cancel,		// キャンセル
	}

	// オプション( タイミング調整の音 )
	public enum eOPTION_CUE
	{
		eOPTION_CUE_TIMING = 0,		// タイミング調整
	}
}
