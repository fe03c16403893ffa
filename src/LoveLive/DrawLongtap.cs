/*
 * Draws the bar between a long-tap note's start and end icons by clipping an NGUI panel between
 * their x positions, and settles the note when the hold ends. SetStartLongObject binds a start
 * icon, lane side and colours, and places the bar under the lane's long-tap template.
 * SetEndLongObject later binds the end icon. Each Update recomputes both clamped positions, shows
 * the particle effect at the start icon while it is held, and resizes the clip range.
 * DisableLongtap judges any still-active icons, hides the effect and deactivates the bar. Update
 * then idles until the next SetStartLongObject. ParticleEffectInstantiate must run before any
 * active Update or DisableLongtap, since both read the effect clone without a null check.
 */
using System;
using UnityEngine;

public class DrawLongtap : MonoBehaviour
{
	public bool[] m_longtapClearCheck = new bool[2];
	/// <summary>
	/// When set, the instance is an invisible template: Start makes both sprites transparent and
	/// Update does nothing. SetStartLongObject clears it.
	/// </summary>
	public bool m_parentFlag;
	public GameObject m_particleEffectObject;
	private GameObject m_particleEffectObjectClone;
	private int m_positionTypeNum;
	/// <summary>
	/// Set by SetEndLongObject once the end icon exists; until then CalcEndObjectPosition stretches
	/// the bar to m_startPosX.
	/// </summary>
	private bool m_endFlag;
	private UIPanel m_uiPanel;
	private GameObject m_startObject;
	private GameObject m_endObject;
	private int m_spriteW;
	private float m_startPosX;
	public int m_longtapNum;
	private JudgeParticleEffectControl m_myParticleObject;
	/// <summary>
	/// Starts true so an unbound bar's Update returns at once; SetStartLongObject clears it and
	/// DisableLongtap sets it again.
	/// </summary>
	private bool m_disableFlag = true;
	/// <summary>
	/// Frames since a release was detected: 0 means still held, and reaching 2 ends the note on the
	/// next Update.
	/// </summary>
	private int m_longtapEndCount;
	public int m_colorNum;
	private Color m_defaultColor;
	private Transform m_baseW;
	private Transform m_outlineW;
	private UISprite m_baseWSprite;
	private UISprite m_outlineWSprite;
	private float m_startObjectPos;
	private float m_endObjectPos;
	private void Start()
	{
		this.m_baseW = base.transform.FindChild("Sprite (sp_Rhythm_icom_longtap_base_W)");
		this.m_outlineW = base.transform.FindChild("Sprite (sp_Rhythm_icom_longtap_outline_W)");
		this.m_baseWSprite = this.m_baseW.GetComponent<UISprite>();
		this.m_outlineWSprite = this.m_outlineW.GetComponent<UISprite>();
		if (this.m_parentFlag)
		{
			this.m_baseWSprite.color = new Color(0f, 0f, 0f, 0f);
			this.m_outlineWSprite.color = new Color(0f, 0f, 0f, 0f);
		}
	}
	private void Update()
	{
		if (this.m_parentFlag)
		{
			return;
		}
		if (this.m_disableFlag)
		{
			return;
		}
		// Icons deactivated elsewhere are dropped here so the bar stops following them; with both
		// gone the note is settled at once.
		if (this.m_startObject != null && !this.m_startObject.activeSelf)
		{
			this.m_startObject = null;
		}
		if (this.m_endObject != null && !this.m_endObject.activeSelf)
		{
			this.m_endObject = null;
		}
		if (this.m_startObject == null && this.m_endObject == null)
		{
			this.DisableLongtap();
			return;
		}
		// While the start icon is being held, the bar loses its lane tint and turns white, and so
		// does the end icon.
		if (this.m_startObject != null && this.m_startObject.GetComponent<RhythmIconControl>().m_longtapJudgecheck)
		{
			this.m_baseWSprite.color = Color.white;
			if (this.m_endObject != null)
			{
				this.m_endObject.GetComponent<RhythmIconControl>().ChangeColorWhite();
			}
		}
		this.CalcObjectPosition();
		if (this.m_endFlag)
		{
			if (this.m_startObject == null)
			{
				this.DisableLongtap();
				return;
			}
			if (this.m_endObject == null)
			{
				this.DisableLongtap();
				return;
			}
			// A release counts only with no touch or PC press on this lane, outside auto mode,
			// after the start icon was held, and only once per note.
			if (!UserOperation.g_longtapPressAction[this.m_positionTypeNum] && !UserOperation.g_longtapPressActionPc[this.m_positionTypeNum] && !RhythmIcomCreater.g_auotModeFlag && this.m_startObject && this.m_startObject.GetComponent<RhythmIconControl>().m_longtapJudgecheck && this.m_longtapEndCount == 0)
			{
				this.m_longtapEndCount++;
			}
		}
		if (this.m_endFlag && this.m_endObject == null && (this.m_startObject == null || this.m_startObject.GetComponent<RhythmIconControl>().m_longtapJudgecheck))
		{
			this.DisableLongtap();
			return;
		}
		// Example: a release is seen on frame N, so the count goes 0 to 1 above, then to 2 here.
		// On frame N+1 it is already 2 and the note ends.
		if (0 < this.m_longtapEndCount)
		{
			if (2 <= this.m_longtapEndCount)
			{
				this.DisableLongtap();
				return;
			}
			this.m_longtapEndCount++;
		}
		// The effect is shown once, at the start icon's position, re-parented beside the bar.
		if (this.m_startObject != null && !this.m_particleEffectObjectClone.activeSelf && this.m_startObject.GetComponent<RhythmIconControl>().m_longtapJudgecheck)
		{
			this.m_particleEffectObjectClone.SetActive(true);
			this.m_particleEffectObjectClone.transform.parent = base.transform.parent;
			this.m_particleEffectObjectClone.transform.localPosition = this.m_startObject.transform.localPosition;
		}
		// Clip width is the distance between the two positions; the centre maps their midpoint
		// from the 0..m_startPosX range onto the sprite width. Example: m_startPosX 400, m_spriteW
		// 800, positions 0 and 400 give width 400 and centre 0.5 × 800 − 400 = 0. m_spriteW / 2 is
		// integer division.
		float num = Math.Abs(this.m_startObjectPos - this.m_endObjectPos);
		float num2 = (this.m_startObjectPos + this.m_endObjectPos) / 2f / this.m_startPosX;
		num2 = num2 * (float)this.m_spriteW - (float)(this.m_spriteW / 2);
		// The right lane's sprites are mirrored by a −1 x scale in SetStartLongObject, so its clip
		// centre is negated to match.
		if (this.m_positionTypeNum == 1)
		{
			num2 = -num2;
		}
		this.m_uiPanel.clipRange = new Vector4(num2, this.m_uiPanel.clipRange.y, num, this.m_uiPanel.clipRange.w);
	}
	private void CalcObjectPosition()
	{
		this.m_startObjectPos = 0f;
		this.m_endObjectPos = 0f;
		this.CalcStartObjectPosition();
		this.CalcEndObjectPosition();
		// Equal positions would give a zero-width clip, so the end is nudged to −1 on the left
		// lane or 1 on the right.
		if (this.m_startObject != null && this.m_endObject != null && this.m_startObjectPos == this.m_endObjectPos)
		{
			this.m_endObjectPos = ((!this.IsLeftPosition()) ? 1f : -1f);
		}
	}
	/// <summary>
	/// A missing start icon maps to 0. Otherwise x is clamped to the lane's side of 0 (left keeps x
	/// ≥ 0, right keeps x ≤ 0), so the bar never crosses the centre.
	/// </summary>
	private void CalcStartObjectPosition()
	{
		if (this.m_startObject == null)
		{
			this.m_startObjectPos = 0f;
		}
		else if (this.IsLeftPosition())
		{
			this.m_startObjectPos = ((this.m_startObject.transform.localPosition.x >= 0f) ? this.m_startObject.transform.localPosition.x : 0f);
		}
		else
		{
			this.m_startObjectPos = ((this.m_startObject.transform.localPosition.x <= 0f) ? this.m_startObject.transform.localPosition.x : 0f);
		}
	}
	/// <summary>
	/// With no end icon bound, the end sits at m_startPosX, the x of the lane's reference icon.
	/// Otherwise it is clamped as for the start.
	/// </summary>
	private void CalcEndObjectPosition()
	{
		if (this.m_endObject == null)
		{
			this.m_endObjectPos = this.m_startPosX;
		}
		else if (this.IsLeftPosition())
		{
			this.m_endObjectPos = ((this.m_endObject.transform.localPosition.x >= 0f) ? this.m_endObject.transform.localPosition.x : 0f);
		}
		else
		{
			this.m_endObjectPos = ((this.m_endObject.transform.localPosition.x <= 0f) ? this.m_endObject.transform.localPosition.x : 0f);
		}
	}
	/// <summary>
	/// Resets all per-note state so a pooled bar can be reused. The base tint and m_defaultColor
	/// both get alpha 0.75.
	/// </summary>
	public void SetStartLongObject(GameObject startObject, int longtapNum, int colorType, int positionType, Color color, Color defaultColor)
	{
		base.gameObject.SetActive(true);
		this.m_startObject = startObject;
		this.m_endObject = null;
		this.m_longtapNum = longtapNum;
		this.m_colorNum = colorType;
		this.m_disableFlag = false;
		this.m_parentFlag = false;
		this.m_positionTypeNum = positionType;
		this.m_uiPanel = base.gameObject.GetComponent<UIPanel>();
		this.m_baseWSprite.color = new Color(color.r, color.g, color.b, 0.75f);
		this.m_outlineWSprite.color = Color.white;
		this.m_endFlag = false;
		this.m_longtapEndCount = 0;
		bool flag = this.IsLeftPosition();
		// The lane side picks both the template whose layer, parent and transform the bar copies
		// and the icon whose x becomes m_startPosX.
		GameObject gameObject = (!flag) ? RhythmIcomCreater.sInstance.m_longtapRightObj : RhythmIcomCreater.sInstance.m_longtapLeftObj;
		GameObject rhythmIcon = (!flag) ? RhythmIcomCreater.sInstance.m_rhythmIconR : RhythmIcomCreater.sInstance.m_rhythmIconL;
		this.m_baseW.localScale = new Vector3((!flag) ? -1f : 1f, 1f, 1f);
		this.m_outlineW.localScale = new Vector3((!flag) ? -1f : 1f, 1f, 1f);
		this.m_defaultColor = new Color(defaultColor.r, defaultColor.g, defaultColor.b, 0.75f);
		this.m_startPosX = rhythmIcon.transform.localPosition.x;
		base.gameObject.layer = gameObject.layer;
		base.transform.parent = gameObject.transform.parent;
		base.transform.localScale = gameObject.transform.localScale;
		base.transform.localPosition = gameObject.transform.localPosition;
		base.transform.localRotation = gameObject.transform.localRotation;
		UISprite component = this.m_baseW.gameObject.GetComponent<UISprite>();
		UIAtlas atlas = component.atlas;
		// Sprite width in atlas pixels, used to scale the clip centre in Update.
		this.m_spriteW = atlas.GetSprite(component.spriteName).width;
		// A 1-unit clip hides almost all of the bar until the first Update sizes it.
		this.m_uiPanel.clipRange = new Vector4(1f, this.m_uiPanel.clipRange.y, 1f, this.m_uiPanel.clipRange.w);
	}
	public void SetEndLongObject(GameObject endObject)
	{
		this.m_endObject = endObject;
		this.m_endFlag = true;
	}
	public void ParticleEffectInstantiate()
	{
		this.m_particleEffectObjectClone = (UnityEngine.Object.Instantiate(this.m_particleEffectObject) as GameObject);
		this.m_particleEffectObjectClone.SetActive(false);
	}
	/// <summary>
	/// Only RGB is taken from the argument; alpha stays at the default 0.75.
	/// </summary>
	public void ChangeColor(ref Color changeColor)
	{
		this.m_baseWSprite.color = new Color(changeColor.r, changeColor.g, changeColor.b, this.m_defaultColor.a);
	}
	public void ChangeDefaultColor()
	{
		this.m_baseWSprite.color = this.m_defaultColor;
	}
	/// <summary>
	/// Type 0 is left and any other value counts as right here, though Update negates the centre
	/// only for type 1.
	/// </summary>
	public bool IsLeftPosition()
	{
		return this.m_positionTypeNum == 0;
	}
	/// <summary>
	/// Icons still active when the note ends are judged GOOD if skip is in use, else MISS, and
	/// destroyed. Inactive ones were already handled and are only forgotten.
	/// </summary>
	private void DisableLongtap()
	{
		if (this.m_startObject != null)
		{
			if (this.m_startObject.activeSelf)
			{
				if (GameStateManager.g_isSkipUse)
				{
					this.m_startObject.GetComponent<RhythmIconControl>().SetJudge(RhythmDefine.eJUDGETYPE.e_JUDGE_TYPE_GOOD);
				}
				else
				{
					this.m_startObject.GetComponent<RhythmIconControl>().SetJudge(RhythmDefine.eJUDGETYPE.e_JUDGE_TYPE_MISS);
				}
				this.m_startObject.GetComponent<RhythmIconControl>().iconDestroy(false);
			}
			this.m_startObject = null;
		}
		if (this.m_endObject != null)
		{
			if (this.m_endObject.activeSelf)
			{
				if (GameStateManager.g_isSkipUse)
				{
					this.m_endObject.GetComponent<RhythmIconControl>().SetJudge(RhythmDefine.eJUDGETYPE.e_JUDGE_TYPE_GOOD);
				}
				else
				{
					this.m_endObject.GetComponent<RhythmIconControl>().SetJudge(RhythmDefine.eJUDGETYPE.e_JUDGE_TYPE_MISS);
				}
				this.m_endObject.GetComponent<RhythmIconControl>().iconDestroy(false);
			}
			this.m_endObject = null;
		}
		if (this.m_particleEffectObjectClone.activeSelf)
		{
			this.m_particleEffectObjectClone.SetActive(false);
		}
		base.gameObject.SetActive(false);
		this.m_disableFlag = true;
		this.m_longtapEndCount = 0;
	}
}
