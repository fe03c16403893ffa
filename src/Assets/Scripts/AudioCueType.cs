/// <summary>
/// お別れ画面のSEの呼び名( 番号は EnSE と同じ音 )
/// </summary>
public enum AudioCueType
{
	SE_GROUP = EnSE.Success,		// お別れ完了
	SE_CANCEL = EnSE.Cancel,		// 戻る
	SE_COMMAND04 = EnSE.Select,		// 決定・選択
}
