using UnityEngine;

/// <summary>
/// 画面の出入りアニメーションの制御( 同じGameObjectのAnimationで再生する )
/// </summary>
public class AnimationController : MonoBehaviour
{
	public AnimationClip inAnimationClip;	// 入場アニメーション
	public AnimationClip outAnimationClip;	// 退場アニメーション
	public AnimationClip[] exAnimationClip;	// 追加アニメーション( PlayExAnimationで番号指定 )

	public float m_playSpeed = 1.0f;		// 再生速度

	private AnimationClip m_playingClip;	// 再生中のアニメーション
	private bool m_isReverse;				// 逆再生中か

	// 再生中のアニメーションが終わったか
	public bool isAnimationEnd
	{
		get { return IsAnimationEnd(); }
	}

	public void PlayInAnimation()
	{
		Play(inAnimationClip, false);
	}

	public void PlayOutAnimation()
	{
		Play(outAnimationClip, false);
	}

	// 入場アニメーションの逆再生( 出てきたものを戻す )
	public void ReversePlayInAnimation()
	{
		Play(inAnimationClip, true);
	}

	// 退場アニメーションの逆再生( 出ていったものを戻す )
	public void ReversePlayOutAnimation()
	{
		Play(outAnimationClip, true);
	}

	// 追加アニメーションの再生
	public void PlayExAnimation(int index)
	{
		if (exAnimationClip == null || index < 0 || exAnimationClip.Length <= index)
		{
			Debug.LogWarning("AnimationController : 追加アニメーション " + index + " がありません( " + gameObject.name + " )");
			return;
		}
		Play(exAnimationClip[index], false);
	}

	// 再生中のアニメーションが終わったか
	public bool IsAnimationEnd()
	{
		Animation anim = GetComponent<Animation>();
		return anim == null || !anim.isPlaying;
	}

	// 退場アニメーションを再生中か
	public bool IsPlayOutAnimation()
	{
		return outAnimationClip != null && m_playingClip == outAnimationClip && !IsAnimationEnd();
	}

	// 退場アニメーションが終わったか
	public bool IsOutAnimationEnd()
	{
		return m_playingClip == outAnimationClip && IsAnimationEnd();
	}

	// 再生中のアニメーションの進み具合( 0～100 )
	public int GetAnimationProgress()
	{
		if (m_playingClip == null || IsAnimationEnd())
		{
			return 100;
		}
		AnimationState state = GetComponent<Animation>()[m_playingClip.name];
		if (state == null || state.length <= 0f)
		{
			return 100;
		}
		float rate = state.time / state.length;
		if (m_isReverse)
		{
			rate = 1.0f - rate;
		}
		return Mathf.Clamp((int)(rate * 100f), 0, 100);
	}

	// 一時停止( 再生位置はそのまま )
	public void PauseAnimation()
	{
		SetSpeed(0f);
	}

	// 一時停止からの再開
	public void ResumeAnimation()
	{
		SetSpeed(m_isReverse ? -m_playSpeed : m_playSpeed);
	}

	private void SetSpeed(float speed)
	{
		Animation anim = GetComponent<Animation>();
		if (anim == null || m_playingClip == null)
		{
			return;
		}
		AnimationState state = anim[m_playingClip.name];
		if (state != null)
		{
			state.speed = speed;
		}
	}

	private void Play(AnimationClip clip, bool isReverse)
	{
		Animation anim = GetComponent<Animation>();
		if (anim == null)
		{
			anim = gameObject.AddComponent<Animation>();
		}
		m_playingClip = clip;
		m_isReverse = isReverse;
		anim.clip = clip;
		if (clip == null)
		{
			anim.Play();
			return;
		}

		if (anim[clip.name] == null)
		{
			anim.AddClip(clip, clip.name);
		}
		AnimationState state = anim[clip.name];
		state.time = isReverse ? clip.length : 0f;
		state.speed = isReverse ? -m_playSpeed : m_playSpeed;
		anim.Play(clip.name);
	}
}
