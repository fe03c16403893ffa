/*
 * Runs a rhythm timing calibration as a two-level state machine polled from Update. m_step picks
 * the phase, and m_syousai walks e_INIT, e_RUN and e_END inside it; every handler puts m_syousai
 * back to e_INIT when it moves m_step on. The phases are three popups, a measured pass of the
 * timing cue, a popup, a test pass of the same cue, and a closing popup that decides whether the
 * averaged result is saved before the scene is left. The public static counters are cleared and
 * read here, so they carry data between this class and whatever adds to them while the cue plays.
 */
using UnityEngine;

public class TimingPopupManager : MonoBehaviour {

	/// <summary>
	/// Is 0 during the measured pass and 1 from the test pass on. Start resets it to 0, and nothing
	/// else in this class sets it back.
	/// </summary>
	public static int g_TimingStepCheck = 0;
	/// <summary>
	/// Both counters are cleared at the start of each cue pass. After the measured pass, their
	/// ratio becomes g_kariRhythmHoseiTiming.
	/// </summary>
	public static float  g_TimingLossTime = 0.0f;
	public static int g_TimingCount = 0;
	/// <summary>
	/// Holds the last computed average. It is copied into the options and PlayerPrefs only when the
	/// closing popup returns 1.
	/// </summary>
	public static float g_kariRhythmHoseiTiming = 0;
	public  UITexture		m_bgTexture;

	public struct TIMING_CHECK
	{
		private float loss;
		private int count;
	};

	private enum TIMING_POPUP_STEP
	{
		e_START_POPUP01 = 0,
		e_START_POPUP02,
		e_START_POPUP03,
		e_TIMING_CONTROL,
		e_TESTPLAY_START,
		e_TESTPLAY_RUN,
		e_TESTPLAY_END,


	};

	private enum TIMING_SYOUSAI_STEP
	{
		e_INIT,
		e_RUN,
		e_END,
	};

	/// <summary>
	/// This pair is the whole progress state. A phase only ever sees m_syousai values it set
	/// itself, because each phase change resets it to e_INIT.
	/// </summary>
	TIMING_POPUP_STEP m_step;
	TIMING_SYOUSAI_STEP m_syousai;
	/// <summary>
	/// Countdown shared by every popup phase. It is set to 1.0 on an answer and reduced by
	/// Time.deltaTime each frame, so the next phase starts on the first frame it falls below zero,
	/// about one second later.
	/// </summary>
	float m_waitTime;
	AudioSource m_audioSource;
	/// <summary>
	/// True when the closing popup returned 0, false when it returned 1.
	/// </summary>
	bool returnCheck;

	private UserOperation m_myUserOperation;

	/// <summary>
	/// Starts at the first popup with user input off. The background texture is loaded through an
	/// AttachAssetBundleTexture added to this object, using the name DataBase.GetResultStageBG
	/// returns.
	/// </summary>
	void Start () {
	
		m_step     = TIMING_POPUP_STEP.e_START_POPUP01;
		m_syousai  = TIMING_SYOUSAI_STEP.e_INIT;
		g_TimingStepCheck = 0;
		m_waitTime = 0.0f;

		this.m_myUserOperation = this.gameObject.GetComponent<UserOperation>();
		this.m_myUserOperation.enabled = false;
		string resilt = DataBase.GetResultStageBG(1);

		AttachAssetBundleTexture tex = this.gameObject.AddComponent<AttachAssetBundleTexture>();
		tex.SetInfo( this.m_bgTexture.GetComponent<UITexture>(), resilt, true );
	}
	
	/// <summary>
	/// Update sets UserOperation.enabled again on every frame. It is true only in e_TIMING_CONTROL
	/// and e_TESTPLAY_RUN, so that component runs only while a cue pass is in progress.
	/// </summary>
	void Update () {
	
		switch(m_step)
		{
			case TIMING_POPUP_STEP.e_START_POPUP01:
					this.m_myUserOperation.enabled = false;
					StartPopup01Control();
					break;

			case TIMING_POPUP_STEP.e_START_POPUP02:
					this.m_myUserOperation.enabled = false;
					StartPopup02Control();
					break;

			case TIMING_POPUP_STEP.e_START_POPUP03:
					this.m_myUserOperation.enabled = false;
					StartPopup03Control();   
					break;

			case TIMING_POPUP_STEP.e_TIMING_CONTROL:
					this.m_myUserOperation.enabled = true;
					TimingControl();        
					break;

			case TIMING_POPUP_STEP.e_TESTPLAY_START:
					this.m_myUserOperation.enabled = false;
					TestPlayStartControl();
					break;

			case TIMING_POPUP_STEP.e_TESTPLAY_RUN:
					this.m_myUserOperation.enabled = true;
					TestPlayRunControl();
					break;

			case TIMING_POPUP_STEP.e_TESTPLAY_END:
					this.m_myUserOperation.enabled = false;
					TestPlayEndControl();
					break;
	

		}	//switch(m_step)

	}	//void Update ()

	//--------------------------------------------------------------------------
	void StartPopup01Control()
	{
		switch(m_syousai)
		{
				// Moving to e_RUN right away keeps later frames from creating the popup a second
				// time.
				case TIMING_SYOUSAI_STEP.e_INIT:
					m_syousai = TIMING_SYOUSAI_STEP.e_RUN;
					PopUpManager.Instance.Create(0,-1,false);
					PopUpManager.Instance.ChangeLabel(SystemGlobalText.Instance.GetText(0, SystemTextDef.EMsgKind.eMsg_Timing01));
					PopUpManager.Instance.ChangeButtonType(2);
					break;

				case TIMING_SYOUSAI_STEP.e_RUN:
					// Either answer, 1 or 0, moves on. m_returnData is reset to -1 so the next
					// popup's e_RUN does not read this answer as its own.
					if(PopUpManager.Instance.m_returnData == 1 || PopUpManager.Instance.m_returnData == 0)
					{
						PopUpManager.Instance.m_returnData = -1;
						m_waitTime = 1.0f;
						m_syousai = TIMING_SYOUSAI_STEP.e_END;
					}
					break;

				case TIMING_SYOUSAI_STEP.e_END:
					m_waitTime -= Time.deltaTime;
					if(m_waitTime < 0.0f)
					{
						// m_syousai goes back to e_INIT, so the second popup is created on the
						// next frame.
						m_syousai = TIMING_SYOUSAI_STEP.e_INIT;
						m_step = TIMING_POPUP_STEP.e_START_POPUP02;
					}
					break;
		}
	}
	//--------------------------------------------------------------------------
	void StartPopup02Control()
	{
		switch(m_syousai)
		{
				case TIMING_SYOUSAI_STEP.e_INIT:
					m_syousai = TIMING_SYOUSAI_STEP.e_RUN;
					PopUpManager.Instance.Create(0,-1,false);
					PopUpManager.Instance.ChangeLabel(SystemGlobalText.Instance.GetText(0, SystemTextDef.EMsgKind.eMsg_Timing02));
					PopUpManager.Instance.ChangeButtonType(2);
					break;

				case TIMING_SYOUSAI_STEP.e_RUN:
					if(PopUpManager.Instance.m_returnData == 1 || PopUpManager.Instance.m_returnData == 0)
					{
						PopUpManager.Instance.m_returnData = -1;
						m_waitTime = 1.0f;
						m_syousai = TIMING_SYOUSAI_STEP.e_END;
					}
					break;

				case TIMING_SYOUSAI_STEP.e_END:
					m_waitTime -= Time.deltaTime;
					if(m_waitTime < 0.0f)
					{
						m_syousai = TIMING_SYOUSAI_STEP.e_INIT;
						// Same sequence as the first popup; only the text and the next phase
						// differ.
						m_step = TIMING_POPUP_STEP.e_START_POPUP03;
					}
					break;
		}
	}
	//--------------------------------------------------------------------------
	void StartPopup03Control()
	{
		switch(m_syousai)
		{
				case TIMING_SYOUSAI_STEP.e_INIT:
					m_syousai = TIMING_SYOUSAI_STEP.e_RUN;
					PopUpManager.Instance.Create(0,-1,false);
					PopUpManager.Instance.ChangeLabel(SystemGlobalText.Instance.GetText(0, SystemTextDef.EMsgKind.eMsg_Timing03));
					PopUpManager.Instance.ChangeButtonType(2);
					break;

				case TIMING_SYOUSAI_STEP.e_RUN:
					if(PopUpManager.Instance.m_returnData == 1 || PopUpManager.Instance.m_returnData == 0)
					{
						PopUpManager.Instance.m_returnData = -1;
						m_waitTime = 1.0f;
						m_syousai = TIMING_SYOUSAI_STEP.e_END;
					}
					break;

				case TIMING_SYOUSAI_STEP.e_END:
					m_waitTime -= Time.deltaTime;
					if(m_waitTime < 0.0f)
					{
						m_syousai = TIMING_SYOUSAI_STEP.e_INIT;
						m_step = TIMING_POPUP_STEP.e_TIMING_CONTROL;
						// Stopped just before the measured pass starts its own cue with PlayOption
						// in TimingControl.
						SoundManager.Instance.StopOption();	//通常のＢＧＭを停止させるよ
					}
					break;
		}
	}


	//--------------------------------------------------------------------------
	void TimingControl()
	{
		switch(m_syousai)
		{
				case TIMING_SYOUSAI_STEP.e_INIT:
						m_syousai = TIMING_SYOUSAI_STEP.e_RUN;
						// Clears both counters before the cue starts, so only entries from this
						// pass are averaged.
						g_TimingCount = 0;
						g_TimingLossTime = 0.0f;
						SoundManager.Instance.PlayOption((int)CueInfo.eOPTION_CUE.eOPTION_CUE_TIMING,false);
					break;

				case TIMING_SYOUSAI_STEP.e_RUN:
						// The pass lasts until IsPlayingMusic reports false; there is no time
						// limit of its own.
						if(!SoundManager.Instance.IsPlayingMusic())
						{
							m_syousai = TIMING_SYOUSAI_STEP.e_END;
						}		
					break;

				case TIMING_SYOUSAI_STEP.e_END:
						// This guard avoids a division by zero: with no counted entries, the
						// previous g_kariRhythmHoseiTiming is kept. For example, a loss total of
						// 0.6 over 4 entries gives 0.15.
						if(0 < g_TimingCount)
						{
							g_kariRhythmHoseiTiming = g_TimingLossTime / g_TimingCount;
						}
						m_syousai = TIMING_SYOUSAI_STEP.e_INIT;
						m_step = TIMING_POPUP_STEP.e_TESTPLAY_START;


						break;
		}
	}

	//--------------------------------------------------------------------------
	void TestPlayStartControl()
	{
		switch(m_syousai)
		{
				case TIMING_SYOUSAI_STEP.e_INIT:
					m_syousai = TIMING_SYOUSAI_STEP.e_RUN;
					PopUpManager.Instance.Create(0,-1,false);
					PopUpManager.Instance.ChangeLabel(SystemGlobalText.Instance.GetText(0, SystemTextDef.EMsgKind.eMsg_Timing04));
					PopUpManager.Instance.ChangeButtonType(2);
					break;

				case TIMING_SYOUSAI_STEP.e_RUN:
					if(PopUpManager.Instance.m_returnData == 1 || PopUpManager.Instance.m_returnData == 0)
					{
						PopUpManager.Instance.m_returnData = -1;
						m_waitTime = 1.0f;
						m_syousai = TIMING_SYOUSAI_STEP.e_END;
					}
					break;

				case TIMING_SYOUSAI_STEP.e_END:
					m_waitTime -= Time.deltaTime;
					if(m_waitTime < 0.0f)
					{
						m_syousai = TIMING_SYOUSAI_STEP.e_INIT;
						m_step = TIMING_POPUP_STEP.e_TESTPLAY_RUN;
					}
					break;
		}
	}

	//--------------------------------------------------------------------------
	void TestPlayRunControl()
	{
		switch(m_syousai)
		{
				case TIMING_SYOUSAI_STEP.e_INIT:
					m_syousai = TIMING_SYOUSAI_STEP.e_RUN;
					// Clears the counters again and sets g_TimingStepCheck to 1 before replaying
					// the cue. g_kariRhythmHoseiTiming is not recomputed after this pass, so the
					// value offered for saving comes from the measured pass.
					g_TimingCount = 0;
					g_TimingLossTime = 0.0f;
					g_TimingStepCheck = 1;
					SoundManager.Instance.PlayOption((int)CueInfo.eOPTION_CUE.eOPTION_CUE_TIMING,false);
					break;

				case TIMING_SYOUSAI_STEP.e_RUN:
					if(!SoundManager.Instance.IsPlayingMusic())
					{
						m_syousai = TIMING_SYOUSAI_STEP.e_END;
					}
					break;

				case TIMING_SYOUSAI_STEP.e_END:
					m_syousai = TIMING_SYOUSAI_STEP.e_INIT;
					m_step = TIMING_POPUP_STEP.e_TESTPLAY_END;
					break;
		}
	}

	//--------------------------------------------------------------------------
	void TestPlayEndControl()
	{
		switch(m_syousai)
		{
				case TIMING_SYOUSAI_STEP.e_INIT:
					m_syousai = TIMING_SYOUSAI_STEP.e_RUN;
					PopUpManager.Instance.Create(0,-1,false);
					PopUpManager.Instance.ChangeLabel(SystemGlobalText.Instance.GetText(0, SystemTextDef.EMsgKind.eMsg_Timing05));
					// Unlike the earlier popups, this one handles the two answers differently.
					PopUpManager.Instance.ChangeButtonType(1);
					break;

				case TIMING_SYOUSAI_STEP.e_RUN:
					// Answer 1 saves: g_kariRhythmHoseiTiming goes into
					// g_optionData.rhythmTimingLata and is written to PlayerPrefs under
					// "RhthmTiming". Answer 0 leaves the stored setting untouched. Both answers
					// then wait one second.
					if(PopUpManager.Instance.m_returnData == 1)
					{
						PopUpManager.Instance.m_returnData = -1;
						m_waitTime = 1.0f;
						m_syousai = TIMING_SYOUSAI_STEP.e_END;
						PopUpManager.Instance.m_returnData = -1;
						GameStateManager.g_optionData.rhythmTimingLata = g_kariRhythmHoseiTiming;
						PlayerPrefs.SetFloat("RhthmTiming",GameStateManager.g_optionData.rhythmTimingLata);
						returnCheck = false;
					}
					else if(PopUpManager.Instance.m_returnData == 0)
					{
						PopUpManager.Instance.m_returnData = -1;
						m_waitTime = 1.0f;
						m_syousai = TIMING_SYOUSAI_STEP.e_END;
						returnCheck = true;

					}
					break;

				case TIMING_SYOUSAI_STEP.e_END:
					m_waitTime -= Time.deltaTime;
					if(m_waitTime < 0.0f)
					{
						m_syousai = TIMING_SYOUSAI_STEP.e_INIT;
						m_step = TIMING_POPUP_STEP.e_TIMING_CONTROL;
						// With g_tutorial equal to 25, the sound is stopped, the "Dummy" scene is
						// loaded, the following scene names and the opening movie type are set in
						// GameStateManager, and g_tutorial becomes 1. Otherwise the home BGM
						// starts and the "Option" scene is loaded.
						if(GameStateManager.g_tutorial == 25)
						{
							SoundManager.Instance.StopBGM();
							SoundManager.Instance.StopSE();
							//チュートリアルチームの修正のため、ディレイ
							GameStateManager.LoadLevel("Dummy");
							GameStateManager.g_dummyNextSceneName = "MovieScene";
							GameStateManager.g_nextSceneName = "Initial_input";
							GameStateManager.g_movieType = CriMovie.EMovieType.eMOVIE_OP;
							GameStateManager.g_tutorial = 1;
						}
						else
						{
							SoundManager.Instance.PlayHomeBGM();
							if(returnCheck)
							{
								GameStateManager.LoadLevel("Option");
							}
							else
							{
								GameStateManager.LoadLevel("Option");
							}
						}
					}
					break;
		}
	}



}	//public class TimingPopupManager : MonoBehaviour
