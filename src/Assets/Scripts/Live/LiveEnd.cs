/*
 * Runs the end of a live as a per-frame state machine driven by static flags that other scripts
 * set. m_loseFlag shows a failed banner for three seconds and then may open a continue popup.
 * m_endFlag first plays a full-combo banner if the combo matched the maximum, then starts the
 * success movie and pauses the music. After that, the local-end phase fills in the result data and
 * sends the live-end request once. It loads the Dummy scene only after both m_localEndTimeMax
 * seconds have passed and the request has finished.
 */
using UnityEngine;

public class LiveEnd : MonoBehaviour
{
	private enum EMAINSTEP
	{
		e_START = 0,
		e_RUN,
		e_END,
	}

	/// <summary>
	/// These steps track the live-end request: e_LIVE_END while it is waiting, and e_END once the
	/// manager reports that access has ended.
	/// </summary>
	private enum NETWORKSTEP
	{
		e_NONE = 0,
		e_LIVE_END,
		e_MEMBER_RANKING,
		e_END,

	}

	private GameObject m_liveEndObject;
	public GameObject m_scoreObject;
	/// <summary>
	/// These are static flags shared with other scripts. Start clears them for each new scene,
	/// apart from m_reslutFlag.
	/// </summary>
	public static bool m_endFlag;
	public static bool m_endRunFlag;
	public static bool m_loseFlag;
	private float m_loseTime;
	/// <summary>
	/// This is the minimum wait in the local-end phase. A failed end presets the counter to this
	/// value, so only the network wait remains.
	/// </summary>
	private float m_localEndTimeMax = 5.0f;
	private bool m_localEndFlag;
	private float m_localEndTime;
	private bool m_liveEndNetworkCheck;
	public static bool m_reslutFlag;
	public static bool m_chuudanFlag;

	private CriMovie m_movie;
	private GameObject m_movieObj;
	private GameObject m_movieInsObj;
	public GameObject m_movieObjParent;
	private bool m_movieFlag;
	private GameObject m_pivotObject;
	/// <summary>
	/// EMAINSTEP is reused for the full-combo banner: e_START waits for the check, e_RUN shows the
	/// banner for m_maxComboTime seconds, and e_END means it is done.
	/// </summary>
	private EMAINSTEP m_maxComboStep;
	private float m_maxComboTime;
	private NETWORKSTEP m_networkStep;

	void Start ()
	{
		m_movieObj = Resources.Load("CRI/Movie/EffectMovie") as GameObject;
		m_liveEndObject = GameObject.FindGameObjectWithTag("live_end").gameObject;
		m_liveEndObject.SetActive(false);
		m_localEndFlag = false;
		m_endFlag = false;
		m_endRunFlag = false;
		m_liveEndNetworkCheck = false;
		m_chuudanFlag = false;
		m_loseFlag = false;
		m_loseTime = 3.0f;
		m_movieFlag = false;
		m_pivotObject = m_liveEndObject.transform.FindChild("pivot").gameObject;
		
		m_maxComboStep = EMAINSTEP.e_START;
		m_maxComboTime = 3.0f;
		
		m_networkStep = NETWORKSTEP.e_NONE;
	}

	void Update ()
	{
		// チュートリアル中の場合は、勝負が終わってもリザルト画面に遷移しない
		if (GameStateManager.g_tutorial == 18 ||
		    GameStateManager.g_tutorial == 19 ||
		    GameStateManager.g_tutorial == 6 ||
		    GameStateManager.g_tutorial == 7 ||
		    GameStateManager.g_tutorial == 8 ||
		    GameStateManager.g_tutorial == 10 ||
		    GameStateManager.g_tutorial == 9 ||
		    GameStateManager.g_tutorial == 11 ||
		    GameStateManager.g_tutorial == 12 ||
		    GameStateManager.g_tutorial == 13 ||
		    GameStateManager.g_tutorial == 14 ||
		    GameStateManager.g_tutorial == 15 ||
		    GameStateManager.g_tutorial == 16 ||
		    GameStateManager.g_tutorial == 17 ||
		    GameStateManager.g_tutorial == 20)
		{
			// For the listed tutorial values Update returns immediately, so no timer or step
			// advances.
			return;
		}

		if (m_loseFlag == true)
		{
			m_loseTime -= Time.deltaTime;

			// activeSelf is false only on the first lose frame, so the voice clip and the failed
			// banner start once.
			if (m_liveEndObject.activeSelf == false)
			{
				SoundManager.Instance.PlayVO(GameStateManager.g_UnitData[GameStateManager.g_LiveData.UnitNo, 0].id, 4);
				m_liveEndObject.SetActive(true);
				m_pivotObject.transform.FindChild("failed").gameObject.SetActive(true);
				m_pivotObject.transform.FindChild("success").gameObject.SetActive(false);
			}
		
			if (m_loseTime < 0.0f) {
				m_pivotObject.transform.FindChild("failed").gameObject.SetActive(false);
				m_liveEndObject.SetActive(false);
				m_loseFlag = false;
				m_loseTime = 3.0f;
				// The continue popup opens only when no other live popup step is active. Otherwise
				// the banner simply closes.
				if (LivePopupControl.m_popUpStep == LivePopupControl.POPUP_TYPE.e_NONE)
				{// ルールポップアップを表示していた場合は、
				 // コンティニューポップアップに更新
					PopUpManager.Instance.Create(GlobalDefine.PopUpType.NORMAL,GlobalDefine.PopUpSet.OK_ONLY,false);
					LivePopupControl.m_popUpStep = LivePopupControl.POPUP_TYPE.e_CONTINUE;
					// ストーンの数で表示を変える(有料と無料関係なく)
					if (GameStateManager.g_stoneNum <= 0)
					{
						PopUpManager.Instance.ChangeLabel(SystemGlobalText.Instance.GetText(SystemGlobalText.SYSTEM_TEXT_ID.SYSTEM_TEXT_ID_COMMON_ERR, SystemGlobalText.COMMON_ERR.NOT_STONE_CONTINUE_POPUP));
					}
					else if (GameStateManager.g_stoneNum > 0)
					{
						PopUpManager.Instance.ChangeLabel(SystemGlobalText.Instance.GetText(SystemGlobalText.SYSTEM_TEXT_ID.SYSTEM_TEXT_ID_COMMON_POPUP, SystemGlobalText.COMMON_POPUP.CONTINUE_POPUP) + "\n" + string.Format(SystemGlobalText.Instance.GetText(SystemGlobalText.SYSTEM_TEXT_ID.SYSTEM_TEXT_ID_COMMON_POPUP, SystemGlobalText.COMMON_POPUP.CONTINUE_POPUP_YESNO), GameStateManager.g_stoneNum, (GameStateManager.g_stoneNum - 1)));
					}
					PopUpManager.Instance.SetPointIcon(GameStateManager.g_ContinuePointBonus);
				}
			}
		}
		
		if (m_endFlag == true) {
			// フルコンボ演出
			if (m_maxComboStep == EMAINSTEP.e_START)
			{
				// A full combo requires a result and a current combo equal to gameMaxCombo. If
				// that combo also equals exCount, fullExFlag is set as well.
				if (m_reslutFlag && ComboControl.m_combo == GameStateManager.g_outputResultData.gameMaxCombo) {
					SoundManager.Instance.PlaySE(EnSE.ResultScore);
					m_maxComboStep = EMAINSTEP.e_RUN;
					m_liveEndObject.SetActive(true);
					m_pivotObject.transform.FindChild("success").gameObject.SetActive(true);
					m_pivotObject.transform.FindChild("failed").gameObject.SetActive(false);

					// フルコンボ
					GameStateManager.g_inputResultData.complete = 1;

					if (ComboControl.m_combo == GameStateManager.g_outputResultData.exCount)
					{
						GameStateManager.g_inputResultData.fullExFlag = 1;
					}
				}
			}
			// フルコンボ演出
			if (m_maxComboStep == EMAINSTEP.e_RUN)
			{
				// While in e_RUN, Update returns every frame, even on the frame that switches to
				// e_END. This delays the rest of the end sequence by about three seconds.
				if (m_maxComboTime < 0)
				{
					m_maxComboStep = EMAINSTEP.e_END;
					m_liveEndObject.SetActive(false);
					m_pivotObject.transform.FindChild("success").gameObject.SetActive(false);
					m_pivotObject.transform.FindChild("failed").gameObject.SetActive(false);
				}
				else
				{
					m_maxComboTime -= Time.deltaTime;
				}
				return;
			}

			if (m_reslutFlag == true) {
				m_liveEndObject.SetActive(true);
				if (RhythmIcomCreater.sInstance.m_pvMode)
				{
					m_movieFlag = true;
				}
				// In PV mode m_movieFlag is already true, so neither the movie nor the voice
				// plays. Without a Pro license, only the voice plays.
				if (m_movieFlag == false) {
					if (Application.HasProLicense()) {
						m_movieInsObj = Instantiate(m_movieObj) as GameObject;
						m_movie = m_movieInsObj.GetComponent<CriMovie>();
						m_movie.SetEndAutoDestroy(true);
						m_movie.Play(CriMovie.EMovieType.eMOVIE_02_LIVE_SUCCESS);
					}
					m_movieFlag = true;
					SoundManager.Instance.PlayVO(GameStateManager.g_UnitData[GameStateManager.g_LiveData.UnitNo, 0].id, 1);
				}
				m_pivotObject.transform.FindChild("success").gameObject.SetActive(false);
				m_pivotObject.transform.FindChild("failed").gameObject.SetActive(false);
			} else {
				m_pivotObject.transform.FindChild("success").gameObject.SetActive(false);
				m_pivotObject.transform.FindChild("failed").gameObject.SetActive(false);
				// For a failed result the wait is already satisfied, so only the network request
				// gates the scene change.
				m_localEndTime = m_localEndTimeMax;
			}
			m_localEndFlag = true;
			// Clearing m_endFlag makes this block run once. The local-end phase takes over from
			// the next statement.
			m_endFlag = false;
			m_endRunFlag = true;

			SoundManager.Instance.PauseMusic(true);
		}

		if (m_localEndFlag == true) {
			// ネットワーク送信
			if (m_liveEndNetworkCheck == false) {
				if (m_reslutFlag == true) {
					GameStateManager.g_inputResultData.endOp = 1;
				} else if( m_chuudanFlag == true ) {
					GameStateManager.g_inputResultData.endOp = 3;
				} else {
					GameStateManager.g_inputResultData.endOp = 2;
				}

				if( GameStateManager.g_isSkipUse ) {
					// For example, a score of 100000 with a rate of 0.5 becomes 50000. The rank is
					// then rechecked, and event points are scaled in the same way.
					ScoreControl.m_score = (int)( ScoreControl.m_score * GameStateManager.g_score_SkipRate);
					m_scoreObject.GetComponent<ScoreControl>().RankCheck();
					GameStateManager.g_rhythmDefaultSetting.eventTotalPoint = (int)(GameStateManager.g_rhythmDefaultSetting.eventTotalPoint * GameStateManager.g_eventPoint_SkipRate);
				}

				// Score and rank must be stored before RequestLiveEnd, which follows in this same
				// one-time block.
				GameStateManager.g_outputResultData.score = ScoreControl.m_score;
				
				//ランクを計算して申請するスコアにランク情報を入れる
				GameStateManager.g_outputResultData.rank =  m_scoreObject.GetComponent<ScoreControl>().ResultRank();
				
				LiveEnd_NW_Manager.GetInst().RequestLiveEnd();
				m_networkStep = NETWORKSTEP.e_LIVE_END;
				m_liveEndNetworkCheck = true;
			}

			// For a success, the counter climbs from its field default of zero.
			m_localEndTime += Time.deltaTime;
			m_endRunFlag = true;

			// メンバーリミットランキング取得
			if (m_networkStep == NETWORKSTEP.e_MEMBER_RANKING && LiveEnd_NW_Manager.GetInst().IsAccessEnd())
			{
				m_networkStep = NETWORKSTEP.e_END;
			}
			// ライブ終了
			if (m_networkStep == NETWORKSTEP.e_LIVE_END && LiveEnd_NW_Manager.GetInst().IsAccessEnd())
			{
				m_networkStep = NETWORKSTEP.e_END;
			}

			// All three conditions must hold at once, so a slow request keeps the live scene open
			// past m_localEndTimeMax.
			if (m_localEndTimeMax <= m_localEndTime && m_networkStep == NETWORKSTEP.e_END && m_liveEndNetworkCheck) {

				SoundManager.Instance.SetVoiceVolume(SoundManager.Instance.volume.Voice);
				Tracking.Send(ETrackActionType.eLIVE);

				// リザルト
				if (m_reslutFlag == true) {
					// Both paths load Dummy and pass the real target through g_dummyNextSceneName.
					// The non-result path also restores the home BGM first.
					Input.multiTouchEnabled = false;
					GameStateManager.g_dummyNextSceneName = "Result_new";
					GameStateManager.LoadLevel("Dummy", false);
					
					Resources.UnloadUnusedAssets ();
				}
				// 演出
				else {
					Input.multiTouchEnabled = false;
					SoundManager.Instance.PlayHomeBGM();
					SoundManager.Instance.StopMusicSelect();
					GameStateManager.g_dummyNextSceneName = "Select";
					GameStateManager.LoadLevel("Dummy", false);
					
					Resources.UnloadUnusedAssets ();
				}
			}
		}
	}
}
