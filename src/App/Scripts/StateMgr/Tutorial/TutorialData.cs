using UnityEngine;

/// <summary>
/// チュートリアルの進行データ(tutorial_get_step / tutorial_set_step)
/// </summary>
public struct TutorialData
{
	public ETutorialType type;					// チュートリアル種別
	public ETutorialStep step;					// 通常チュートリアルのステップ
	public ETutorialSimpliyStep simpliyStep;	// 簡易・スキップチュートリアルのステップ
	public bool isSkip;							// スキップしたか
}
