/*
 * Runs the tutorial steps shown during a live, keyed by the shared GameStateManager.g_tutorial
 * value. Awake decides the mode. At tutorial value 18 it rewinds to stage 14, resets combo, score
 * and judgement counters, sets the static flags and shows the arrow parent. Otherwise it clears
 * the flags, destroys the arrows and sets m_tutoDestroyFlag, so every other method returns at
 * once. Update runs a sub-step machine (e_INIT, e_RUN, e_END) inside each stage and moves
 * g_tutorial on, resuming the music through SoundControl. The static flags are also read by
 * SoundControl.
 */
using UnityEngine;

public class LiveTutorial : MonoBehaviour {

	// コントローラキャラクターオブジェクト
	public GameObject m_arrowParentObject;
	public GameObject m_arrowScoreObject;
	public GameObject m_arrowMentalObject;
	public GameObject m_arrowIconObject;
	public GameObject m_arrowListenerObject;	//!< 観客矢印

	//---------------------------------------

	// 静止用変数
	private const float TUTORIAL_TIME_MAX = 0.5f;
	/// <summary>
	/// Static, so it keeps its value across scenes: Awake sets it true on the tutorial path, and it
	/// is cleared when stage 19 ends.
	/// </summary>
	public static bool m_tutorialCheck;
	private SoundControl m_soundData;

	// チュートリアルのステップ
	private enum LIVETUTORIAL_STEP {

		e_NONE = 0,		// 初期化用データ
		e_INIT,			// 初期化
		e_RUN,			// 更新
		e_END,			// 終了

	};
	/// <summary>
	/// Sub-step within the current g_tutorial stage; each stage's e_END resets it so the next stage
	/// starts from e_INIT.
	/// </summary>
	private LIVETUTORIAL_STEP e_step;
	private enum LIVESTART_STEP {

		e_NONE = 0,		// 初期化用データ
		e_TOUCH,		// タップで開始
		e_DOUZI,		// 同時押し
		e_FLIK,			// フリック

	};
	private LIVESTART_STEP e_startStep;

	// 空間移動数保存変数
	private float m_time;
	private float m_tutorialTime;

	public static bool m_liveStartTutorialFlag;	// 始める前に隠す
	public static bool m_liveLiveTutorialFlag;	// 始める前のチュートリアル
	public static bool m_liveLiveTutorialEndFlag;	// 一番始めのチュートリアル実行されたかどうか

	private GameObject m_liveStartObject;
	/// <summary>
	/// True outside the tutorial; the arrow objects are destroyed in that case, so Start, Update,
	/// ChangeLayer and the setters all return early.
	/// </summary>
	private bool m_tutoDestroyFlag;

	//**************************************************************************
	// Function Name : LiveTutorial::Awake ()
	// Description   :
	// Parameters    :
	// Return Value  : None
	//--------------------------------------------------------------------------
	// Reference     :
	//--------------------------------------------------------------------------
	void Awake() {

		LiveTutorial.m_tutorialCheck = false;
		this.e_step = LIVETUTORIAL_STEP.e_NONE;
		//チュートリアルならば
		if( GameStateManager.g_tutorial == 18 ){

			// Value 18 is rewound to 14 with e_step at e_INIT, so the first Update enters the
			// stage-14 branch.
			GameStateManager.g_tutorial = 14;
			m_liveLiveTutorialEndFlag = false;
			ChangeFace.g_elmentInitFlag = true;
			KashiCreater.g_elementInitFlag = true;

			m_arrowListenerObject.SetActive(false);
			e_step = LIVETUTORIAL_STEP.e_INIT;

			ComboControl.m_maxCombo = 0;
			ComboControl.m_combo = 0;
			MentalControl.m_mentalMaxFlag = true;
			ScoreControl.ResetScore();

			GameStateManager.g_outputResultData.UltimateCount = 0;					// ULTIMATE 判定
			GameStateManager.g_outputResultData.perfectCount = 0;					// Critical 判定
			GameStateManager.g_outputResultData.exCount = 0;						// Excellent 判定
			GameStateManager.g_outputResultData.greateCount = 0;					// Great 判定
			GameStateManager.g_outputResultData.goodCount = 0;						// Good 判定
			GameStateManager.g_outputResultData.badCount = 0;						// Bad 判定
			GameStateManager.g_outputResultData.missCount = 0;					// Miss 判定
			m_liveLiveTutorialFlag = false;
			m_liveStartTutorialFlag = true;
			m_tutorialCheck = true;

			m_arrowParentObject.SetActive(true);
			m_arrowScoreObject.SetActive(false);
			m_arrowMentalObject.SetActive(false);
			m_arrowIconObject.SetActive(false);
			m_arrowListenerObject.SetActive(false);
			m_tutoDestroyFlag = false;
		}
		else{
			m_liveStartTutorialFlag = false;
			m_liveLiveTutorialFlag = false;
			m_liveLiveTutorialEndFlag = false;
			m_tutoDestroyFlag = true;
			// m_arrowParentObject is itself a GameObject, so .gameObject destroys that same object
			// and every arrow beneath it.
			Object.Destroy( m_arrowParentObject.gameObject );

		}
	}
	
	//**************************************************************************
	// Function Name : LiveTutorial::Start ()
	// Description   :
	// Parameters    :
	// Return Value  : None
	//--------------------------------------------------------------------------
	// Reference     :
	//--------------------------------------------------------------------------
	void Start () {

		if( m_tutoDestroyFlag ){
			return;
		}
		// Found by the "sound_parent" tag; only the stage 14 and stage 19 end steps use it.
		m_soundData = GameObject.FindGameObjectWithTag("sound_parent").GetComponent<SoundControl>();

		//フリックのスピード
		this.m_time = 2f;
	}

	void Update() {
		
		if( m_tutoDestroyFlag ){
			return;
		}
		
		// チュートリアル基本ステップ管理
		switch( GameStateManager.g_tutorial ){

		// コンボ説明
		case 14:

			// 初期化
			switch( this.e_step ) {

				// 初期化
				case LIVETUTORIAL_STEP.e_INIT :

					// INIT jumps straight to END, so the stage finishes one frame later without
					// waiting on the popup; the shown code sets e_RUN only in stage 19.
					e_step = LIVETUTORIAL_STEP.e_END;
				break ;

				// タッチ待ち
				case LIVETUTORIAL_STEP.e_RUN :

					if( 0 <= PopUpManager.Instance.m_returnData ) {
						e_step = LIVETUTORIAL_STEP.e_END ;	
					}
				break ;

				// 終了時処理
				case LIVETUTORIAL_STEP.e_END :

					// ステップ更新
					GameStateManager.g_tutorial = 15 ;

					// 初期化
					e_step = LIVETUTORIAL_STEP.e_INIT ;

					// 音声開始
					m_soundData.m_playStartTime = 5;
					// SoundControl consumes m_soundPlayCheck on its next Update and overwrites
					// m_playStartTime with its own m_startTime; with g_tutorial at 15 it no longer
					// returns early, so the music countdown restarts. Stop pauses music that is
					// currently playing.
					m_soundData.m_soundPlayCheck = true;
					m_soundData.Stop();

					// ライブステージトレーニング関連情報の表示
					ComboControl.m_maxCombo = 0;
					ComboControl.m_combo = 0;
					MentalControl.m_mentalMaxFlag = true;
					ScoreControl.ResetScore();

					GameStateManager.g_outputResultData.UltimateCount = 0;					// ULTIMATE 判定
					GameStateManager.g_outputResultData.perfectCount = 0;					// Critical 判定
					GameStateManager.g_outputResultData.exCount = 0;						// Excellent 判定
					GameStateManager.g_outputResultData.greateCount = 0;					// Great 判定
					GameStateManager.g_outputResultData.goodCount = 0;						// Good 判定
					GameStateManager.g_outputResultData.badCount = 0;						// Bad 判定
					GameStateManager.g_outputResultData.missCount = 0;					// Miss 判定
				break ;
			}
			break ;

		// アイコン説明
		case 16:

			// 初期化
			switch( this.e_step ) {

				// 初期化
				case LIVETUTORIAL_STEP.e_INIT :

					// Stage 16 is entered when SoundControl sees the song end during stage 15;
					// like stage 14, it ends one frame after INIT and advances to 17.
					e_step = LIVETUTORIAL_STEP.e_END;
				break ;

				// タッチ待ち
				case LIVETUTORIAL_STEP.e_RUN :

					if( 0 <= PopUpManager.Instance.m_returnData ) {
						e_step = LIVETUTORIAL_STEP.e_END ;	
					}
				break ;

				// 終了時処理
				case LIVETUTORIAL_STEP.e_END :

					// ステップ更新
					GameStateManager.g_tutorial = 17 ;

					// 初期化
					e_step = LIVETUTORIAL_STEP.e_INIT ;

				break ;
			}
			break ;

		// アイコン説明
		case 17:
			
			// 初期化
			switch( this.e_step ) {
				
				// 初期化
			case LIVETUTORIAL_STEP.e_INIT :
				
				// Stage 17 moves on to 22, which this switch has no case for, so later Updates
				// fall to default.
				e_step = LIVETUTORIAL_STEP.e_END;
				break ;
				
				// タッチ待ち
			case LIVETUTORIAL_STEP.e_RUN :
				
				if( 0 <= PopUpManager.Instance.m_returnData ) {
					e_step = LIVETUTORIAL_STEP.e_END ;
					
				}
				break ;
				
				// 終了時処理
			case LIVETUTORIAL_STEP.e_END :
				
				// ステップ更新
				GameStateManager.g_tutorial = 22 ;
				
				// 初期化
				e_step = LIVETUTORIAL_STEP.e_INIT ;
				
				break ;
			}
			break ;



		// ライブ開始前のチュートリアル
		case 19:

			// 初期化
			switch( this.e_step ) {

				// 初期化
				case LIVETUTORIAL_STEP.e_INIT :

					// ライブチュートリアルStepを開始
					TutorialManager.Instance.StartTutorial( eTUTORIAL_STEP.LIVE_TOUCH );
					TutorialManager.Instance.SetIgnoreTouchTime(0.5f);
					e_step = LIVETUTORIAL_STEP.e_RUN;
				break ;


				// タッチ待ち
				case LIVETUTORIAL_STEP.e_RUN :
	
					// The popup's m_returnData is polled each frame, and any value of 0 or more
					// ends the wait.
					if( 0 <= PopUpManager.Instance.m_returnData ) {
						e_step = LIVETUTORIAL_STEP.e_END ;	
					}
				break ;


				// 終了時処理
				case LIVETUTORIAL_STEP.e_END :

					// ライブ再開
					m_soundData.m_soundPlayCheck = true;
					// SoundControl copies m_startTime (8) into its countdown once it consumes
					// m_soundPlayCheck, but it skips its Update while g_tutorial is 20, so the
					// music waits until the value moves past its skip list.
					m_soundData.m_startTime = 8;

					m_soundData.Stop();

					// UI表示再開
					m_tutorialCheck = false;

					// ステップ更新
					GameStateManager.g_tutorial = 20 ;

					// 初期化
					e_step = LIVETUTORIAL_STEP.e_NONE ;

				// e_step is left at e_NONE, which no stage case handles, so nothing here runs
				// again until SetIconObject puts it back to e_INIT.
				break ;
			}
			break ;

		default:
			break;

		}

	}

	/// <summary>
	/// Works depth-first and gives every descendant of obj the layer of m_liveStartObject, but not
	/// obj itself. SetLiveStartIcon must have stored m_liveStartObject first.
	/// </summary>
	private void ChangeLayer( GameObject obj ){
		
		// テキストレイヤー変更
		if( m_tutoDestroyFlag ){
			return;
		}
		foreach( Transform child in obj.transform ){

			child.gameObject.layer	= this.m_liveStartObject.layer	;				// Layer
			this.ChangeLayer( child.gameObject )							;				// 繰り返し

		}
	}

	/// <summary>
	/// Restarts the current stage's sub-steps at e_INIT and loads m_tutorialTime with
	/// TUTORIAL_TIME_MAX (0.5).
	/// </summary>
	public void SetIconObject( GameObject obj , int typeNum ){

		if( m_tutoDestroyFlag ){
			return;
		}

		e_step = LIVETUTORIAL_STEP.e_INIT;
		m_tutorialTime = TUTORIAL_TIME_MAX;
	}

	/// <summary>
	/// Stores obj, then moves the arrow icon and its whole subtree onto obj's layer, so layer-based
	/// camera culling treats them the same way.
	/// </summary>
	public void SetLiveStartIcon( GameObject obj ){

		if( m_tutoDestroyFlag ){
			return;
		}
		this.m_liveStartObject              = obj                               ;					// Root&UI
		this.m_arrowIconObject.layer	= this.m_liveStartObject.layer                  ;				// Layer
		this.ChangeLayer( this.m_arrowIconObject )                                      ;				// Renderer, Parent

	}

}
