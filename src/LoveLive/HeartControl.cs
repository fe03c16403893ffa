/*
 * Flies a heart icon along a spline from a given start to the mental gauge, then adds its value to
 * the shared mental total. Init sets the curve and enters Move. In Move, each Update advances the
 * curve by the frame time; on arrival it credits the value, flashes the gauge and starts two
 * effects. Finish waits for the change particle to deactivate itself, then hides everything and
 * returns to None.
 */
using System;
using UnityEngine;

public class HeartControl : MonoBehaviour
{
	public enum EnStatus
	{
		None,
		Move,
		Finish
	}
	private const int m_curveCenterOffsetX = 0;
	private const int m_curveCenterOffsetY = 0;
	private HeartControl.EnStatus m_status;
	public GameObject m_MentalGaugeObject;
	public Animation m_MentalGaugeHighlight;
	public GameObject m_HeartIconObject;
	public GameObject m_HeartTailEffectObject;
	public GameObject m_changeParticleObject;
	public GameObject m_potEffectObject;
	public float m_time = 1f;
	public Vector2 m_HeartIconOffset = new Vector2(196f, 0f);
	private SplineCurve m_Curve = new SplineCurve();
	private float m_curveSpeedFactor = 0.5f;
	private int m_mental;
	private void Start()
	{
	}
	private void Update()
	{
		if (this.m_status == HeartControl.EnStatus.Move)
		{
			bool flag = this.m_Curve.Progress(Time.deltaTime);
			Vector2 result = this.m_Curve.GetResult();
			base.transform.localPosition = new Vector3(result.x, result.y, 0f);
			if (flag)
			{
				// The value is credited only on arrival, so a heart deactivated mid-flight adds
				// nothing.
				MentalControl.m_mental += this.m_mental;
				this.m_MentalGaugeHighlight["score_up_hilighit"].time = 0f;
				this.m_MentalGaugeHighlight.Play("score_up_hilighit");
				this.m_changeParticleObject.SetActive(true);
				this.m_changeParticleObject.transform.parent = base.gameObject.transform;
				this.m_changeParticleObject.transform.localPosition = new Vector3(0f, 0f, 0f);
				// Both effects start at the heart's position at zero scale.
				this.m_changeParticleObject.transform.localScale = new Vector3(0f, 0f, 0f);
				this.m_potEffectObject.SetActive(true);
				this.m_potEffectObject.transform.parent = base.gameObject.transform;
				this.m_potEffectObject.transform.localPosition = new Vector3(0f, 0f, 0f);
				this.m_potEffectObject.transform.localScale = new Vector3(0f, 0f, 0f);
				this.m_HeartIconObject.SetActive(false);
				this.m_HeartTailEffectObject.SetActive(false);
				this.m_status = HeartControl.EnStatus.Finish;
			}
		}
		else if (this.m_status == HeartControl.EnStatus.Finish && !this.m_changeParticleObject.activeSelf)
		{
			this.m_potEffectObject.SetActive(false);
			base.gameObject.SetActive(false);
			this.m_status = HeartControl.EnStatus.None;
		}
	}
	public void Init(int mental, ref Vector2 beginPos)
	{
		float startTime = 0f;
		float endTime = this.m_time;
		// The gauge position is summed through three of its ancestors' local positions, then
		// offset and made relative to this heart's parent so both ends share one space. Scales and
		// rotations are not applied.
		Vector3 vector = this.m_MentalGaugeObject.transform.localPosition + this.m_MentalGaugeObject.transform.parent.transform.localPosition + this.m_MentalGaugeObject.transform.parent.transform.parent.transform.localPosition + this.m_MentalGaugeObject.transform.parent.transform.parent.transform.parent.transform.localPosition;
		vector.x += this.m_HeartIconOffset.x;
		vector.y += this.m_HeartIconOffset.y;
		vector -= base.gameObject.transform.parent.localPosition;
		Vector2 endPos = vector;
		// The control point is the midpoint of the two ends; the added offsets are zero.
		Vector2 controllPos = (beginPos + endPos) / 2f;
		controllPos.x += 0f;
		controllPos.y += 0f;
		this.m_Curve.Set(this.m_curveSpeedFactor, ref beginPos, ref controllPos, ref endPos, startTime, endTime);
		this.m_status = HeartControl.EnStatus.Move;
		this.m_mental = mental;
		this.m_HeartIconObject.SetActive(true);
		this.m_HeartTailEffectObject.SetActive(true);
	}
}
