/*
 * Controls when the live's music starts and publishes its timing each frame. Start decides whether
 * the music waits, based on a fixed list of tutorial stages. In Update, a pending m_soundPlayCheck
 * arms a countdown from m_startTime, and the music starts when the countdown reaches zero. During
 * the countdown the start object appears once below 9 and the ReadyGo movie once below 5. Each
 * Update copies SoundManager's music time into m_time and m_prevTime, which Moani and StageControl
 * read, and ends the live near the song's end. LiveTutorial drives it through m_soundPlayCheck,
 * m_startTime, m_playStartTime and Stop.
 */
using UnityEngine;

public class SoundControl : MonoBehaviour {
	
	// ゲームスタート時表示オブジェクト
	public GameObject m_gameStartObject;
	private bool m_startObjectFlag;
	
	/// <summary>
	/// One-shot request; the next Update that runs far enough clears it and arms the countdown.
	/// </summary>
	public bool m_soundPlayCheck ;
	public bool m_isPlaying;
	/// <summary>
	/// Music time in seconds, refreshed every Update that is not skipped.
	/// </summary>
	public float m_time;
	public float m_prevTime;
	public float m_maxTime;
	public float m_startTime;
	public bool m_debugTimeControl;
	public bool m_playCheck ;
	/// <summary>
	/// Countdown in seconds; it is decreased every such Update, even when unarmed, so it drifts
	/// below zero.
	/// </summary>
	public float m_playStartTime ;

	/// <summary>
	/// Set true when the ReadyGo step fires or PV mode is on; only Reset clears it.
	/// </summary>
	public bool m_createIcomflag;

	public bool m_debugCheck001 ;

	private CriMovie m_movie;	//!< ムービー
	private GameObject m_movieObj;				//!< ムービーが格納されているGameObject
	private GameObject m_movieInsObj;				//!< ムービーが格納されているGameObject
	public GameObject m_movieObjParent;				//!< ムービーが格納されているGameObject
	
	private enum EDebugRank {
		eRANK_C = 0,
		eRANK_B,
		eRANK_A,
		eRANK_S,
		eRANK_SS,
	};


	private bool m_ReadyGo_Movie_Is_Play_Finished;										//!< READYGOムービーの再生が終了したか
    private float m_currentTime;    //!< 音源再生からの経過時間
    private int m_dbgRank;      // デバッグ表示用のランク

	public static bool m_dbgClear = false;

	//**************************************************************************
	// Function Name : SoundControl::Start
	// Description   : 初期化
	// Parameters    : なし
	// Return Value  : なし
	//--------------------------------------------------------------------------

	void Start() {

		this.m_ReadyGo_Movie_Is_Play_Finished = false;									// READYGOムービーの再生が終了したか

		this.m_movieObj = Resources.Load( "CRI/Movie/EffectMovie" ) as GameObject;
		//チュートリアル用の判定
		//音楽を自動再生をさせない
		//	ボスの足止め
		//	ライブステージトレーニング
		//	ライブスタート前
		//	ライブスタート間の３箇所
		if( GameStateManager.g_tutorial == 18 ||GameStateManager.g_tutorial == 19 || GameStateManager.g_tutorial == 6	|| GameStateManager.g_tutorial == 7 
		   || GameStateManager.g_tutorial == 8 || GameStateManager.g_tutorial == 10 || GameStateManager.g_tutorial == 9 || GameStateManager.g_tutorial == 11
		   || GameStateManager.g_tutorial == 12 || GameStateManager.g_tutorial == 13 || GameStateManager.g_tutorial == 14 || GameStateManager.g_tutorial == 15 
		   || GameStateManager.g_tutorial == 16 || GameStateManager.g_tutorial == 17 || GameStateManager.g_tutorial == 20 ) {
			// In these tutorial stages the music does not start by itself; LiveTutorial later sets
			// m_soundPlayCheck.
			this.m_soundPlayCheck = false;
		}
		else{
			this.m_soundPlayCheck = true;
		}
		this.m_isPlaying     = false ;
		this.m_time          = 0.0f ;
		this.m_prevTime      = 0.0f ;
		this.m_maxTime       = 0.0f ;
		this.m_debugTimeControl = false;
		this.m_playCheck = false;
		this.m_playStartTime = 0;

		m_gameStartObject.SetActive(false);
		m_startObjectFlag = false;
	}

	void Update() {

		// RhythmIcomCreater.sInstance must already exist; PV mode marks ReadyGo as done, so the
		// movie never plays.
		if (RhythmIcomCreater.sInstance.m_pvMode) {
			m_ReadyGo_Movie_Is_Play_Finished = true;
			m_createIcomflag = true;
		}

		//!< ライブステージ切り替え演出演出START
		if( GameStateManager.g_tutorial == 11 && LiveTutorial.m_liveLiveTutorialFlag ||
		   GameStateManager.g_tutorial == 15	){
			// 音源の処理を続ける
		}
		//!< ライブステージ切り替え演出演出END
		
		// チュートリアル用判定
		////シャウトゾーンの箇所にチュートリアルがあるときは音源はコントローラーで動かす
		else if( GameStateManager.g_tutorial == 18 ||GameStateManager.g_tutorial == 19 || GameStateManager.g_tutorial == 6	|| GameStateManager.g_tutorial == 7 
		   || GameStateManager.g_tutorial == 8 || GameStateManager.g_tutorial == 10 || GameStateManager.g_tutorial == 9 || GameStateManager.g_tutorial == 11
		   || GameStateManager.g_tutorial == 12 || GameStateManager.g_tutorial == 13 || GameStateManager.g_tutorial == 14 || GameStateManager.g_tutorial == 15 
		   || GameStateManager.g_tutorial == 16 || GameStateManager.g_tutorial == 17 || GameStateManager.g_tutorial == 20 ) {
			return ;
		}
		if( this.m_playCheck ){
			this.m_currentTime += Time.deltaTime;
		}

		if( !m_debugCheck001 ){
			// The BGM volume is reapplied every frame unless the debug flag is set.
			SoundManager.Instance.SetMusicVolume( SoundManager.Instance.volume.BGM );
		}


		//曲を終わらす箇所
		if( SoundManager.Instance.GetMusicLength() -0.5f < SoundManager.Instance.GetMusicTime() ) {
			
			//チュートリアルならばライブ終了チュートリアルを表
			if( GameStateManager.g_tutorial == 15 ){
				// Moves the tutorial from stage 15 to 16, which LiveTutorial handles next.
				GameStateManager.g_tutorial = 16;

			}
			SoundManager.Instance.StopMusic();
			LiveEnd.m_reslutFlag = true	;		// リザルト画面も表示開始
			LiveEnd.m_endFlag = true	;	//ライブ終了判定

		}

		//　ReadyGOムービー開始START
		if( !this.m_ReadyGo_Movie_Is_Play_Finished && m_playStartTime < 5 && m_playStartTime != 0 ) {
			m_createIcomflag = true;
			this.m_ReadyGo_Movie_Is_Play_Finished = true;									// READYGOムービーの再生が終了したか

			// The flags above are set whether or not the movie is created, so the movie is not
			// retried.
			if( Application.HasProLicense() ) {			// ムービーが有効

				// ReadyGOムービー準備開始
				this.m_movieInsObj = Object.Instantiate( this.m_movieObj ) as GameObject;					// ムービー写し込み
				this.m_movie = this.m_movieInsObj.GetComponent<CriMovie>()			;							// ムービー取得
				this.m_movie.SetEndAutoDestroy( true )								;							// 終了と同時にムービーオブジェクトを破棄する

				// READYGOムービー再生
				this.m_movie.Play( CriMovie.EMovieType.eMOVIE_01_READYGO) ;	// ムービー開始
			}

		}
		//　ReadyGOムービー開始END


		

		//アニメーション開始時間
		m_playStartTime -= Time.deltaTime;
		// Consumes the request; for example, m_startTime 8 starts the music about 8 s later.
		if( this.m_soundPlayCheck ){
			this.m_soundPlayCheck = false;
			this.m_playCheck = true;
			this.m_playStartTime = this.m_startTime;
			this.m_maxTime = SoundManager.Instance.GetMusicLength();
		}						

		// プレイタイムが0になったら、音楽再生開始
		if( this.m_playStartTime <= 0 && m_playCheck ) {
			this.m_playCheck = false;



			// 曲が再生中でなければ開始
			if( !SoundManager.Instance.IsPlayingMusic() ) {
				SoundManager.Instance.PlayMusic( false );
			}
			
		}

		this.m_isPlaying     = SoundManager.Instance.IsPlayingMusic() ;// 曲が再生中か？
		this.m_prevTime      = this.m_time ;
		this.m_time          = SoundManager.Instance.GetMusicTime() ;

		// Shown once, on the first Update where m_playStartTime is below 9.
		if( !m_startObjectFlag && m_playStartTime < 9 && m_gameStartObject != null ) {

			m_gameStartObject.SetActive(true);
			m_startObjectFlag = true;
		}

	}

	/// <summary>
	/// Starts the music if it is not playing, otherwise calls PauseMusic(false).
	/// </summary>
	public void Play() {
		if( !SoundManager.Instance.IsPlayingMusic() ) {
			SoundManager.Instance.PlayMusic( false );
		}
		else {
			SoundManager.Instance.PauseMusic( false );
		}
	}
	
	/// <summary>
	/// Pauses only while music is playing; otherwise nothing happens.
	/// </summary>
	public void Stop() {
		if( SoundManager.Instance.IsPlayingMusic() ) {
			SoundManager.Instance.PauseMusic( true );
		}
	}
	
	/// <summary>
	/// Returns the timing state to its Start values but leaves m_soundPlayCheck and m_startTime
	/// untouched, so a pending start request survives.
	/// </summary>
	public void Reset() {
		this.m_isPlaying     = false ;
		this.m_time          = 0.0f ;
		this.m_prevTime      = 0.0f ;
		this.m_maxTime       = 0.0f ;
		this.m_debugTimeControl = false;
		this.m_playCheck = false;
		this.m_playStartTime = 0;
		this.m_ReadyGo_Movie_Is_Play_Finished = false;									// READYGOムービーの再生が終了したか

		this.m_createIcomflag = false;
		this.m_startObjectFlag = false;

		SoundManager.Instance.StopMusic() ;		// ここでSeekToStartSamplePointをやっている

	}
}
