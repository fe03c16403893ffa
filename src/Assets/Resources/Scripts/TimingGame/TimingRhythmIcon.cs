/*
 * Drives one note icon from its side's base marker to its listener and judges the tap. Init must
 * run right after Instantiate: it places the icon on its base, lays a curve through a raised
 * control point to the listener, and sets the scale and fade rates from the creator's shared speed
 * and length. Each frame while music plays, Update moves the icon along the curve, grows and fades
 * it, and counts down the time left to arrival. A touch inside a judge window scores it 4 down to
 * 1, and passing the late limit scores a miss. iconDestroy then either records the timing offset,
 * when TimingPopupManager.g_TimingStepCheck is 0, or spawns a judge effect, and removes the icon.
 */
using UnityEngine;

public class TimingRhythmIcon : MonoBehaviour {
	
	
	
	
	/// <summary>
	/// Path from base to listener; Init sets it, and Start and Update advance it by the frame time.
	/// </summary>
	private SplineCurve m_Curve = new SplineCurve();
	
	private float m_curveSpeedFactor = 0.5f;
		
	public int m_positionTypeNum;			//どっちのアイコンかを判定する数値
	
	public int m_skilProbability;			//スキルかを判定する数値
		
	public int m_surprisePotProbagility;	//サプライズかを判定する数値
		
	/// <summary>
	/// Unit direction from the listener back toward the start marker, set in Init.
	/// </summary>
	private Vector2 m_move;					//エフェクトの移動方向 初期化時に決定
	
	/// <summary>
	/// Signed distance to the listener, negated on the side where check is set in Update.
	/// </summary>
	public float m_length;					//このアイコンとエフェクトの目標地点との距離
	
	private float m_speed;					//エフェクトの現在のスピード
	
	private float m_alpha;					//エフェクトの現在のアルファ値
	
	public GameObject m_effectObjectLeft;		//プレハブをここに入れとく		左bad,great,excellent,perfect関係。
	public GameObject m_effectObjectRight;	//プレハブをここに入れとく		右bad,great,excellent,perfect関係。
		
	
	private float m_scaleSpeed;				//エフェクトの倍率変化スピード
	private float m_alphaSpeed;				//エフェクトの透明度のスピード

	
	private GameObject m_rhythmListener;	//到達地点
	
	/// <summary>
	/// Alpha ceiling copied from the creator; the fade never goes above it.
	/// </summary>
	private float m_baseAlpha;
	
	public int m_myNumber;
	/// <summary>
	/// Judge result passed to the effect: -1 unjudged, 4 to 1 hits from best to worst, 0 miss.
	/// </summary>
	private int m_judge;
	private float m_scale;
	public int m_BadLengthJudgeIn;
	/// <summary>
	/// Seconds left until arrival; it starts at the full travel time and goes negative once the
	/// icon is late.
	/// </summary>
	private float m_timeLength;
	
	/// <summary>
	/// Runs after Init, because Init is called right after Instantiate, so the curve and rates are
	/// already set when Start repeats one frame of growth and fade.
	/// </summary>
	void Start () 
		{	
		m_Curve.Progress( 0.0f );
		Vector2 withoutScreenScaleCurve = m_Curve.GetResult();
		transform.localPosition = new Vector3( withoutScreenScaleCurve.x , withoutScreenScaleCurve.y , -2.0f );

		m_scale += m_scaleSpeed * Time.deltaTime;
		transform.localScale = new Vector3 ( m_scale , m_scale , transform.localScale.z );
		// Same formula as the creator's travel time, e.g. 900 / 450 gives 2 s.
		m_timeLength = TimingRhythmCreater.g_length / TimingRhythmCreater.g_speed;
		
		UISprite rhythm_Icom_Base_W = transform.FindChild( "Sprite (sp_Rhythm_icom_arrow_base_W)" ).gameObject.GetComponent<UISprite>();
		UISprite rhythm_Icom_Outline = transform.FindChild( "Sprite (sp_Rhythm_icom_arrow_outline)" ).gameObject.GetComponent<UISprite>();
		
		m_alpha += m_alphaSpeed * Time.deltaTime;
		if ( m_baseAlpha <= m_alpha)
			{
			m_alpha = m_baseAlpha;
			}


		// In step 0 the icon stays fully transparent, though it still moves and can be judged.
		if ( TimingPopupManager.g_TimingStepCheck == 0 )
			{
			m_alpha = 0.0f;
			}

		rhythm_Icom_Base_W.color = new Color( rhythm_Icom_Base_W.color.r , rhythm_Icom_Base_W.color.g , rhythm_Icom_Base_W.color.b , m_alpha );
		rhythm_Icom_Outline.color = new Color ( rhythm_Icom_Outline.color.r , rhythm_Icom_Outline.color.g , rhythm_Icom_Outline.color.b , m_alpha );
		}
	
	// Update is called once per frame
	void Update () 
		{

		// Pausing the music freezes the icon's movement and its countdown.
		if ( !SoundManager.Instance.IsPlayingMusic() )
			{
			return;
			}
		
		m_timeLength -= Time.deltaTime;
	
		m_Curve.Progress( Time.deltaTime );	
		Vector2 tmCurve = m_Curve.GetResult();
		transform.localPosition = new Vector3( tmCurve.x , tmCurve.y , -2.0f );

		m_scale += m_scaleSpeed * Time.deltaTime;
		transform.localScale = new Vector3 ( m_scale , m_scale , transform.localScale.z );
		
		UISprite rhythm_Icom_Base_W = transform.FindChild( "Sprite (sp_Rhythm_icom_arrow_base_W)" ).gameObject.GetComponent<UISprite>();
		UISprite rhythm_Icom_Outline = transform.FindChild( "Sprite (sp_Rhythm_icom_arrow_outline)" ).gameObject.GetComponent<UISprite>();
		m_alpha += m_alphaSpeed * Time.deltaTime;
		if ( m_baseAlpha <= m_alpha)
			{
			m_alpha = m_baseAlpha;
			}
		
		
		if ( TimingPopupManager.g_TimingStepCheck == 0 )
			{
			m_alpha = 0.0f;
			}

		rhythm_Icom_Base_W.color = new Color( rhythm_Icom_Base_W.color.r , rhythm_Icom_Base_W.color.g , rhythm_Icom_Base_W.color.b , m_alpha );
		rhythm_Icom_Outline.color = new Color ( rhythm_Icom_Outline.color.r , rhythm_Icom_Outline.color.g , rhythm_Icom_Outline.color.b , m_alpha );
		

		Vector3 tempPosition;
		bool check = false;

		if ( m_positionTypeNum == 0 )
			{
			tempPosition = GameObject.FindGameObjectWithTag( "rhythm_listener_left" ).gameObject.transform.localPosition;
			
			if ( tempPosition.x > transform.localPosition.x )
				{
				check = true;
				}

			}
		else
			{
			tempPosition = GameObject.FindGameObjectWithTag( "rhythm_listener_right" ).gameObject.transform.localPosition;

			if ( tempPosition.x < transform.localPosition.x )
				{
				check = true;
				}
			}



		// Distance is measured to the listener looked up by tag each frame, not to the
		// m_rhythmListener cached in Init.
		m_length = Vector2.Distance( tempPosition , transform.localPosition );				
		
		if ( check )
			{
			m_length = -m_length;
			}
		
		
		int i;
		for ( i = 0; i < 2; i++ )
			{
				// Either touch flag triggers judging, whichever side this icon is on.
				if ( UserOperation.g_tuchAction[i] )
				{
				// Positive remaining time means early and is checked against the Out limits;
				// negative means late and is checked against the In limits. With 0.05 for both
				// Excellent limits, a tap at 0.03 s before arrival scores 4.
				if ( m_timeLength < GameStateManager.g_rhythmDefaultSetting.tapExcellentOut &&                 -GameStateManager.g_rhythmDefaultSetting.tapExcellentIn < m_timeLength )
					{
					m_judge = 4;
					iconDestroy( false );
					}
				else if ( m_timeLength < GameStateManager.g_rhythmDefaultSetting.tapGreatOut &&              -GameStateManager.g_rhythmDefaultSetting.tapGreatIn < m_timeLength )
					{
					m_judge = 3;
					iconDestroy( false );
					}
				else if ( m_timeLength < GameStateManager.g_rhythmDefaultSetting.tapGoodOut &&                 -GameStateManager.g_rhythmDefaultSetting.tapGoodIn < m_timeLength )
					{
					m_judge = 2;
					iconDestroy( false );
					}
				else if ( m_timeLength < GameStateManager.g_rhythmDefaultSetting.tapBadOut &&                  -GameStateManager.g_rhythmDefaultSetting.tapBadIn < m_timeLength )
					{
					m_judge = 1;
					iconDestroy( false );
					}
				}
				
			}
		
		// Without a tap, the icon is a miss once it is later than tapBadOut seconds past arrival.
		if ( m_timeLength < -GameStateManager.g_rhythmDefaultSetting.tapBadOut )
			{
			m_judge = 0;
			iconDestroy( true );
			}
		}
	
	/// <summary>
	/// Attaches the icon to its side (0 left, otherwise right), copies the base marker's transform,
	/// builds the curve and applies lateTime so a late spawn catches up its scale and alpha.
	/// </summary>
	public void Init (  int position , float alpha , int myNumber , int depth , float lateTime )
		{
		m_positionTypeNum = position;

		m_baseAlpha = alpha;
		
		m_myNumber = myNumber;
		

		transform.FindChild( "Sprite (sp_Rhythm_icom_arrow_outline)" ).GetComponent<UISprite>().depth = depth;
		// Outline gets depth and the base depth - 1, which is why the creator steps depth by 2.
		transform.FindChild( "Sprite (sp_Rhythm_icom_arrow_base_W)" ).GetComponent<UISprite>().depth = depth = depth - 1;
		
		GameObject obj;
		if ( m_positionTypeNum == 0 )
			{
			obj = GameObject.FindGameObjectWithTag( "rhythm_icom_base_left" ).gameObject;
			m_rhythmListener = GameObject.FindGameObjectWithTag( "rhythm_listener_left" ).gameObject;
			}
		else
			{
			obj = GameObject.FindGameObjectWithTag( "rhythm_icom_base_right" ).gameObject;	
			m_rhythmListener = GameObject.FindGameObjectWithTag( "rhythm_listener_right" ).gameObject;
			}

		transform.localPosition = new Vector3( transform.localPosition.x , transform.localPosition.y , transform.localPosition.z );
		// Reparents to the base marker's parent so the copied local position, scale and rotation
		// match the marker exactly.
		transform.parent = obj.transform.parent;
		transform.localScale = obj.transform.localScale;
		transform.localPosition = obj.transform.localPosition;
		transform.localRotation = obj.transform.localRotation;
		
		UISprite rhythm_Icom_Base_W = transform.FindChild( "Sprite (sp_Rhythm_icom_arrow_base_W)" ).gameObject.GetComponent<UISprite>();
		UISprite rhythm_Icom_Outline = transform.FindChild( "Sprite (sp_Rhythm_icom_arrow_outline)" ).gameObject.GetComponent<UISprite>();
		
		rhythm_Icom_Outline.spriteName = "sp_Rhythm_icom_circle_outline";
		rhythm_Icom_Base_W.spriteName = "sp_Rhythm_icom_circle_base";

		
		
		m_move = new Vector2( transform.localPosition.x - m_rhythmListener.transform.localPosition.x , transform.localPosition.y - m_rhythmListener.transform.localPosition.y );
		m_move = m_move.normalized;


		if ( TimingPopupManager.g_TimingStepCheck == 0 )
			{
			m_alpha = 0.0f;
			}
		// The base sprite's color is forced to black here; only its alpha changes later.
		rhythm_Icom_Base_W.color = new Color ( 0 , 0 , 0 , m_alpha );
		rhythm_Icom_Outline.color = new Color( rhythm_Icom_Outline.color.r , rhythm_Icom_Outline.color.g , rhythm_Icom_Outline.color.b , m_alpha );

		m_scale = transform.localScale.x;
		
		m_speed = TimingRhythmCreater.g_speed;

		
		// Reciprocal of the travel time, e.g. 450 / 900 = 0.5 per second.
		float time = m_speed / TimingRhythmCreater.g_length;
		
		// Scale reaches 1 at arrival, e.g. a start scale of 0.5 with factor 0.5 grows at 0.25 per
		// second and hits 1.0 after 2 s.
		m_scaleSpeed = ( 1.0f - m_scale ) * time;
		// Aims at 18 times the base alpha over the flight, so with the cap the icon is fully faded
		// in after about 1/18 of the travel time, e.g. about 0.11 s of a 2 s flight.
		m_alphaSpeed = ( m_baseAlpha * 18 - m_alpha ) * time;




		float time1 = 0;
		float time2 = TimingRhythmCreater.g_length / TimingRhythmCreater.g_speed;

		Vector2 point1 = (Vector2)transform.localPosition;
		Vector2 point2 = (Vector2)m_rhythmListener.transform.localPosition;
		
		// The control point is the midpoint lifted 500 units and moved 100 units in x, positive
		// for the left side and negative for the right, so the path arcs instead of running
		// straight.
		Vector2 pointC = ( point1 + point2 ) / 2;
		//どっちのアイコンかを判定する数値
		if ( m_positionTypeNum == 0 )
			{
			pointC.x += 100.0f;
			pointC.y += 500.0f;
			}
		else
			{
			
			pointC.x -= 100.0f;
			pointC.y += 500.0f;
			}
		
		m_Curve.Set( m_curveSpeedFactor , ref point1 , ref pointC , ref point2 , time1 , time2 );
		
		// Marks the icon as not yet judged.
		m_judge = -1;
		
		
		m_Curve.Progress( 0.0f );
		Vector2 withoutScreenScaleCurve = m_Curve.GetResult();
		transform.localPosition = new Vector3( withoutScreenScaleCurve.x , withoutScreenScaleCurve.y , -2.0f );

		// lateTime advances only scale and alpha; the curve is started at zero progress.
		m_scale += m_scaleSpeed * lateTime;
		transform.localScale = new Vector3 ( m_scale , m_scale , transform.localScale.z );
		
		rhythm_Icom_Base_W = transform.FindChild( "Sprite (sp_Rhythm_icom_arrow_base_W)" ).gameObject.GetComponent<UISprite>();
		rhythm_Icom_Outline = transform.FindChild( "Sprite (sp_Rhythm_icom_arrow_outline)" ).gameObject.GetComponent<UISprite>();
		

		m_alpha += m_alphaSpeed * lateTime;
		if ( m_baseAlpha <= m_alpha)
			{
			m_alpha = m_baseAlpha;
			}
		rhythm_Icom_Base_W.color = new Color( rhythm_Icom_Base_W.color.r , rhythm_Icom_Base_W.color.g , rhythm_Icom_Base_W.color.b , m_alpha );
		rhythm_Icom_Outline.color = new Color( rhythm_Icom_Outline.color.r , rhythm_Icom_Outline.color.g , rhythm_Icom_Outline.color.b , m_alpha );
		
		
		
		}

	/// <summary>
	/// Ends the icon. A true missCheck marks a miss, and in step 0 misses add nothing to the
	/// totals.
	/// </summary>
	private void iconDestroy( bool missCheck )
		{
		if ( TimingPopupManager.g_TimingStepCheck == 0 )
			{
			if ( missCheck == false )
				{
				// Sums the signed arrival offset of each hit along with a hit count, so the
				// average offset is loss divided by count.
				TimingPopupManager.g_TimingLossTime += m_timeLength;
				TimingPopupManager.g_TimingCount += 1;
				}
			}
		else
			{
			GameObject effect;
			if ( m_positionTypeNum == 0 )
				{
				effect = (GameObject)Instantiate( m_effectObjectLeft );
				}
			else
				{
				effect = (GameObject)Instantiate( m_effectObjectRight );
				}
			
			// The effect is placed under the icon's parent, so it outlives the icon destroyed
			// below.
			effect.transform.parent = transform.parent;
			effect.transform.localScale = new Vector3 ( 1.0f , 1.0f , 1.0f );
			effect.GetComponent<JudgeTextEffectControl>().Init ( m_judge , 0 );
			effect.layer = gameObject.layer;
			}
		// Runs in both branches, so every judged or missed icon is removed.
		Destroy( gameObject );
		}
		

		

	}
