/*
 * Plays the flick wave animation. Once it stops, hides the instantiated parent and moves it back
 * under the note creator's parent so Init can reuse it.
 */
using System;
using UnityEngine;

public class FlickEffect : MonoBehaviour
{
	private void Start()
	{
	}
	private void Update()
	{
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
		// Rewinding and sampling shows frame 0 before Play starts.
		base.gameObject.animation["eff_Rhythum_flick_wave"].time = 0f;
		base.gameObject.animation.Sample();
		base.gameObject.animation.Play("eff_Rhythum_flick_wave");
	}
}
