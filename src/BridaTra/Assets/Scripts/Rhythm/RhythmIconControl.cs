/*
 * Drives one note icon of the rhythm game from its spawn point to its lane's listener along a
 * curve, judges the player's touch, hold release or flick against timing windows, and applies the
 * result to score, combo, mental, skills, fever and event points. Init must run first: it clears
 * state left from earlier use, picks sprites or textures for the icon type, builds the path and
 * sets growth and fade rates, and only then does Update act. Each frame Update moves the icon and
 * counts down its remaining time. On input, auto play or lateness it records a judgement through
 * SetJudge and calls iconDestroy, which scores once and then hides the object, keeps a held
 * long-tap start, or starts a fly-off. The class reads and writes static state on
 * GameStateManager, ScoreControl, ComboControl, MentalControl and the RhythmIcomCreater singleton,
 * all shared with other icons.
 */
using UnityEngine;

public class RhythmIconControl : MonoBehaviour 
{

	
	/// <summary>
	/// Scale the icon grows toward; Reset and Init clamp to it, while Update clamps to a literal
	/// 1.0 of the same value.
	/// </summary>
	private const float m_ScaleMax = 1.0f;
	/// <summary>
	/// Degrees added to the z rotation on every fly-off frame, so the spin rate depends on frame
	/// rate rather than on time.
	/// </summary>
	private const float m_flickRotateSpeed = 20.0f;
	/// <summary>
	/// Stop time given to the curve for the flick fly-off, in the same units as the Time.deltaTime
	/// that FlickMoveUpdate feeds it.
	/// </summary>
	private const float m_flickEndTime = 1.5f;
	/// <summary>
	/// Distance from the judged position to the fly-off end point, measured along a normalized
	/// direction.
	/// </summary>
	private const float m_flickEndVectorLength = 1400.0f;
	/// <summary>
	/// Speed factor given to the curve for the fly-off, in place of the m_curveSpeedFactor used on
	/// the approach path.
	/// </summary>
	private const float m_flickSpeedFactor = 2.0f;

	/// <summary>
	/// Offsets added to the midpoint of the approach path to make its middle control point, so
	/// icons other than long taps arc instead of moving straight; Init mirrors X by lane.
	/// </summary>
	private const int m_curveCenterOffsetX = 100;
	private const int m_curveCenterOffsetY = 500;

	//ミス判定する時間
	private const float MISS_JUDGE_TIME_MAX = 2.0f;

	private enum KARI_SE_NUM
	{
		e_EX  = 13,
		e_GREAT = 29,
		e_GOOD = 30,
		e_BAD = 31,
	};

	public GameObject		m_effectObjectLeft;
	public GameObject		m_effectObjectRight;
	public GameObject		m_starObject;
	public GameObject		m_particleObject;
	/// <summary>
	/// Lane index: it is compared with RhythmDefine.eTAPICONPOSITIONTYPE and indexes the per-lane
	/// input arrays in UserOperation and the judge numbers in RhythmIcomCreater.
	/// </summary>
	public int				m_positionTypeNum;
	public int				m_skilProbability;
	public int				m_surprisePotProbagility;

	/// <summary>
	/// Icon type set by Init; it chooses the artwork, which input finishes the icon, the score type
	/// factor and what happens after scoring.
	/// </summary>
	private RhythmDefine.eTAPICONTYPE				m_typeNum;
	/// <summary>
	/// Current color code. ChangeColor and ChangeDefaultColor may change it, and iconDestroy reads
	/// it for the rarity effect, attribute bonus, damage factor, listener color and the Attribute
	/// skill trigger.
	/// </summary>
	private int				m_colorNum;
	private Color			m_color;
	private Color			m_defaultColor;
	/// <summary>
	/// Color code the icon started with; it picks the judgement sound and is what
	/// ChangeDefaultColor restores.
	/// </summary>
	private int				m_prevColorNum;
	/// <summary>
	/// Stays NONE until a timing window, auto play, a wrong input or lateness sets it through
	/// SetJudge.
	/// </summary>
	private RhythmDefine.eJUDGETYPE m_judge = RhythmDefine.eJUDGETYPE.e_JUDGE_TYPE_NONE;
	/// <summary>
	/// Seconds left until the icon reaches the listener: positive means early, negative means late.
	/// For example, g_length 900 and g_speed 600 give 1.5, which Update counts down every frame.
	/// </summary>
	public float			m_timeLength;
	private float			m_speed;
	private float			m_alpha;
	/// <summary>
	/// Per-second growth and fade rates derived in Init from the travel time; they are zeroed once
	/// a long-tap start is judged, so the held icon stops changing.
	/// </summary>
	private float			m_scaleSpeed;
	private float			m_alphaSpeed;
	private GameObject		m_rhythmListener;
	/// <summary>
	/// Upper limit for m_alpha; forced to 1 for stars, long taps and fever icons.
	/// </summary>
	private float			m_baseAlpha;
	/// <summary>
	/// Sequence number that must equal RhythmIcomCreater.g_judgeNumber for the lane before a touch
	/// or release can judge this icon; it is set to 10000 once a long-tap start is judged, so it
	/// stops matching.
	/// </summary>
	public int				m_myNumber;
	public float			m_scale;
	
	/// <summary>
	/// Path followed each frame: the approach from spawn to listener, replaced by the fly-off path
	/// once a flick icon has been scored.
	/// </summary>
	private SplineCurve		m_Curve = new SplineCurve();
	/// <summary>
	/// Speed factor for the approach path; Init replaces it with its speedFactor argument.
	/// </summary>
	private float			m_curveSpeedFactor = 0.5f;
	/// <summary>
	/// Set by iconDestroy for a long-tap start. Update then returns before any judging, so the held
	/// icon is not judged a second time. Reset clears it.
	/// </summary>
	public bool				m_longtapJudgecheck;
	private bool			m_starCheck;
	/// <summary>
	/// 1-based index into GameStateManager.g_SkillData for a skill icon, 0 for none; it also
	/// selects charaIconTexture[m_skillCheck - 1].
	/// </summary>
	private int				m_skillCheck;
	private ScoreControl	m_scoreInfo;
	private bool			m_eventCheck;
	/// <summary>
	/// Set by the first iconDestroy call. After that SetJudge is ignored, and further iconDestroy
	/// calls only hide the object.
	/// </summary>
	public bool				m_endFlag;
	/// <summary>
	/// True when the icon draws with UISprite children, false for event or skill icons that draw
	/// with UITexture children; the alpha updates only touch the sprites.
	/// </summary>
	private bool			m_spriteTextureCheck;
	private UISprite		m_baseSprite;
	private UISprite		m_outlineSprite;
	private UITexture		m_baseTexture;
	private UITexture		m_outlineTexture;
	private UISprite		m_feverSprite;
	
	/// <summary>
	/// True while a scored flick icon flies off; Update then runs only FlickMoveUpdate.
	/// </summary>
	private bool			m_bFlickMove;

	private bool			m_feverCheck;				//フィーバー対象か
	private bool			m_feverIconCheck;
	private bool			m_tutorialEndIcon;
	/// <summary>
	/// Update does nothing until Init sets this.
	/// </summary>
	private bool			m_initFlag;
	/// <summary>
	/// Fever position of this icon; counts 1 to 5 select the outline artwork, and the value is
	/// passed back to FeverControl when the icon is hit.
	/// </summary>
	private int				m_myFeverCount;
	private FeverControl	m_feverInfo;
	// Use this for initialization
	void Start () 
	{

	}
	
	/// <summary>
	/// Clears per-use state when Init reuses the object. It runs before Init assigns the new
	/// values, so its scale, alpha and sprite steps work on values left from the previous use, and
	/// Init overwrites them afterward. The steps Init relies on are clearing m_longtapJudgecheck
	/// and m_endFlag and setting m_timeLength to the full travel time. Unity also calls a method of
	/// this name in the editor when the component is added or reset.
	/// </summary>
	void Reset()
	{
		m_longtapJudgecheck = false;

		m_Curve.Progress(0);
		Vector2 position = m_Curve.GetResult();
		transform.localPosition = new Vector3(position.x, position.y, -2.0f);

		if(m_scale < m_ScaleMax)
		{
			m_scale += m_scaleSpeed * Time.deltaTime;
			if(m_scale > m_ScaleMax)
			{
				m_scale = m_ScaleMax;
			}
		}
		transform.localScale = new Vector3(m_scale, m_scale, transform.localScale.z);
		
		// Travel time in seconds, the same value Init uses as the curve stop time, so m_timeLength
		// reaches zero when the icon arrives.
		m_timeLength = RhythmIcomCreater.g_length / RhythmIcomCreater.g_speed;		//時間を求める

		m_alpha += m_alphaSpeed * Time.deltaTime;

		if(m_baseAlpha <= m_alpha)
		{
			m_alpha = m_baseAlpha;
		}
		// Before any Init the flag is still false, so sprites that have not yet been looked up are
		// not touched.
		if(m_spriteTextureCheck)
		{
			m_baseSprite.color = new Color(m_baseSprite.color.r,
							m_baseSprite.color.g,
							m_baseSprite.color.b,
							m_alpha);

			m_outlineSprite.color = new Color(m_outlineSprite.color.r,
								m_outlineSprite.color.g,
								m_outlineSprite.color.b,
								m_alpha);
		}
		m_endFlag = false;
	}

	// Update is called once per frame
	void Update () 
	{
		//ライブチュートリアル時に生成未完了Updateが呼ばれたとき
		if(!m_initFlag)
		{
			return;
		}

		// In skip mode each icon that updates is scored as a Good-weighted hit of g_perf times
		// tapSeidHoseiGood times chapKeisu. The combo is cleared, event points are added and the
		// icon is hidden without a judgement or effect.
		if(GameStateManager.g_isSkipUse)
		{
			float score;
			score = ScoreControl.g_perf;
			score *= GameStateManager.g_rhythmDefaultSetting.tapSeidHoseiGood;
			score *= GameStateManager.g_rhythmDefaultSetting.chapKeisu;
			ScoreControl.AddScore((int)score);
			ComboControl.m_combo = 0;
			
			AddEventPoint();
		
			gameObject.SetActive(false);
			return;
		}


		// While the live-start tutorial flag is set, the pause and fly-off handling are skipped,
		// and the icon keeps moving and judging.
		if(!LiveTutorial.m_liveStartTutorialFlag)
		{
			//ポーズ中は処理を行わない
			if(SoundManager.Instance.IsPauseMusic())
			{
				return;
			}
			
			// A scored flick icon only flies off; it is no longer judged.
			if(m_bFlickMove)
			{
				FlickMoveUpdate();
				return;
			}
		}

		// Moves, grows and fades the icon the same way Reset and Init do, with the scale capped at
		// 1.0.
		m_Curve.Progress(Time.deltaTime);
		Vector2 position = m_Curve.GetResult();
		transform.localPosition = new Vector3(position.x, position.y, -2.0f);

		if(m_scale < 1.0f)
		{
			m_scale += m_scaleSpeed * Time.deltaTime;
			if(m_scale > 1.0f)
			{
				m_scale = 1.0f;
			}
		}
		transform.localScale = new Vector3(m_scale, m_scale, transform.localScale.z);

		m_alpha += m_alphaSpeed * Time.deltaTime;

		if(m_baseAlpha <= m_alpha)
		{
			m_alpha = m_baseAlpha;
		}
		if(m_spriteTextureCheck)
		{
			m_baseSprite.color = new Color(m_baseSprite.color.r,
							m_baseSprite.color.g,
							m_baseSprite.color.b,
							m_alpha);

			m_outlineSprite.color = new Color(m_outlineSprite.color.r,
								m_outlineSprite.color.g,
								m_outlineSprite.color.b,
								m_alpha);
		}

		// Counts down to arrival; every timing window below compares against this value after this
		// frame's decrement.
		m_timeLength -= Time.deltaTime;

		// A judged long-tap start stays visible while held but skips all judging, including the
		// miss check at the end.
		if(m_longtapJudgecheck)
		{
			return;
		}
		

		//------------------------
		//判定補正
		//------------------------
		float judgeKeisu = 1.0f;
		// While the TimingTapping skill runs, every window bound is scaled by its factor. For
		// example, an Excellent bound of 0.05 s with a factor of 1.5 becomes 0.075 s. A result of
		// -1 from GetRunSkill leaves the factor at 1.
		int timingTapping = RhythmIcomCreater.sInstance.m_skillInfo.GetRunSkill(RhythmIconSkillType.TimingTapping);
		if(-1 != timingTapping)
		{
			judgeKeisu = GameStateManager.g_SkillData[timingTapping].EffectProbability.floatNum;
		}


		//オートタッチ
		if(RhythmIcomCreater.g_auotModeFlag)
		{
			if(m_longtapJudgecheck)
			{
				return;
			}

			// Auto play judges every icon Excellent, long-tap ends included, on the first frame
			// its time drops below zero; until then it waits, and no input is read in this mode.
			if(m_timeLength < 0.0f)
			{
				SetJudge(RhythmDefine.eJUDGETYPE.e_JUDGE_TYPE_EXCELLENT);
				
				//サウンドを鳴らす
				if(GameStateManager.g_liveSeFlag)
				{

					// The sound follows the icon's starting color code, not its current one, and
					// an unmatched code falls back to the vocal sound.
					if(m_prevColorNum == GameStateManager.g_rhythmDefaultSetting.vocalColor)
					{
						SoundManager.Instance.PlaySE(EnSE.Hit);
					}
					else if(m_prevColorNum == GameStateManager.g_rhythmDefaultSetting.baseColor)
					{
						SoundManager.Instance.PlaySE(EnSE.BaEx);
					}
					else if(m_prevColorNum == GameStateManager.g_rhythmDefaultSetting.ainoteColor)
					{
						SoundManager.Instance.PlaySE(EnSE.AiEx);
					}
					else
					{
						SoundManager.Instance.PlaySE(EnSE.Hit);
					}
				}
				
				iconDestroy();
				return;
			}
			if(m_typeNum == RhythmDefine.eTAPICONTYPE.e_TAPTYPE_LONGTAP_END)
			{
				return;
			}
			return;
		}

		else
		{

			//タッチ系
			if(UserOperation.g_tuchAction[m_positionTypeNum] &&
				m_myNumber == RhythmIcomCreater.g_judgeNumber[m_positionTypeNum] &&
				m_typeNum != RhythmDefine.eTAPICONTYPE.e_TAPTYPE_LONGTAP_END &&
				m_judge == RhythmDefine.eJUDGETYPE.e_JUDGE_TYPE_NONE)
			{
				//Excellent
				if(m_timeLength < GameStateManager.g_rhythmDefaultSetting.tapExcellentOut * judgeKeisu && 
					-GameStateManager.g_rhythmDefaultSetting.tapExcellentIn * judgeKeisu < m_timeLength)
				{
					// A touch on this lane judges the icon whose number is current for the lane,
					// unless it is a long-tap end or already judged. Positive time is early, so
					// each window accepts from Out seconds before arrival to In seconds after it.
					// Windows are tried from Excellent to Bad, the first match wins, and a touch
					// outside the Bad window is ignored. The icon is not scored here: tap icons
					// wait for the tap check below and flick icons for their flick.
					SetJudge(RhythmDefine.eJUDGETYPE.e_JUDGE_TYPE_EXCELLENT);
					
					//サウンドを鳴らす
					if(GameStateManager.g_liveSeFlag)
					{
						if(m_prevColorNum == GameStateManager.g_rhythmDefaultSetting.vocalColor)
						{
							SoundManager.Instance.PlaySE(EnSE.Hit);
						}
						else if(m_prevColorNum ==GameStateManager.g_rhythmDefaultSetting.baseColor)
						{
							SoundManager.Instance.PlaySE(EnSE.BaEx);
						}
						else if(m_prevColorNum == GameStateManager.g_rhythmDefaultSetting.ainoteColor)
						{
							SoundManager.Instance.PlaySE(EnSE.AiEx);
						}
						else
						{
							SoundManager.Instance.PlaySE(EnSE.Hit);
						}
					}
					

					// A judged long-tap start freezes its size and fade, turns its base white and
					// takes a number that no longer matches the lane's judge number.
					if(m_typeNum == RhythmDefine.eTAPICONTYPE.e_TAPTYPE_LONGTAP_START)
					{
						m_speed = 0.0f;
						m_scaleSpeed = 0.0f;
						m_alphaSpeed = 0.0f;
						m_myNumber = 10000;
						if(m_spriteTextureCheck)
						{
							m_baseSprite.color = new Color(1.0f,1.0f,1.0f,m_baseSprite.color.a);
						}
					}


				}
				else if(m_timeLength < GameStateManager.g_rhythmDefaultSetting.tapGreatOut *  judgeKeisu && 
					 -GameStateManager.g_rhythmDefaultSetting.tapGreatIn * judgeKeisu < m_timeLength )
				{
					SetJudge(RhythmDefine.eJUDGETYPE.e_JUDGE_TYPE_GREAT);
					
					//サウンドを鳴らす
					if(GameStateManager.g_liveSeFlag)
					{
						
						if(m_prevColorNum == GameStateManager.g_rhythmDefaultSetting.vocalColor)
						{
							SoundManager.Instance.PlaySE(EnSE.VoGre);
						}
						else if(m_prevColorNum == GameStateManager.g_rhythmDefaultSetting.baseColor)
						{
							SoundManager.Instance.PlaySE(EnSE.BaGre);
						}
						else if(m_prevColorNum == GameStateManager.g_rhythmDefaultSetting.ainoteColor)
						{
							SoundManager.Instance.PlaySE(EnSE.AiGre);
						}
						else
						{
							SoundManager.Instance.PlaySE(EnSE.VoGre);
						}
					}
					
					
					if(m_typeNum == RhythmDefine.eTAPICONTYPE.e_TAPTYPE_LONGTAP_START)
					{
						m_speed = 0.0f;
						m_scaleSpeed = 0.0f;
						m_alphaSpeed = 0.0f;
						m_myNumber = 10000;
						if(m_spriteTextureCheck)
						{
							m_baseSprite.color = new Color(1.0f,1.0f,1.0f,m_baseSprite.color.a);
						}
					}
				}
				else if(m_timeLength < GameStateManager.g_rhythmDefaultSetting.tapGoodOut *  judgeKeisu && 
					-GameStateManager.g_rhythmDefaultSetting.tapGoodIn * judgeKeisu < m_timeLength )
				{
					SetJudge(RhythmDefine.eJUDGETYPE.e_JUDGE_TYPE_GOOD);
					
					//サウンドを鳴らす
					if(GameStateManager.g_liveSeFlag)
					{
						
						if(m_prevColorNum == GameStateManager.g_rhythmDefaultSetting.vocalColor)
						{
							SoundManager.Instance.PlaySE(EnSE.VoGood);
						}
						else if(m_prevColorNum == GameStateManager.g_rhythmDefaultSetting.baseColor)
						{
							SoundManager.Instance.PlaySE(EnSE.BaGood);
						}
						else if(m_prevColorNum == GameStateManager.g_rhythmDefaultSetting.ainoteColor)
						{
							SoundManager.Instance.PlaySE(EnSE.AiGood);
						}
						else
						{
							SoundManager.Instance.PlaySE(EnSE.VoGood);
						}
						
					}
					
					
					if(m_typeNum == RhythmDefine.eTAPICONTYPE.e_TAPTYPE_LONGTAP_START)
					{
						m_speed = 0.0f;
						m_scaleSpeed = 0.0f;
						m_alphaSpeed = 0.0f;
						m_myNumber = 10000;
						if(m_spriteTextureCheck)
						{
							m_baseSprite.color = new Color(1.0f,1.0f,1.0f,m_baseSprite.color.a);
						}
					}
				}
				else if(m_timeLength < GameStateManager.g_rhythmDefaultSetting.tapBadOut *  judgeKeisu && 
					-GameStateManager.g_rhythmDefaultSetting.tapBadIn * judgeKeisu < m_timeLength )
				{
					SetJudge(RhythmDefine.eJUDGETYPE.e_JUDGE_TYPE_BAD);
					
					//サウンドを鳴らす
					if(GameStateManager.g_liveSeFlag)
					{
						
						if(m_prevColorNum == GameStateManager.g_rhythmDefaultSetting.vocalColor)
						{
							SoundManager.Instance.PlaySE(EnSE.VoBad);
						}
						else if(m_prevColorNum == GameStateManager.g_rhythmDefaultSetting.baseColor)
						{
							SoundManager.Instance.PlaySE(EnSE.BaBad);
						}
						else if(m_prevColorNum == GameStateManager.g_rhythmDefaultSetting.ainoteColor)
						{
							SoundManager.Instance.PlaySE(EnSE.AiBad);
						}
						else
						{
							SoundManager.Instance.PlaySE(EnSE.VoBad);
						}
					}
					
					
					if(m_typeNum == RhythmDefine.eTAPICONTYPE.e_TAPTYPE_LONGTAP_START)
					{
						m_speed = 0.0f;
						m_scaleSpeed = 0.0f;
						m_alphaSpeed = 0.0f;
						m_myNumber = 10000;
						if(m_spriteTextureCheck)
						{
							m_baseSprite.color = new Color(1.0f,1.0f,1.0f,m_baseSprite.color.a);
						}
					}
				}
				
			}
			
			//ロングタップ終了時
			if(!UserOperation.g_longtapPressAction[m_positionTypeNum] && !UserOperation.g_longtapPressActionPc[m_positionTypeNum] &&
				m_myNumber == RhythmIcomCreater.g_judgeNumber[m_positionTypeNum] &&
				m_typeNum == RhythmDefine.eTAPICONTYPE.e_TAPTYPE_LONGTAP_END &&
				m_judge == RhythmDefine.eJUDGETYPE.e_JUDGE_TYPE_NONE)
			{
				//Excellent
				if(m_timeLength < GameStateManager.g_rhythmDefaultSetting.tapExcellentOut * judgeKeisu && 
					-GameStateManager.g_rhythmDefaultSetting.tapExcellentIn * judgeKeisu < m_timeLength)
				{
					// This block runs on every frame in which both long-press arrays are false for
					// the lane while this long-tap end is current and unjudged. It uses the same
					// windows as a touch and scores the icon at once. If the hold ended before the
					// Bad window opened, the icon is judged by the first window its time enters
					// while the lane stays released.
					SetJudge(RhythmDefine.eJUDGETYPE.e_JUDGE_TYPE_EXCELLENT);
					
					//サウンドを鳴らす
					if(GameStateManager.g_liveSeFlag)
					{
						
						if(m_prevColorNum == GameStateManager.g_rhythmDefaultSetting.vocalColor)
						{
							SoundManager.Instance.PlaySE(EnSE.Hit);
						}
						else if(m_prevColorNum == GameStateManager.g_rhythmDefaultSetting.baseColor)
						{
							SoundManager.Instance.PlaySE(EnSE.BaEx);
						}
						else if(m_prevColorNum == GameStateManager.g_rhythmDefaultSetting.ainoteColor)
						{
							SoundManager.Instance.PlaySE(EnSE.AiEx);
						}
						else
						{
							SoundManager.Instance.PlaySE(EnSE.Hit);
						}
					}
					
					iconDestroy();
					return;
				}
				else if(m_timeLength < GameStateManager.g_rhythmDefaultSetting.tapGreatOut * judgeKeisu && 
					-GameStateManager.g_rhythmDefaultSetting.tapGreatIn * judgeKeisu < m_timeLength )
				{
					SetJudge(RhythmDefine.eJUDGETYPE.e_JUDGE_TYPE_GREAT);
					
					//サウンドを鳴らす
					if(GameStateManager.g_liveSeFlag)
					{
						
						if(m_prevColorNum == GameStateManager.g_rhythmDefaultSetting.vocalColor)
						{
							SoundManager.Instance.PlaySE(EnSE.VoGre);
						}
						else if(m_prevColorNum == GameStateManager.g_rhythmDefaultSetting.baseColor)
						{
							SoundManager.Instance.PlaySE(EnSE.BaGre);
						}
						else if(m_prevColorNum == GameStateManager.g_rhythmDefaultSetting.ainoteColor)
						{
							SoundManager.Instance.PlaySE(EnSE.AiGre);
						}
						else
						{
							SoundManager.Instance.PlaySE(EnSE.VoGre);
						}
					}
					
					iconDestroy();
					return;
				}
				else if(m_timeLength < GameStateManager.g_rhythmDefaultSetting.tapGoodOut * judgeKeisu && 
					-GameStateManager.g_rhythmDefaultSetting.tapGoodIn * judgeKeisu < m_timeLength )
				{
					SetJudge(RhythmDefine.eJUDGETYPE.e_JUDGE_TYPE_GOOD);
					
					//サウンドを鳴らす
					if(GameStateManager.g_liveSeFlag)
					{
						
						if(m_prevColorNum == GameStateManager.g_rhythmDefaultSetting.vocalColor)
						{
							SoundManager.Instance.PlaySE(EnSE.VoGood);
						}
						else if(m_prevColorNum == GameStateManager.g_rhythmDefaultSetting.baseColor)
						{
							SoundManager.Instance.PlaySE(EnSE.BaGood);
						}
						else if(m_prevColorNum == GameStateManager.g_rhythmDefaultSetting.ainoteColor)
						{
							SoundManager.Instance.PlaySE(EnSE.AiGood);
						}
						else
						{
							SoundManager.Instance.PlaySE(EnSE.VoGood);
						}
					}
					
					iconDestroy();
					return;
				}
				else if(m_timeLength < GameStateManager.g_rhythmDefaultSetting.tapBadOut * judgeKeisu && 
					-GameStateManager.g_rhythmDefaultSetting.tapBadIn * judgeKeisu < m_timeLength )
				{
					SetJudge(RhythmDefine.eJUDGETYPE.e_JUDGE_TYPE_BAD);
					
					//サウンドを鳴らす
					if(GameStateManager.g_liveSeFlag)
					{
						
						if(m_prevColorNum == GameStateManager.g_rhythmDefaultSetting.vocalColor)
						{
							SoundManager.Instance.PlaySE(EnSE.VoBad);
						}
						else if(m_prevColorNum == GameStateManager.g_rhythmDefaultSetting.baseColor)
						{
							SoundManager.Instance.PlaySE(EnSE.BaBad);
						}
						else if(m_prevColorNum == GameStateManager.g_rhythmDefaultSetting.ainoteColor)
						{
							SoundManager.Instance.PlaySE(EnSE.AiBad);
						}
						else
						{
							SoundManager.Instance.PlaySE(EnSE.VoBad);
						}
					}
					
					iconDestroy();
					return;
				}
				
			}
		}
		//フリック系

		if(m_judge != RhythmDefine.eJUDGETYPE.e_JUDGE_TYPE_NONE)
		{

			// Once a touch has set a judgement, the matching flick direction scores the icon,
			// while a tap or any other flick first turns it into Bad. Up, left and right share
			// this logic with their fever variants.
			if(m_typeNum == RhythmDefine.eTAPICONTYPE.e_TAPTYPE_UP ||
			   m_typeNum == RhythmDefine.eTAPICONTYPE.e_TAPTYPE_FEVER_UP)
			{

				if(UserOperation.g_upFlickAction[m_positionTypeNum])
				{
					iconDestroy();
					return;
				}
				if(UserOperation.g_tapAction[m_positionTypeNum] || UserOperation.g_rightFlickAction[m_positionTypeNum] || UserOperation.g_leftFlickAction[m_positionTypeNum])
				{
					SetJudge(RhythmDefine.eJUDGETYPE.e_JUDGE_TYPE_BAD);
					
					iconDestroy();
					return;
				}
			}
			else if(m_typeNum == RhythmDefine.eTAPICONTYPE.e_TAPTYPE_LEFT ||
			        m_typeNum == RhythmDefine.eTAPICONTYPE.e_TAPTYPE_FEVER_LEFT)
			{ 
				if(UserOperation.g_leftFlickAction[m_positionTypeNum])
				{
					iconDestroy();
					return;
				}
				if(UserOperation.g_tapAction[m_positionTypeNum] || UserOperation.g_rightFlickAction[m_positionTypeNum] || UserOperation.g_upFlickAction[m_positionTypeNum])
				{
					
					SetJudge(RhythmDefine.eJUDGETYPE.e_JUDGE_TYPE_BAD);
					iconDestroy();
					return;
				}
			}
			else if(m_typeNum == RhythmDefine.eTAPICONTYPE.e_TAPTYPE_RIGHT ||
			        m_typeNum == RhythmDefine.eTAPICONTYPE.e_TAPTYPE_FEVER_RIGHT)
			{
				if(UserOperation.g_rightFlickAction[m_positionTypeNum])
				{
					iconDestroy();
					return;
				}
				if(UserOperation.g_tapAction[m_positionTypeNum] || UserOperation.g_leftFlickAction[m_positionTypeNum] || UserOperation.g_upFlickAction[m_positionTypeNum])
				{
					SetJudge(RhythmDefine.eJUDGETYPE.e_JUDGE_TYPE_BAD);
					iconDestroy();
					return;
				}
			}
			else
			{
				// Tap, long-tap start and fever tap icons are scored by a tap or any flick after
				// the judging touch; other types that reach this branch are left alone.
				if(UserOperation.g_tapAction[m_positionTypeNum] || UserOperation.g_rightFlickAction[m_positionTypeNum] ||
				   UserOperation.g_leftFlickAction[m_positionTypeNum] || UserOperation.g_upFlickAction[m_positionTypeNum])
				{
					if(m_typeNum == RhythmDefine.eTAPICONTYPE.e_TAPTYPE_TAP ||
					   m_typeNum == RhythmDefine.eTAPICONTYPE.e_TAPTYPE_LONGTAP_START ||
					   m_typeNum == RhythmDefine.eTAPICONTYPE.e_TAPTYPE_FEVER_TAP)
					{
						iconDestroy();
						return;
					}
				}
			}
		}
		
		// Past the late edge of the Bad window the icon becomes a Miss. This includes an icon a
		// touch already judged whose finishing tap or flick never came, because SetJudge
		// overwrites the earlier result.
		if(m_timeLength < -GameStateManager.g_rhythmDefaultSetting.tapBadIn *  judgeKeisu)
		{
			SetJudge(RhythmDefine.eJUDGETYPE.e_JUDGE_TYPE_MISS);
			
			iconDestroy();
			return;
		}
	}
	//Init内だけReset(Update、ObjectPoolの戻りなど）
	public void Init(int position, int type, int colorNum, ref Color color, float alpha, int myNumber ,
					 int depth , float lateTime, GameObject scoreObject, GameObject parentObj,
					 bool starCheck, int skillCheck, bool eventCheck, float speedFactor, bool feverInfo, 
					bool tutorialEndCheck,int defaultColorType, ref Color defaultColor, int feverCount,
					FeverControl feverData)
	{
		// Prepares the object for a new note. Reset first clears per-use state; then the
		// parameters are stored, the draw components found, the artwork chosen, the path built and
		// the growth and fade rates derived. Finally lateTime seconds of scale and alpha are
		// applied up front, while position and m_timeLength are not advanced by it. m_initFlag
		// lets Update run only after this point.
		Reset();

		m_positionTypeNum = position;
		m_typeNum = (RhythmDefine.eTAPICONTYPE)type;
		m_colorNum = colorNum;
		// defaultColorType becomes the starting color code used for sounds and restored by
		// ChangeDefaultColor.
		m_prevColorNum = defaultColorType;
		m_color = color;
		m_baseAlpha = alpha;
		m_myNumber = myNumber;

		m_starCheck = starCheck;

		m_skillCheck = skillCheck;

		m_eventCheck = eventCheck;
		m_curveSpeedFactor = speedFactor;
		m_tutorialEndIcon = tutorialEndCheck;
		m_defaultColor = defaultColor;

		m_feverCheck = feverInfo;
		m_myFeverCount = feverCount;
		m_feverInfo = feverData;
		m_initFlag = true;

		// Event and skill icons draw with UITexture children and all others with UISprite
		// children; the flag set here decides which pair the alpha and depth code touches.
		if(m_eventCheck || 0 < m_skillCheck)
		{
			m_baseTexture = transform.FindChild("Sprite (sp_Rhythm_icom_base)").gameObject.GetComponent<UITexture>();
			m_outlineTexture = transform.FindChild("Sprite (sp_Rhythm_icom_outline)").gameObject.GetComponent<UITexture>();
			m_baseTexture.gameObject.transform.localScale = new Vector3(1.0f,1.0f,m_baseTexture.gameObject.transform.localScale.z);
			m_spriteTextureCheck = false;
		}
		else
		{
			m_baseSprite = transform.FindChild("Sprite (sp_Rhythm_icom_arrow_base_W)").gameObject.GetComponent<UISprite>();
			m_outlineSprite = transform.FindChild("Sprite (sp_Rhythm_icom_arrow_outline)").gameObject.GetComponent<UISprite>();
			m_spriteTextureCheck = true;
			m_baseSprite.transform.localRotation = Quaternion.Euler( 0, 0, 0);
		}
		m_feverSprite = transform.FindChild("Sprite (sp_Rhythm_icon_fever_outline)").gameObject.GetComponent<UISprite>();

		// Stars and long taps are always drawn fully opaque, whatever alpha was passed.
		if(m_starCheck ||
		   m_typeNum == RhythmDefine.eTAPICONTYPE.e_TAPTYPE_LONGTAP_END ||
		   m_typeNum == RhythmDefine.eTAPICONTYPE.e_TAPTYPE_LONGTAP_START)
		{
			m_baseAlpha = 1.0f;
		}

		m_scoreInfo = scoreObject.GetComponent<ScoreControl>();

		if(m_spriteTextureCheck)
		{
			// The base sits two below the given depth and the outline one below, leaving the depth
			// itself for the fever outline; in NGUI a higher depth draws on top.
			m_baseSprite.depth = depth-2;
			m_outlineSprite.depth = depth-1;
		}
		else
		{
			m_baseTexture.depth = depth-2;
			m_outlineTexture.depth = depth-1;
		}


		// The fever outline is shown only for plain tap icons with the fever flag; otherwise it is
		// made transparent and inactive.
		if(m_feverCheck &&
			m_typeNum == RhythmDefine.eTAPICONTYPE.e_TAPTYPE_TAP)
		{
			m_feverSprite.gameObject.SetActive(true);
			m_feverSprite.depth = depth;
		}
		else
		{
			m_feverSprite.color = new Color(0.0f,0.0f,0.0f,0.0f);
			m_feverSprite.gameObject.SetActive(false);
		}

		//スタート位置 == ゴール位置
		GameObject createPosObject;
		// Only the left lane value uses the left spawn and listener objects; any other value uses
		// the right ones. The icon then takes the spawn object's parent, scale, position and
		// rotation.
		if(IsLeftPosition())
		{
			createPosObject = RhythmIcomCreater.sInstance.m_rhythmIconL;
			m_rhythmListener = RhythmIcomCreater.sInstance.m_rhythmListenerL;
		}
		else
		{
			createPosObject = RhythmIcomCreater.sInstance.m_rhythmIconR;
			m_rhythmListener = RhythmIcomCreater.sInstance.m_rhythmListenerR;
		}
		transform.parent = createPosObject.transform.parent;
		transform.localScale = createPosObject.transform.localScale;
		transform.localPosition = createPosObject.transform.localPosition;
		transform.localRotation = createPosObject.transform.localRotation;

		switch(m_typeNum)
		{
		case RhythmDefine.eTAPICONTYPE.e_TAPTYPE_TAP:
			if(m_starCheck)
			{
				m_outlineSprite.spriteName = "sp_Rhythm_icom_star_outline";
				m_baseSprite.spriteName = "sp_Rhythm_icom_star_base";
			}
			else if(0 < m_skillCheck)
			{
				// Skill tap icons show the character texture at index m_skillCheck - 1 with the
				// default outline texture; when the icon is also an event icon, the outline is
				// made transparent.
				m_baseTexture.enabled = false;
				m_outlineTexture.enabled = false;

				m_baseTexture.mainTexture = LiveAssetDownLoad.g_liveModelData.charaIconTexture[m_skillCheck-1];
				m_outlineTexture.mainTexture = RhythmIcomCreater.sInstance.m_rhythmiconDefaultOutlineTexture;
				m_baseTexture.enabled = true;
				m_outlineTexture.enabled = true;
				m_baseTexture.gameObject.transform.localScale = new Vector3(0.697f,0.933f,m_baseTexture.gameObject.transform.localScale.z);
				if(m_eventCheck)
				{
					m_outlineTexture.color = new Color(0.0f,0.0f,0.0f,0.0f);
				}
			}
			else if(eventCheck)
			{
				m_baseTexture.enabled = false;
				m_outlineTexture.enabled = false;

				m_baseTexture.mainTexture = LiveAssetDownLoad.g_liveModelData.eventIconBase;
				m_outlineTexture.mainTexture = LiveAssetDownLoad.g_liveModelData.eventIconOutline;
				m_baseTexture.enabled = true;
				m_outlineTexture.enabled = true;
			}
			else
			{
				m_outlineSprite.spriteName = "sp_Rhythm_icom_circle_outline";
				m_baseSprite.spriteName = "sp_Rhythm_icom_circle_base";
			}
			break;
			
		case RhythmDefine.eTAPICONTYPE.e_TAPTYPE_LONGTAP_START:
			m_outlineSprite.spriteName = "sp_Rhythm_icom_longtama_outline";
			m_baseSprite.spriteName = "sp_Rhythm_icom_circle_base";
			break;
			
		case RhythmDefine.eTAPICONTYPE.e_TAPTYPE_LONGTAP_END:
			m_outlineSprite.spriteName = "sp_Rhythm_icom_circle_outline";
			m_baseSprite.spriteName = "sp_Rhythm_icom_circle_base";
			break;
		case RhythmDefine.eTAPICONTYPE.e_TAPTYPE_FEVER_TAP:
		case RhythmDefine.eTAPICONTYPE.e_TAPTYPE_FEVER_UP:
		case RhythmDefine.eTAPICONTYPE.e_TAPTYPE_FEVER_LEFT:
		case RhythmDefine.eTAPICONTYPE.e_TAPTYPE_FEVER_RIGHT:

			// Outline artwork follows the fever position. Counts 2 and 4 share one outline, and a
			// count outside 1 to 5 leaves the outline sprite name as it was.
			switch(m_myFeverCount)
			{
			case 1:
				m_outlineSprite.spriteName = "Rhythm_icon_fever_outline_0";
				break;
				
			case 2:
				m_outlineSprite.spriteName = "Rhythm_icon_fever_outline_1";
				break;
				
			case 3:
				m_outlineSprite.spriteName = "Rhythm_icon_fever_outline_2";
				break;

			case 4:
				m_outlineSprite.spriteName = "Rhythm_icon_fever_outline_1";
				break;

			case 5:
				m_outlineSprite.spriteName = "Rhythm_icon_fever_outline_3";
				break;
				
			}

			// Fever arrows rotate only the base sprite, whereas plain arrows below rotate the
			// whole transform, which turns the outline as well.
			if(m_typeNum == RhythmDefine.eTAPICONTYPE.e_TAPTYPE_FEVER_TAP)
			{
				m_baseSprite.spriteName = "sp_Rhythm_icon_fever_base";
			}
			else if(m_typeNum == RhythmDefine.eTAPICONTYPE.e_TAPTYPE_FEVER_UP)
			{
				m_baseSprite.spriteName = "sp_Rhythm_icon_fever_arrow_base";
				m_baseSprite.transform.localRotation = Quaternion.Euler( 0, 0, 0);
			}
			else if(m_typeNum == RhythmDefine.eTAPICONTYPE.e_TAPTYPE_FEVER_LEFT)
			{
				m_baseSprite.spriteName = "sp_Rhythm_icon_fever_arrow_base";
				m_baseSprite.transform.localRotation = Quaternion.Euler( 0, 0, 90.0f);
				
			}
			else if(m_typeNum == RhythmDefine.eTAPICONTYPE.e_TAPTYPE_FEVER_RIGHT)
			{
				m_baseSprite.spriteName = "sp_Rhythm_icon_fever_arrow_base";
				m_baseSprite.transform.localRotation = Quaternion.Euler( 0, 0, 270.0f);
				
			}

			// Fever icons are always fully opaque.
			m_baseAlpha = 1.0f;
			break;

		default:
			m_outlineSprite.spriteName = "sp_Rhythm_icom_arrow_outline";
			m_baseSprite.spriteName = "sp_Rhythm_icom_arrow_base";
			// Rotation is about z in degrees, 0 for up, 270 for right and 90 for left, and it
			// replaces the spawn rotation copied above.
			if(m_typeNum == RhythmDefine.eTAPICONTYPE.e_TAPTYPE_UP)
			{
				transform.localRotation = Quaternion.Euler( 0, 0, 0);
			}
			else if(m_typeNum == RhythmDefine.eTAPICONTYPE.e_TAPTYPE_RIGHT)
			{
				transform.localRotation = Quaternion.Euler( 0, 0, 270.0f);
			}
			else if(m_typeNum == RhythmDefine.eTAPICONTYPE.e_TAPTYPE_LEFT)
			{
				transform.localRotation = Quaternion.Euler( 0, 0, 90.0f);
			}
			break;
		}

		// Long taps travel in a straight line, because the middle point is the midpoint of start
		// and listener. The path runs from time 0 to the travel time with m_curveSpeedFactor.
		if(m_typeNum == RhythmDefine.eTAPICONTYPE.e_TAPTYPE_LONGTAP_START ||
		   m_typeNum == RhythmDefine.eTAPICONTYPE.e_TAPTYPE_LONGTAP_END)
		{
			float startTime = 0;
			float stopTime = RhythmIcomCreater.g_length / RhythmIcomCreater.g_speed;		//RhythmIconControlと同じ
			
			Vector2 p0 = transform.localPosition;
			Vector2 p2 = m_rhythmListener.transform.localPosition;
			Vector2 p1 = (p0+p2)/2;
			

			m_Curve.Set(m_curveSpeedFactor, ref p0, ref p1, ref p2, startTime, stopTime);

		}
		else
		{
			float startTime = 0;
			float stopTime = RhythmIcomCreater.g_length / RhythmIcomCreater.g_speed;		//RhythmIconControlと同じ
			
			Vector2 p0 = transform.localPosition;
			Vector2 p2 = m_rhythmListener.transform.localPosition;

			Vector2 p1 = (p0+p2)/2;
		
			// Other icons arc: the midpoint moves +100 in x for the left lane or -100 for the
			// right, and +500 in y. For example, start (-400, 300) and listener (-200, -300) on
			// the left lane give midpoint (-300, 0) and control point (-200, 500).
			if(IsLeftPosition())
			{
				p1.x += m_curveCenterOffsetX;
				p1.y += m_curveCenterOffsetY;
			}
			else
			{
				p1.x -= m_curveCenterOffsetX;
				p1.y += m_curveCenterOffsetY;
			}
			

			
			m_Curve.Set(m_curveSpeedFactor, ref p0, ref p1, ref p2, startTime, stopTime);
		}

	
		// The fade starts from zero. Colored sprites get the lane color at that alpha, while
		// stars, skill, event and fever icons start white, and the sprite path below then applies
		// the alpha.
		m_alpha = 0.0f;
		if(m_baseSprite != null)
		{
			if(m_starCheck)
			{
				m_baseSprite.color = Color.white;
			}
			else if(0 < m_skillCheck)
			{
				m_baseSprite.color = Color.white;
			}
			else if(eventCheck)
			{
				m_baseSprite.color = Color.white;
			}
			else if(
			        m_typeNum == RhythmDefine.eTAPICONTYPE.e_TAPTYPE_FEVER_TAP ||
				m_typeNum == RhythmDefine.eTAPICONTYPE.e_TAPTYPE_FEVER_UP ||
			        m_typeNum == RhythmDefine.eTAPICONTYPE.e_TAPTYPE_FEVER_LEFT ||
			        m_typeNum == RhythmDefine.eTAPICONTYPE.e_TAPTYPE_FEVER_RIGHT)
			{
				m_baseSprite.color = Color.white;
			}
			else
			{
				m_baseSprite.color = new Color(m_color.r, m_color.g, m_color.b, m_alpha);
			}
		}
		if(m_spriteTextureCheck)
		{
			m_outlineSprite.color = new Color(m_outlineSprite.color.r,m_outlineSprite.color.g,m_outlineSprite.color.b,m_alpha);
		}
		// The start scale is the spawn object's scale copied above.
		m_scale = transform.localScale.x;

		m_speed = RhythmIcomCreater.g_speed;
		// testKeisu is the inverse of the travel time, so the scale reaches 1 on arrival. Alpha
		// aims at 18 times its cap, so it reaches the cap after one eighteenth of the trip and is
		// clamped there. For example, spawn scale 0.4 and a 2 s trip give 0.3 scale per second and
		// full alpha after about 0.11 s.
		float testKeisu = m_speed / RhythmIcomCreater.g_length;

		m_scaleSpeed = (m_ScaleMax - m_scale) * testKeisu;
		m_alphaSpeed = ((m_baseAlpha * 18.0f) - m_alpha) * testKeisu;
		
		// Clears any judgement from the previous use; this works only because Reset has already
		// cleared m_endFlag.
		SetJudge (RhythmDefine.eJUDGETYPE.e_JUDGE_TYPE_NONE);
		
		m_Curve.Progress(0);
		Vector2 curvePosition = m_Curve.GetResult ();
		transform.localPosition = new Vector3 (curvePosition.x, curvePosition.y, -2.0f);
		
		// lateTime seconds of growth and fade are applied at once, capped as in Update.
		m_scale += m_scaleSpeed * lateTime;
		if (m_scale > m_ScaleMax) {
			m_scale = m_ScaleMax;
		}
		transform.localScale = new Vector3 (m_scale, m_scale, transform.localScale.z);
		
		
		m_alpha += m_alphaSpeed * lateTime;
		
		if (m_baseAlpha <= m_alpha) {
			m_alpha = m_baseAlpha;
		}
		if (m_spriteTextureCheck) {
			m_baseSprite.color = new Color (m_baseSprite.color.r,
			                                m_baseSprite.color.g,
			                                m_baseSprite.color.b,
			                                m_alpha);
			
			m_outlineSprite.color = new Color (m_outlineSprite.color.r,
			                                   m_outlineSprite.color.g,
			                                   m_outlineSprite.color.b,
			                                   m_alpha);
		}
	}
	
	/// <summary>
	/// Scores the judged icon and retires it. The first call applies effects, counts, score,
	/// damage, skill triggers and fever progress. It then hides the object, leaves a judged
	/// long-tap start visible, or starts a flick fly-off. Later calls only hide the object. With
	/// longTapEndFlag it instead records one miss and hides the object without scoring.
	/// </summary>
	public void iconDestroy(bool longTapEndFlag = false)
	{
		bool exellentEffectCheck = false;
		bool perfectEffectCheck = false;
		
		//----------------------------

		if(m_tutorialEndIcon)
		{
			// The tutorial flag is cleared before the guard, so a repeat call clears it too.
			LiveTutorial.m_liveLiveTutorialFlag = false;
		}

		//念のため　無いとmiss判定が入らないpos_leftを二回通る
		if(m_endFlag)
		{
			// Repeat calls, such as for a held long-tap start, only hide the object, so scoring
			// and damage happen once per Init.
			gameObject.SetActive(false);
			return;
		}
		m_endFlag = true;



		//----------------------------

		//pefectエフェクト
		int rarityNum;
		// For vocal-color icons, the rarity in unit slot 0 of the live unit picks the special
		// effect: 4 gives the excellent effect and 5 or more the perfect one. An Excellent also
		// uses these flags to choose its counter and score factor.
		if(GameStateManager.g_rhythmDefaultSetting.vocalColor == m_colorNum)
		{
			rarityNum = GameStateManager.g_UnitData[GameStateManager.g_LiveData.UnitNo, 0].rarity;
			if(4 == rarityNum)
			{
				exellentEffectCheck = true;
			}
			else if(5 <= rarityNum)
			{
				perfectEffectCheck = true;
			}
		}

		//ロングタップ終了時、直前でパーフェクト系の判定だった場合
		if(longTapEndFlag)
		{
			// This path counts a miss without touching combo, score, mental, skills, effects or
			// fever.
			GameStateManager.g_outputResultData.missCount +=1;
			gameObject.SetActive(false);
			return;
		}




		//----------------------------
		//エフェクト作成
		RhythmIcomCreater.sInstance.CreateJudgeEffect( IsLeftPosition(),gameObject, transform.parent,(int)m_judge,
		                                              perfectEffectCheck, exellentEffectCheck);
		
		//タップエフェクトのパーティクル
		RhythmIcomCreater.sInstance.CreateTapParticle(transform.parent, m_judge,
		                                              (RhythmDefine.eTAPICONPOSITIONTYPE)m_positionTypeNum, m_typeNum);

		//リスナーへメッセージ送信
		if(m_judge != RhythmDefine.eJUDGETYPE.e_JUDGE_TYPE_NONE)
		{
			if(IsLeftPosition())
			{
				RhythmIcomCreater.sInstance.m_rhythmListenerL.GetComponent<RhythmListenerControl>().SetRhythmListener((EIconColorType)m_colorNum);
			}
			else
			{
				RhythmIcomCreater.sInstance.m_rhythmListenerR.GetComponent<RhythmListenerControl>().SetRhythmListener((EIconColorType)m_colorNum);
			}
		}

		// missCheck is a damage level: 1 for Bad, 3 for Miss and 0 otherwise. seidKeisu is the
		// judgement's score factor, 0 for Miss and for an unjudged icon. Star icons create a star
		// on every judgement except Miss, which instead clears StarControl.m_checkStarRun. Event
		// points come only from Excellent, Great and Good, and only Excellent and Great extend the
		// combo.
		int missCheck = 0;
		float seidKeisu = 0.0f;
		switch(m_judge)
		{
		case RhythmDefine.eJUDGETYPE.e_JUDGE_TYPE_EXCELLENT:
			if(m_starCheck)
			{
				StarInit(m_scoreInfo.ResultRank());
			}
			AddEventPoint();
			
			ComboControl.m_combo +=1;
			GameStateManager.g_outputResultData.exCount +=1;

			// Ultimate and perfect hits still count in exCount as well as in their own counter.
			if(perfectEffectCheck)
			{
				GameStateManager.g_outputResultData.UltimateCount +=1;
				seidKeisu = GameStateManager.g_rhythmDefaultSetting.tapSeidHoseiUltimate;
			}
			else if(exellentEffectCheck)
			{
				GameStateManager.g_outputResultData.perfectCount +=1;
				seidKeisu = GameStateManager.g_rhythmDefaultSetting.tapSeidHoseiPerfect;
			}
			else
			{
				seidKeisu = GameStateManager.g_rhythmDefaultSetting.tapSeidHoseiExcellent;
			}
			break;

		case RhythmDefine.eJUDGETYPE.e_JUDGE_TYPE_GREAT:
			seidKeisu = GameStateManager.g_rhythmDefaultSetting.tapSeidHoseiGreat;
			ComboControl.m_combo +=1;
			if(m_starCheck)
			{
				StarInit(m_scoreInfo.ResultRank());
			}
			AddEventPoint();
			GameStateManager.g_outputResultData.greateCount +=1;
			break;
			
		case RhythmDefine.eJUDGETYPE.e_JUDGE_TYPE_GOOD:
			seidKeisu = GameStateManager.g_rhythmDefaultSetting.tapSeidHoseiGood;
			
			ComboControl.m_combo = 0;
			if(m_starCheck)
			{
				StarInit(m_scoreInfo.ResultRank());
			}
			AddEventPoint();
			GameStateManager.g_outputResultData.goodCount +=1;
			break;
			
		case RhythmDefine.eJUDGETYPE.e_JUDGE_TYPE_BAD: 
			missCheck = 1;
			
			seidKeisu = GameStateManager.g_rhythmDefaultSetting.tapSeidHoseiBad;
			ComboControl.m_combo = 0;
			if(m_starCheck)
			{
				StarInit(m_scoreInfo.ResultRank());
			}
			GameStateManager.g_outputResultData.badCount +=1;
			break;
			
		case RhythmDefine.eJUDGETYPE.e_JUDGE_TYPE_MISS:
			missCheck = 3;
			
			seidKeisu = 0.0f;
			ComboControl.m_combo = 0;
			
			StarControl.m_checkStarRun = false;
			GameStateManager.g_outputResultData.missCount +=1;
			break;
			
		}
		
		//ダメージ補正(判定系)
		missCheck *= GameStateManager.g_rhythmDefaultSetting.songDamage;


		//ダメージ補正（タイプ）
		float missKeisu = 0.0f;
		// missCheck has just been multiplied by songDamage, so for example a Miss with songDamage
		// 10 gives 30. The type factor below is applied to the score, not to the damage: the tap
		// value for both tap kinds, the long-tap value for both long-tap kinds and the flick value
		// for every arrow and fever arrow.
		if(m_typeNum == RhythmDefine.eTAPICONTYPE.e_TAPTYPE_TAP || 
		   m_typeNum == RhythmDefine.eTAPICONTYPE.e_TAPTYPE_FEVER_TAP)
		{
			missKeisu = GameStateManager.g_rhythmDefaultSetting.iconTypeHseiTap;
		}
		else if(m_typeNum == RhythmDefine.eTAPICONTYPE.e_TAPTYPE_LONGTAP_END ||
				m_typeNum == RhythmDefine.eTAPICONTYPE.e_TAPTYPE_LONGTAP_START)
		{
			missKeisu = GameStateManager.g_rhythmDefaultSetting.iconTypeHseiLongTap;
		}
		else
		{
			missKeisu = GameStateManager.g_rhythmDefaultSetting.iconTypeHseiFlic;
		}


		//ダメージ補正(コンボ数)
		float comboSeidKeisu = 1.0f;
		// The combo factor reads the combo after this judgement changed it. The Excellent that
		// makes the combo 50 already uses the 50-99 factor, and any combo-breaking judgement uses
		// the 0-49 factor.
		if(ComboControl.m_combo < 50)
		{
			comboSeidKeisu = GameStateManager.g_rhythmDefaultSetting.comboHosei_0_49;
		}
		else if(ComboControl.m_combo < 100)
		{
			comboSeidKeisu = GameStateManager.g_rhythmDefaultSetting.comboHosei_50_99;
		}
		else if(ComboControl.m_combo < 200)
		{
			comboSeidKeisu = GameStateManager.g_rhythmDefaultSetting.comboHosei_100_199;
		}
		else
		{
			comboSeidKeisu = GameStateManager.g_rhythmDefaultSetting.comboHosei_200;
		}
		
		

		//サポートボーナス
		float bonusKeisu = 1.0f;
		// bonusKeisu starts at 1 and adds prefHosei for each of the six unit slots whose attribute
		// equals the icon's color code; for example, three matches with prefHosei 0.1 give 1.3.
		for(int i=0; i < 6; i++)
		{
			if(GameStateManager.g_UnitData[GameStateManager.g_LiveData.UnitNo,i].attr == m_colorNum)
			{
				//属性ボーナス
				bonusKeisu += GameStateManager.g_rhythmDefaultSetting.prefHosei;
			}
		}
		
		
		//チーム・属性・タイプボーナス
		int bonusSkillCheck = -1;
		float baseScore = 0;
		float bonusKeisu2 = 0;
		int skillKeisu = 0;
		// Each running team, attribute or element skill counts the slots 0 to 5 of g_SkillData
		// that share its TeamID, Attribute or Variation, including the skill itself when its slot
		// is among them. The counts add up, and the last running skill found supplies the unit
		// stats.
		int skillBonus = RhythmIcomCreater.sInstance.m_skillInfo.GetRunSkill(RhythmIconSkillType.TeamUp);
		if(-1 != skillBonus)
		{
			bonusSkillCheck = skillBonus;
			for(int i=0; i < 6; i++)
			{
				if(GameStateManager.g_SkillData[bonusSkillCheck].TeamID == GameStateManager.g_SkillData[i].TeamID)
				{
					skillKeisu++;
				}
			}
		}
		
		skillBonus = RhythmIcomCreater.sInstance.m_skillInfo.GetRunSkill(RhythmIconSkillType.AttributeUp);
		if(-1 != skillBonus)
		{
			bonusSkillCheck = skillBonus;
			for(int i=0; i < 6; i++)
			{
				if(GameStateManager.g_SkillData[bonusSkillCheck].Attribute == GameStateManager.g_SkillData[i].Attribute)
				{
					skillKeisu++;
				}
			}
		}
		
		skillBonus = RhythmIcomCreater.sInstance.m_skillInfo.GetRunSkill(RhythmIconSkillType.ElementUp);
		if(-1 != skillBonus)
		{
			bonusSkillCheck = skillBonus;
			for(int i=0; i < 6; i++)
			{
				if(GameStateManager.g_SkillData[bonusSkillCheck].Variation == GameStateManager.g_SkillData[i].Variation)
				{
					skillKeisu++;
				}
			}
		}
		
		// bonusKeisu2 is that unit's perf plus perfBoost, times the skill's factor, times the
		// count; for example, 2000 + 500 with factor 0.1 and count 4 gives 1000.
		if(-1 < bonusSkillCheck && 0 < skillKeisu)
		{
			baseScore = GameStateManager.g_UnitData[GameStateManager.g_LiveData.UnitNo, bonusSkillCheck].perf +
				GameStateManager.g_UnitData[GameStateManager.g_LiveData.UnitNo, bonusSkillCheck].perfBoost;
			
			bonusKeisu2 = GameStateManager.g_SkillData[bonusSkillCheck].EffectProbability.floatNum;
			
			bonusKeisu2 = baseScore * bonusKeisu2 * skillKeisu;
		}



		// The score before extras is (g_perf + bonusKeisu2) times bonusKeisu, seidKeisu,
		// missKeisu, comboSeidKeisu and chapKeisu. A zero judgement factor, as for Miss, makes it
		// 0, and nothing is added.
		float seikaKeisu = (ScoreControl.g_perf + bonusKeisu2) *
			(bonusKeisu * seidKeisu * missKeisu * comboSeidKeisu * GameStateManager.g_rhythmDefaultSetting.chapKeisu);
		
		//ダメージ補正(tentionTapping)
		int tentionTapping = RhythmIcomCreater.sInstance.m_skillInfo.GetRunSkill(RhythmIconSkillType.GetTensionUp);
		if(-1 != tentionTapping)
		{
			// The tension skill adds its factor times the score; for example, a factor of 0.2
			// makes it 1.2 times as large.
			float tentionTappingBonus = seikaKeisu * GameStateManager.g_SkillData[tentionTapping].EffectProbability.floatNum;
			seikaKeisu+=tentionTappingBonus;
		}

		//フィーバー中であれば倍率をかける

		if(m_feverCheck && 
		   1.0f < GameStateManager.g_rhythmDefaultSetting.feverScoreKeisu)
		{
			// Only icons with the fever flag, and only a factor above 1, raise the score; a factor
			// at or below 1 is ignored.
			seikaKeisu *= GameStateManager.g_rhythmDefaultSetting.feverScoreKeisu;
		}

		//スコア加算
		if(0.0f < seikaKeisu)
		{
			// The live bonus applies the same way, only above 1, and the total is truncated to int
			// when added. Bonus fireworks need a positive score and at least one attribute match.
			if(1.0 < GameStateManager.g_liveBonusData.keisu)
			{
				seikaKeisu *= (float)GameStateManager.g_liveBonusData.keisu;
			}
			ScoreControl.AddScore((int)seikaKeisu);
			
			//ボーナス花火発生
			{
				if(bonusKeisu > 1.0f)
				{
					RhythmIcomCreater.sInstance.SetBonus(m_positionTypeNum, bonusKeisu, (EIconColorType)m_colorNum);
				}
			}
		}
		
		

		//メンタルの減少
		if(0 < missCheck)
		{

			//メンタルダメージ減少
			int barrierDownCheck = RhythmIcomCreater.sInstance.m_skillInfo.GetRunSkill(RhythmIconSkillType.MentalDamageReduc);
			// Damage happens only for Bad or Miss with a positive songDamage. The damage-reduction
			// skill scales the level, then the number of unit slots sharing the icon's color picks
			// a colorDamage factor. Each step truncates, the result is at least 1, and the listed
			// tutorial steps force it to 1. For example, Miss with songDamage 10 is 30, a 0.5
			// reduction makes 15, and two matches with colorDamage_02 of 0.8 make 12.
			if(-1 != barrierDownCheck)
			{
				missCheck = (int)(missCheck * GameStateManager.g_SkillData[barrierDownCheck].EffectProbability.floatNum);
			}

			int colorKeisu = 0;
			float mentalBonus = 1.0f;

			for(int i=0; i < 6; i++)
			{
					if(GameStateManager.g_UnitData[GameStateManager.g_LiveData.UnitNo,i].attr == m_colorNum)
					{
						colorKeisu++;
					}
			}



			switch(colorKeisu)
			{
			case 0:
				mentalBonus = GameStateManager.g_rhythmDefaultSetting.colorDamage_00;
				break;
				
			case 1:
				mentalBonus = GameStateManager.g_rhythmDefaultSetting.colorDamage_01;
				break;
				
			case 2:
				mentalBonus = GameStateManager.g_rhythmDefaultSetting.colorDamage_02;
				break;
				
			case 3:
				mentalBonus = GameStateManager.g_rhythmDefaultSetting.colorDamage_03;
				break;
				
			case 4:
				mentalBonus = GameStateManager.g_rhythmDefaultSetting.colorDamage_04;
				break;
				
			case 5:
				mentalBonus = GameStateManager.g_rhythmDefaultSetting.colorDamage_05;
				break;
				
			case 6:
				mentalBonus = GameStateManager.g_rhythmDefaultSetting.colorDamage_06;
				break;
			}
			
			missCheck = (int)(missCheck * mentalBonus);
			
			//missダメージが1以下にならないようにする
			if(missCheck <= 0)
			{
				missCheck = 1;
			}
			
			if(GameStateManager.g_tutorial == 18 ||
			   GameStateManager.g_tutorial == 19 ||
			   GameStateManager.g_tutorial == 21 ||
			   GameStateManager.g_tutorial == 20 ||
			   GameStateManager.g_tutorial == 22)
			{
				missCheck = 1;
			}
			
			MentalControl.m_mental -= missCheck;
			
		}

		//スキル
		bool skillCheck = false;
		// Seven skill slots are checked, and only a slot that is not running, triggered, ended or
		// drawn can trigger. Slots 0 to 5 set TriggerCheck. Slot 6 instead sets scEndCheck and
		// skillCheck, only while its scEndCheck is still false, which shows its icon below. Each
		// chance passes the trigger rate times 100 to GameStateManager.Randx100.
		for(int i=0; i < 7; i++)
		{
			if(!GameStateManager.g_SkillData[i].RunCheck &&
			   !GameStateManager.g_SkillData[i].TriggerCheck &&
			   !GameStateManager.g_SkillData[i].EndCheck &&
			   !GameStateManager.g_SkillData[i].SkillDrawCheck)
			{
				switch(GameStateManager.g_SkillData[i].TriggerType)
				{
				// Triggers on combos that are a multiple of intNum and at least intNum; for
				// example, intNum 20 allows combos 20, 40 and 60. intNum must not be 0 for the
				// modulo.
				case RhythmIconSkillType.AppearRate:
					//コンボによる判定
					if( GameStateManager.g_SkillData[i].TriggerProbability.intNum <= ComboControl.m_combo &&
					    ComboControl.m_combo % GameStateManager.g_SkillData[i].TriggerProbability.intNum == 0 &&
					    GameStateManager.Randx100((int)(GameStateManager.g_SkillData[i].TriggerKakuritu*100.0f)))
					{
						//詳細説明　用
						if(i == 6)
						{
							if(GameStateManager.g_SkillData[i].scEndCheck == false)
							{
								GameStateManager.g_SkillData[i].scEndCheck = true;
								skillCheck = true;
							}
						}
						else
						{
							GameStateManager.g_SkillData[i].TriggerCheck = true;
						}
					}
					break;
					
				case RhythmIconSkillType.HpDown:
					//ダメージを受ける判定
					//0%除外
					float mentalCalc = 100.0f;
					// Life percentage, taken as 100 when the maximum is 0; the skill can trigger
					// below intNum. For example, 300 of 1000 is 30, so intNum 40 can trigger.
					if(0 != MentalControl.m_maxMental)
					{
						mentalCalc = ((float)MentalControl.m_mental / (float)MentalControl.m_maxMental * 100.0f);
					}
					
					if((int)mentalCalc < GameStateManager.g_SkillData[i].TriggerProbability.intNum &&
					   GameStateManager.Randx100((int)(GameStateManager.g_SkillData[i].TriggerKakuritu*100.0f)))
					{
						//詳細説明　用
						if(i == 6)
						{
							if(GameStateManager.g_SkillData[i].scEndCheck == false)
							{
								GameStateManager.g_SkillData[i].scEndCheck = true;
								skillCheck = true;
							}
						}
						else
						{
							GameStateManager.g_SkillData[i].TriggerCheck = true;
						}
					}
					break;
					
				// Triggers when intNum equals the icon's current color code.
				case RhythmIconSkillType.Attribute:
					//属性による判定
					if(GameStateManager.g_SkillData[i].TriggerProbability.intNum == m_colorNum &&
					   GameStateManager.Randx100((int)(GameStateManager.g_SkillData[i].TriggerKakuritu*100.0f)))
					{
						//詳細説明　用
						if(i == 6)
						{
							if(GameStateManager.g_SkillData[i].scEndCheck == false)
							{
								GameStateManager.g_SkillData[i].scEndCheck = true;
								skillCheck = true;
							}
						}
						else
						{
							GameStateManager.g_SkillData[i].TriggerCheck = true;
						}
					}
					break;
					
				// Triggers only on an Excellent judgement.
				case RhythmIconSkillType.Perfect:
					//Excellenceによる判定
					if(m_judge == RhythmDefine.eJUDGETYPE.e_JUDGE_TYPE_EXCELLENT &&
					   GameStateManager.Randx100((int)(GameStateManager.g_SkillData[i].TriggerKakuritu*100.0f)))
					{
						//詳細説明　用
						if(i == 6)
						{
							if(GameStateManager.g_SkillData[i].scEndCheck == false)
							{
								GameStateManager.g_SkillData[i].scEndCheck = true;
								skillCheck = true;
							}
						}
						else
						{
							GameStateManager.g_SkillData[i].TriggerCheck = true;
						}
					}
					break;

				case RhythmIconSkillType.None:
					//落下時の詠唱系 
					break;
		
				}
			}
		}
		

		// Clears the drawn flag of this icon's skill slot, lifting one of the conditions that
		// block that slot in the trigger loop.
		if(0 < m_skillCheck)
		{
			GameStateManager.g_SkillData[m_skillCheck-1].SkillDrawCheck = false;
		}


		
		//スキルアイコン
		if(((int)m_judge != (int)RhythmDefine.eJUDGETYPE.e_JUDGE_TYPE_NONE &&
		    0 < m_skillCheck) ||  
		   skillCheck == true)
		{
			// Number 7 in this 1-based numbering is g_SkillData[6], the slot handled specially
			// above; a judged skill icon shows its own skill instead.
			int skillIconNum = (0 < m_skillCheck) ? m_skillCheck : 7;
			RhythmIcomCreater.sInstance.m_skillInfo.SetSkillIcon(GameStateManager.g_SkillData[skillIconNum-1].EffectType, skillIconNum,
			                                                     GameStateManager.g_SkillData[skillIconNum-1].EffectTime);
		}
		


		//-------------------------------------
		//フィーバー対象であれば、侵入数を伝える
		//-------------------------------------
		if(m_typeNum == RhythmDefine.eTAPICONTYPE.e_TAPTYPE_FEVER_TAP ||
		   m_typeNum == RhythmDefine.eTAPICONTYPE.e_TAPTYPE_FEVER_UP ||
		   m_typeNum == RhythmDefine.eTAPICONTYPE.e_TAPTYPE_FEVER_LEFT ||
		   m_typeNum == RhythmDefine.eTAPICONTYPE.e_TAPTYPE_FEVER_RIGHT)
		{
			// Good or better advances the fever with this icon's count, Bad or Miss breaks it, and
			// an unjudged icon does neither.
			switch(m_judge)
			{
			case RhythmDefine.eJUDGETYPE.e_JUDGE_TYPE_GOOD:
			case RhythmDefine.eJUDGETYPE.e_JUDGE_TYPE_GREAT:
			case RhythmDefine.eJUDGETYPE.e_JUDGE_TYPE_EXCELLENT:
				m_feverInfo.SetFeverIcon(m_myFeverCount);
				break;
				
			case RhythmDefine.eJUDGETYPE.e_JUDGE_TYPE_MISS:
			case RhythmDefine.eJUDGETYPE.e_JUDGE_TYPE_BAD:
				m_feverInfo.FeverMiss();
				break;
			}
		}
		
		// A judged long-tap start stays visible as the held head. Its rates are frozen, its number
		// leaves the lane sequence and m_longtapJudgecheck is set, so Update stops judging it.
		// Only NONE or Bad hides it.
		if(m_typeNum == RhythmDefine.eTAPICONTYPE.e_TAPTYPE_LONGTAP_START)
		{
			m_speed = 0.0f;
			m_scaleSpeed = 0.0f;
			m_alphaSpeed = 0.0f;
			m_myNumber = 10000;
			m_longtapJudgecheck = true;
			m_baseSprite.color = new Color(1.0f,1.0f,1.0f,m_baseSprite.color.a);
			if(RhythmDefine.eJUDGETYPE.e_JUDGE_TYPE_NONE == m_judge ||
			   RhythmDefine.eJUDGETYPE.e_JUDGE_TYPE_BAD == m_judge)
			{
				
				gameObject.SetActive(false);
			}
		}else if(m_typeNum == RhythmDefine.eTAPICONTYPE.e_TAPTYPE_UP ||
		         m_typeNum == RhythmDefine.eTAPICONTYPE.e_TAPTYPE_LEFT ||
		         m_typeNum == RhythmDefine.eTAPICONTYPE.e_TAPTYPE_RIGHT ||
				 m_typeNum == RhythmDefine.eTAPICONTYPE.e_TAPTYPE_FEVER_UP ||
				 m_typeNum == RhythmDefine.eTAPICONTYPE.e_TAPTYPE_FEVER_LEFT ||
				 m_typeNum == RhythmDefine.eTAPICONTYPE.e_TAPTYPE_FEVER_RIGHT)
		{
			if(RhythmDefine.eJUDGETYPE.e_JUDGE_TYPE_NONE == m_judge ||
			   RhythmDefine.eJUDGETYPE.e_JUDGE_TYPE_BAD == m_judge)
			{
				gameObject.SetActive (false);
				return;
			}
			
			// Scored flick icons fly off instead of vanishing. The curve is rebuilt from the
			// current position, through a point 800 units in the flick direction, to a point 1400
			// units away up and toward +x for the left lane or -x otherwise. For example, (2, 1)
			// normalizes to about (0.894, 0.447), which gives an end offset of about (1252, 626).
			m_bFlickMove = true;
			
			//終着点設定
			Vector2 moveVec = Vector2.up;
			if(m_typeNum == RhythmDefine.eTAPICONTYPE.e_TAPTYPE_UP ||
			   m_typeNum == RhythmDefine.eTAPICONTYPE.e_TAPTYPE_FEVER_UP) {
				moveVec = Vector2.up;
			} else if(m_typeNum == RhythmDefine.eTAPICONTYPE.e_TAPTYPE_LEFT ||
				m_typeNum == RhythmDefine.eTAPICONTYPE.e_TAPTYPE_FEVER_LEFT) {
				moveVec = -Vector2.right;
			} else if(m_typeNum == RhythmDefine.eTAPICONTYPE.e_TAPTYPE_RIGHT ||
				m_typeNum == RhythmDefine.eTAPICONTYPE.e_TAPTYPE_FEVER_RIGHT) {
				moveVec = Vector2.right;
			}
			
			Vector2 pos = transform.localPosition;
			Vector2 center = pos + moveVec * 800.0f;
			
			moveVec = Vector2.up;
			if(IsLeftPosition()) {
				moveVec += Vector2.right;
				moveVec += Vector2.right;
			} else {
				moveVec += -Vector2.right;
				moveVec += -Vector2.right;
			}
			moveVec.Normalize();
			
			Vector2 endPos = pos + m_flickEndVectorLength * moveVec;
			
			m_Curve.Set(m_flickSpeedFactor, ref pos, ref center, ref endPos,  0, m_flickEndTime);
		}
		else
		{
			if(RhythmDefine.eJUDGETYPE.e_JUDGE_TYPE_NONE == m_judge ||
			   RhythmDefine.eJUDGETYPE.e_JUDGE_TYPE_BAD == m_judge)
			{
				gameObject.SetActive (false);
				return;
			}

			gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Asks the creator for a star at this icon, passing the score rank read at judgement time.
	/// </summary>
	void StarInit(int rankCheck)
	{
		RhythmIcomCreater.sInstance.CreateStarObject(gameObject.transform, rankCheck);
	}


	/// <summary>
	/// Whitens the base sprite and keeps its alpha, while star icons keep their artwork. It needs
	/// m_baseSprite, which Init looks up only on the sprite path.
	/// </summary>
	public void ChangeColorWhite()
	{
		if(m_starCheck)
		{
			return;
		}
		m_baseSprite.color =  new Color(1.0f,1.0f,1.0f,m_baseSprite.color.a);
	}
	/// <summary>
	/// The color code changes even for star icons, which affects scoring, damage and skill
	/// triggers; only the tint is skipped for stars.
	/// </summary>
	public void ChangeColor(ref Color changeColor, int t_color)
	{
		m_colorNum = t_color;
		if(m_starCheck)
		{
			return;
		}
		m_baseSprite.color = new Color(changeColor.r, changeColor.g, changeColor.b, m_baseSprite.color.a);
	}
	/// <summary>
	/// Restores the starting color code and the default color, alpha included, unlike the two
	/// methods above, which keep the current alpha.
	/// </summary>
	public void ChangeDefaultColor()
	{
		m_colorNum = m_prevColorNum;
		if(m_starCheck)
		{
			return;
		}
		m_baseSprite.color = m_defaultColor;
	}
	
	/// <summary>
	/// Advances the fly-off path, spins the icon and hides it when Progress returns true. For
	/// example, at 60 frames per second the 20-degree step turns it 1200 degrees per second.
	/// </summary>
	private void FlickMoveUpdate()
	{
		bool end = m_Curve.Progress(Time.deltaTime);
		Vector2 position = m_Curve.GetResult();
		transform.localPosition = new Vector3(position.x, position.y, -2.0f);
		
		
		//回転
		Vector3 ang = transform.localRotation.eulerAngles;
		ang.z += m_flickRotateSpeed;
		if(360.0f <= ang.z) {
			ang.z -= 360.0f;
		}
		transform.localRotation = Quaternion.Euler(ang);
		
		if(end)
		{
			m_bFlickMove = false;
			this.gameObject.SetActive (false);
		}
	}


	public bool IsLeftPosition()
	{
		return (m_positionTypeNum == (int)RhythmDefine.eTAPICONPOSITIONTYPE.e_TAPICONPOSITIONTYPE_LEFT) ? true : false;
	}
	public bool IsRightPosition()
	{
		return (m_positionTypeNum == (int)RhythmDefine.eTAPICONPOSITIONTYPE.e_TAPICONPOSITIONTYPE_RIGHT) ? true : false;
	}
	//詠唱、列車の被ってしまったエフェクトのため
	public void SetJudge(RhythmDefine.eJUDGETYPE judge)
	{
		// After iconDestroy has run, judgements are ignored, so a later input or the miss check
		// cannot overwrite the scored result.
		if(m_endFlag)
		{
			return;
		}
		m_judge = judge;
	}
	/// <summary>
	/// Event icons only. Icons with the fever flag add eventFeverIconPoint and others add
	/// eventIconPoint, each multiplied by g_boostMagnification when the live is boosted, and the
	/// matching counter goes up by one. Called for Excellent, Great, Good and skip-mode scoring.
	/// </summary>
	private void AddEventPoint()
	{
		if(m_eventCheck)
		{
			if(m_feverCheck)
			{
				if(GameStateManager.g_LiveData.g_isBoost == true)
				{
					GameStateManager.g_rhythmDefaultSetting.eventTotalPoint += GameStateManager.g_rhythmDefaultSetting.eventFeverIconPoint * GameStateManager.g_boostMagnification;
				}
				else
				{
					GameStateManager.g_rhythmDefaultSetting.eventTotalPoint += GameStateManager.g_rhythmDefaultSetting.eventFeverIconPoint;
				}
				GameStateManager.g_rhythmDefaultSetting.eventFeverIconTotalNum +=1;

			}
			else
			{

				if(GameStateManager.g_LiveData.g_isBoost == true)
				{
					GameStateManager.g_rhythmDefaultSetting.eventTotalPoint += GameStateManager.g_rhythmDefaultSetting.eventIconPoint * GameStateManager.g_boostMagnification;
				}
				else
				{
					GameStateManager.g_rhythmDefaultSetting.eventTotalPoint += GameStateManager.g_rhythmDefaultSetting.eventIconPoint;
				}

				GameStateManager.g_rhythmDefaultSetting.eventIconTotalNum +=1;
			}
		}
	}

}
