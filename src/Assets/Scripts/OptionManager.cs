/*
 * Runs the options screen and owns the saved audio and display settings. The static Init loads the
 * volumes, five on/off flags and the rhythm timing offset from PlayerPrefs into SoundManager and
 * GameStateManager, with defaults for missing keys. On the screen, Start copies these values into
 * the sliders and toggles, and Update copies the controls back every frame. PressReturn writes
 * them to PlayerPrefs while loading other_menu. The class also serves the in-live pop-up, whose
 * stop, start and skip buttons act on the live through OptionButton, SoundManager and LiveEnd.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// オプション画面管理クラス.
/// </summary>
public class OptionManager : MonoBehaviour {
	
	/// <summary>
	/// Slider value = volume × scale. For example, the default BGM of 0.1 shows as 0.7, and the
	/// default voice of 0.35 also shows as 0.7.
	/// </summary>
	private float BGMSCALE = 7.0f;
	private float SESCALE = 7.0f;
	private float VOICESCALE = 2.0f;
	
	// 各種項目
	public GameObject m_bgmObj;			//	BGMボリューム調節用オブジェクト
	public GameObject m_seObj;			//	SEボリューム調節用オブジェクト
	public GameObject m_voiceObj;		//	ボイスボリューム調節用オブジェクト
	public GameObject m_buttonObj;
	public GameObject m_timmingObj;		//	タイミング確認画面へ遷移
	public GameObject m_liveButtonObj;
	public GameObject m_skipButtonObj;
	
	public GameObject m_skillToggleObj;
	public GameObject m_songToggleObj;
	public GameObject m_liveSeToggleObj;
	public GameObject m_showOvertureToggleObj;
	public GameObject m_pushToggleObj;
	
	/// <summary>
	/// Last seen values of three toggles, used by Update to play a sound on change.
	/// </summary>
	private bool m_prevDispSkill;
	private bool m_prevDispSongText;
	private bool m_prevLiveSeFlag;
	
	// デフォルト値関連
	private const float m_defaultBGMVolume = 0.1f;
	private const float m_defaultSEVolume = 0.1f;
	private const float m_defaultVOICEVolume = 0.35f;
	
	/// <summary>
	/// 前提処理.
	/// 初回はデフォルト値を適用する.
	/// もともと設定した値であれば、PlayerPrefからとってくる.
	/// </summary>
	public static void Init()
	{
		// A saved key always wins over the default. The defaults used here are the same constants
		// Reset uses.
		if ( PlayerPrefs.HasKey(PLAYERPREF_NAME.BGM_NAME) )
		{
			SoundManager.Instance.volume.BGM = PlayerPrefs.GetFloat(PLAYERPREF_NAME.BGM_NAME);
		}
		else
		{
			SoundManager.Instance.volume.BGM = m_defaultBGMVolume;
		}
		
		if ( PlayerPrefs.HasKey(PLAYERPREF_NAME.SE_NAME) )
		{
			SoundManager.Instance.volume.SE = PlayerPrefs.GetFloat(PLAYERPREF_NAME.SE_NAME);
		}
		else
		{
			SoundManager.Instance.volume.SE = m_defaultSEVolume;
		}
		
		if ( PlayerPrefs.HasKey(PLAYERPREF_NAME.VOICE_NAME) )
		{
			SoundManager.Instance.volume.Voice = PlayerPrefs.GetFloat(PLAYERPREF_NAME.VOICE_NAME);
		}
		else
		{
			SoundManager.Instance.volume.Voice = m_defaultVOICEVolume;
		}
		
		// Flags are stored as ints: any value of 1 or more reads as true, and a missing key
		// defaults to true. The same rule applies to each flag below.
		if ( PlayerPrefs.HasKey(PLAYERPREF_NAME.SKILL_TOGGLE) )
		{
			if(PlayerPrefs.GetInt(PLAYERPREF_NAME.SKILL_TOGGLE)>=1){
				GameStateManager.g_dispSkill = true;
			}
			else{
				GameStateManager.g_dispSkill = false;
			}
		}
		else
		{
			GameStateManager.g_dispSkill = true;
		}
		
		if ( PlayerPrefs.HasKey(PLAYERPREF_NAME.SONG_TOGGLE) )
		{
			if(PlayerPrefs.GetInt(PLAYERPREF_NAME.SONG_TOGGLE)>=1){
				GameStateManager.g_dispSongText = true;
			}
			else{
				GameStateManager.g_dispSongText = false;
			}
		}
		else
		{
			GameStateManager.g_dispSongText = true;
		}
		
		if ( PlayerPrefs.HasKey(PLAYERPREF_NAME.LIVESE_TOGGLE) )
		{
			if(PlayerPrefs.GetInt(PLAYERPREF_NAME.LIVESE_TOGGLE)>=1){
				GameStateManager.g_liveSeFlag = true;
			}
			else{
				GameStateManager.g_liveSeFlag = false;
			}
		}
		else
		{
			GameStateManager.g_liveSeFlag = true;
		}
		
		if ( PlayerPrefs.HasKey(PLAYERPREF_NAME.OVERTURE_TOGGLE) )
		{
			if(PlayerPrefs.GetInt(PLAYERPREF_NAME.OVERTURE_TOGGLE)>=1){
				GameStateManager.g_ShowOverture = true;
			}
			else{
				GameStateManager.g_ShowOverture = false;
			}
		}
		else
		{
			GameStateManager.g_ShowOverture = true;
		}
		//タイミングは初期化時のみ設定
		if ( PlayerPrefs.HasKey(PLAYERPREF_NAME.TIMING_STR) )
		{
			// The saved offset is used if present, otherwise 0.
			GameStateManager.g_optionData.rhythmTimingLata = PlayerPrefs.GetFloat(PLAYERPREF_NAME.TIMING_STR);
		}
		else
		{
			GameStateManager.g_optionData.rhythmTimingLata = 0.0f;
		}
		
		if ( PlayerPrefs.HasKey(PLAYERPREF_NAME.PUSH_TOGGLE) )
		{
			if(PlayerPrefs.GetInt(PLAYERPREF_NAME.PUSH_TOGGLE)>=1){
				GameStateManager.g_pushFlg = true;
			}
			else{
				GameStateManager.g_pushFlg = false;
			}
		}
		else
		{
			GameStateManager.g_pushFlg = true;
		}
	}

	// Use this for initialization
	void Start () {
		// 各種アイコンバーの調節
		m_bgmObj.GetComponent<UISlider>().value = BGMSCALE * SoundManager.Instance.volume.BGM;
		m_seObj.GetComponent<UISlider>().value = SESCALE * SoundManager.Instance.volume.SE;
		m_voiceObj.GetComponent<UISlider>().value = VOICESCALE * SoundManager.Instance.volume.Voice;
		// Toggles start from the globals loaded by Init.
		m_skillToggleObj.GetComponent<MyTggle>().Init(GameStateManager.g_dispSkill);
		m_songToggleObj.GetComponent<MyTggle>().Init(GameStateManager.g_dispSongText);
		m_liveSeToggleObj.GetComponent<MyTggle>().Init(GameStateManager.g_liveSeFlag);
		m_showOvertureToggleObj.GetComponent<MyTggle>().Init(GameStateManager.g_ShowOverture);
		m_pushToggleObj.GetComponent<MyTggle>().Init(GameStateManager.g_pushFlg);
		
		GameStateManager.SetPageTitle("オプション");
		GameStateManager.SetBottomMessage(SystemGlobalText.Instance.GetText(0,223));
		
		// Baselines for the change check in Update; only these three flags get a sound.
		m_prevDispSkill = GameStateManager.g_dispSkill;
		m_prevDispSongText = GameStateManager.g_dispSongText;
		m_prevLiveSeFlag = GameStateManager.g_liveSeFlag;
		
		SetSkipButtonActive();
	}
	
	// Update is called once per frame
	void Update () {
		
		// The globals follow the toggles every frame, so a change takes effect at once, before
		// anything is saved.
		GameStateManager.g_dispSkill = m_skillToggleObj.GetComponent<MyTggle>().m_value;
		GameStateManager.g_dispSongText = m_songToggleObj.GetComponent<MyTggle>().m_value;
		GameStateManager.g_liveSeFlag = m_liveSeToggleObj.GetComponent<MyTggle>().m_value;
		GameStateManager.g_ShowOverture = m_showOvertureToggleObj.GetComponent<MyTggle>().m_value;
		GameStateManager.g_pushFlg = m_pushToggleObj.GetComponent<MyTggle>().m_value;
		
		// Plays the Select sound once per change of the skill, song-text or live-SE toggle. The
		// overture and push toggles change without a sound.
		if(m_prevDispSkill != GameStateManager.g_dispSkill){
			m_prevDispSkill = GameStateManager.g_dispSkill;
			SoundManager.Instance.PlaySE(EnSE.Select);		//	SE.
		}
		if(m_prevDispSongText != GameStateManager.g_dispSongText){
			m_prevDispSongText = GameStateManager.g_dispSongText;
			SoundManager.Instance.PlaySE(EnSE.Select);		//	SE.
		}
		if(m_prevLiveSeFlag != GameStateManager.g_liveSeFlag){
			m_prevLiveSeFlag = GameStateManager.g_liveSeFlag;
			SoundManager.Instance.PlaySE(EnSE.Select);		//	SE.
		}
		
		//	スライダーバーの調節から、ボリューム値に反映
		// 各ボリュームを設定
		SoundManager.Instance.volume.BGM = m_bgmObj.GetComponent<UISlider>().value / BGMSCALE;
		// This is the inverse of the Start scaling. A slider at 1.0 gives BGM and SE 1/7 ≈ 0.143
		// and voice 1/2 = 0.5.
		SoundManager.Instance.volume.SE = m_seObj.GetComponent<UISlider>().value / SESCALE;
		SoundManager.Instance.volume.Voice = m_voiceObj.GetComponent<UISlider>().value / VOICESCALE;
	}
	
	// 各ボタン用関数
	/// <summary>
	/// OPTION_SCREENから
	/// TIMING_SCREENへ次遷移 (リズムマッチ度チェック).
	/// </summary>
	
	void ChangeTimingScene()
	{
		SoundManager.Instance.PlaySE(EnSE.Push);		//	SE.
		GameStateManager.LoadLevel("Timing");
	}
	
	/// <summary>
	/// リズムマッチ度調整を0に戻す.
	/// </summary>
	void ResetTimingButton()
	{
		SoundManager.Instance.PlaySE(EnSE.Push);		//	SE.
		// Clears only the in-memory offset; PressReturn is what saves it.
		GameStateManager.g_optionData.rhythmTimingLata = 0f;
	}
	
	/// <summary>
	/// 決定ボタンを押した際に.
	/// </summary>
	void PressDecide()
	{
		SoundManager.Instance.PlaySE(EnSE.Push);		//	SE.
		// PressReturn plays the Cancel sound too, so both sounds play.
		PressReturn();		//	戻ると同じく保存して戻る.
        
	}
	/// <summary>
	/// 戻るボタンを押した際に(OPTION_SCREEN>>MENU_SCREEN).
	/// </summary>
	void PressReturn()
	{
		SoundManager.Instance.PlaySE(EnSE.Cancel);		//	SE.
		// The level load is requested before the values below are written, all within this one
		// call.
		GameStateManager.LoadLevel("other_menu");
		
		//	各ボリューム値、タイミングをLocalSaveに保存
		PlayerPrefs.SetFloat(PLAYERPREF_NAME.BGM_NAME, SoundManager.Instance.volume.BGM);
		PlayerPrefs.SetFloat(PLAYERPREF_NAME.SE_NAME, SoundManager.Instance.volume.SE);
		PlayerPrefs.SetFloat(PLAYERPREF_NAME.VOICE_NAME, SoundManager.Instance.volume.Voice);
		// Re-reads the toggles so that what gets saved matches the controls at the moment of the
		// press.
		GameStateManager.g_dispSkill = m_skillToggleObj.GetComponent<MyTggle>().m_value;
		GameStateManager.g_dispSongText = m_songToggleObj.GetComponent<MyTggle>().m_value;
		GameStateManager.g_liveSeFlag = m_liveSeToggleObj.GetComponent<MyTggle>().m_value;
		GameStateManager.g_ShowOverture = m_showOvertureToggleObj.GetComponent<MyTggle>().m_value;
		GameStateManager.g_pushFlg = m_pushToggleObj.GetComponent<MyTggle>().m_value;
		// Flags are written as 1 or 0, which Init reads back through its >= 1 test.
		if(GameStateManager.g_dispSkill){
			PlayerPrefs.SetInt(PLAYERPREF_NAME.SKILL_TOGGLE,1);
		}
		else{
			PlayerPrefs.SetInt(PLAYERPREF_NAME.SKILL_TOGGLE,0);
		}
		if(GameStateManager.g_dispSongText){
			PlayerPrefs.SetInt(PLAYERPREF_NAME.SONG_TOGGLE,1);
		}
		else{
			PlayerPrefs.SetInt(PLAYERPREF_NAME.SONG_TOGGLE,0);
		}
		if(GameStateManager.g_liveSeFlag){
			PlayerPrefs.SetInt(PLAYERPREF_NAME.LIVESE_TOGGLE,1);
		}
		else{
			PlayerPrefs.SetInt(PLAYERPREF_NAME.LIVESE_TOGGLE,0);
		}
		if(GameStateManager.g_ShowOverture){
			PlayerPrefs.SetInt(PLAYERPREF_NAME.OVERTURE_TOGGLE,1);
		}
		else{
			PlayerPrefs.SetInt(PLAYERPREF_NAME.OVERTURE_TOGGLE,0);
		}
		if(GameStateManager.g_pushFlg){
			PlayerPrefs.SetInt(PLAYERPREF_NAME.PUSH_TOGGLE,1);
		}
		else{
			PlayerPrefs.SetInt(PLAYERPREF_NAME.PUSH_TOGGLE,0);
		}
		// The timing offset is written to PlayerPrefs only here, and Init reads it back.
		PlayerPrefs.SetFloat(PLAYERPREF_NAME.TIMING_STR, GameStateManager.g_optionData.rhythmTimingLata);		//	次回に備えて.

	}
	
	/// <summary>
	/// ポップアップ後のアクティブ表示の制御
	/// </summary>
	public void SetButtonActive(bool active)
	{
		m_buttonObj.SetActive(active);
	}
	
	/// <summary>
	/// ポップアップ後のアクティブ表示の制御
	/// </summary>
	public void SetTimingActive(bool active)
	{
		// Unity's object test: the method returns without effect when no timing object is assigned
		// or the object has been destroyed.
		if( !m_timmingObj )
		{
			return;
		}
		
		m_timmingObj.SetActive(active);
	}
	
	/// <summary>
	/// ポップアップストップボタンを押した際の挙動
	/// </summary>
	public void PressStop()
	{
		SoundManager.Instance.PlaySE(EnSE.Push);		//	SE.
		// Stopping and resuming are handed to the OptionButton on m_liveButtonObj.
		m_liveButtonObj.GetComponent<OptionButton>().ChuudanButton();
		
	}
	
	/// <summary>
	/// ポップアップスタートボタンを押した際の挙動
	/// </summary>
	public void PressStart()
	{
		SoundManager.Instance.PlaySE(EnSE.Push);		//	SE.
		m_liveButtonObj.GetComponent<OptionButton>().SaikaiButton();
	}
	
	/// <summary>
	/// スキップ可能かどうか
	/// </summary>
	private void SetSkipButtonActive()
	{
		if(m_skipButtonObj!=null){
			// Shown only when g_skipBtnActive is set. A missing skip button is tolerated.
			m_skipButtonObj.SetActive(GameStateManager.g_skipBtnActive);	//	スキップ可能かどうか
		}
	}
	
	/// <summary>
	/// ポップアップスキップボタンを押した際の挙動
	/// </summary>
	public void PressSkip()
	{
		SoundManager.Instance.PlaySE(EnSE.Push);		//	SE.
		StartCoroutine(SkipStart());
	}
	
	/// <summary>
	/// スキップ実行
	/// </summary>
	IEnumerator SkipStart()
	{
		GameStateManager.g_isSkipUse = true;	//	スキップ利用が有りに
		// The music position is truncated to an int, so 83.7 becomes 83.
		GameStateManager.g_inputResultData.skipTime = (int)SoundManager.Instance.GetMusicTime();
		// Waits one frame before stopping the music and ending the live.
		yield return null;
		SoundManager.Instance.StopMusic();
		// Scores the remaining icons, then sets both LiveEnd flags.
		RhythmIcomCreater.sInstance.SetRemainderIconScore();
		LiveEnd.m_reslutFlag = true;
		LiveEnd.m_endFlag = true;
		gameObject.SetActive(false);		//	thisObjectをいったん消去.
	}
	
	
	/// <summary>
	/// リセットボタンが呼ばれた場合(バーと関連値の初期化).
	/// </summary>
	public void Reset()
	{
		// Restores defaults in memory and on the controls. Nothing is written to PlayerPrefs until
		// PressReturn.
		GameStateManager.g_dispSkill = true;
		GameStateManager.g_dispSongText = true;
		GameStateManager.g_liveSeFlag = true;
		GameStateManager.g_ShowOverture = true;
		// 各ボリュームを設定
		SoundManager.Instance.volume.BGM = m_defaultBGMVolume;
		SoundManager.Instance.volume.SE = m_defaultSEVolume;
		SoundManager.Instance.volume.Voice = m_defaultVOICEVolume;
		
		// 各種アイコンバーの調節
		m_bgmObj.GetComponent<UISlider>().value = BGMSCALE * SoundManager.Instance.volume.BGM;
		m_seObj.GetComponent<UISlider>().value = SESCALE * SoundManager.Instance.volume.SE;
		m_voiceObj.GetComponent<UISlider>().value = VOICESCALE * SoundManager.Instance.volume.Voice;
		
		m_skillToggleObj.GetComponent<MyTggle>().Init(GameStateManager.g_dispSkill);
		m_songToggleObj.GetComponent<MyTggle>().Init(GameStateManager.g_dispSongText);
		m_liveSeToggleObj.GetComponent<MyTggle>().Init(GameStateManager.g_liveSeFlag);
		m_showOvertureToggleObj.GetComponent<MyTggle>().Init(GameStateManager.g_ShowOverture);
		// g_pushFlg is not reset above, so the push toggle keeps its current value.
		m_pushToggleObj.GetComponent<MyTggle>().Init(GameStateManager.g_pushFlg);
		GameStateManager.g_optionData.rhythmTimingLata = 0f;
	}
}
