using UnityEngine;

/// <summary>
/// 画面の出入りアニメーションの制御( 同じGameObjectのAnimationで再生する )
/// </summary>
public class AnimationController : MonoBehaviour
{
	public AnimationClip inAnimationClip;	// 入場アニメーション
	public AnimationClip outAnimationClip;	// 退場アニメーション

	public void PlayInAnimation()
	{
		Play(inAnimationClip);
	}

	public void PlayOutAnimation()
	{
		Play(outAnimationClip);
	}

	// 再生中のアニメーションが終わったか
	public bool IsAnimationEnd()
	{
		Animation anim = GetComponent<Animation>();
		return anim == null || !anim.isPlaying;
	}

	private void Play(AnimationClip clip)
	{
		Animation anim = GetComponent<Animation>();
		if (anim == null)
		{
			anim = gameObject.AddComponent<Animation>();
		}
		anim.clip = clip;
		anim.Play();
	}
}
