/*
 * Tutorial overlay for live practice. SetMode shows the instruction text for tap, long press or
 * flick. The two Play methods each run their animation once, then hide its pivot and call the
 * given action when it finishes.
 */
using UnityEngine;
using System;

public class Tutorial_Live_Practice : ScreenBase
{
	public enum Mode
	{
		eTAP = 0,
		eLongTap,
		eFLICK,
	}

	/// <summary>
	/// Reading this property activates the "pivot" object before returning its Animation, so the
	/// animation can play.
	/// </summary>
	public UnityEngine.Animation TextAnime{ get{
			this.GetScript<Transform>("pivot").gameObject.SetActive(true);
			return this.GetScript<Animation>("pivot");
		}}

	public UnityEngine.Animation SuccessAnime{ get{
			this.GetScript<Transform>("pivot_success").gameObject.SetActive(true);
			return this.GetScript<Animation>("pivot_success");
		}}
	
	
	/// <summary>
	/// All three text sets are hidden first, so exactly one is visible for a listed mode and none
	/// for any other value.
	/// </summary>
	public void SetMode(Mode m)
	{
		this.GetScript<Transform>("tap_text_set").gameObject.SetActive(false);
		this.GetScript<Transform>("long_press_text_set").gameObject.SetActive(false);
		this.GetScript<Transform>("flick_text_set").gameObject.SetActive(false);
		switch (m) {
		case Mode.eTAP:		this.GetScript<Transform>("tap_text_set").gameObject.SetActive(true);			break;
		case Mode.eLongTap:	this.GetScript<Transform>("long_press_text_set").gameObject.SetActive(true);	break;
		case Mode.eFLICK:	this.GetScript<Transform>("flick_text_set").gameObject.SetActive(true);			break;
		}	
	}
	
	/// <summary>
	/// onEnd runs only from the finish handler, so it is skipped when ActiveAnimation.Play returns
	/// null. EventDelegate.Set replaces any earlier handler on onFinished.
	/// </summary>
	public void PlayTextAnime(Action onEnd){
		ActiveAnimation ant = ActiveAnimation.Play (TextAnime, AnimationOrTween.Direction.Forward);
		if (ant != null){
			EventDelegate.Set (ant.onFinished, () => {
				this.GetScript<Transform>("pivot").gameObject.SetActive(false);
				onEnd();
			});
		}
	}
	
	public void PlaySuccessAnime(Action onEnd){
		ActiveAnimation ant = ActiveAnimation.Play (SuccessAnime, AnimationOrTween.Direction.Forward);
		if (ant != null){
			EventDelegate.Set (ant.onFinished, () => {
				this.GetScript<Transform>("pivot_success").gameObject.SetActive(false);
				onEnd();
			});
		}
	}
}
