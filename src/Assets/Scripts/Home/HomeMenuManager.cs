/*
 * Drives the home screen as a per-frame state machine: Update switches on m_step, issues requests
 * through the network managers, and moves to the next step once the matching IsAccessEnd reports
 * that the access has finished. On startup it fetches home data and settles tutorial state with
 * the server. It then loads client definitions, shop event, permission and group-change data,
 * fills the UI from what was received, and loads background, CD and model. After that it waits for
 * in-animations, runs a chain of popups and announcements, and finally rests in MAIN. Button
 * handlers mostly act only in MAIN and leave it through ChangeScene, which plays out-animations
 * before loading the next scene. Group changing hands control to GroupChangeManager and comes back
 * either to MAIN or to a full reload from DATA_RECIEVE.
 */
using System;
using UnityEngine;

/*==============================================================================*/
/** ホームメニューのベースマネージャークラス
 */
/*==============================================================================*/
public class HomeMenuManager : BaseManager
{
    //=========================================================================
    // 定数宣言
    //=========================================================================
    // ステップシーケンス。
    public enum eMAIN_STEP : int
    {
        /// <summary>
        /// Update moves between several neighbouring members with ++m_step: INIT to INIT_WAIT to
        /// IN_ANIMATION_WAIT to TUTORIAL_WAIT to JANKEN_POPUP, each popup wait to the next popup,
        /// and ANNOUNCE_WAIT to MAIN. The members must therefore keep this declaration order.
        /// </summary>
        DATA_RECIEVE = 0,                   // データ受信（開始）
        DATA_RECIEVE_WAIT,                  // データ受信待ち
        ADEFINE_RECEIVE,                    // クライアント固有定義受信
        ADEFINE_RECIEVE_WAIT,               // クライアント固有定義受信待ち

        KENIN_RECIEVE,                    // 権限取得（開始）
        KENIN_RECIEVE_WAIT,               // 権限取得待ち

        GROUP_CHANGE_DATA_RECIVE,           // グループチェンジデータ受信（開始）
        GROUP_CHANGE_DATA_RECIVE_WAIT,      // グループチェンジデータ受信待ち

        EVENT_DATA_RECIEVE_WAIT,            // イベント情報受信待ち
        BUNNER_DATA_RECIEVE_WAIT,           // バナー情報受信待ち
        LOGINBONUS_CHECK_WAIT,              // ログインボーナス受け取り確認
        /// <summary>
        /// The explicit 11 is the value this member would get by position anyway (DATA_RECIEVE 0
        /// through LOGINBONUS_CHECK_WAIT 10), so INIT continues at 12.
        /// </summary>
        MOTIONLINE_WAIT = 11,                 // モーションライン受信待ち待ち
        INIT,                               // 画面初期化（開始）
        INIT_WAIT,                          // 画面初期化完了待ち
        IN_ANIMATION_WAIT,                  // インアニメーション待ち
        TUTORIAL_WAIT,                      // チュートリアルチェック
        JANKEN_POPUP,                       // じゃんけんポップアップ
        JANKEN_POPUP_WAIT,                  // じゃんけんポップアップ終了待ち
        LOGIN_POPUP,                        // ログインボーナスポップアップ
        LOGIN_POPUP_WAIT,                   // ログインボーナスポップアップ終了待ち

        FRIEND_POPUP,                       // いいね申請ポップアップ
        FRIEND_POPUP_WAIT,                  // いいね申請ポップアップ終了待ち

        MISSION_POPUP,                      // ミッション達成通知ポップアップ
        MISSION_POPUP_WAIT,                 // ミッション達成通知ポップアップ終了待ち

        DIFVERSION_POPUP,                   // 差分バージョンアップ通知ポップアップ
        DIFVERSION_POPUP_WAIT,              // 差分バージョンアップ通知ポップアップ終了待ち

        PROMOTION_LOGINBONUS,               // プロモーションログインボーナス情報生成
        PROMOTION_LOGINBONUS_WAIT,          // プロモーションログインボーナス情報生成 終了待ち

        ANNOUNCE_WAIT,                      // お知らせ画面終了待ち
        /// <summary>
        /// MAIN is where the screen rests; most button handlers return at once unless m_step equals
        /// it.
        /// </summary>
        MAIN,                               // メイン画面
        OUT_ANIMATION_WAIT,                 // アウトアニメーション待ち
        GROUP_CHANGE_SELECT,                // グループ選択
        WIPE_ANIMATION_WAIT,                // ワイプアニメーション待ち

        /// <summary>
        /// Declared late, but it is entered from ADEFINE_RECIEVE_WAIT through explicit assignments,
        /// so its position in the enum does not matter.
        /// </summary>
        SHOP_EVENT_REQUEST,                 //shopEvent request
        SHOP_EVENT_REQUEST_WAIT,            //shopEvent request wait

        ANNOUNCE_ANIMATION_WAIT,            //アナウンスアニメーション待ち

        /// <summary>
        /// Entered only from DATA_RECIEVE_WAIT when the tutorial state is MAIN_END or MESUMI_SKIP;
        /// both steps poll Title_NW_Manager, not HomeMenu_NW_Manager.
        /// </summary>
        WAIT_SEND_SUB_TUTORIAL_END,         //サブチュートリアルが終了したかどうかサーバー側に送信
        WAIT_SEND_MAIN_TUTORIAL_END,         //メインチュートリアルが終了したかどうかをサーバー側に送る
    };

    //=========================================================================
    // 定数宣言
    //=========================================================================
    private const bool m_bDispBtn_ModelViewer = true;
    //=========================================================================
    // メンバ変数
    //=========================================================================
    // グループごとのThemButton frameのアトラス
    static readonly string[] cThemeButton = new string[] { 
		"home_theme_BG",
		"ske_home_theme_BG",
		"nmb_home_theme_BG",
		"hkt_home_theme_BG"};

    // グループごとのContents No.1のアトラス
    static readonly string[] cChangeButton = new string[] { 
		"home_btn_group_change",
		"home_btn_group_change_ske",
		"home_btn_group_change_nmb",
		"home_btn_group_change_hkt"};

    public GameObject m_profilePanel;

    public GameObject m_profileName;

    public GameObject m_main2D;
    public GameObject m_profile2D;
    public GameObject m_avater2D;
    public GameObject m_profileBGObj;
    public GameObject m_profilePhotoObj;
    public GameObject m_profileNameObj;
    public GameObject m_avatarBGObj;
    public GameObject m_avatarNameObj;

    public GameObject m_heartVote;
    public GameObject m_heartBG;
    public GameObject m_bannerManager;
    public GameObject m_homeCommunityObj;

    public GameObject m_modelObject;


    public GameObject m_bigSpeakObj;
	public GameObject m_smallSpeakObj;
    /// <summary>
    /// Last local position of the object named Scroll View, stored on every
    /// CheckChildOnCenterByGridSpeed call.
    /// </summary>
    private Vector3 m_prevScrollViewPos;
 
    /// <summary>
    /// Current eMAIN_STEP value held as an int; being public, the scene or other components can
    /// read or set it.
    /// </summary>
    public int m_step;
    public Vector3 m_modelPosition;

    public Camera m_MainCamera;
    public Camera m_2DCamera;

    public GameObject[] m_photoObj;
    public GameObject[] m_AllButtonObjects;
    public GameObject[] m_LiveTutorialFreezeObjects;
    public GameObject[] m_ThemeTutorialFreezeObjects;
    public GameObject[] m_outAnimObjects;
    public GameObject m_rightButton;
    public GameObject m_leftButton;
    public bool TestFreeze1, TestFreeze2;

    private bool m_tutorial;             // チュートリアル状態
    private bool m_changeTutorial;

    //アセットバンドル モデルビューワー変化確認用
    private int m_modelId;
    /// <summary>
    /// Together with m_modelId and m_accessoryId, these are the last clamped values sent to
    /// SetModelNum; LoadModelObject compares against them so an unchanged model is not reloaded.
    /// </summary>
    private int m_variationId;
    private int m_accessoryId;
    /// <summary>
    /// Last background id handled by ChangeBGObject; 1001, 2001 and 3001 are stored as 1.
    /// </summary>
    private int m_bgId;

    public GameObject[] m_TutorialReturnObj;
    public GameObject[] m_TutorialLiveObj;
    public GameObject[] m_TutorialSelnezaObj;
    public GameObject[] m_TutorialLpObj;
    public GameObject[] m_TutorialMailObj;

    public GameObject m_bgAnimObj;
    public GameObject m_cdObj;
    /// <summary>
    /// Set once the CD particle has played after the CD in-animation ended, so it plays only once.
    /// </summary>
    bool m_1stCdParticle;
    public GameObject m_cdAnimObj;
    /// <summary>
    /// Target scene held between ChangeScene and OUT_ANIMATION_WAIT, which loads it.
    /// </summary>
    public string m_nextSceneName;
    public GameObject m_nextThemeObj;           // 次テーマオブジェクト

    public GameObject m_nextThemeTextObj;       //次テーマテキストオブジェクト

    public GameObject m_nextThemeButtonObj;
    public GameObject m_themeButtonObj;
    public GameObject m_nextThemeSprite;
    public GameObject m_groupChangeButtonObj;
    public GameObject m_groupChangeManagerObj;

    public GameObject m_commonObj;

    public GameObject m_announce;
    /// <summary>
    /// Index of the next entry to examine in the older announcement list; OshiraseButton resets it
    /// to 0.
    /// </summary>
    private int m_announceCount;

    //お知らせ機能
    public GameObject m_assetAnnounce;
    public GameObject m_assetAnnouncePrefab;
    public GameObject[] m_assetAnnounceObj;
    /// <summary>
    /// True once the asset announcement pages are finished or skipped; ANNOUNCE_WAIT runs the older
    /// list only after that.
    /// </summary>
    public bool m_assetAnnounceFlag;
    public GameObject m_assetAnnounceCreatePos;

    /// <summary>
    /// Index of the asset announcement page on screen, moved with wraparound by the two page
    /// buttons.
    /// </summary>
    public int m_assetAnnouncePage;
    public GameObject m_assetAnnounceLeftBtn;
    public GameObject m_assetAnnounceRightBtn;

    public GameObject m_mailCheck;
    public GameObject m_themeCheck;

    public GameObject m_oshiraseButton;
    public GameObject m_pointRankingButton;
    public GameObject m_missionClearWindow;
    public GameObject m_badgeClearWindow;
    public GameObject m_shinmituButton;
    public GameObject m_groupEventButton;

    public UISprite[] m_groupEventSprite;

    // クリアした項目リストとクリアした項目数
    private ThemeItemData[] m_clearMissionItemList;
    /// <summary>
    /// Index into m_clearMissionItemList of the item currently shown or about to be shown.
    /// </summary>
    private int m_clearMissionItemElement;
    public GameObject m_groupEventWindowObject;

    public GameObject m_bgPanel;
    public GameObject m_bgObj;
    public GameObject m_baseBG;

    //------------------------------------------------//
    // グループ変更画面でのUIコントロールのとき使用
    //------------------------------------------------//
    public GameObject m_changeButtonObj;

    // お知らせボタンから開いたかどうか
    private bool m_infoFlg = false;

    //プロモーションログインボーナスポップアップ
    public PromotionLoginBonusPopup m_loginBonusPopup = null;

    //ショップメニューボタンの！マーク
    public GameObject m_shopMenuExMark = null;
    //=========================================================================
    // メンバ関数
    //=========================================================================

    /*! 初期化処理 */
    void Awake()
    {
        // Collects twice around WaitForPendingFinalizers so objects freed by finalizers are
        // reclaimed in the second pass. Resources.UnloadUnusedAssets then releases assets that
        // nothing references, and a last Collect follows.
        System.GC.Collect();
        System.GC.WaitForPendingFinalizers();
        System.GC.Collect();
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    /*! 初期化処理 */
    void Start()
    {
        // チュートリアルフラグ
        m_tutorial = false;
        m_changeTutorial = false;

        GameStateManager.Init();

        // The home BGM restarts when no BGM is playing, when the tutorial has reached LIVE_END or
        // later, or when arriving from the Title scene; otherwise the BGM already playing
        // continues.
        if (!SoundManager.Instance.IsPlayingBGM() || GameStateManager.g_tutorial >= (int)eTUTORIAL_STEP.LIVE_END || GameStateManager.g_PrevSceneName == "Title")
        {
            // ホームのBGMを鳴らす
            SoundManager.Instance.PlayHomeBGM();
        }

        m_rightButton.SetActive(false);
        m_leftButton.SetActive(false);

        // The promotion popup starts inactive. PROMOTION_LOGINBONUS activates it only when bonus
        // data exists, and PROMOTION_LOGINBONUS_WAIT treats an inactive popup as closed.
        m_loginBonusPopup.gameObject.SetActive(false);

        //--------------------------------------------------------------------------
        // 共通処理の登録
        //--------------------------------------------------------------------------
        m_commonObj.GetComponent<Common>().SetManagerObject(this.gameObject);

        // ボトムボタンのメッセージを非表示にする
        GameStateManager.SetBottomMessage( string.Empty );

        // 表示Npot対応（一部を除いて表示されないようにしておく）
        for (int i = 0; i < m_AllButtonObjects.Length; ++i)
        {
            // Every button collider is disabled so taps are ignored during loading, popups and
            // announcements; ANNOUNCE_WAIT re-enables all of them just before entering MAIN. Each
            // entry must carry a BoxCollider, or GetComponent returns null here.
            m_AllButtonObjects[i].GetComponent<BoxCollider>().enabled = false;
        }
        // The heart vote stays hidden unless EVENT_DATA_RECIEVE_WAIT receives pattern 1 or 2.
        m_heartVote.SetActive(false);

        // お知らせボタン非表示）
        m_oshiraseButton.SetActive(false);
        // These buttons stay hidden until IN_ANIMATION_WAIT decides, from the received URLs and
        // theater flags, whether to show them.
        m_shinmituButton.SetActive(false);
        m_groupEventButton.SetActive(false);

        // クリアしているアイテムを格納しておく場所の初期化
        m_clearMissionItemList = null;
        m_clearMissionItemElement = 0;

		// PlayerPrefs.GetInt returns the default 0 when the key is absent, so the current group is
		// passed to GroupChangeManager on first run and whenever the stored value is zero or
		// negative.
		if(PlayerPrefs.GetInt(PlayerPrefsDefine.KEY_GROUP_CHANGE, 0) <= 0)
		{
			m_groupChangeManagerObj.GetComponent<GroupChangeManager> ().SetGroupChangeFlag (GameStateManager.g_selectedGroup);
		}
		m_commonObj.GetComponent<Common> ().ChangeGroupBg ();
 
        // TutorialProcess is given this manager first and then the current g_tutorial value cast
        // to eTUTORIAL_STEP.
        TutorialProcess.Instance.Set(this);
        TutorialProcess.Instance.SetTutorial((eTUTORIAL_STEP)GameStateManager.g_tutorial, true);
    }
    
    /*! 更新処理 */
    void Update()
    {
        // Read at the top of every frame whatever the step, though only GROUP_CHANGE_SELECT uses
        // it.
        GROUP_CHANGE_STEP groupChangeStep = m_groupChangeManagerObj.GetComponent<GroupChangeManager>().GetStep();

        // m_step starts at 0 (DATA_RECIEVE) unless the scene serializes another value.
        // GroupChangeInit sets it back to DATA_RECIEVE to rerun the whole load.
        switch (m_step)
        {
            // データ受信
            case (int)eMAIN_STEP.DATA_RECIEVE:
                // 念のためここにも
                AnimationController[] oAniObjects = FindObjectsOfType( typeof( AnimationController ) ) as AnimationController[];
                // Each controller plays its in-animation and is paused at once, so the screen
                // holds the opening pose while data loads. INIT_WAIT resumes all of them after the
                // model and background are set.
                foreach (AnimationController oObject in oAniObjects)
                {
                    oObject.PlayInAnimation();
                    oObject.PauseAnimation();
                }

                // チアトリ状態を未観劇にリセット
                GameStateManager.g_theaterStatus = 0;
                
				//吹き出し初期化
                m_bigSpeakObj.GetComponent<CharaSpeakItem>().Refresh();

                // At tutorial step 0 or MAIN_END the full information set is requested; at any
                // other tutorial step only the simple home event information is requested. Either
                // way DATA_RECIEVE_WAIT polls the same IsAccessEnd.
                if (GameStateManager.g_tutorial == 0 || GameStateManager.g_tutorial == (int)eTUTORIAL_STEP.MAIN_END)
                {
                    // 全ての情報を取得する
                    HomeMenu_NW_Manager.GetInst().GetAllInformation(); // ユニットデータと簡易イベント情報と拡張メニュー情報
                }
                else
                {
                    HomeMenu_NW_Manager.GetInst().GetHomeEventSimpleInfo();
                }

                m_step = (int)eMAIN_STEP.DATA_RECIEVE_WAIT;
                break;

            // 抜けてくるまで待つ
            case (int)eMAIN_STEP.DATA_RECIEVE_WAIT:
                if (HomeMenu_NW_Manager.GetInst().IsAccessEnd())
                {
					// There are three outcomes. MAIN_END reports the end of the tutorial with a
					// skip record and waits in WAIT_SEND_SUB_TUTORIAL_END. MESUMI_SKIP reports the
					// end of the main part and waits in WAIT_SEND_MAIN_TUTORIAL_END. Any other
					// value updates the exclamation marks here and goes straight to the version
					// check.
					if(GameStateManager.g_tutorial == (int)eTUTORIAL_STEP.MAIN_END)
					{
                        // The record goes out through Title_NW_Manager, so the wait step that
                        // follows polls that manager rather than HomeMenu_NW_Manager.
                        TutorialData oSkip = new TutorialData();
                        oSkip.simpliyStep = ETutorialSimpliyStep.eEndTutorial;
                        oSkip.type = ETutorialType.eSkip;
                        Title_NW_Manager.GetInst().SetTutorialStepAPI(oSkip);

                        //ショップメニューボタンの！を有効かする
                        if (m_shopMenuExMark != null && HomeMenu_NW_Manager.GetInst().GetShopmenuExclamationMark()) { m_shopMenuExMark.SetActive(true); }

                        m_step = (int)eMAIN_STEP.WAIT_SEND_SUB_TUTORIAL_END;
					}
					else if (GameStateManager.g_tutorial == (int)eTUTORIAL_STEP.MESUMI_SKIP)
					{
                        TutorialData oSkip = new TutorialData();
                        oSkip.simpliyStep = ETutorialSimpliyStep.eEndMain;
                        oSkip.type = ETutorialType.eSkip;
                        Title_NW_Manager.GetInst().SetTutorialStepAPI(oSkip);
						
						m_step =(int)eMAIN_STEP.WAIT_SEND_MAIN_TUTORIAL_END;
					}
					else
					{
						//客演ビデオメールの！を有効にする
						m_commonObj.GetComponent<Common>().m_selnezaExMark.SetActive(HomeMenu_NW_Manager.GetInst().GetSelnezaExclamationMark());
                        //ショップメニューボタンの！を有効かする
                        if (m_shopMenuExMark != null && HomeMenu_NW_Manager.GetInst().GetShopmenuExclamationMark()) { m_shopMenuExMark.SetActive(true); }
						
						//アセットバンドル変更によるバージョンアップチェック
						if(HomeMenu_NW_Manager.GetInst().GetIsNeedAssetBundleDL())
						{
							//バージョンアップ関連有り
							m_step = (int)eMAIN_STEP.DIFVERSION_POPUP;
						}
						else
						{
							//バージョンアップ関連無し
							m_step = (int)eMAIN_STEP.ADEFINE_RECEIVE;
						}
					}
                }
                break;

            case (int)eMAIN_STEP.WAIT_SEND_SUB_TUTORIAL_END: //サブチュートリアルが終了したかをサーバーに送る
                if (Title_NW_Manager.GetInst().IsAccessEnd())
                {
                    // Once the end record has been sent, the local tutorial state becomes 0. Later
                    // steps such as INIT_WAIT then take their non-tutorial paths, for example
                    // GetOshimenParam rather than GetOshimenForTutorial.
                    GameStateManager.g_tutorial = 0;
                    //客演ビデオメールの！を有効にする
                    m_commonObj.GetComponent<Common>().m_selnezaExMark.SetActive(HomeMenu_NW_Manager.GetInst().GetSelnezaExclamationMark());

                    //アセットバンドル変更によるバージョンアップチェック
                    if (HomeMenu_NW_Manager.GetInst().GetIsNeedAssetBundleDL())
                    {
                        //バージョンアップ関連有り
                        m_step = (int)eMAIN_STEP.DIFVERSION_POPUP;
                    }
                    else
                    {
                        //バージョンアップ関連無し
                        m_step = (int)eMAIN_STEP.ADEFINE_RECEIVE;
                    }
                }
                break;

            case (int)eMAIN_STEP.WAIT_SEND_MAIN_TUTORIAL_END: //メインチュートリアルが終了したかをサーバーに送る
                if (Title_NW_Manager.GetInst().IsAccessEnd())
                {
                    // The main-tutorial skip moves the local state to LIVE_PRACTICE.
                    // IN_ANIMATION_WAIT later uses it to start the LIVE_PRACTICE_HOME tutorial
                    // when PopUpManager reports IsPopUpData() == 1.
                    GameStateManager.g_tutorial = (int)eTUTORIAL_STEP.LIVE_PRACTICE;

                    //客演ビデオメールの！を有効にする
                    m_commonObj.GetComponent<Common>().m_selnezaExMark.SetActive(HomeMenu_NW_Manager.GetInst().GetSelnezaExclamationMark());

					//アセットバンドル変更によるバージョンアップチェック
					if(HomeMenu_NW_Manager.GetInst().GetIsNeedAssetBundleDL())
					{
						//バージョンアップ関連有り
						m_step = (int)eMAIN_STEP.DIFVERSION_POPUP;
					}
					else
					{
						//バージョンアップ関連無し
						m_step = (int)eMAIN_STEP.ADEFINE_RECEIVE;
					}
                }
                break;

            // クライアント固有定義受信
            case (int)eMAIN_STEP.ADEFINE_RECEIVE:
                HomeMenu_NW_Manager.GetInst().RequestClientDefine("CLEINT_SELNEZA_MARQUEE");
                m_step = (int)eMAIN_STEP.ADEFINE_RECIEVE_WAIT;
                break;

            // クライアント固有定義受信待ち
            case (int)eMAIN_STEP.ADEFINE_RECIEVE_WAIT:
                if (HomeMenu_NW_Manager.GetInst().IsAccessEnd())
                {
                    // Every non-empty string returned is written to global text entry (0, 218) in
                    // array order. A null array, or one holding only null or empty strings, leaves
                    // that entry untouched.
                    string[] strClientDefine = HomeMenu_NW_Manager.GetInst().GetClientDefine();

                    if (null != strClientDefine)
                    {
                        foreach (string str in strClientDefine)
                        {
                            if (string.IsNullOrEmpty(str)) { continue; }
                            SystemGlobalText.Instance.SetText(0, 218, str);
                        }
                    }
                    // The flow continues to the shop event request even when no definition was
                    // received.
                    m_step = (int)eMAIN_STEP.SHOP_EVENT_REQUEST;
                }
                break;

            //SHOP_EVENT_REQUEST
            case (int)eMAIN_STEP.SHOP_EVENT_REQUEST:
                // The shop request goes through Shop_NW_Manager, so its wait step polls that
                // manager's IsAccessEnd.
                Shop_NW_Manager.GetInst().RequsetEventShop();
                m_step = (int)eMAIN_STEP.SHOP_EVENT_REQUEST_WAIT;
                break;
            //SHOP_EVENT_REQUEST_WAIT
            case (int)eMAIN_STEP.SHOP_EVENT_REQUEST_WAIT:
                if (Shop_NW_Manager.GetInst().IsAccessEnd())
                {
                    m_step = (int)eMAIN_STEP.KENIN_RECIEVE;
                }
                break;

            // 権限取得
            case (int)eMAIN_STEP.KENIN_RECIEVE:
                // The permission result is not read in this class; the step only waits for the
                // access to finish before requesting group-change data.
                HomeMenu_NW_Manager.GetInst().RequestGetkenin();
                m_step = (int)eMAIN_STEP.KENIN_RECIEVE_WAIT;
                break;
            // 権限取得待ち
            case (int)eMAIN_STEP.KENIN_RECIEVE_WAIT:
                if (HomeMenu_NW_Manager.GetInst().IsAccessEnd())
                {
                    m_step = (int)eMAIN_STEP.GROUP_CHANGE_DATA_RECIVE;
                }
                break;

            // グループ切り替え用データ受信（開始）
            case (int)eMAIN_STEP.GROUP_CHANGE_DATA_RECIVE:
                // GroupChange_NW_Manager supplies the two button flags read in the wait step
                // below.
                GroupChange_NW_Manager.GetInst().RequestAccsessChangeGroupFirst();
                m_step = (int)eMAIN_STEP.GROUP_CHANGE_DATA_RECIVE_WAIT;
                break;

            // グループ切り替え用データ受信待ち
            case (int)eMAIN_STEP.GROUP_CHANGE_DATA_RECIVE_WAIT:
                if (GroupChange_NW_Manager.GetInst().IsAccessEnd())
                {
					// If the group-change button may not be shown or may not be pressed, the
					// next-theme button and label take its place, and both the group-change and
					// theme buttons are hidden. Otherwise the next-theme pair is hidden. The
					// activeSelf test only avoids re-activating a pair that is already visible.
					if(!GroupChange_NW_Manager.GetInst().GetDispChangeButton() || !GroupChange_NW_Manager.GetInst().GetAbleChangeButton())
					{
						if (m_nextThemeButtonObj.activeSelf == false)
						{
							m_nextThemeButtonObj.SetActive(true);   //次テーマボタン
							m_nextThemeObj.SetActive(true);         //次テーマ
						}

						m_groupChangeButtonObj.SetActive(false);
						m_themeButtonObj.SetActive(false);
					}
					else
					{
						m_nextThemeObj.SetActive(false);        //次テーマ
						m_nextThemeButtonObj.SetActive(false);      //次テーマボタン
					}

					// Sprites are picked for g_selectedGroup after the visibility decision, so
					// they match whichever buttons remain on screen.
					ChangeUIByGroup();

                    m_nextThemeTextObj.GetComponent<UILabel>().text = GameStateManager.g_nextThemeString;

                    // どちらでもイベント情報を受信する
                    m_step = (int)eMAIN_STEP.EVENT_DATA_RECIEVE_WAIT;
                }
                break;
            case (int)eMAIN_STEP.EVENT_DATA_RECIEVE_WAIT:
                {
                    // This step and the next two read data HomeMenu_NW_Manager already holds and
                    // do not poll IsAccessEnd, so each one completes in a single frame.
                    int nHeartVotePatern = HomeMenu_NW_Manager.GetInst().GetHeartVotePatern();

                    // Patterns 1 and 2 both show the heart vote and differ only in the bool passed
                    // to GetHomeHeartEventIcon: true for 1, false for 2. Any other value leaves
                    // the visibility set in Start. Each visit adds a new AttachAssetBundleTexture
                    // component to this object to load the texture.
                    switch (nHeartVotePatern)
                    {
                        case 0:   //イベント情報のフラグが0だった場合
                            m_heartVote.SetActive(false);
                            break;
                        case 1:   //イベント情報のフラグが1だった場合
                            m_heartVote.SetActive(true);
							//アセットバンドル化対応
							this.gameObject.AddComponent<AttachAssetBundleTexture>().
	                            SetInfo(m_heartBG.GetComponent<UITexture>(),DataBase.GetHomeHeartEventIcon(true),true);
                            break;
                        case 2:   //イベント情報のフラグが2だった場合
                            m_heartVote.SetActive(true);
							//アセットバンドル化対応
							this.gameObject.AddComponent<AttachAssetBundleTexture>().
	                            SetInfo(m_heartBG.GetComponent<UITexture>(),DataBase.GetHomeHeartEventIcon(false),true);
                            break;
                    }

                    //下部ボタンのメッセージ
                    GameStateManager.SetBottomMessage(HomeMenu_NW_Manager.GetInst().GetHomeMenuText());

                    m_step = (int)eMAIN_STEP.BUNNER_DATA_RECIEVE_WAIT;
                }
                break;
            case (int)eMAIN_STEP.BUNNER_DATA_RECIEVE_WAIT:
                {
                    // A null list skips banner creation; the step advances either way.
                    SAnnounceInfo[] oBunnerInfo = HomeMenu_NW_Manager.GetInst().GetBunnerInfoList();
                    if (oBunnerInfo != null)
                    {
                        m_bannerManager.GetComponent<BannerManager>().CreateBanner(oBunnerInfo);
                    }

                    m_step = (int)eMAIN_STEP.LOGINBONUS_CHECK_WAIT;
                }
                break;
            case (int)eMAIN_STEP.LOGINBONUS_CHECK_WAIT:
                {
                    // The mail mark is decided by m_mailDontReadMark, while the speech-bubble
                    // check inside the tutorial guard below uses m_mailDontRead instead.
                    StLoginBonusInfo oBonus = HomeMenu_NW_Manager.GetInst().GetBonusInfo();
                    if (0 < oBonus.m_mailDontReadMark)
                    {
                        m_mailCheck.SetActive(true);
                        m_bigSpeakObj.SetActive(true);
                        m_bigSpeakObj.GetComponent<CharaSpeakItem>().ChangeText(SystemGlobalText.Instance.GetText(0, 377), eLINK.MAIL, null);
                    }
                    else
                    {
                        m_mailCheck.SetActive(false);
                    }
                    StLoginBonusInfo oBonus2 = HomeMenu_NW_Manager.GetInst().GetBonusInfo();

                    if(0 < oBonus2.m_missionAppear)
                    {
                        m_themeCheck.SetActive(true);
                    }

                    // Outside the tutorial (g_tutorial 0 or negative), the speech bubble may be
                    // set up to three times, in the order friend, unread mail, mission. When all
                    // three counts are positive, the mission text is the last one passed to
                    // ChangeText.
                    if (GameStateManager.g_tutorial <= 0)
                    {
                        StLoginBonusInfo oBonus3 = HomeMenu_NW_Manager.GetInst().GetBonusInfo();
                        if(0 < oBonus3.m_friendNum)
                        {
                            m_bigSpeakObj.SetActive(true);
                            m_bigSpeakObj.GetComponent<CharaSpeakItem>().ChangeText(SystemGlobalText.Instance.GetText(0, 378), eLINK.FRIEND, null);
                        }
                        StLoginBonusInfo oBonus4 = HomeMenu_NW_Manager.GetInst().GetBonusInfo();
                        if (0 < oBonus4.m_mailDontRead)
                        {
                            m_bigSpeakObj.SetActive(true);
                            m_bigSpeakObj.GetComponent<CharaSpeakItem>().ChangeText(SystemGlobalText.Instance.GetText(0, 377), eLINK.MAIL, null);
                        }
                        StLoginBonusInfo oBonus5 = HomeMenu_NW_Manager.GetInst().GetBonusInfo();
                        if (0 < oBonus5.m_missionAppear)
                        {
                            m_bigSpeakObj.SetActive(true);
                            m_bigSpeakObj.GetComponent<CharaSpeakItem>().ChangeText(SystemGlobalText.Instance.GetText(0, 376), eLINK.THEME, null);
                        }
                    }

                    // The clear list is captured here and walked later by MISSION_POPUP, starting
                    // from index 0.
                    m_clearMissionItemList = HomeMenu_NW_Manager.GetInst().GetThemeInfo();
                    m_clearMissionItemElement = 0;

                    // The motion line request is the last network call before INIT;
                    // MOTIONLINE_WAIT polls for its completion.
                    HomeMenu_NW_Manager.GetInst().RequestMotionLineList();
                    m_step = (int)eMAIN_STEP.MOTIONLINE_WAIT;
                }
                break;
            // モーションライン情報待ち
            case (int)eMAIN_STEP.MOTIONLINE_WAIT:
                if (HomeMenu_NW_Manager.GetInst().IsAccessEnd())
                {
					// The model's motion is reset before the received motion line is applied to
					// it.
					m_modelObject.GetComponent<HomeModelItem>().MotionReset();
					m_modelObject.GetComponent<HomeModelItem>().SetInitMotionLine(); //モーションラインをセットする
					m_step = (int)eMAIN_STEP.INIT;
				}
				break;

            // 初期化
            case (int)eMAIN_STEP.INIT:
                // Unit data is re-requested only when arriving from one of these scene names. From
                // any other scene no request is made here, and INIT_WAIT proceeds as soon as
                // IsAccessEnd reports true.
                if( GameStateManager.g_PrevSceneName == "Title"  || 
                    GameStateManager.g_PrevSceneName == "Lesson" ||
					GameStateManager.g_PrevSceneName == "MovieScene" ||
					GameStateManager.g_PrevSceneName == "Startup" ||
					GameStateManager.g_PrevSceneName == "Dummy" ||
                    GameStateManager.g_PrevSceneName == "HomeMenu" )
                {
                    HomeMenu_NW_Manager.GetInst().GetUnitData();
                }
                
                // By declaration order this moves INIT to INIT_WAIT.
                ++m_step;
                break;
            // 初期化待ち
            case (int)eMAIN_STEP.INIT_WAIT:
                if (HomeMenu_NW_Manager.GetInst().IsAccessEnd())
                {
                    OshimenParam oshiParam;
                    // g_tutorial 0 uses the regular favourite parameter; any nonzero tutorial
                    // value uses the tutorial one. The same parameter then drives background, CD
                    // and model, so all three match.
                    if (GameStateManager.g_tutorial == 0)
                    {
                        oshiParam = HomeMenu_NW_Manager.GetInst().GetOshimenParam();
                    }
                    else
                    {
                        oshiParam = HomeMenu_NW_Manager.GetInst().GetOshimenForTutorial();
                    }

                    ChangeBGObject(oshiParam);
                    
                    m_cdObj.GetComponent<CDHomeMenuItem>().LoadUnitData(oshiParam.id, oshiParam.photo);

                    LoadModelObject(oshiParam);

                    // 全部
                    AnimationController[] oResumeObjects = FindObjectsOfType(typeof(AnimationController)) as AnimationController[];
                    // Resumes every AnimationController in the scene, which includes those paused
                    // in DATA_RECIEVE.
                    foreach (AnimationController oObject in oResumeObjects)
                    {
                        oObject.ResumeAnimation();
                    }
                    // By declaration order this moves to IN_ANIMATION_WAIT.
                    ++m_step;
                }
                break;
            // インアニメーション待ち
            case (int)eMAIN_STEP.IN_ANIMATION_WAIT:
                // CD演出はこっちでも実行
                if (!m_1stCdParticle && m_cdAnimObj.GetComponent<AnimationController>().IsAnimationEnd())
                {
                    // Fires on the first frame the CD animation reports it has ended; the flag
                    // keeps the particle from playing again on later frames.
                    m_1stCdParticle = true;
                    m_cdObj.GetComponent<CDHomeMenuItem>().PlayParticle();
                }

                // bFlag stays true only if every AnimationController in the scene has finished;
                // the scene is searched again on every frame of this step.
                bool bFlag = true;
                AnimationController[] aController = FindObjectsOfType( typeof( AnimationController ) ) as AnimationController[];

                foreach (AnimationController controller in aController)
                {
                    if (!controller.IsAnimationEnd())
                    {
                        bFlag = false;
                    }
                }

                if( bFlag )
				{
                    // ここでチュートリアル開始
                    if (PopUpManager.Instance.IsPopUpData() == 1 && GameStateManager.g_tutorial == (int)eTUTORIAL_STEP.LIVE_PRACTICE)
                    {
                        TutorialManager.Instance.StartTutorial(eTUTORIAL_STEP.LIVE_PRACTICE_HOME, null);
                    }

					// This selects TUTORIAL_WAIT for the next frame, while the rest of this block
					// still runs in the current frame, exactly once.
					++m_step;
					// 背景アニメーション
					m_bgAnimObj.GetComponent<AnimationController>().PlayExAnimation(0);

                    // ポイントランキングボタンの表示
                    m_pointRankingButton.SetActive(string.IsNullOrEmpty(HomeMenu_NW_Manager.GetInst().GetPointRankingURL()) == false);

                    // Each web button is shown only when its URL is non-empty.
                    m_shinmituButton.SetActive(string.IsNullOrEmpty(HomeMenu_NW_Manager.GetInst().GetShinmituURL()) == false);

                    // グループイベントボタンの表示
                    if(m_heartVote.activeSelf == false)
                    {
                        // While the heart vote is visible, the group event button stays hidden.
                        // Otherwise the first matching theater state picks one of three sprites:
                        // index 1 for g_PreTheaterFlag, 0 for e_START, 2 for e_END. With none of
                        // them the button stays hidden. m_groupEventSprite needs at least three
                        // entries.
                        if(GameStateManager.g_PreTheaterFlag == true)
                        {
                            m_groupEventButton.SetActive(true);
                            m_groupEventSprite[0].gameObject.SetActive(false);
                            m_groupEventSprite[1].gameObject.SetActive(true);
                            m_groupEventSprite[2].gameObject.SetActive(false);
                        }
                        else if(GameStateManager.GetTheaterStatus(E_THEATER_STATUS.e_START) == true)
                        {
                            m_groupEventButton.SetActive(true);
                            m_groupEventSprite[0].gameObject.SetActive(true);
                            m_groupEventSprite[1].gameObject.SetActive(false);
                            m_groupEventSprite[2].gameObject.SetActive(false);
                        }
                        else if(GameStateManager.GetTheaterStatus(E_THEATER_STATUS.e_END) == true)
                        {
                            m_groupEventButton.SetActive(true);
                            m_groupEventSprite[0].gameObject.SetActive(false);
                            m_groupEventSprite[1].gameObject.SetActive(false);
                            m_groupEventSprite[2].gameObject.SetActive(true);
                        }
                    }

                    // The voice list is requested for the unit in slot 0 of the main unit row; its
                    // completion is not awaited here.
                    HomeMenu_NW_Manager.GetInst().RequestVoiceList(GameStateManager.g_UnitData[GameStateManager.g_mainUnitNum, 0].id);
					//モデル画像をSleepさせる対象を記録しておく
                    if (GameStateManager.g_tutorial == (int)eTUTORIAL_STEP.RETURN ||
                        GameStateManager.g_tutorial == (int)eTUTORIAL_STEP.THEATER_SET ||
                        GameStateManager.g_tutorial == (int)eTUTORIAL_STEP.THEATER_DELETE ||
                        GameStateManager.g_tutorial == (int)eTUTORIAL_STEP.THEATER_SKIP )
                    {
						//イン・アウト中の各種設定が終わるチュートリアル(return, 3人チアガチュートリアル)
						//ではモデル画像のsleep設定をしない
					} else {
						// Model updates are enabled except during the RETURN tutorial step and the
						// three THEATER tutorial steps listed above.
						m_modelObject.GetComponent<HomeModelItem>().EnableUpdate( true );
					}
					// Storing the main unit id here means a later LoadModelObject(UnitParameter)
					// call with the same id does nothing.
					m_modelId = GameStateManager.g_UnitData[GameStateManager.g_mainUnitNum, 0].id;
                    m_cdObj.GetComponent<CDHomeMenuItem>().EnableUpdate( true );
                }
                break;

            // セーブだ・ロールだ・リターンを超えてきた場合、メイン状態へ
            case (int)eMAIN_STEP.TUTORIAL_WAIT:
                // At CHEER_END, or at LIVE_END and above, the screen goes straight to MAIN and
                // skips every popup; LIVE_END is first rewritten to RETURN_END. If g_tutorial
                // passes this outer test but matches none of the five listed values, m_step is
                // left as is and the test repeats next frame. Any other tutorial value moves on to
                // JANKEN_POPUP.
                if (GameStateManager.g_tutorial == (int)eTUTORIAL_STEP.CHEER_END || GameStateManager.g_tutorial >= (int)eTUTORIAL_STEP.LIVE_END)
                {
                    //リターン直後、ライブ直後はチュートリアル分岐をせず、あいさつボイスのチュートリアルまでやる
                    if (GameStateManager.g_tutorial == (int)eTUTORIAL_STEP.LIVE_END)
                    {
						GameStateManager.g_tutorial = (int)eTUTORIAL_STEP.RETURN_END;
						m_tutorial = false;
                        //トークや着せ替えボタンのDispをオフにする。タップしても着せ替えが立ち上がらない
                        DispTutorialLiveObject(false);
					}
					
					if(GameStateManager.g_tutorial == (int)eTUTORIAL_STEP.RETURN_END || 
                        GameStateManager.g_tutorial == (int)eTUTORIAL_STEP.AIRISU_FLICK ||
                        GameStateManager.g_tutorial == (int)eTUTORIAL_STEP.CHEER_PRACTICE ||
                        GameStateManager.g_tutorial == (int)eTUTORIAL_STEP.CHEER_END ||
						GameStateManager.g_tutorial == (int)eTUTORIAL_STEP.AFTER_LIVE)
                    {
                        // メイン状態へ
                        m_step = (int)eMAIN_STEP.MAIN;
                    }
				}
                else
                {
                    ++m_step;
                }
                break;

            // じゃんけんポップアップ待ち
            case (int)eMAIN_STEP.JANKEN_POPUP:
                // じゃんけんを入力済み
                if (HomeMenu_NW_Manager.GetInst().GetJankenInput() != 0)
                {
                    // じゃんけんGET
                    PopUpManager.Instance.Create(0, -1, false);
                    PopUpManager.Instance.ChangeLabel(SystemGlobalText.Instance.GetText(0, 367));
                    PopUpManager.Instance.ChangeButtonType(2);
                    m_step = (int)eMAIN_STEP.JANKEN_POPUP_WAIT;
                }
                else { m_step = (int)eMAIN_STEP.LOGIN_POPUP; }
                break;
            case (int)eMAIN_STEP.JANKEN_POPUP_WAIT:
                // Any m_returnData other than -1 counts as the popup closing. ++m_step then lands
                // on LOGIN_POPUP, just as LOGIN_POPUP_WAIT lands on FRIEND_POPUP and
                // FRIEND_POPUP_WAIT lands on MISSION_POPUP.
                if (PopUpManager.Instance.m_returnData != -1) { ++m_step; }
                break;


            // ログインボーナスポップアップ待ち
            case (int)eMAIN_STEP.LOGIN_POPUP:
                StLoginBonusInfo oLoginBonus = HomeMenu_NW_Manager.GetInst().GetBonusInfo();
                // Shown only when m_presentNum is positive; zero or a negative count skips
                // straight to FRIEND_POPUP.
                if (0 < oLoginBonus.m_presentNum)
                {
                    PopUpManager.Instance.Create(0, -1, false);
                    PopUpManager.Instance.ChangeLabel(SystemGlobalText.Instance.GetText(0, 366));
                    PopUpManager.Instance.ChangeButtonType(2);
                    m_step = (int)eMAIN_STEP.LOGIN_POPUP_WAIT;
                }
                else
                {
                    m_step = (int)eMAIN_STEP.FRIEND_POPUP;
                }
                break;
            case (int)eMAIN_STEP.LOGIN_POPUP_WAIT:
                if (PopUpManager.Instance.m_returnData != -1)
                {
                    ++m_step;
                }
                break;

            // フレンド申請ポップアップ待ち
            case (int)eMAIN_STEP.FRIEND_POPUP:
                StLoginBonusInfo oLPvsFriend = HomeMenu_NW_Manager.GetInst().GetBonusInfo();
                if (0 < oLPvsFriend.m_friendNum)
                {
                    PopUpManager.Instance.Create(0, -1, false);
                    PopUpManager.Instance.ChangeLabel(SystemGlobalText.Instance.GetText(0, 368));
                    PopUpManager.Instance.ChangeButtonType(2);
                    m_step = (int)eMAIN_STEP.FRIEND_POPUP_WAIT;
                }
                else
                {
                    m_step = (int)eMAIN_STEP.MISSION_POPUP;
                }
                break;

            case (int)eMAIN_STEP.FRIEND_POPUP_WAIT:
                if (PopUpManager.Instance.m_returnData != -1)
                {
                    ++m_step;
                }
                break;

            // ミッション達成通知ポップアップ待ち
            case (int)eMAIN_STEP.MISSION_POPUP:
                // クリアしたものが存在しない
                if (m_clearMissionItemList == null || m_clearMissionItemList.Length <= 0)
                {
                    // なければスキップ
                    m_step = (int)eMAIN_STEP.PROMOTION_LOGINBONUS;
                    break;
                }
                // ミッションクリアを表示
                if (E_ITEMTYPE.e_MISSON == m_clearMissionItemList[m_clearMissionItemElement].type ||
                    E_ITEMTYPE.e_ITEM   == m_clearMissionItemList[m_clearMissionItemElement].type ||
                    E_ITEMTYPE.e_CHARA  == m_clearMissionItemList[m_clearMissionItemElement].type )
                {
                    // Items are shown one per visit, starting at m_clearMissionItemElement. The
                    // type picks the window, and MISSION_POPUP_WAIT tests the same type to know
                    // which window to poll. Example with [MISSION, unknown type, BADGE]: the
                    // mission window opens and, once it ends, the index becomes 1. The unknown
                    // item only bumps the index to 2, and the badge window opens next frame. Once
                    // it ends, index 3 reaches the length and the flow moves to
                    // PROMOTION_LOGINBONUS.
                    m_missionClearWindow.GetComponent<MissionClearWindow>().CreatePopup(m_clearMissionItemList[m_clearMissionItemElement]);
                    m_step = (int)eMAIN_STEP.MISSION_POPUP_WAIT;
                }
                // バッジクリアを表示
                else if (E_ITEMTYPE.e_BADGE == m_clearMissionItemList[m_clearMissionItemElement].type)
                {
                    m_badgeClearWindow.GetComponent<BadgeClearWindow>().CreatePopup(m_clearMissionItemList[m_clearMissionItemElement]);
                    m_step = (int)eMAIN_STEP.MISSION_POPUP_WAIT;
                }
                // サーバーメッセージを表示
                else if (E_ITEMTYPE.e_SERVER == m_clearMissionItemList[m_clearMissionItemElement].type)
                {
                    PopUpManager.Instance.Create(0, -1, false);
                    PopUpManager.Instance.ChangeButtonType(eBUTTON_TYPE.CONFIRM);
                    PopUpManager.Instance.ChangeLabel(m_clearMissionItemList[m_clearMissionItemElement].text);
                    m_step = (int)eMAIN_STEP.MISSION_POPUP_WAIT;
                }
                // スキルレッスン回数追加メッセージを表示
                else if (E_ITEMTYPE.e_SKILLLESSON == m_clearMissionItemList[m_clearMissionItemElement].type)
                {
                    PopUpManager.Instance.Create(0, -1, false);
                    PopUpManager.Instance.ChangeButtonType(eBUTTON_TYPE.CONFIRM);
                    PopUpManager.Instance.ChangeLabel(m_clearMissionItemList[m_clearMissionItemElement].text);
                    m_step = (int)eMAIN_STEP.MISSION_POPUP_WAIT;
                }
                // 写真
                else if (E_ITEMTYPE.e_PHOTO == m_clearMissionItemList[m_clearMissionItemElement].type)
                {
                    m_missionClearWindow.GetComponent<MissionClearWindow>().CreatePopupPHOTO(m_clearMissionItemList[m_clearMissionItemElement]);
                    m_step = (int)eMAIN_STEP.MISSION_POPUP_WAIT;
                }
                else
                {
                    // An unrecognised type shows nothing. The index moves on and the step stays
                    // MISSION_POPUP, so the next item is tried on the following frame.
                    m_clearMissionItemElement++;
                    if (m_clearMissionItemList.Length <= m_clearMissionItemElement)
                    { 
                        m_step = (int)eMAIN_STEP.PROMOTION_LOGINBONUS; // サーバーからくるはずのない状態 
                    }
                }
                break;

            case (int)eMAIN_STEP.MISSION_POPUP_WAIT:
                // Mission, item, character and photo items share MissionClearWindow; server and
                // skill-lesson messages use the generic popup. The generic popups count as closed
                // only when m_returnData is 0 or more, a stricter test than the != -1 used by the
                // other popup steps.
                bool bIsEnd = false;
                // ミッションクリアを表示
                if (E_ITEMTYPE.e_MISSON == m_clearMissionItemList[m_clearMissionItemElement].type ||
                    E_ITEMTYPE.e_ITEM   == m_clearMissionItemList[m_clearMissionItemElement].type ||
                    E_ITEMTYPE.e_CHARA  == m_clearMissionItemList[m_clearMissionItemElement].type )
                {
                    bIsEnd = m_missionClearWindow.GetComponent<MissionClearWindow>().IsEnd();
                }
                // バッジクリアを表示
                else if (E_ITEMTYPE.e_BADGE == m_clearMissionItemList[m_clearMissionItemElement].type)
                {
                    bIsEnd = m_badgeClearWindow.GetComponent<BadgeClearWindow>().IsEnd();
                }
                // サーバーメッセージを表示
                else if (E_ITEMTYPE.e_SERVER == m_clearMissionItemList[m_clearMissionItemElement].type)
                {
                    if (0 <= PopUpManager.Instance.m_returnData)
                    {
                        bIsEnd = true;
                    }
                }
                // スキルレッスン回数追加メッセージを表示
                else if (E_ITEMTYPE.e_SKILLLESSON == m_clearMissionItemList[m_clearMissionItemElement].type)
                {
                    if (0 <= PopUpManager.Instance.m_returnData)
                    {
                        bIsEnd = true;
                    }
                }
                // 写真
                else if (E_ITEMTYPE.e_PHOTO == m_clearMissionItemList[m_clearMissionItemElement].type)
                {
                    bIsEnd = m_missionClearWindow.GetComponent<MissionClearWindow>().IsEnd();
                }

                if (bIsEnd)
                {
                    // After each closed window the index advances. Reaching the list length ends
                    // the chain; otherwise MISSION_POPUP shows the next item.
                    m_clearMissionItemElement++;
                    if (m_clearMissionItemList.Length <= m_clearMissionItemElement)
                    {
                        m_step = (int)eMAIN_STEP.PROMOTION_LOGINBONUS;
                    }
                    else
                    {
                        m_step= (int)eMAIN_STEP.MISSION_POPUP;
                    }
                }
                break;


            // 差分バージョンアップポップアップ
            case (int)eMAIN_STEP.DIFVERSION_POPUP:
                // Reached only from the data-receive steps when an asset bundle download is
                // needed, so it interrupts the load before any later request is made.
                PopUpManager.Instance.Create(0, -1, false);
                PopUpManager.Instance.ChangeLabel(SystemGlobalText.Instance.GetText(0, 610));
                PopUpManager.Instance.ChangeButtonType(2);
                m_step = (int)eMAIN_STEP.DIFVERSION_POPUP_WAIT;
                break;
            case (int)eMAIN_STEP.DIFVERSION_POPUP_WAIT:
                if (PopUpManager.Instance.m_returnData != -1)
                {
                    // Any response resets m_step and loads the Title scene; the return leaves
                    // Update at once.
                    m_step = (int)eMAIN_STEP.DATA_RECIEVE;
                    Application.LoadLevel("Title");
                    return;
                }
                break;


            // プロモーションログインボーナス情報生成
            case (int)eMAIN_STEP.PROMOTION_LOGINBONUS:
                // Without a popup reference, the promotion step is skipped entirely.
                if (m_loginBonusPopup != null)
                {
                    m_loginBonusPopup.SetLoginInfo(HomeMenu_NW_Manager.GetInst().GetPromotionLoginBonus());

                    // ログインボーナスデータがあれば
                    if (HomeMenu_NW_Manager.GetInst().GetPromotionLoginBonusFlg())
                    {
                        m_loginBonusPopup.m_viewType = -1;  // リストの表記位置を最新の位置に成るように初めから-1にしておく
                        m_loginBonusPopup.gameObject.SetActive(true);

                        m_loginBonusPopup.NextViewSet();
                    }

                    // The wait step follows even when no bonus data exists. The popup then stays
                    // inactive as Start left it, so the wait step leaves on the next frame.
                    m_step = (int)eMAIN_STEP.PROMOTION_LOGINBONUS_WAIT;
                }
                else
                {
                    m_step = (int)eMAIN_STEP.ANNOUNCE_WAIT;
                }
                break;
            case (int)eMAIN_STEP.PROMOTION_LOGINBONUS_WAIT:
                // ログインボーナスポップアップを繋ぐ。OFFならANNOUNCE_WAITにいってしまう
                if (!m_loginBonusPopup.gameObject.activeSelf)
                {
                    m_step = (int)eMAIN_STEP.ANNOUNCE_WAIT;
                }

                break;

                
            // お知らせ画面表示待ち
            case (int)eMAIN_STEP.ANNOUNCE_WAIT:
                //お知らせ機能
                //---------------------------------------
                SAnnounceWebViewInfo[] oAssetAnnounceInfoList = HomeMenu_NW_Manager.GetInst().GetAnnounceInfoList();
                // Both announcement systems run in this step: the asset announcement pages first,
                // then the older web-view list once m_assetAnnounceFlag is true.
                bool bIsOshiraseNoticed = HomeMenu_NW_Manager.GetInst().GetAnnouceNoticed();

                //お知らせ機能
                string[] assetAnnounceURL = HomeMenu_NW_Manager.GetInst().GetAseetAnnounceURL();
                // When HomeMenu_NW_Manager reports that no asset announcement exists, that system
                // is marked finished at once.
                if (HomeMenu_NW_Manager.GetInst().GetAssetAnnouceNot())
                {
                    //アセット無しフラグがたっている
                    m_assetAnnounce.SetActive(false);
                    m_assetAnnounceFlag = true;
                }
                //アセットアナウンスお知らせ機能
                if(m_infoFlg == false && m_assetAnnounce != null && m_assetAnnounce.activeSelf==false && m_assetAnnounceFlag==false)
                {
                    // The asset pages are built only when m_infoFlg is false, the panel exists and
                    // is hidden, and the system is not yet finished. While the panel is shown
                    // neither branch here matches, so the step waits until CloseAssetAnnounce sets
                    // the flag.
                    if (assetAnnounceURL != null && assetAnnounceURL.Length != 0)
                    {
                        PopUpManager.Instance.CreatePopUpBG();
                        m_assetAnnounceLeftBtn.SetActive(false);
                        m_assetAnnounceRightBtn.SetActive(false);
                        // One page per URL is instantiated under m_assetAnnounceCreatePos, reset
                        // to unit scale and zero local position, and left inactive; only page 0 is
                        // then shown.
                        m_assetAnnounceObj = new GameObject[assetAnnounceURL.Length];

                        for (int i = 0; i < assetAnnounceURL.Length; i++)
                        {
                            GameObject enemie = Instantiate(m_assetAnnouncePrefab, Vector3.zero, Quaternion.identity) as GameObject;
                            enemie.transform.parent = m_assetAnnounceCreatePos.transform;
                            enemie.transform.localScale = Vector3.one;
                            enemie.transform.localPosition = Vector3.zero;
                            enemie.GetComponent<AssetInfomation>().SetAnnounce(assetAnnounceURL[i]);
                            enemie.SetActive(false);
                            m_assetAnnounceObj[i] = enemie;
                        }

                        // The page arrows appear only for two or more pages.
                        if (assetAnnounceURL.Length >= 2)
                        {
                            m_assetAnnounceLeftBtn.SetActive(true);
                            m_assetAnnounceRightBtn.SetActive(true);
                        }

                        m_assetAnnounceObj[0].SetActive(true);
                        m_assetAnnounce.SetActive(true);
                    }
                    else
                    {
                        // A null or empty URL list marks the asset system finished, so the older
                        // list runs from the next frame.
                        m_assetAnnounce.SetActive(false);
                        m_assetAnnounceFlag = true;
                    }
                }
                else if(m_announce.activeSelf==false && m_assetAnnounceFlag == true)
                {
                   //旧お知らせ機能
                   //---------------------------------------
                    if (oAssetAnnounceInfoList != null && m_announceCount < oAssetAnnounceInfoList.Length && m_oshiraseButton.activeSelf == false)
                    {
                        // お知らせボタンを表示する
                        m_oshiraseButton.SetActive(true);
                    }

                    // Each frame that has an unseen entry and a clear notice flag examines one
                    // entry and advances m_announceCount. The entry opens the web view only if its
                    // m_flg has the bit for this context: 1 on the automatic pass, 2 when opened
                    // from the announcement button. Example with flags [1, 2, 3]: the automatic
                    // pass opens entries 0 and 2, the button pass opens entries 1 and 2. This
                    // branch needs m_announce inactive, so each opened page holds the list until
                    // it is closed.
                    if (oAssetAnnounceInfoList != null && m_announceCount < oAssetAnnounceInfoList.Length && !bIsOshiraseNoticed)
                    {
                        const int flg = 1;
                        int iFlg = flg;
                        if (m_infoFlg)
                        {
                            // flg << 1 is 2, the bit tested when the list was opened from the
                            // button.
                            iFlg = flg << 1;
                        }

                        if ((oAssetAnnounceInfoList[m_announceCount].m_flg & iFlg) > 0)
                        {
                            m_announce.SetActive(true);
                            m_announce.GetComponent<Webview>().m_Url = oAssetAnnounceInfoList[m_announceCount].m_linkPass;
                        }
                        m_announceCount++;
                    }
                    else
                    {
                        // When no entry remains, or the notice flag is set, every button collider
                        // disabled in Start is re-enabled and each UIButton colour is refreshed.
                        // m_step++ then enters MAIN, which must directly follow ANNOUNCE_WAIT.
                        for (int i = 0; i < m_AllButtonObjects.Length; i++)
                        {
                            m_AllButtonObjects[i].GetComponent<BoxCollider>().enabled = true;
                            // スプライト切替ボタン設定
                            foreach (UIButton oButton in m_AllButtonObjects[i].GetComponents<UIButton>())
                            {
                                oButton.UpdateColor(true, true);
                            }
                        }
                        bIsOshiraseNoticed = true;
                        m_step++;
                    }
                }
                break;

            case (int)eMAIN_STEP.ANNOUNCE_ANIMATION_WAIT:
                // Page switches enter this step. Once the current page's animation ends, the flow
                // returns to ANNOUNCE_WAIT, where the panel is still active, so nothing is
                // rebuilt.
                if (m_assetAnnounceObj[m_assetAnnouncePage].GetComponent<AnimationController>().IsAnimationEnd())
                {
                    m_step = (int)eMAIN_STEP.ANNOUNCE_WAIT;
                }
                break;


            // メイン状態
            case (int)eMAIN_STEP.MAIN:
                // The cast uses Unity's object-to-bool conversion, which is false for a destroyed
                // or unassigned object. Model clicks are re-enabled on every frame spent in MAIN.
                if ((bool)m_modelObject)
                {
                    m_modelObject.GetComponent<HomeModelItem>().EnableClick(true);
                }
                break;

            // グループ選択
            case (int)eMAIN_STEP.GROUP_CHANGE_SELECT:
                if ((bool)m_modelObject)
                {
                    m_modelObject.GetComponent<HomeModelItem>().EnableClick(false);
                }

                // GroupChangeManager's step decides the exit. eRES_SCENE_WAIT restarts the whole
                // load from DATA_RECIEVE through GroupChangeInit, and eEND returns to MAIN through
                // GroupChangeEnd. Any other step keeps waiting with model clicks off.
                switch (groupChangeStep)
                {
                    case GROUP_CHANGE_STEP.eRES_SCENE_WAIT:
                        GroupChangeInit();
                        break;

                    case GROUP_CHANGE_STEP.eEND:
                        GroupChangeEnd();
                        break;
                }
                break;


            // アウトアニメーション待ち
            case (int)eMAIN_STEP.OUT_ANIMATION_WAIT:
                bool bIsFinish = true;
                // Every out-animation object must have finished; the first one still running stops
                // the scan for this frame.
                foreach( GameObject obj in m_outAnimObjects )
                {
                    if (!obj.GetComponent<AnimationController>().IsAnimationEnd())
                    {
                        bIsFinish = false;
                        break;
                    }
                }
                if (bIsFinish)
                {
                    // m_nextSceneName was set by ChangeScene before this step was entered.
                    GameStateManager.LoadLevel(m_nextSceneName, false);
                }
                break;
        }
    }

    public void LoadModelObject(UnitParameter param)
    {
        // Only the id is compared, so a different kind or accessory with the same id does not
        // reload the model; m_variationId and m_accessoryId are not updated here.
        if (m_modelId != param.id)
        {
            m_modelId = param.id;
            m_modelObject.GetComponent<ModelObjectManager>().SetModelNum(m_modelId, param.kind, param.accessory, 1f);
        }
    }
    public void LoadModelObject(OshimenParam param)
    {
        // Any change in id, kind or accessory reloads the model with clamped values: an id of 0 or
        // less becomes 1, a kind of 0 or less becomes 15, and an accessory below 0 becomes 0.
        // Example: id 0, kind 0, accessory -1 gives SetModelNum(1, 15, 0, 1f).
        if (m_modelId != param.id || m_variationId != param.kind || m_accessoryId != param.accessory)
        {
            m_modelId = param.id <= 0 ? 1 : param.id;
			this.m_variationId = param.kind <= 0 ? 15 : param.kind;
			this.m_accessoryId = param.accessory < 0 ? 0 : param.accessory;
			m_modelObject.GetComponent<ModelObjectManager>().SetModelNum(m_modelId, m_variationId, m_accessoryId, 1f);
        }
    }
    public void ChangeBGObject(OshimenParam param)
    {
        // Background values of 0 or 1 leave the current background alone. 1001, 2001 and 3001
        // store 1 in m_bgId and show the base background instead of the panel. Any other value
        // above 1 loads DataBase.GetHomeBG(m_bgId) into the panel texture through a newly added
        // AttachAssetBundleTexture. Example: bg 5 shows the panel with the texture for id 5, while
        // bg 2001 shows the base background.
        if( param.bg > 1 )
        {
            m_bgId = param.bg;
			if(m_bgId == 1001 || m_bgId == 2001 || m_bgId == 3001) {
				this.m_bgId = 1;
				m_bgPanel.SetActive( false );
				m_baseBG.SetActive( true );
			}
			else {
				this.gameObject.AddComponent<AttachAssetBundleTexture>().
					SetInfo(this.m_bgObj.GetComponent<UITexture>(), DataBase.GetHomeBG(m_bgId), true);
				m_bgPanel.SetActive( true );
				m_baseBG.SetActive( false );
			}
        }
    }

    public void Change2Theme()
    {
        // During a tutorial (g_tutorial above 0), and only in MAIN, the tutorial step is advanced
        // by one before leaving for the theme scene. The sound effect plays even when ChangeScene
        // ignores the request.
        if( GameStateManager.g_tutorial > 0 && m_step == (int)eMAIN_STEP.MAIN )
        {
            GameStateManager.g_tutorial = GameStateManager.g_tutorial + 1;
        }
        ChangeScene("theme");
        SoundManager.Instance.PlaySE(0);
    }
    /*! ライブボタン押下時 */
    public void Change2Lesson()
    {
        SoundManager.Instance.PlaySE(0);
        ChangeScene("Lesson");
    }

    /*! プロフィール非表示ボタン押下 */
    public void Change2NotProfile()
    {
        m_profilePanel.SetActive(false);
    }

    public void SetNameId(int id)
    {
    }

    public void CheckChildOnCenterByGridSpeed()
    {
        if (Mathf.Abs(m_prevScrollViewPos.x - GameObject.Find("Scroll View").transform.localPosition.x) >= 2.0f)
        {
        }
        m_prevScrollViewPos = GameObject.Find("Scroll View").transform.localPosition;
    }
    public void PopUpStart()
    {
        PopUpManager.Instance.Create(0, -1, false);
        PopUpManager.Instance.ChangeLabel("test");
    }
    public void PressMailButton()
    {
        ChangeScene( "MailBox" );
    }

    public void Change2Mail()
    {
        ChangeScene("MailBox");
		SoundManager.Instance.PlaySE(0);
    }

    public void Change2Event()
    {
        ChangeScene("Event");
        SoundManager.Instance.PlaySE(0);
    }

    public void Change2ReqHour()
    {
        ChangeScene("RequestSongRanking");
        SoundManager.Instance.PlaySE(0);
    }
    void DidTapShop()
    {
        // メイン以外早期リターン
        if (m_step != (int)eMAIN_STEP.MAIN)
        {
            return;
        }

        // Unlike ChangeScene, this loads the shop scene directly without out-animations, though
        // still only from MAIN.
        GameStateManager.LoadLevel("NewShop", false);
    }
    public void ChangePhoto()
    {
        // Photo i shows unit g_UnitData[g_mainUnitNum, i], so the unit row needs at least as many
        // columns as m_photoObj has entries.
        for(int i = 0; i < m_photoObj.Length; i++)
        {
            m_photoObj[i].GetComponent<HomePhotoItem>().ChangeMyPhoto(GameStateManager.g_UnitData[GameStateManager.g_mainUnitNum, i].id);
        }
    }

    /**========================================================================*/
    /** 三人全員のボタンをまとめて消す。チュートリアル用
     * 
     * @param flag : 表示するか否か
     * 
     * @return なし
     *///=========================================================================
    public void DispTutorialReturnObject(bool flag)
    {
        // This method and the four below follow the same pattern: every object in the array is
        // switched to the given flag.
        foreach (GameObject obj in m_TutorialReturnObj)
        {
            obj.SetActive(flag);
        }
    }
    public void DispTutorialLpObject(bool flag)
    {
        foreach (GameObject obj in m_TutorialLpObj)
        {
            obj.SetActive(flag);
        }
    }
    public void DispTutorialMailObject(bool flag)
    {
        foreach (GameObject obj in m_TutorialMailObj)
        {
            obj.SetActive(flag);
        }
    }
    public void DispTutorialLiveObject(bool flag)
    {
        foreach (GameObject obj in m_TutorialLiveObj)
        {
            obj.SetActive(flag);
        }
    }
    public void DispTutorialSelnezaObject(bool flag)
    {
        foreach (GameObject obj in m_TutorialSelnezaObj)
        {
            obj.SetActive(flag);
        }
    }

    /**========================================================================*/
    /** 画面を遷移する
     * 
     * @param sceneName : 遷移先画面名
     * 
     * @return なし
     *///=========================================================================
    public override void ChangeScene(string sceneName)
    {
        // Ignored outside MAIN, so a second request during out-animations cannot replace
        // m_nextSceneName. The scene actually loads in OUT_ANIMATION_WAIT once every
        // m_outAnimObjects entry has finished.
        if (m_step != (int)eMAIN_STEP.MAIN)
        {
            return;
        }

        m_nextSceneName = sceneName;
        foreach (GameObject out_anim in m_outAnimObjects)
        {
            out_anim.GetComponent<AnimationController>().PlayOutAnimation();
        }
        m_step = (int)eMAIN_STEP.OUT_ANIMATION_WAIT;
    }

    /**========================================================================*/
    /** お知らせ
     * 
     * @param なし
     * 
     * @return なし
     *///=========================================================================
    public void OshiraseButton()
    {
        if (m_step != (int)eMAIN_STEP.MAIN) { return; }
        SoundManager.Instance.PlaySE(0);
        // Restarting from entry 0 and clearing the notice flag lets ANNOUNCE_WAIT replay the older
        // list, and m_infoFlg makes it skip the asset pages and test bit 2 of each entry. By MAIN,
        // m_assetAnnounceFlag is already true, because ANNOUNCE_WAIT only leaves through the
        // branch that requires it.
        m_announceCount = 0;
        HomeMenu_NW_Manager.GetInst().SetAnnouceNoticed(false);
        m_step = (int)eMAIN_STEP.ANNOUNCE_WAIT;
        m_infoFlg = true;
    }

    /**========================================================================*/
    /** ポイントランキング
     * 
     * @param なし
     * 
     * @return なし
     *///=========================================================================
    public void OnPointRanking()
    {
        // Opens the shared web view with the ranking URL, only in MAIN and only when the view is
        // not already open.
        if(this.m_step != (int)eMAIN_STEP.MAIN || m_announce.activeSelf == true)return;

        m_announce.SetActive(true);
        m_announce.GetComponent<Webview>().m_Url = HomeMenu_NW_Manager.GetInst().GetPointRankingURL();
    }

    /**========================================================================*/
    /** 絶対に言えない時の聞き方
     * 
     * @param なし
     * 
     * @return なし
     *///=========================================================================
    public void OnShinmituButton()
    {
        if(this.m_step != (int)eMAIN_STEP.MAIN || m_announce.activeSelf == true)return;

        m_announce.SetActive(true);
        // Same as OnPointRanking, but selects background element 1 before setting the URL.
        m_announce.GetComponent<Webview>().SetBgElement(1);
        m_announce.GetComponent<Webview>().m_Url = HomeMenu_NW_Manager.GetInst().GetShinmituURL();
    }

    /**========================================================================*/
    /** CD
     * 
     * @param なし
     * 
     * @return なし
     *///=========================================================================
    public void OnCD()
    {
        if(this.m_step != (int)eMAIN_STEP.MAIN)return;

        this.ChangeScene("change_phototab");
    }

    /**========================================================================*/
    /** グループイベントのボタン
     * 
     * @param なし
     * 
     * @return なし
     *///=========================================================================
    public void GroupEventButton()
    {
        if(this.m_step != (int)eMAIN_STEP.MAIN)return;

        // The outcome depends on theater state. e_END goes to group_event, and e_SKIP stores the
        // first-check key and goes to group_event. Otherwise the scene is GotoOshihen, with
        // g_nextGroupEventScene set to e_NOTSET_OSHIMEN when g_oshimenId is 999 and to
        // e_SET_OSHIMEN for any other id; the first such press also stores GROUPEVENT_FIRST_CHECK.
        if(GameStateManager.GetTheaterStatus(E_THEATER_STATUS.e_END) == true)
        {
            this.ChangeScene("group_event");
        }
        else
        {
            if(GameStateManager.GetTheaterStatus(E_THEATER_STATUS.e_SKIP) == false)
            {
                if(PlayerPrefs.HasKey("GROUPEVENT_FIRST_CHECK") == false)
                {
                    PlayerPrefs.SetInt("GROUPEVENT_FIRST_CHECK", 1);

                    if(GameStateManager.g_oshimenId == 999)
                    {
                        GameStateManager.g_nextGroupEventScene = E_HOME_GROUPEVENT_TYPE.e_NOTSET_OSHIMEN;
                        this.ChangeScene("GotoOshihen");
                    }
                    else
                    {
                        GameStateManager.g_nextGroupEventScene = E_HOME_GROUPEVENT_TYPE.e_SET_OSHIMEN;
                        this.ChangeScene("GotoOshihen");
                    }
                }
                else
                {
                    if(GameStateManager.g_oshimenId == 999)
                    {
                        GameStateManager.g_nextGroupEventScene = E_HOME_GROUPEVENT_TYPE.e_NOTSET_OSHIMEN;
                        this.ChangeScene("GotoOshihen");
                    }
                    else
                    {
                        if(GameStateManager.GetTheaterStatus(E_THEATER_STATUS.e_SKIP) == true)
                        {
                            this.ChangeScene("group_event");
                        }
                        else
                        {
                            GameStateManager.g_nextGroupEventScene = E_HOME_GROUPEVENT_TYPE.e_SET_OSHIMEN;
                            this.ChangeScene("GotoOshihen");
                        }
                    }
                }
            }
            else
            {
                PlayerPrefs.SetInt("GROUPEVENT_FIRST_CHECK", 1);

                this.ChangeScene("group_event");
            }
        }
    }

    /**========================================================================*/
    /** 楽屋移動ボタンのボタン
     * 
     * @param なし
     * 
     * @return なし
     *///=========================================================================
    public void OnGroupChangeButton()
    {
        if(m_step != (int)eMAIN_STEP.MAIN) { return; }

        SoundManager.Instance.PlaySE(0);

        // The message name is resolved at run time, so a component on m_commonObj must keep a
        // method named GroupChangeOpenButton. The step switches to GROUP_CHANGE_SELECT before the
        // manager is activated and initialised, and the shinmitu button stays hidden until
        // GroupChangeEnd.
        m_commonObj.SendMessage("GroupChangeOpenButton");
        m_step = (int)eMAIN_STEP.GROUP_CHANGE_SELECT;
        m_groupChangeManagerObj.SetActive(true);
        m_groupChangeManagerObj.GetComponent<GroupChangeManager>().Init();
        m_shinmituButton.SetActive(false);
    }
    /**========================================================================*/
    /** AKBグループを選択
     * 
     * @param なし
     * 
     * @return なし
     *///=========================================================================
    public void OnPressAKBGroup()
    {
        // The four group handlers work only outside MAIN, that is while group selection is open,
        // and forward the press to the group-change object by method name.
        if (m_step == (int)eMAIN_STEP.MAIN){ return; }
        m_groupChangeManagerObj.SendMessage("PressAKBGroup");
    }
    /**========================================================================*/
    /** SKEグループを選択
     * 
     * @param なし
     * 
     * @return なし
     *///=========================================================================
    public void OnPressSKEGroup()
    {
        if (m_step == (int)eMAIN_STEP.MAIN){ return; }
        m_groupChangeManagerObj.SendMessage("PressSKEGroup");
    }
    /**========================================================================*/
    /** NMBグループを選択
     * 
     * @param なし
     * 
     * @return なし
     *///=========================================================================
    public void OnPressNMBGroup()
    {
        if (m_step == (int)eMAIN_STEP.MAIN){ return; }
        m_groupChangeManagerObj.SendMessage("PressNMBGroup");
    }
    /**========================================================================*/
    /** HKTグループを選択
     * 
     * @param なし
     * 
     * @return なし
     *///=========================================================================
    public void OnPressHKTGroup()
    {
        if (m_step == (int)eMAIN_STEP.MAIN){ return; }
        m_groupChangeManagerObj.SendMessage("PressHKTGroup");
    }

    /**========================================================================*/
    /** グループ選択終了コールバック
     * 
     * @param なし
     * 
     * @return なし
     *///=========================================================================
    public void GroupChangeEnd()
    {
        // グループアイドルを抜けてきたとき実装
        if (m_step != (int)eMAIN_STEP.MAIN)
        {
            // Returns to MAIN, hides the group-change object and shows m_shinmituButton again;
            // nothing happens if MAIN is already current.
            m_step = (int)eMAIN_STEP.MAIN;
            m_groupChangeManagerObj.SetActive(false);

            m_shinmituButton.SetActive(true);
        }
    }

    /**========================================================================*/
    /** グループ変更時のBGを変更する
     *          
     * @return なし
     *///=========================================================================
    public void GroupChangeBGInit()
    {
        // 情報取得
        HomeMenu_NW_Manager.GetInst().GetUnitData();
        OshimenParam oshiParam;
        // Uses the regular favourite parameter, without the tutorial variant, and then refreshes
        // background, CD, model and group sprites in the same order as INIT_WAIT.
        oshiParam = HomeMenu_NW_Manager.GetInst().GetOshimenParam();

        ChangeBGObject(oshiParam);
        
        m_cdObj.GetComponent<CDHomeMenuItem>().LoadUnitData(oshiParam.id, oshiParam.photo);

        LoadModelObject(oshiParam);
        ChangeUIByGroup();
    }

    /**========================================================================*/
    /** グループ選択画面でリターンが押されたとき
     *          
     * @return なし
     *///=========================================================================
    public void GroupChangeInit()
    {
        if (m_step != (int)eMAIN_STEP.MAIN)
        {
            // Sends the screen back to DATA_RECIEVE, so every request and popup of the startup
            // flow runs again for the new group.
            m_step = (int)eMAIN_STEP.DATA_RECIEVE;
        }
    }

    /**========================================================================*/
    /** リターンボタン押下時
     *          
     * @return なし
     *///=========================================================================
    public void PressReturn()
    {     
        if (m_step != (int)eMAIN_STEP.MAIN)
        {
            // Return is forwarded to the group-change object only while the screen is not in MAIN.
            m_groupChangeManagerObj.SendMessage("PressReturnButton");
        }
    }
	
	public void ChangeUIByGroup() // グループごとにアトラスを切り替える
    {
        // Both sprite tables list the same groups in the same order, indices 0 to 3; an unknown
        // group falls back to index 0.
        switch( GameStateManager.g_selectedGroup)
        {
        case SELECTED_GROUP.SELECTED_GROUP_AKB: // AKBグループ
            m_nextThemeSprite.GetComponent<UISprite>().spriteName = cThemeButton[0]; // 下部テーマボタン設定対応
			m_changeButtonObj.GetComponent<UISprite>().spriteName = cChangeButton[0];
            break;
        case SELECTED_GROUP.SELECTED_GROUP_SKE: // SKEグループ
            m_nextThemeSprite.GetComponent<UISprite>().spriteName = cThemeButton[1];
			m_changeButtonObj.GetComponent<UISprite>().spriteName = cChangeButton[1];
            break;
        case SELECTED_GROUP.SELECTED_GROUP_NMB: // NMBグループ
            m_nextThemeSprite.GetComponent<UISprite>().spriteName = cThemeButton[2];
			m_changeButtonObj.GetComponent<UISprite>().spriteName = cChangeButton[2];
            break;
        case SELECTED_GROUP.SELECTED_GROUP_HKT: // HKTグループ
            m_nextThemeSprite.GetComponent<UISprite>().spriteName = cThemeButton[3];
			m_changeButtonObj.GetComponent<UISprite>().spriteName = cChangeButton[3];
            break;
        default: // 不明な所属は放置せず、AKB選択
			m_nextThemeSprite.GetComponent<UISprite>().spriteName = cThemeButton[0];
            m_changeButtonObj.GetComponent<UISprite>().spriteName = cChangeButton[0];
			break;
        }
    }

    //お知らせを閉じる
    public void CloseAssetAnnounce()
    {
        if (m_step == (int)eMAIN_STEP.ANNOUNCE_WAIT)
        {
            // Acts only in ANNOUNCE_WAIT, so during ANNOUNCE_ANIMATION_WAIT the call does nothing.
            // Setting the flag lets ANNOUNCE_WAIT move on to the older list; the pages are then
            // destroyed, the array cleared, and the popup background from CreatePopUpBG removed.
            m_assetAnnounceFlag = true;
            m_assetAnnounce.SetActive(false);
            for (int i = 0; i < m_assetAnnounceObj.Length; i++)
            {
                Destroy(m_assetAnnounceObj[i]);
            }
            m_assetAnnounceObj = null;
            PopUpManager.Instance.DestroyPopUpBG();
        }
    }

    public void PushAssetAnnounceLeft()
    {
        SoundManager.Instance.PlaySE(0);
        // Going left plays the current page's in-animation in reverse and the target page's
        // out-animation in reverse, the mirror of PushAssetAnnounceRihgt.
        m_assetAnnounceObj[m_assetAnnouncePage].GetComponent<AnimationController>().ReversePlayInAnimation();
        m_assetAnnounceObj[m_assetAnnouncePage].GetComponent<AssetInfomation>().ResetFlagOn();
        bool bSearch = true;

        // Steps back with wraparound, skipping pages whose PathNullCheak returns true. Example
        // with 3 pages at page 0: the index becomes 2, or 1 if page 2 is skipped. At least one
        // page must return false, or the loop does not end.
        while (bSearch)
        {
            m_assetAnnouncePage--;
            if (m_assetAnnouncePage < 0)
            {
                m_assetAnnouncePage = m_assetAnnounceObj.Length - 1;
            }
            bSearch = m_assetAnnounceObj[m_assetAnnouncePage].GetComponent<AssetInfomation>().PathNullCheak();
        }
        m_assetAnnounceObj[m_assetAnnouncePage].GetComponent<AssetInfomation>().ResetFlagOn();

        m_assetAnnounceObj[m_assetAnnouncePage].SetActive(true);
        m_assetAnnounceObj[m_assetAnnouncePage].GetComponent<AnimationController>().ReversePlayOutAnimation();
        // ANNOUNCE_ANIMATION_WAIT returns to ANNOUNCE_WAIT once the new page's animation ends.
        m_step = (int)eMAIN_STEP.ANNOUNCE_ANIMATION_WAIT;
    }

    public void PushAssetAnnounceRihgt()
    {
        SoundManager.Instance.PlaySE(0);
        m_assetAnnounceObj[m_assetAnnouncePage].GetComponent<AnimationController>().PlayOutAnimation();
        m_assetAnnounceObj[m_assetAnnouncePage].GetComponent<AssetInfomation>().ResetFlagOn();

        bool bSearch = true; 
        while (bSearch)
        {
            // Forward search with wraparound: with 3 pages at page 2 the index becomes 0, or 1 if
            // page 0 is skipped.
            m_assetAnnouncePage++;
            if (m_assetAnnouncePage >= m_assetAnnounceObj.Length)
            {
                m_assetAnnouncePage = 0;
            }
            bSearch = m_assetAnnounceObj[m_assetAnnouncePage].GetComponent<AssetInfomation>().PathNullCheak();
        }
        m_assetAnnounceObj[m_assetAnnouncePage].GetComponent<AssetInfomation>().ResetFlagOn();

        m_assetAnnounceObj[m_assetAnnouncePage].SetActive(true);
        m_assetAnnounceObj[m_assetAnnouncePage].GetComponent<AnimationController>().PlayInAnimation();
        m_step = (int)eMAIN_STEP.ANNOUNCE_ANIMATION_WAIT;
    }
}
