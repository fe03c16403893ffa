/*
 * Schedules and spawns the falling note icons of the timing game from a chart text asset. Start
 * hides the two fixed base markers and measures the travel distance. It then runs Read, which
 * fills the rating, score and timing settings plus the note list, and then DefaultSettingRead,
 * which fills the remaining judge tuning values. Each frame, Update compares music time against
 * each note's time minus the travel time and instantiates a TimingRhythmIcon for every note now
 * due. The static g_speed and g_length are shared with TimingRhythmIcon, which derives its flight
 * time from them.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Globalization;

public class TimingRhythmCreater : MonoBehaviour {

	/// <summary>
	/// Prefab cloned for every note; Update expects it to carry a TimingRhythmIcon component.
	/// </summary>
	public GameObject m_rhythmIcomObject;

	/// <summary>
	/// Original alpha of the right base sprite, saved before the bases are hidden; every spawned
	/// icon fades in up to this value.
	/// </summary>
	private float m_copyAlpha;
	/// <summary>
	/// Notes in file order; Update only ever looks at the entry at m_element, so the file must list
	/// notes in ascending time.
	/// </summary>
	private List<RhythmData> m_rhythmDataList;
	/// <summary>
	/// Index of the next note still to spawn; reset to 0 whenever the music stops or ends.
	/// </summary>
	private int m_element;

	private RhythmBasicData m_rhythBasicData;

	/// <summary>
	/// Travel speed in local units per second, shared with TimingRhythmIcon; Start sets 450 and
	/// Read overwrites it with the chart value.
	/// </summary>
	public static float g_speed;
	
	/// <summary>
	/// Distance from the left base marker to the left listener; the right side is assumed to use
	/// the same distance.
	/// </summary>
	public static float g_length;		


	/// <summary>
	/// Per-side spawn counters indexed by position type (0 left, 1 right), handed to each icon as
	/// its sequence number.
	/// </summary>
	private int[] m_myNumber = new int[2];
	private int[] m_longtapNumber = new int[2];


	/// <summary>
	/// Per-side NGUI depth for the next icon; each icon uses two depths, so the value drops by 2
	/// per spawn and earlier icons stay drawn above later ones.
	/// </summary>
	private int[] m_Depth = new int[2];

	/// <summary>
	/// Judge slots that Update resets to int.MaxValue on every frame.
	/// </summary>
	public static int[] g_judgeNumber = new int[2];
	
	// Use this for initialization
	void Start () 
		{	
		m_element = 0;
		
		g_speed = 450.0f;
		// Travel time is g_length / g_speed, e.g. 900 units at 450 per second gives 2 seconds of
		// flight.
		g_length = Vector2.Distance( GameObject.FindGameObjectWithTag( "rhythm_icom_base_left" ).gameObject.transform.localPosition , GameObject.FindGameObjectWithTag( "rhythm_listener_left" ).gameObject.transform.localPosition );

		UISprite rightSprite = GameObject.FindGameObjectWithTag( "rhythm_icom_base_right" ).gameObject.transform.FindChild( "Sprite (sp_Rhythm_icom_arrow_base_W)" ).gameObject.GetComponent<UISprite>();
		UISprite leftSprite = GameObject.FindGameObjectWithTag( "rhythm_icom_base_left" ).gameObject.transform.FindChild( "Sprite (sp_Rhythm_icom_arrow_base_W)" ).gameObject.GetComponent<UISprite>();
		UISprite rightSpriteOutLine = GameObject.FindGameObjectWithTag( "rhythm_icom_base_right" ).gameObject.transform.FindChild( "Sprite (sp_Rhythm_icom_arrow_outline)" ).gameObject.GetComponent<UISprite>();
		UISprite leftSpriteOutLine = GameObject.FindGameObjectWithTag( "rhythm_icom_base_left" ).gameObject.transform.FindChild( "Sprite (sp_Rhythm_icom_arrow_outline)" ).gameObject.GetComponent<UISprite>();
		

		// The alpha must be read before the sprites below are set to 0, or the icons would fade
		// toward an invisible target.
		m_copyAlpha = rightSprite.color.a;

		rightSprite.color = new Color( rightSprite.color.r , rightSprite.color.g , rightSprite.color.b , 0.0f );
		rightSpriteOutLine.color = new Color( rightSpriteOutLine.color.r , rightSpriteOutLine.color.g , rightSpriteOutLine.color.b , 0.0f );
		leftSprite.color = new Color( leftSprite.color.r , leftSprite.color.g , leftSprite.color.b , 0.0f );
		leftSpriteOutLine.color = new Color( leftSpriteOutLine.color.r , leftSpriteOutLine.color.g , leftSpriteOutLine.color.b , 0.0f );
		
	 
				
		m_rhythmDataList = new List<RhythmData>();
		m_rhythBasicData = new RhythmBasicData();

		// Read runs after the 450 default is set, so a speed in the chart replaces it;
		// DefaultSettingRead fills separate fields, so the two could swap order.
		Read();
		DefaultSettingRead();


		for ( int i = 0; i < 2; i++ )
			{
			m_myNumber[i] = 0;
			g_judgeNumber[i] = 0;
			m_longtapNumber[i] = 0;
			// Starting depth for both sides; with 2 used per icon this allows 5000 icons per side
			// before depths go negative.
			m_Depth[i] = 10000;
			}
		}
	
	// Update is called once per frame
	void Update () 
		{
		// Seconds an icon needs from its base to the listener; notes are spawned this long before
		// their time.
		float move =  g_length / g_speed;

		
	
		//１、tagがrhythm_icomのオブジェクトを全て取得
		GameObject[] rhythm_icom_Objects = GameObject.FindGameObjectsWithTag( "rhythm_icom" );

		
		//ダメな子たちの掃除
		if ( m_element == 0 && rhythm_icom_Objects != null )
			{
			// Clears every leftover icon while no note of the current run has spawned, e.g. on the
			// frame after the music stops and m_element returns to 0.
			for ( int i = 0 ; i < rhythm_icom_Objects.Length ; i++ )
				{
					Destroy( rhythm_icom_Objects[i] );
				}
			}
		
		// Both judge slots are overwritten with int.MaxValue each frame, before the music check,
		// so readers see that value even while idle.
		int tempBestJudge = int.MaxValue;
		int tempBest2Judge = int.MaxValue;

		g_judgeNumber[0] = tempBestJudge;
		g_judgeNumber[1] = tempBest2Judge;

		// Stopping or finishing the music rewinds the chart, so the next play starts again from
		// the first note.
		if ( !SoundManager.Instance.IsPlayingMusic() || SoundManager.Instance.IsEndMusic() )
			{
			m_element = 0;
			return;
		
			}

		bool flag;
		// Loops so that every note that came due during a long frame is spawned in that same
		// frame, each with its own lateness.
		do{
			flag = false;
			// All notes already spawned; nothing more to do until the chart is rewound.
			if ( m_rhythmDataList.Count <= m_element )
				{
				break;		
				}
			float musicTime = 0.0f;
			if ( SoundManager.Instance.IsPlayingMusic() )
				{
				musicTime = SoundManager.Instance.GetMusicTime();
				}
			else
				{
				musicTime = SoundManager.Instance.GetMusicTime();
				}

			// Shifts music time by the offset in TimingPopupManager.g_kariRhythmHoseiTiming; a
			// positive value makes notes spawn earlier.
			musicTime += TimingPopupManager.g_kariRhythmHoseiTiming;


			// A note is due once music time reaches its time minus the travel time, e.g. a note at
			// 10.0 s with 2 s travel spawns at 8.0 s.
			if ( m_rhythmDataList[m_element].m_time - move <= musicTime )
				{
				flag = true;
				
				// How far past its ideal spawn moment the note already is, e.g. music at 8.05 s
				// for a due time of 8.0 s gives 0.05; the icon uses this to catch up its scale and
				// alpha.
				float lateTime = musicTime - ( m_rhythmDataList[m_element].m_time - move );
				
				// A negative color type ends the frame without spawning and without advancing
				// m_element.
				if ( m_rhythmDataList[m_element].m_colorType < 0 )
					return;
				

				GameObject rhythmIcom = (GameObject)Instantiate( m_rhythmIcomObject );
				// Puts the icon on the creator's layer so the same camera renders it.
				rhythmIcom.layer = gameObject.layer;		
				TimingRhythmIcon rhythmIcomScript = rhythmIcom.GetComponent<TimingRhythmIcon>();

				// Position type indexes both two-element arrays, so chart values other than 0 or 1
				// raise an index exception here.
				rhythmIcomScript.Init( m_rhythmDataList[m_element].m_positionType , m_copyAlpha , m_myNumber[m_rhythmDataList[m_element].m_positionType] , m_Depth[m_rhythmDataList[m_element].m_positionType] , lateTime );

				// Depth and counter advance only for the side that spawned, keeping left and right
				// sequences independent.
				m_Depth[m_rhythmDataList[m_element].m_positionType] -= 2;
				m_myNumber[m_rhythmDataList[m_element].m_positionType] += 1;
				m_element++;
				}

			}while( flag );

		}


	/// <summary>
	/// Parses the Option text asset as whitespace-separated tokens through four states: 48 rating
	/// and default settings, 4 score limits, tempo, speed and rotation times, then notes in groups
	/// of four. A space or newline ends a token, and carriage returns are skipped. Each token, the
	/// last included, must be followed by a separator, or it is never stored. Two separators in a
	/// row pass a null token to Parse, which throws.
	/// </summary>
	private void Read() 
		{		
		TextAsset fileData = Resources.Load( "Live/RhythmData/Option" ) as TextAsset;		
		string txt = fileData.text;
		
		// Token being built; after each token it becomes null, and the next character turns it
		// back into a one-character string.
		string t = "";
		// Scratch record reused for every note; each completed note is copied into a new
		// RhythmData before it is added.
		RhythmData rd = new RhythmData();

		// count is the position within the current state's token group; state selects which group
		// is being read.
		int count = 0;
		int state = 0;

		//ランク
		float tempList;
		// Rotation times and their matching change times gathered in state 2 until a negative time
		// ends the list.
		List<float> tempTime = new List<float>();
		List<float> tempChangeTime = new List<float>();

		for ( int i = 0 ; i < txt.Length ; i++ )
			{
			char chr = txt[i];
		
			if ( state == 0 )
				{
				if ( chr == '\r' )
					continue;
				if ( chr == ' ' || chr == '\n' )
					{
			
					switch ( count )
						{
					case 0:
						// Tokens 0 to 14 are integer thresholds, three per rank from SS down to C.
						GameStateManager.g_starIconSetting.getSSRea = int.Parse( t );
						t = null;
						count++;
						break;
					case 1:
						GameStateManager.g_starIconSetting.getSSNormal = int.Parse( t );
						t = null;
						count++;
						break;
					case 2:
						GameStateManager.g_starIconSetting.getSSBad = int.Parse( t );
						t = null;
						count++;
						break;
					case 3:
						GameStateManager.g_starIconSetting.getSRea = int.Parse( t );
						t = null;
						count++;
						break;
					case 4:
						GameStateManager.g_starIconSetting.getSNormal = int.Parse( t );
						t = null;
						count++;
						break;
					case 5:
						GameStateManager.g_starIconSetting.getSBad = int.Parse( t );
						t = null;
						count++;
						break;
					case 6:
						GameStateManager.g_starIconSetting.getARea = int.Parse( t );
						t = null;
						count++;
						break;
					case 7:
						GameStateManager.g_starIconSetting.getANormal = int.Parse( t );
						t = null;
						count++;
						break;
					case 8:
						GameStateManager.g_starIconSetting.getABad = int.Parse( t );
						t = null;
						count++;
						break;
					case 9:
						GameStateManager.g_starIconSetting.getBRea = int.Parse( t );
						t = null;
						count++;
						break;
					case 10:
						GameStateManager.g_starIconSetting.getBNormal = int.Parse( t );
						t = null;
						count++;
						break;
					case 11:
						GameStateManager.g_starIconSetting.getBBad = int.Parse( t );
						t = null;
						count++;
						break;
					case 12:
						GameStateManager.g_starIconSetting.getCRea = int.Parse( t );
						t = null;
						count++;
						break;
					case 13:
						GameStateManager.g_starIconSetting.getCNormal = int.Parse( t );
						t = null;
						count++;
						break;
					case 14:
						GameStateManager.g_starIconSetting.getCBad = int.Parse( t );
						t = null;
						count++;
						break;
					case 15:
						// Tokens 15 to 22 are float boundaries between ranks, parsed with the
						// invariant culture so a dot is always the decimal mark.
						GameStateManager.g_starIconSetting.change_C_B_Bad_Normal = float.Parse( t , CultureInfo.InvariantCulture );
						t = null;
						count++;
						break;
					case 16:
						GameStateManager.g_starIconSetting.change_C_B_Normal_Rea = float.Parse( t , CultureInfo.InvariantCulture );
						t = null;
						count++;
						break;	
					case 17:
						GameStateManager.g_starIconSetting.change_B_A_Bad_Normal = float.Parse( t , CultureInfo.InvariantCulture );
						t = null;
						count++;
						break;
					case 18:
						GameStateManager.g_starIconSetting.change_B_A_Normal_Rea = float.Parse( t , CultureInfo.InvariantCulture );
						t = null;
						count++;
						break;
					case 19:
						GameStateManager.g_starIconSetting.change_A_S_Bad_Normal = float.Parse( t , CultureInfo.InvariantCulture );
						t = null;
						count++;
						break;
					case 20:
						GameStateManager.g_starIconSetting.change_A_S_Normal_Rea = float.Parse( t , CultureInfo.InvariantCulture );
						t = null;
						count++;
						break;	
					case 21:
						GameStateManager.g_starIconSetting.change_S_SS_Bad_Normal = float.Parse( t , CultureInfo.InvariantCulture );
						t = null;
						count++;
						break;
					case 22:
						GameStateManager.g_starIconSetting.change_S_SS_Normal_Rea = float.Parse( t , CultureInfo.InvariantCulture );
						t = null;
						count++;
						break;	
					case 23:
						// From token 23 on, most values go to g_rhythmDefaultSetting instead of
						// the star icon settings.
						GameStateManager.g_rhythmDefaultSetting.songDamage = int.Parse( t );
						t = null;
						count++;
						break;	
					case 24:
						GameStateManager.g_starIconSetting.outputStar = float.Parse( t , CultureInfo.InvariantCulture );
						t = null;
						count++;
						break;	
					case 25:
						GameStateManager.g_rhythmDefaultSetting.eventIconNum = int.Parse( t );
						t = null;
						count++;
						break;	
					case 26:
						// Tokens 26 to 31 are the early judge limits and 32 to 37 the late ones
						// that TimingRhythmIcon compares against its remaining time.
						GameStateManager.g_rhythmDefaultSetting.tapBadOut = float.Parse( t , CultureInfo.InvariantCulture );
						t = null;
						count++;
						break;	
					case 27:
						GameStateManager.g_rhythmDefaultSetting.tapGoodOut = float.Parse( t , CultureInfo.InvariantCulture );
						t = null;
						count++;
						break;	
					case 28:
						GameStateManager.g_rhythmDefaultSetting.tapGreatOut = float.Parse( t , CultureInfo.InvariantCulture );
						t = null;
						count++;
						break;		
					case 29:
						GameStateManager.g_rhythmDefaultSetting.tapExcellentOut = float.Parse( t , CultureInfo.InvariantCulture );
						t = null;
						count++;
						break;	
					case 30:
						GameStateManager.g_rhythmDefaultSetting.tapPerfectOut = float.Parse( t , CultureInfo.InvariantCulture );
						t = null;
						count++;
						break;	
					case 31:
						GameStateManager.g_rhythmDefaultSetting.tapUltimateOut = float.Parse( t , CultureInfo.InvariantCulture );
						t = null;
						count++;
						break;	
					case 32:
						GameStateManager.g_rhythmDefaultSetting.tapBadIn = float.Parse( t , CultureInfo.InvariantCulture );
						t = null;
						count++;
						break;	
					case 33:
						GameStateManager.g_rhythmDefaultSetting.tapGoodIn = float.Parse( t , CultureInfo.InvariantCulture );
						t = null;
						count++;
						break;	
					case 34:
						GameStateManager.g_rhythmDefaultSetting.tapGreatIn = float.Parse( t , CultureInfo.InvariantCulture );
						t = null;
						count++;
						break;		
					case 35:
						GameStateManager.g_rhythmDefaultSetting.tapExcellentIn = float.Parse( t , CultureInfo.InvariantCulture );
						t = null;
						count++;
						break;	
					case 36:
						GameStateManager.g_rhythmDefaultSetting.tapPerfectIn = float.Parse( t , CultureInfo.InvariantCulture );
						t = null;
						count++;
						break;	
					case 37:
						GameStateManager.g_rhythmDefaultSetting.tapUltimateIn = float.Parse( t , CultureInfo.InvariantCulture );
						t = null;
						count++;
						break;	
					case 38:
						GameStateManager.g_rhythmDefaultSetting.colorDamage_06 = float.Parse( t , CultureInfo.InvariantCulture );
						t = null;
						count++;
						break;
					case 39:
						GameStateManager.g_rhythmDefaultSetting.colorDamage_05 = float.Parse( t , CultureInfo.InvariantCulture );
						t = null;
						count++;
						break;
					case 40:
						GameStateManager.g_rhythmDefaultSetting.colorDamage_04 = float.Parse( t , CultureInfo.InvariantCulture );
						t = null;
						count++;
						break;
					case 41:
						GameStateManager.g_rhythmDefaultSetting.colorDamage_03 = float.Parse( t , CultureInfo.InvariantCulture );
						t = null;
						count++;
						break;
					case 42:
						GameStateManager.g_rhythmDefaultSetting.colorDamage_02 = float.Parse( t , CultureInfo.InvariantCulture );
						t = null;
						count++;
						break;
					case 43:
						GameStateManager.g_rhythmDefaultSetting.colorDamage_01 = float.Parse( t , CultureInfo.InvariantCulture );
						t = null;
						count++;
						break;
					case 44:
						GameStateManager.g_rhythmDefaultSetting.colorDamage_00 = float.Parse( t , CultureInfo.InvariantCulture );
						t = null;
						count++;
						break;
					case 45:
						GameStateManager.g_rhythmDefaultSetting.vocalColor = int.Parse( t );
						t = null;
						count++;
						break;
					case 46:
						GameStateManager.g_rhythmDefaultSetting.baseColor = int.Parse( t );
						t = null;
						count++;
						break;
					case 47:
						GameStateManager.g_rhythmDefaultSetting.ainoteColor= int.Parse( t );
						t = null;
						// Last token of the first group; count restarts at 0 for the next state.
						count = 0;			
						state++;
						break;
						}
					}
				else
					{
					t += chr;
					}
				}
			else if ( state == 1 )
				{
				if ( chr == '\r' )
					continue;
				if ( chr == ' ' || chr == '\n' )
					{
				switch ( count )
				{	
					case 0:
						// State 1 reads exactly four integers, one limit each for SS, S, A and B.
						ScoreControl.g_maxDrawScoreSS = int.Parse( t );
						t = null;
						count++;
						break;
					case 1:
						ScoreControl.g_maxDrawScoreS = int.Parse( t );
						t = null;
						count++;
						break;
					case 2:
						ScoreControl.g_maxDrawScoreA = int.Parse( t );
						t = null;
						count++;
						break;
					case 3:
						ScoreControl.g_maxDrawScoreB = int.Parse( t );
						t = null;
						count = 0;
						state++;
						break;
					}
					}
				else
					{
					t += chr;
					}
				}
			else if ( state == 2 )
				{
				if ( chr == '\r' )
					continue;
				if ( chr == ' ' || chr == '\n' )
					{
			
					switch ( count )
						{
					case 0:
						// The first token of state 2 is stored both as the basic tempo value and
						// as hoseiNum.
						m_rhythBasicData.m_temp = float.Parse( t , CultureInfo.InvariantCulture );
						GameStateManager.g_rhythmDefaultSetting.hoseiNum = float.Parse( t , CultureInfo.InvariantCulture );
						t = null;
						count++;

						break;
					case 1:
						m_rhythBasicData.m_speed = float.Parse( t , CultureInfo.InvariantCulture );
						// The chart speed replaces the 450 default that Start set.
						g_speed = float.Parse( t , CultureInfo.InvariantCulture );
						t = null;
						count++;
						break;
					case 2:
						// A non-negative third value is the single rotation time and ends state 2
						// at once; a negative value instead opens a list of pairs read by cases 3
						// and 4.
						tempList = float.Parse( t , CultureInfo.InvariantCulture );
						GameStateManager.g_rhythmDefaultSetting.oneRotateElement = 0;
					
						if ( tempList < 0.0f )
							{
							t = null;
							count++;
							}
						else
							{
							GameStateManager.g_rhythmDefaultSetting.oneRotateTime = new float[1];
							// In the single-value form, the only change time stays at the default
							// 0.
							GameStateManager.g_rhythmDefaultSetting.oneRotateChangeTime = new float[1];

							GameStateManager.g_rhythmDefaultSetting.oneRotateTime[0] = tempList;
							t = null;
							count = 0;
							state++;
							}
						break;
					case 3:
						tempList = float.Parse( t , CultureInfo.InvariantCulture );
						// A negative time closes the list; e.g. "-1 2 0.5 4 0.8 -1" yields times
						// [2, 4] and change times [0.5, 0.8].
						if ( tempList < 0.0f )
							{
							GameStateManager.g_rhythmDefaultSetting.oneRotateTime = new float[tempTime.Count];
							GameStateManager.g_rhythmDefaultSetting.oneRotateChangeTime = new float[tempTime.Count];
							for ( int k = 0; k < tempTime.Count; k++ )
								{
								GameStateManager.g_rhythmDefaultSetting.oneRotateTime[k] = tempTime[k];
								GameStateManager.g_rhythmDefaultSetting.oneRotateChangeTime[k] = tempChangeTime[k];
								}

							t = null;
							count = 0;
							state++;
							}
						else
							{
							tempTime.Add( tempList );
							count++;
							t = null;
							}
						
						break;
					case 4:
						tempList = float.Parse( t , CultureInfo.InvariantCulture );
						tempChangeTime.Add( tempList );
						// Steps back to case 3, so times and change times alternate until the
						// terminating negative time.
						count--;
						t = null;
						break;
						}
					}
				else
					{
					t += chr;
					}
				}
			else
				{
				if ( chr == '\r' )
					continue;
				if ( chr == ' ' || chr == '\n' )
					{
			
					switch ( count )
						{
					case 0:
						// Each note is four tokens: time, position type, tap type, color type.
						rd.m_time = float.Parse( t , CultureInfo.InvariantCulture );
						t = null;
						count++;
						break;
					case 1:
						rd.m_positionType = int.Parse(t);
						t = null;
						count++;
						break;
					case 2:
						rd.m_tapType = int.Parse(t);
						t = null;	
						count++;
						break;
					case 3:
						rd.m_colorType = int.Parse(t);
					
						// The constructor takes color before tap and position, unlike the order in
						// which they are read.
						RhythmData e = new RhythmData( rd.m_time , rd.m_colorType , rd.m_tapType , rd.m_positionType );
						
						// Notes are appended in file order with no sorting.
						m_rhythmDataList.Add( e );
						count = 0;
						t = null;
						break;
						}
					}
				else
					{
					t += chr;
					}
				}			
			}		
		}

	/// <summary>
	/// Reads the DefaultSetting text asset with the same token rules as Read; the first eight
	/// tokens are skipped and tokens 8 to 23 fill the tap, icon type, combo and event tuning
	/// values.
	/// </summary>
	private void DefaultSettingRead()
	{
		TextAsset fileData = Resources.Load( "Live/RhythmData/DefaultSetting" ) as TextAsset;
		string txt = fileData.text;

		string t = null;

		int count = 0;

		for ( int i = 0 ; i < txt.Length ; i++ )
		{
			char chr = txt[i];
			if ( chr == '\r' )
				continue;
			if ( chr == ' ' || chr == '\n' )
			{
				switch ( count )
				{
				// Tokens 0 to 7 are discarded, but they still have to be present so the later
				// values line up.
				case 0:	
					t = null;
					count++;
					break;

				case 1:
					t = null;
					count++;
					break;

				case 2:
					t = null;
					count++;
					break;

				case 3:
					t = null;
					count++;
					break;

				case 4:
					t = null;
					count++;
					break;

				case 5:
					t = null;
					count++;
					break;

				case 6:
					t = null;
					count++;
					break;

				case 7:
					t = null;
					count++;
					break;

				case 8:
					// Tokens 8 to 13 are per-judge adjustments, from Ultimate down to Bad.
					GameStateManager.g_rhythmDefaultSetting.tapSeidHoseiUltimate = float.Parse( t , CultureInfo.InvariantCulture );
					t = null;
					count++;
					break;

				case 9:
					GameStateManager.g_rhythmDefaultSetting.tapSeidHoseiPerfect = float.Parse( t , CultureInfo.InvariantCulture );
					t = null;
					count++;
					break;

				case 10:
					GameStateManager.g_rhythmDefaultSetting.tapSeidHoseiExcellent = float.Parse( t , CultureInfo.InvariantCulture );
					t = null;
					count++;
					break;

				case 11:
					GameStateManager.g_rhythmDefaultSetting.tapSeidHoseiGreat = float.Parse( t , CultureInfo.InvariantCulture );
					t = null;
					count++;
					break;

				case 12:
					GameStateManager.g_rhythmDefaultSetting.tapSeidHoseiGood = float.Parse( t , CultureInfo.InvariantCulture );
					t = null;
					count++;
					break;

				case 13:
					GameStateManager.g_rhythmDefaultSetting.tapSeidHoseiBad = float.Parse( t , CultureInfo.InvariantCulture );
					t = null;
					count++;
					break;

				case 14:
					GameStateManager.g_rhythmDefaultSetting.iconTypeHseiTap = float.Parse( t , CultureInfo.InvariantCulture );
					t = null;
					count++;
					break;

				case 15:
					GameStateManager.g_rhythmDefaultSetting.iconTypeHseiLongTap = float.Parse( t , CultureInfo.InvariantCulture );
					t = null;
					count++;
					break;
				
				case 16:
					GameStateManager.g_rhythmDefaultSetting.iconTypeHseiFlic = float.Parse( t , CultureInfo.InvariantCulture );
					t = null;
					count++;
					break;

				case 17:
					// Tokens 17 to 20 are combo adjustments for the bands 0–49, 50–99, 100–199 and
					// 200 and above.
					GameStateManager.g_rhythmDefaultSetting.comboHosei_0_49 = float.Parse( t , CultureInfo.InvariantCulture );
					t = null;
					count++;
					break;

				case 18:
					GameStateManager.g_rhythmDefaultSetting.comboHosei_50_99 = float.Parse( t , CultureInfo.InvariantCulture );
					t = null;
					count++;
					break;

				case 19:
					GameStateManager.g_rhythmDefaultSetting.comboHosei_100_199 = float.Parse( t , CultureInfo.InvariantCulture );
					t = null;
					count++;
					break;

				case 20:
					GameStateManager.g_rhythmDefaultSetting.comboHosei_200 = float.Parse( t , CultureInfo.InvariantCulture );
					t = null;
					count++;
					break;

				case 21:
					GameStateManager.g_rhythmDefaultSetting.prefHosei = float.Parse( t , CultureInfo.InvariantCulture );
					t = null;
					count++;
					break;

				case 22:
					GameStateManager.g_rhythmDefaultSetting.chapKeisu = float.Parse( t , CultureInfo.InvariantCulture );
					t = null;
					count++;
					break;
					
				case 23:
					// Token 23 is the last one used; any further tokens match no case and are
					// ignored.
					GameStateManager.g_rhythmDefaultSetting.eventIconPoint = int.Parse( t );
					t = null;
					count++;
					break;

				}
			}
			else
			{
				t += chr;
			}
		}

	}

	}
