/*
 * Runs the title scene as a state machine that Update advances one step per frame through m_step.
 * Start compares the device clock with three fixed deadlines to set m_refundFlg and
 * changeSceneState, reads the saved aolId and sends the first request. After that, each step polls
 * a network manager's IsAccessEnd before it sends the next request: member data, then URL, invite
 * code, cache time, login (only with a saved aolId), then global text, and finally the wait for a
 * tap. After the tap, returning users resume their tutorial from the server's record and new users
 * pick a group and get an account. ChangeScene plays the out animation and then loads
 * m_nextSceneName. Button handlers act only while m_step is TITLE.
 */
using UnityEngine;
using System.Collections;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System;
using System.IO;

public class TitleManager : MonoBehaviour
{
	//STEPマクロ
	public enum STEP
	{
		GET_URL,					//URL取得
		INVATECODE,					//招待コード
		CACHE_TIME,					//キャッシュ有効時間
		USER_LOGIN,					//ログイン
		TITLE_MEMBER,				//xml取得
		GLOBAL_TEXT,				//テキストデータ
		INIT,						//初期化
		TITLE,						//タイトル処理
		OUT,						//Out
		OUT_WAIT,					//Out待ち
		LOAD,						//ロード
		LOAD_WAIT,					//ロード待ち
		WaitStartupKENINID,			//起動時に賢威ID通知と引継ぎテーブルを取得
		GET_TUTORIALSTEP_WAIT,		//ユーザーのチュートリアル待ち状態を取得
		CHECK_EVENT_MOVIE,			//イベントムービーの再生確認
		WAIT_EVENT_MOVIE,			//イベントムービー再生確認待ち

		FirstGroupChange,		//ファーストグループ入れ替え処理
		UserCreate,				//ユーザー登録処理
		WaitUserCreate,		//ユーザー登録レスポンス待ち
		WaitSetTutorial,

		WaitLoadingBg,				//ローディング画面待ち
		WaitOutAnimation,			//アウトアニメーション待ち

		WaitTutorialUpdate,

		CachePopupWait,				//キャッシュクリアを行いますか
		CacheRun,					//クリア中
		CacheEndPopupWait,			//クリア完了

		AssetCacheClear,			//強制キャッシュクリア
		ForcingCacheRun,			//強制クリア中

		WaitSkipSelect,
	};

	/// <summary>
	/// Read and written by every Update case, and also by ChangeScene and the button handlers; a
	/// handler call made outside TITLE does nothing.
	/// </summary>
	public STEP m_step;
	public GameObject[] m_inAnimationObjects;
	public GameObject[] m_outAnimationObjects;
	public GameObject[] m_leftMember;
	public GameObject[] m_rightMember;
	public GameObject m_titleObj;

	/// <summary>
	/// Set by OnClick and cleared at the end of every TITLE frame, so a tap made while the in
	/// animations are still playing is discarded rather than queued.
	/// </summary>
	private bool m_titleClick;

	/// <summary>
	/// Set only by ChangeScene and loaded by WaitOutAnimation; the value "takeover_code" also keeps
	/// GameStateManager.memData.m_memberIDs from being cleared.
	/// </summary>
	public string m_nextSceneName;

	public AnimationController m_anim;

	public GameObject m_takeoverButton;
	public GameObject m_takeoverInputButton;
	public GameObject m_loadingBarObject;

	public GameObject m_chashClearWaitObject;
	public UILabel m_chashClearWaitLabel;

	public GameObject m_memberLeftObject = null;
	public GameObject m_memberRightObject = null;

	public int[] m_memberNum = new int[10];

	public GameObject m_TapStartText = null;

	public FirstGroupChangeManager m_FirstGroupChangeManager;

	public UITexture	m_BgTexture;
	public UISprite     m_BgSprite = null;

	/// <summary>
	/// Overwritten in CACHE_TIME with the server's value; when true, FirstGroupChange skips the
	/// tutorial-skip popup and forces skipping.
	/// </summary>
	public bool			m_autoSkip;

	/// <summary>
	/// True once the first deadline has passed. It silences sound calls, hides the takeover and
	/// cache buttons, and sends a title tap to one of three scenes chosen by changeSceneState.
	/// </summary>
	bool m_refundFlg = false;

	// 給付金終了モード関連
	int changeSceneState = 0;		// ステータス

	public GameObject m_checeButon;

	void Awake()
	{
		// Awake hides every interactive element and shows the loading bar, so nothing can be
		// tapped until the INVATECODE step decides which buttons to show.
		m_BgSprite.depth = 50;
		m_BgSprite.color = new Color(0.0f,0.0f,0.0f);
		//  引継ぎボタンの非表示
		m_takeoverButton.SetActive(false);
		m_takeoverInputButton.SetActive(false);
		m_memberLeftObject.SetActive(false);
		m_memberRightObject.SetActive(false);
		m_titleObj.SetActive(false);
		m_loadingBarObject.SetActive(true);
		m_TapStartText.SetActive(false);

	}
	void Start()
	{
		int m_aolID = 0;
		System.DateTime nowTime = System.DateTime.Now;
		// The deadlines are compared with local DateTime.Now, so the device clock decides the
		// mode; each check recomputes ts against the next deadline.
		System.DateTime deadLine = new System.DateTime(2018 , 3 , 26 , 13 , 0 , 0);
		System.TimeSpan ts = deadLine - nowTime;
		changeSceneState = 0;

		// -------------------------
		// 給付金 一度目の締切
		// -------------------------
		if (ts.TotalSeconds <= 0)
		{
			// Past the first deadline: refund mode starts with state 1, which sends a tap to
			// "GameStop".
			m_refundFlg = true;
			changeSceneState = 1;
			deadLine = new System.DateTime(2018 , 4 , 1 , 0 , 0 , 0);
			ts = deadLine - nowTime;

			// 2度目の締切
			if (ts.TotalSeconds <= 0)
			{
				// Past the second deadline as well: state drops back to 0 ("RefundScene") while
				// m_refundFlg stays true.
				changeSceneState = 0;
				deadLine = new System.DateTime(2018 , 6 , 1 , 0 , 0 , 0);
				ts = deadLine - nowTime;

				// 3度目の締切
				if (ts.TotalSeconds <= 0)
				{
					// Past all three deadlines: state 2 sends a tap to "GameEndScene". Before the
					// first deadline, m_refundFlg stays false and the title runs normally.
					changeSceneState = 2;
				}
			}
		}
		// -------------------------
		// 締切ここまで
		// -------------------------

		// セーブデータ読み込み
		if ( PlayerPrefs.HasKey( "aolId" ) ){

			// Without the key, m_aolID stays 0 and SetAolId(0) marks a first install.
			m_aolID = PlayerPrefs.GetInt("aolId");
		}
		GameStateManager.SetAolId(m_aolID);

		//Android戻るキー無効化
		UICamera.fallThrough = gameObject;

		//members.xml取得
		StartLoad_NW_Manager.GetInst().GetTitleMemberAPI();


		//データ取得状態に移行
		m_step = STEP.TITLE_MEMBER;

		// The sound calls here, like every later one, are skipped in refund mode.
		if(!m_refundFlg)
		{
			SoundManager.Instance.PlayOption(2 , true);
			SoundManager.Instance.LoadSE(true);
		}

		// Indexes 0 to 4, so both member arrays need at least five elements or this throws
		// IndexOutOfRangeException.
		for(int i=0;i<5;i++)
		{
			m_leftMember[i].SetActive (false);
			m_rightMember[i].SetActive (false);
		}
		m_titleObj.SetActive (false);

		//キャッシュ消去のピュップアップを非表示
		m_chashClearWaitObject.SetActive (false);

	}

	public void Update()
	{
		switch(m_step){
		case STEP.TITLE_MEMBER:
			if( StartLoad_NW_Manager.GetInst().IsAccessEnd() ) {				//通信完了状態

				// The background coroutine starts once, here, and runs beside the remaining
				// network steps without blocking them.
				StartCoroutine( LoadTitleBg() );

				//membersデータセット
				GameStateManager.memData = StartLoad_NW_Manager.GetInst().GetTitleMemberData();
				//背景・メンバーInアニメ

				m_anim.PlayInAnimation();
				// m_step is set before the call because the next frame polls the same
				// StartLoad_NW_Manager for this new request.
				m_step = STEP.GET_URL;

				StartLoad_NW_Manager.GetInst().GetUrlAPI();				//通信開始
			}
			break;
		case STEP.GET_URL:
			if( StartLoad_NW_Manager.GetInst().IsAccessEnd() ) {				//通信完了状態

				//念のため招待コードも先に取得
				m_step = STEP.INVATECODE;
				// The invite code is fetched before the buttons are decided, because INVATECODE
				// reads GameStateManager.g_bInviteCodeOff.
				StartLoad_NW_Manager.GetInst().InvateCode();			//通信開始

			}
			break;
		case STEP.INVATECODE:
			if( StartLoad_NW_Manager.GetInst().IsAccessEnd() ) {				//通信完了状態

				//招待中かどうかで引継ぎボタン制御
				if (!GameStateManager.g_bInviteCodeOff)
				{
					// The takeover button needs an existing account; the code input button is
					// shown whenever invite codes are not switched off.
					if (PlayerPrefs.HasKey("aolId"))
					{
						m_takeoverButton.SetActive(true);
					}
					m_takeoverInputButton.SetActive(true);
				}

				// 給付金返納案内モードなら、引継ぎボタン・キャッシュボタン非表示
				if (m_refundFlg)
				{
					// Refund mode hides these three buttons even if they were enabled just above.
					m_takeoverButton.SetActive(false);
					m_takeoverInputButton.SetActive(false);
					m_checeButon.SetActive(false);
				}

				//キャッシュ有効時間取得
				StartLoad_NW_Manager.GetInst().GetCacheTimeAccess();
				m_step = STEP.CACHE_TIME;
			}
			break;
		case STEP.CACHE_TIME:
			if( StartLoad_NW_Manager.GetInst().IsAccessEnd() ) {				//通信完了状態
				int cacheTime = StartLoad_NW_Manager.GetInst().GetCacheTime();
				// Caching.expirationDelay is in seconds; a zero or negative server value falls
				// back to 12960000 seconds, which is 150 days.
				if(0 < cacheTime){
					Caching.expirationDelay = cacheTime;
				}else{
					Caching.expirationDelay = 12960000;
				}
				m_autoSkip = StartLoad_NW_Manager.GetInst().GetIsAutoSkip();

					// Returning users log in first; a fresh install skips straight to loading
					// text, since Decide would send nothing without an aolId.
					if(PlayerPrefs.HasKey("aolId"))
					{
						//ログイン
						Decide();
						m_step = STEP.USER_LOGIN;
					}else{
						//マスタ
						SystemGlobalText.Instance.SetStartText();
						m_step = STEP.GLOBAL_TEXT;
					}
			}
			break;
		case STEP.USER_LOGIN:
			// Polls Title_NW_Manager because Decide sent RequestLogin through it.
			if( Title_NW_Manager.GetInst().IsAccessEnd() ) {				//通信完了状態
				//テーブルマスタ
				SystemGlobalText.Instance.SetStartText();
				m_step = STEP.GLOBAL_TEXT;
			}
			break;
		case STEP.GLOBAL_TEXT:
			if( SystemGlobalText.Instance.IsEnd() ) {							//テーブルマスタ
				m_step = STEP.INIT;
				// This is the first point at which the player is invited to tap.
				m_loadingBarObject.SetActive(false);
				m_TapStartText.SetActive(true);
			}
			break;

			//Inアニメ開始
		case STEP.INIT:
			// Every in-animation object must carry an AnimationController; TITLE then waits until
			// each one reports IsAnimationEnd.
			foreach( GameObject obj in m_inAnimationObjects ){
				obj.GetComponent<AnimationController>().PlayExAnimation(1);
			}
			m_step = STEP.TITLE;
			break;

			//タイトルのタップ待ち
		case STEP.TITLE:
			{
				// flg stays true only if every in-animation has finished; an empty array counts as
				// finished.
				bool flg = true;
				foreach( GameObject obj in m_inAnimationObjects ){
					if( !obj.GetComponent<AnimationController>().IsAnimationEnd() ) flg = false;
				}
				if ( flg && m_titleClick ) {
					m_loadingBarObject.SetActive(true);

					//既にキャッシュ消しているなら、ロードバーを出しておいて
					if(PlayerPrefs.HasKey("AssetCacheClear_20141210"))
					{
						// The tap is processed normally only when the forced-clear marker already
						// exists; otherwise AssetCacheClear clears once before OUT.
						if(!m_refundFlg)
						{
							SoundManager.Instance.PlaySE( EnSE.Tap );
						}

						// Clearing fallThrough gives the back key behaviour back once the title is
						// left.
						UICamera.fallThrough = null;
						m_step = STEP.OUT;
					}else{
						//キャッシュクリア必要
						m_step = STEP.AssetCacheClear;
					}

					// 給付金告知
					if (m_refundFlg)
					{
						//タイトルに留まる
						m_step = STEP.TITLE;

						// In refund mode, ChangeScene overrides the step chosen above, since it
						// sets WaitOutAnimation after m_step was reset to TITLE.
						if (changeSceneState == 0)
						{
							// 給付金返納案内モードへ遷移
							ChangeScene("RefundScene");
						}
						else if (changeSceneState == 1)
						{
							// 給付金のゲームストップ画面へ遷移
							ChangeScene("GameStop");
						}
						else if(changeSceneState == 2)
						{
							// 公開終了画面へ遷移
							ChangeScene("GameEndScene");
						}
					}
				}
				// Runs every frame, including frames where the animations have not finished.
				m_titleClick = false;
				break;
			}

			//モジュールoutアニメ
		case STEP.OUT:
			// PlayExAnimation(2) is the out animation; OUT_WAIT waits for each of these objects.
			foreach( GameObject obj in m_outAnimationObjects ){
				obj.GetComponent<AnimationController>().PlayExAnimation(2);
			}
			m_step = STEP.OUT_WAIT;
			break;

			//モジュールoutアニメ待ち
		case STEP.OUT_WAIT:{
				bool flg = true;
				foreach( GameObject obj in m_outAnimationObjects ){
					if( !obj.GetComponent<AnimationController>().IsAnimationEnd() ) flg = false;
				}
				if ( flg ) {

				// A returning user also needs the login or previous Title_NW_Manager request to
				// have finished before the tutorial step list is requested; until then this case
				// repeats.
				if(PlayerPrefs.HasKey("aolId"))
				{
					if( Title_NW_Manager.GetInst().IsAccessEnd() ) {				//通信完了状態

						//ユーザーのチュートリアル待ち状態を取得
						Title_NW_Manager.GetInst().GetTutorialStepListAPI();
						m_step = STEP.WaitStartupKENINID;
					}
				} else {
					// A user with no account goes to group selection, and the loading bar is
					// hidden so the group UI is visible.
					TutorialManager.Instance.Init();

					m_step = STEP.FirstGroupChange; 

					m_loadingBarObject.SetActive(false);
				}
				}
			}
			break;

		//---------------------------
		// 初回起動
		//---------------------------
		//起動時に賢威ID通知と引継ぎテーブルを取得
		case STEP.WaitStartupKENINID:
			if( Title_NW_Manager.GetInst().IsAccessEnd() ) {				//通信完了状態
				// GET_TUTORIALSTEP_WAIT reads the tutorial list fetched earlier, but it waits on
				// Select_NW_Manager for this request.
				Select_NW_Manager.GetInst().GetKeninID();
				m_step = STEP.GET_TUTORIALSTEP_WAIT;
			}

			break;
		case STEP.GET_TUTORIALSTEP_WAIT:
			//ユーザーのチュートリアル待ち状態を取得
			if( Select_NW_Manager.GetInst().IsAccessEnd() )
			{
				// If several eSkip entries come back, the last one wins. A null list forces
				// eEndTutorial, so no resume happens; a list with no eSkip entry leaves the
				// freshly constructed TutorialData.
				TutorialData tmpTutorialData = new TutorialData();
				   
				if (Title_NW_Manager.GetInst().GetTutorialData() != null)
				{
					foreach (TutorialData tutorialData in Title_NW_Manager.GetInst().GetTutorialData())
					{
						if (ETutorialType.eSkip == tutorialData.type)				//スキップ情報があるなら取得
						{
							tmpTutorialData = tutorialData;
							GameStateManager.g_isSkipTutorial = tmpTutorialData.isSkip;
						}
					}
				}
				else
				{
					tmpTutorialData.simpliyStep = ETutorialSimpliyStep.eEndTutorial;
				}

				TutorialManager.Instance.Init();

				// Result 1 updates the tutorial and goes on to the event check. Result 2 treats
				// the user as new. Result 0 resumes from simpliyStep. Any other value matches no
				// case, so m_step is unchanged and this block runs again next frame.
				switch( Title_NW_Manager.GetInst().GetResultType() )			//バージョン比較結果
				{
					case 1:														//更新が必要

						Title_NW_Manager.GetInst().RequestTutorialUpdate();
						m_step = STEP.WaitTutorialUpdate;
						break;
					case 2:
												//セーブデータが削除された
						PlayerPrefs.DeleteAll();
						m_step = STEP.FirstGroupChange;
						m_loadingBarObject.SetActive(false);
						break;
					case 0:													//正しくデータ取得されている

						// Both switches map the same steps to the same scenes. They differ in the
						// skip branch, where eEndFirstDownload shares eEndDescription's handling
						// and every step after eEndNickname gets g_tutorial 69, while the other
						// branch gives each step its own value.
						if(GameStateManager.g_isSkipTutorial)			//クライアント状態が先行してる場合、チュートリアルを進める
						{
							switch(tmpTutorialData.simpliyStep)			//ここからスキップへ
						{
							case ETutorialSimpliyStep.eInit:
								GameStateManager.g_tutorial = 1;
								m_step = STEP.UserCreate;
								break;
							case ETutorialSimpliyStep.eEndModeConfire:			
								//次のタイトル処理へ
								GameStateManager.g_tutorial = 67;
								GameStateManager.g_firstDLNextName = "Startup";
								GameStateManager.g_firstDLTutorialMode = 1;
								// The Startup and Initial_input routes use mode 1 with bit 2048,
								// and the HomeMenu routes use mode 2 with bit 2051.
								GameStateManager.g_firstDownloadBit = 2048;			//最低リソース
								GameStateManager.g_firstDownloadGroupBit = DataBase.GetGroupDownloadBit();			//グループリソース
								ChangeScene( "FirstDownload");
								break;
							case ETutorialSimpliyStep.eEndFirstDownload:		//グループDL終了後
							// eEndDescription, and in this branch eEndFirstDownload too, leaves
							// g_tutorial as it was.
							case ETutorialSimpliyStep.eEndDescription:
								//次のタイトル処理へ
								GameStateManager.g_firstDLNextName = "Startup";
								GameStateManager.g_firstDLTutorialMode = 1;
								GameStateManager.g_firstDownloadBit = 2048;
								GameStateManager.g_firstDownloadGroupBit = DataBase.GetGroupDownloadBit();
								ChangeScene( "FirstDownload");
								break;
							case ETutorialSimpliyStep.eEndFavorite:
								//次のタイトル処理へ
								GameStateManager.g_tutorial = 74;
								GameStateManager.g_firstDLNextName = "Initial_input";
								GameStateManager.g_firstDLTutorialMode = 1;
								GameStateManager.g_firstDownloadBit = 2048;
								GameStateManager.g_firstDownloadGroupBit = DataBase.GetGroupDownloadBit();
								ChangeScene( "FirstDownload");
								break;
							case ETutorialSimpliyStep.eEndNickname:
								GameStateManager.g_tutorial = 68;
								GameStateManager.g_firstDLNextName = "HomeMenu";
								GameStateManager.g_firstDLTutorialMode = 2;
								GameStateManager.g_firstDownloadBit = 2051;
								GameStateManager.g_firstDownloadGroupBit = DataBase.GetGroupDownloadBit();
								ChangeScene( "FirstDownload");
								break;

							case ETutorialSimpliyStep.eEndSecondDownload:			//2回目のダウンロード必要
							case ETutorialSimpliyStep.eEndMain:						//ここまで押したなら、ホーム画面からはじめるようにセットしていただけます
							case ETutorialSimpliyStep.eEndLiveTraining:
							case ETutorialSimpliyStep.eEndNormalLesson:
							case ETutorialSimpliyStep.eEndSpecialLesson:
							case ETutorialSimpliyStep.eEndUnit:
							case ETutorialSimpliyStep.eEndLivePerformance:
								//次のタイトル処理へ
								GameStateManager.g_tutorial = 69;
								GameStateManager.g_firstDLNextName = "HomeMenu";
								GameStateManager.g_firstDLTutorialMode = 2;
								GameStateManager.g_firstDownloadBit = 2051;
								GameStateManager.g_firstDownloadGroupBit = DataBase.GetGroupDownloadBit();
								ChangeScene( "FirstDownload");
								break;

							case ETutorialSimpliyStep.eEndTutorial:
							default:
								//スキップの必要なし。すべて押されてる場合はそのまま次の処理へ
								m_step = STEP.CHECK_EVENT_MOVIE;
								break;
						}
						}else{
							//次は強制的にチェック
							switch(tmpTutorialData.simpliyStep)			//チュートリアルの途中状態
							{
							case ETutorialSimpliyStep.eInit:
								GameStateManager.g_tutorial = 1;
								m_step = STEP.UserCreate;
								break;
							case ETutorialSimpliyStep.eEndModeConfire:			
								//次のタイトル処理へ
								GameStateManager.g_tutorial = 67;
								GameStateManager.g_firstDLNextName = "Startup";
								GameStateManager.g_firstDLTutorialMode = 1;
								GameStateManager.g_firstDownloadBit = 2048;			//最低リソース
								GameStateManager.g_firstDownloadGroupBit = DataBase.GetGroupDownloadBit();			//グループリソース
								ChangeScene( "FirstDownload");
								break;
							case ETutorialSimpliyStep.eEndFirstDownload:		//グループDL終了後
								//次のタイトル処理へ
								GameStateManager.g_tutorial = 74;
								GameStateManager.g_firstDLNextName = "Startup";
								GameStateManager.g_firstDLTutorialMode = 1;
								GameStateManager.g_firstDownloadBit = 2048;
								GameStateManager.g_firstDownloadGroupBit = DataBase.GetGroupDownloadBit();
								ChangeScene( "FirstDownload");

								break;
							case ETutorialSimpliyStep.eEndDescription:
								//次のタイトル処理へ
								GameStateManager.g_firstDLNextName = "Startup";
								GameStateManager.g_firstDLTutorialMode = 1;
								GameStateManager.g_firstDownloadBit = 2048;
								GameStateManager.g_firstDownloadGroupBit = DataBase.GetGroupDownloadBit();
								ChangeScene( "FirstDownload");
								break;
							case ETutorialSimpliyStep.eEndFavorite:
								GameStateManager.g_tutorial = 74;
								GameStateManager.g_firstDLNextName = "Initial_input";
								GameStateManager.g_firstDLTutorialMode = 1;
								GameStateManager.g_firstDownloadBit = 2048;
								GameStateManager.g_firstDownloadGroupBit = DataBase.GetGroupDownloadBit();
								ChangeScene( "FirstDownload");
								break;
							case ETutorialSimpliyStep.eEndNickname:
								GameStateManager.g_tutorial = 68;
								GameStateManager.g_firstDLNextName = "HomeMenu";
								GameStateManager.g_firstDLTutorialMode = 2;
								GameStateManager.g_firstDownloadBit = 2051;
								GameStateManager.g_firstDownloadGroupBit = DataBase.GetGroupDownloadBit();
								ChangeScene( "FirstDownload");
								break;
							case ETutorialSimpliyStep.eEndSecondDownload:			//2回目のダウンロード必要
								GameStateManager.g_tutorial = 75;
								GameStateManager.g_firstDLNextName = "HomeMenu";
								GameStateManager.g_firstDLTutorialMode = 2;
								GameStateManager.g_firstDownloadBit = 2051;
								GameStateManager.g_firstDownloadGroupBit = DataBase.GetGroupDownloadBit();
								ChangeScene( "FirstDownload");
								break;
							case ETutorialSimpliyStep.eEndMain:						//ここまで押したなら、ホーム画面からはじめるようにセットしていただけます
								GameStateManager.g_tutorial = 29;
								GameStateManager.g_firstDLNextName = "HomeMenu";
								GameStateManager.g_firstDLTutorialMode = 2;
								GameStateManager.g_firstDownloadBit = 2051;
								GameStateManager.g_firstDownloadGroupBit = DataBase.GetGroupDownloadBit();
								ChangeScene( "FirstDownload");

								break;
							case ETutorialSimpliyStep.eEndLiveTraining:
								GameStateManager.g_tutorial = 26;
								GameStateManager.g_firstDLNextName = "HomeMenu";
								GameStateManager.g_firstDLTutorialMode = 2;
								GameStateManager.g_firstDownloadBit = 2051;
								GameStateManager.g_firstDownloadGroupBit = DataBase.GetGroupDownloadBit();
								ChangeScene( "FirstDownload");
								break;
							case ETutorialSimpliyStep.eEndNormalLesson:
								GameStateManager.g_tutorial = 38;
								GameStateManager.g_firstDLNextName = "HomeMenu";
								GameStateManager.g_firstDLTutorialMode = 2;
								GameStateManager.g_firstDownloadBit = 2051;
								GameStateManager.g_firstDownloadGroupBit = DataBase.GetGroupDownloadBit();
								ChangeScene( "FirstDownload");

								break;
							case ETutorialSimpliyStep.eEndSpecialLesson:
								GameStateManager.g_tutorial = 42;
								GameStateManager.g_firstDLNextName = "HomeMenu";
								GameStateManager.g_firstDLTutorialMode = 2;
								GameStateManager.g_firstDownloadBit = 2051;
								GameStateManager.g_firstDownloadGroupBit = DataBase.GetGroupDownloadBit();
								ChangeScene( "FirstDownload");
								break;
							case ETutorialSimpliyStep.eEndUnit:
								GameStateManager.g_tutorial = 6;
								GameStateManager.g_firstDLNextName = "HomeMenu";
								GameStateManager.g_firstDLTutorialMode = 2;
								GameStateManager.g_firstDownloadBit = 2051;
								GameStateManager.g_firstDownloadGroupBit = DataBase.GetGroupDownloadBit();
								ChangeScene( "FirstDownload");
								break;
							case ETutorialSimpliyStep.eEndLivePerformance:
								GameStateManager.g_tutorial = 69;
								GameStateManager.g_firstDLNextName = "HomeMenu";
								GameStateManager.g_firstDLTutorialMode = 2;
								GameStateManager.g_firstDownloadBit = 2051;
								GameStateManager.g_firstDownloadGroupBit = DataBase.GetGroupDownloadBit();
								ChangeScene( "FirstDownload");
								break;

							case ETutorialSimpliyStep.eEndTutorial:
							default:
								//スキップの必要なし。すべて押されてる場合はそのまま次の処理へ
								m_step = STEP.CHECK_EVENT_MOVIE;
								break;
							}

						}
						break;
				}

				TutorialManager.Instance.Init();
			}
			//---------------------------
			// 初回起動ここまで
			//---------------------------
			break;

		//イベント映画情報ダウンロード
		case STEP.CHECK_EVENT_MOVIE:
			// Request and wait are split over two steps, so the request is sent exactly once.
			Title_NW_Manager.GetInst().RequestCheckEvent();
			m_step = STEP.WAIT_EVENT_MOVIE;
			break;
		case STEP.WAIT_EVENT_MOVIE:
			if( Title_NW_Manager.GetInst().IsAccessEnd() ) {				//通信完了状態

				//イベント押されている場合は映画シーンに飛ばす
				if(GameStateManager.g_eventId > 0){

					GameStateManager.g_movieType = CriMovie.EMovieType.eMOVIE_EVENT;
					GameStateManager.g_movieNotSkipFlag = false;		//見れるなら見る
					GameStateManager.g_nextSceneName = "HomeMenu";		//映画見た後の移動をHomeに
					GameStateManager.g_firstDLNextName = "MovieScene";		//終わった後、見に行くシーン
					GameStateManager.g_firstDownloadBit = 2051;
					GameStateManager.g_firstDownloadGroupBit = DataBase.GetGroupDownloadBit();
					ChangeScene( "FirstDownload");

				}else{

					GameStateManager.g_firstDLNextName = "HomeMenu";		//終わった後、見に行くシーン
					GameStateManager.g_firstDownloadBit = 2051;
					GameStateManager.g_firstDownloadGroupBit = DataBase.GetGroupDownloadBit();
					ChangeScene( "FirstDownload");

				}

			}
			break;

			//---------------------
			//お入れ替え----------
			//--------------------
		case STEP.FirstGroupChange:
			// FirstGroupChangeUpdate is polled every frame until it returns true, which means a
			// group has been chosen.
			if(m_FirstGroupChangeManager.FirstGroupChangeUpdate()){
				if(m_autoSkip)
				{
					GameStateManager.g_isSkipTutorial = true;
					m_step = STEP.UserCreate;
				}
				else
				{
					// The answer to this popup is read in WaitSkipSelect through m_returnData.
					PopUpManager.Instance.Create( 0, -1, false );
					PopUpManager.Instance.ChangeButtonType( 1 );
					PopUpManager.Instance.ChangeLabel( SystemGlobalText.Instance.GetText(24,379));
					m_step = STEP.WaitSkipSelect;
				}
			}

			break;
		case STEP.WaitSkipSelect:
			// 1 means skip the tutorial and 0 means don't; any other value keeps waiting.
			if(PopUpManager.Instance.m_returnData == 1)		//するなら
			{
				GameStateManager.g_isSkipTutorial = true;

				m_step = STEP.UserCreate;
			}else if(PopUpManager.Instance.m_returnData == 0)	//しないなら
			{
				m_step = STEP.UserCreate;
			}
			break;

			//--------------------
			//ユーザーの新規作成--
			//--------------------
		case STEP.UserCreate:
			// g_selectedGroup was filled by the group change step and is sent with the create
			// request.
			m_FirstGroupChangeManager.InWipeAnim(GameStateManager.g_selectedGroup);
			m_loadingBarObject.SetActive (true);
			//最初に、ユーザーの会員を作成

			//チュートリアル0からのやり直し
			GameStateManager.g_tutorial = 1;

			// A new GUID is generated on every account creation and saved before the request.
			string guid = System.Guid.NewGuid().ToString();
			PlayerPrefs.SetString("guid", guid);

			//新規規約で、のちの重複ユーザー対応のため
			PlayerPrefs.SetString("AssetCacheClear_20141210","AssetCacheClear_20141210");

			// The aolId from the response is saved only after WaitUserCreate sees this request
			// finish.
			InitialInput_NW_Manager.GetInst().UserCreate(guid, GameStateManager.g_selectedGroup);
			
			m_step = STEP.WaitUserCreate;
			break;

		case STEP.WaitUserCreate:
			if ( InitialInput_NW_Manager.GetInst().IsAccessEnd() ) {
				// Saving aolId here makes later launches take the login path.
				PlayerPrefs.SetInt("aolId", InitialInput_NW_Manager.GetInst().GetAolId() );
				GameStateManager.SetAolId( InitialInput_NW_Manager.GetInst().GetAolId() );

				//前バージョンの選択画面スキップになる
				TutorialData tutorialData = new TutorialData();
				// Recording eEndModeConfire as an eSkip entry makes a later GET_TUTORIALSTEP_WAIT
				// resume after mode confirmation.
				tutorialData.simpliyStep = ETutorialSimpliyStep.eEndModeConfire;
				tutorialData.type = ETutorialType.eSkip;

				Title_NW_Manager.GetInst().SetTutorialStepAPI( tutorialData );
				m_step = STEP.WaitSetTutorial;
			}
			break;

		case STEP.WaitSetTutorial:
			if ( Title_NW_Manager.GetInst().IsAccessEnd() ) {

				TutorialManager.Instance.Init();
				if(!m_refundFlg){
					SoundManager.Instance.StopBGM();
				}

				//次のタイトル処理へ
				GameStateManager.g_tutorial = 67;
				GameStateManager.g_firstDLNextName = "Startup";
				GameStateManager.g_firstDLTutorialMode = 1;
				GameStateManager.g_firstDownloadBit = 2048;			//最低リソース
				GameStateManager.g_firstDownloadGroupBit = DataBase.GetGroupDownloadBit();			//グループリソース
				ChangeScene( "FirstDownload");
			}
			break;

			//---------------------
			//-- シーン移行処理 ---
			//---------------------
		case STEP.WaitOutAnimation:
			// m_anim's out animation was started by ChangeScene; the scene loads only once it
			// ends.
			if ( m_anim.IsAnimationEnd() ) {

				//引継ぎ済み以外の場合はメンバーの整合性を取らない
				if(m_nextSceneName != "takeover_code")
				{
					GameStateManager.memData.m_memberIDs = null;
				}
				if(!m_refundFlg){
					SoundManager.Instance.StopOption();
				}
				GameStateManager.LoadLevel( m_nextSceneName,true );
			}
			break;

		case STEP.CachePopupWait:
			//クリアを行ますか
			if(PopUpManager.Instance.m_returnData == 1)		//する
			{
				m_chashClearWaitObject.SetActive (true);
				m_chashClearWaitLabel.text = SystemGlobalText.Instance.GetText(0,533);
				m_step = STEP.CacheRun;
			}
			else if(PopUpManager.Instance.m_returnData == 0)	//しない
			{
				m_step = STEP.TITLE;
			}
			break;

		case STEP.CacheRun:
			// The clear runs synchronously in one frame, and then the completion popup with button
			// type 2 is shown.
			CacheAllClear ();
			PopUpManager.Instance.Create( 0, -1, false );
			PopUpManager.Instance.ChangeButtonType( 2 );
			PopUpManager.Instance.ChangeLabel( SystemGlobalText.Instance.GetText(0,532));
			m_step = STEP.CacheEndPopupWait;
			break;

		case STEP.CacheEndPopupWait:
			// Any non-negative return value means the completion popup was closed.
			m_chashClearWaitObject.SetActive (false);
			if(0 <= PopUpManager.Instance.m_returnData)					//キャッシュクリア完了
			{
				m_step = STEP.TITLE;
			}
			break;

		case STEP.AssetCacheClear:					//強制キャッシュを要求される

			// The marker is written before the clear, so the forced clear runs only once per
			// install unless PlayerPrefs are wiped.
			PlayerPrefs.SetString("AssetCacheClear_20141210","AssetCacheClear_20141210");
			m_step = STEP.ForcingCacheRun;
			break;
		case STEP.ForcingCacheRun:
			if(!m_refundFlg){
				SoundManager.Instance.PlaySE( EnSE.Tap );
			}
			// After the forced clear the flow joins the normal tap path at OUT.
			CacheAllClear ();
			UICamera.fallThrough = null;
			m_step = STEP.OUT;
			break;

		case STEP.WaitTutorialUpdate:
			// After the tutorial update finishes, the flow continues with the event movie check
			// like a normal returning user.
			if (Title_NW_Manager.GetInst().IsAccessEnd()) {
				m_step = STEP.CHECK_EVENT_MOVIE;
			}
			break;
		}
	}

	/// <summary>
	/// Clears Unity's asset bundle cache, then deletes and recreates the app cache folder; nothing
	/// is created if the folder did not exist.
	/// </summary>
	private void CacheAllClear()
	{
		Caching.CleanCache();
		string path = DirectoryUtil.CachesDirectoryPath;
		if (Directory.Exists(path))
		{
			Directory.Delete(path, true);
			Directory.CreateDirectory(path);
		}
	}

	void OnClick()
	{
		// Sets the flag that TITLE reads on its next frame.
		m_titleClick = true;
	}

	//キャッシュ消去をする必要性を調べる
	private bool HasCacheClearKey()
	{
		// Returns true when the server gives no key or when the key was never recorded by
		// RecordCacheClearKey.
		string key = StartLoad_NW_Manager.GetInst().GetCacheClearKey();
		if(key == null){
			return true;
		}

		if(!PlayerPrefs.HasKey(key)){
			return true;
		}

		return false;
	}
	//キャッシュを消したので記録
	private void RecordCacheClearKey()
	{
		// The value stored is the key itself, so only its presence matters.
		string key = StartLoad_NW_Manager.GetInst().GetCacheClearKey();
		if(key != null)
		{
			PlayerPrefs.SetString(key, key);
		}
	}

	public void PressHikitugi()
	{
		// Ignored outside TITLE, so it cannot interrupt loading or a scene change already in
		// progress.
		if( m_step == STEP.TITLE ) {
			ChangeScene("takeover_code");
			if(!m_refundFlg)
			{
				SoundManager.Instance.PlaySE( EnSE.Tap );
			}
		}
	}

	public void Decide()
	{
		// Without a saved aolId nothing is sent, and USER_LOGIN would wait on whatever
		// Title_NW_Manager last reported.
		if ( PlayerPrefs.HasKey( "aolId" ) ){
			Title_NW_Manager.GetInst().RequestLogin();
		}
	}
	public void ChangeScene( string sceneName ) {
		// Every scene exit goes through here; a caller that sets m_step afterwards would cancel
		// the exit.
		m_nextSceneName = sceneName;
		m_anim.PlayOutAnimation();
		m_step = STEP.WaitOutAnimation;
	}

	private void CacheButton()
	{
		// Only while on the title; the popup's answer is handled by CachePopupWait.
		if( m_step == STEP.TITLE ) {

            //クリアかクリアしないかの確認
            PopUpManager.Instance.Create(0, -1, false);
            PopUpManager.Instance.ChangeLabel(SystemGlobalText.Instance.GetText(0, 531));
            PopUpManager.Instance.ChangeButtonType(1);
            if(!m_refundFlg)
            {
                SoundManager.Instance.PlaySE(EnSE.Tap);
            }
            m_step = STEP.CachePopupWait;
			// Resets the group change flag in PlayerPrefs because this flow had reset the scene.
			PlayerPrefs.SetInt( PlayerPrefsDefine.KEY_GROUP_CHANGE, 0);	//シーンリセットしてたので

        }
    }

	private void TakeCodeCheckButton()
	{
		// Records "Title" so the check scene knows where to return, then leaves through
		// ChangeScene.
		if(m_step == STEP.TITLE)
		{
			//前のシーンを保存
			GameStateManager.g_takeOverCheckNextName = "Title";
			
			if(!m_refundFlg){
				SoundManager.Instance.StopBGM();
				SoundManager.Instance.PlaySE( EnSE.Tap );
			}

			//サーバーより確認
			ChangeScene("takeover_code_check");
		}
	}

	/// <summary>
	/// Downloads the title background and retries after a popup until it succeeds, then shows it,
	/// saves a PNG copy, fetches its timestamp and starts the fade animation.
	/// </summary>
	private IEnumerator LoadTitleBg()
	{
		if( !Directory.Exists( DirectoryUtil.CachesDatasDirectoryPath ) )
		{
			Directory.CreateDirectory( DirectoryUtil.CachesDatasDirectoryPath );
		}

		// The file name is fixed, so every launch overwrites the previous copy.
		string filePath = DirectoryUtil.CachesDatasDirectoryPath + "/title_bg_0.png";
		string url = GameDefine.GetServerPath_Asset()+DataBase.GetTitleBg()+".png";

		WWW www = new WWW ( url );
		yield return www;

		//ロードに失敗したら再試行
		while( !string.IsNullOrEmpty( www.error ) )
		{
			// The failed request is disposed before the popup; the next attempt starts only after
			// the player closes the popup.
			www.Dispose();

			//ファイルのDLに失敗しました
			//通信環境のよいところで再度お試しください
			string sErrorDetail = "ファイルのダウンロードに失敗しました\n";
			sErrorDetail += "通信環境のよいところで再度お試しください";

			PopUpManager.Instance.Create(0, -1, false);
			PopUpManager.Instance.ChangeLabel(sErrorDetail);
			PopUpManager.Instance.ChangeButtonType (2);
			// Waits until IsPopUpData reports a positive value, meaning the popup was answered.
			while(0 >= PopUpManager.Instance.IsPopUpData())
				yield return null;

			www = new WWW ( url );
			yield return www;
		}

		m_BgTexture.mainTexture = www.texture;

		File.WriteAllBytes ( filePath, www.texture.EncodeToPNG() );
		DestroyImmediate( www.texture );

		// The timestamp lookup below uses the result of this call, so it must finish first.
		yield return StartCoroutine( LastModifiedVersion.CallLastModifiedAPI(
			DataBase.GetTitleBg(),
			LastModifiedVersion.AssetType.Png));

		// Stores the timestamp under the background's asset name; an entry missing from
		// dcAssetTimeStamp would throw here.
		PlayerPrefs.SetString( DataBase.GetTitleBg(), GameStateManager.dcAssetTimeStamp[DataBase.GetTitleBg()].ToString() );

		// PlayQueued starts the fade only after any animation already playing on the sprite.
		m_BgSprite.gameObject.GetComponent<Animation> ().PlayQueued ("title_bg");
	}
}
