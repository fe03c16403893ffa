using UnityEngine;

/// <summary>
/// リズムアイコンをタップした時の波紋エフェクト( FlickEffectのタップ版 )
/// UserOperationが使い回しのリストから取り出してInit()で再生する
/// </summary>
public class TapEffect : MonoBehaviour
{
	private const string ANIMATION_NAME = "eff_Rhythum_tap_wave";	// 再生するアニメーション

	private void Update()
	{
		//再生が終わった複製は非表示にして元の親へ戻す
		if (!base.gameObject.animation.isPlaying && 0 <= base.transform.parent.gameObject.name.IndexOf("Clone"))
		{
			base.transform.parent.gameObject.SetActive(false);
			if (RhythmIcomCreater.sInstance != null)
			{
				base.transform.parent.transform.parent = RhythmIcomCreater.sInstance.transform.parent;
			}
		}
	}

	public void Init()
	{
		base.transform.parent.gameObject.SetActive(true);
		base.gameObject.animation[ANIMATION_NAME].time = 0f;
		base.gameObject.animation.Sample();
		base.gameObject.animation.Play(ANIMATION_NAME);
	}
}
