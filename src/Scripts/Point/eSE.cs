/// <summary>
/// ポイント交換・ショップ画面のSEの呼び名( 番号は EnSE と同じ音 )
/// </summary>
public enum eSE
{
	SE_OK			= EnSE.Select,	// 決定
	SE_STICK		= EnSE.Cancel,	// 閉じる
	SE_SYS_CANCEL	= EnSE.Cancel,	// キャンセル
}
