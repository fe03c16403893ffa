/*
 * Banner that loads its image, keeps its link and passes the link to a callback when pushed, but
 * only after its animation has played through. OnEnable starts WaitTap, which blocks taps until
 * the animation on m_anim has started, then stopped, and a further 0.2 seconds have passed.
 */
using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// ガチャメニューのお知らせバナー
/// </summary>
public class GachaMenu_AnnounceBanner : MonoBehaviour 
{
	/// <summary>バナーに貼る画像</summary>
	public UITexture	m_image;
	public string 		m_path;
	/// <summary>アニメ</summary>
	public GameObject 	m_anim = null;

	// プッシュした時に使うコールバック
	private Action<string> m_didPush;
	private bool m_enableTap;

	public void Init(SAnnounceInfo data ,Action<string> didPush)
	{
		gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo(m_image, data.m_imagePass, true);
		m_path = data.m_linkPass;
		m_didPush = didPush;
	}


	/// <summary>
	/// プッシュイベント。ボタンのOnPushにつなげる
	/// </summary>
	public void OnPush()
	{
		// Pushes made during the animation are dropped, not queued.
		if(m_enableTap == false)
		{
			return;
		}
		
		m_didPush(m_path);
	}

	void OnEnable()
	{
		StartCoroutine("WaitTap");
	}

	IEnumerator WaitTap()
	{
		m_enableTap = false;
		Animation anim = m_anim.GetComponent<Animation>();
		// アニメ開始するの待機
		while (! anim.isPlaying)
		{
			yield return null;
		}
		// アニメ終了まで待機
		while (anim.isPlaying)
		{
			yield return null;
		}
		// ちょっとおいて
		yield return new WaitForSeconds(0.2f);
		// タップ有効にする。
		m_enableTap = true;
	}
}
