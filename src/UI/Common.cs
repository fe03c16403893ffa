/*
 * Drives the shared header and slide-out navigation menu placed over each scene. It draws the
 * heart, stone, life, experience and rank counters as per-digit sprites, runs the life-point
 * recovery timer, and sends menu buttons to other scenes. Each frame Update reads the global
 * values in GameStateManager, and each draw method compares them with a cached m_prev value, so
 * sprites are rebuilt only when a value changes. LPRecovery runs before the life draws in the same
 * frame, so a recovered point shows at once, while m_drawLpPoint trails the real life value to
 * animate the gauge. The menu's open state is kept in m_menuOpenCheck, which the scene-changing
 * handlers check first, and popup answers from PopUpManager are read according to e_step.
 */
using UnityEngine;
using System;

/// <summary>
/// 共通ＵＩ
/// </summary>
public class Common : MonoBehaviour {

	//============================================================================================================
	// 定数
	//============================================================================================================
	/// <summary>
	/// メニュー開く時にＳＥを再生するまでの時間
	/// </summary>
	private const float OPEN_SE_PLUS_TIME = 0.2f;
	/// <summary>
	/// メニューの再生速度(1.0f以上の値で動作が早くなる)
	/// </summary>
	private const float MENU_SPEED = 1.0f;

    //============================================================================================================
    // 共通定義
    //============================================================================================================
    static private readonly string[] cCommonTopBG                   = new string[] { "common_top_BG_01", "ske_common_top_BG_01" };
    static private readonly string[] cGnavButtonHeart               = new string[] { "common_gnav_btn_heart", "ske_common_gnav_btn_heart" };
    static private readonly string[] cGnavButtonSelneza                = new string[] { "common_gnav_btn_gacha", "ske_common_gnav_btn_gacha" };
    static private readonly string[] cGnavButtonLesson              = new string[] { "common_gnav_btn_lesson", "ske_common_gnav_btn_lesson" };
    static private readonly string[] cGnavButtonMember              = new string[] { "common_gnav_btn_member", "ske_common_gnav_btn_member" };
    static private readonly string[] cGnavButtonOpen                = new string[] { "common_gnav_btn_open", "ske_common_gnav_btn_open" };
    static private readonly string[] cGnavButtonLive                = new string[] { "common_gnav_btn_live", "ske_common_gnav_btn_live" };
    static private readonly string[] cCommonGnavBG                  = new string[] { "common_gnav_BG_01", "ske_common_gnav_BG_01" };
    static private readonly string[] cCommonGnavLogo                = new string[] { "common_BG_02_txt", "ske_common_BG_02_txt" };

    //============================================================================================================
    // 定義
    //============================================================================================================
    enum GroupType : int
    {
        eGroupAKBUI,
        eGroupSKEUI,
        eGroupNMBUI,
        eGroupHKTUI,
        eGroupMax,
    };


	//============================================================================================================
	// 定義
	//============================================================================================================
	enum MenuButtonGroup
	{
		/// <summary>
		/// The order matches the slots of m_menuButton. ChangeGroupBg indexes the array by these
		/// values, and Update reads index 3, eMenuSelneza, directly.
		/// </summary>
		eMenuLive,
		eMenuMember,
		eMenuLesson,
		eMenuSelneza,
		eMenuHeart,
		eMenuMax,
	};
	
	/// <summary>
	/// Start sets e_INIT. LPButtonMessage moves to e_T_MAX or e_T_NONE when it opens its popup, and
	/// Update reads PopUpManager's answer according to this value.
	/// </summary>
	enum LIFE_KAIHUKU_STEP
	{
		e_NONE,
		e_INIT,
		e_T_MAX,
		e_T_NONE,
		e_END
	}
	
	
	//============================================================================================================
	// メンバー関数
	//============================================================================================================
	/// <summary>
	/// 購入が成功した時に発行するイベント
	/// </summary>
	static public event Action<stGoldShopInfo> DidSuccessPayment = null;
	
	
	/// <summary>
	/// 体力回復ポップアップの状態
	/// </summary>
	private LIFE_KAIHUKU_STEP e_step;
	/// <summary>
	/// オブジェクトアニメーション用
	/// </summary>
	public  GameObject m_shopObject;
	/// <summary>
	/// 現在動いているオブジェクト
	/// </summary>
	private GameObject m_shopObjectInstance;
	/// <summary>
	/// 音符数用
	/// </summary>
	public GameObject m_heartNumObject;
	/// <summary>
	/// 石数用
	/// </summary>
	public GameObject m_stoneNumObject;
	/// <summary>
	/// ページタイトル
	/// </summary>
	public GameObject m_pageTitleObject;
	/// <summary>
	/// 下メッセージ
	/// </summary>
	public GameObject m_bottomMessage;
	/// <summary>
	/// 体力の描画
	/// </summary>
	public GameObject m_drawLPObject;
	/// <summary>
	/// 経験値の描画
	/// </summary>
	public GameObject m_drawEXPObject;
	/// <summary>
	/// あと何秒で回復するかの描画
	/// </summary>
	public GameObject m_drawNextEXPObject;
	/// <summary>
	/// 経験値のゲージ
	/// </summary>
	public GameObject m_gaugeEXPObject;
	/// <summary>
	/// 体力のゲージ
	/// </summary>
	public GameObject m_gaugeLPObject;
	/// <summary>
	/// 何秒で回復するか
	/// </summary>
	public GameObject m_drawNextLPObject;
	/// <summary>
	/// 会員ランクの一の位
	/// </summary>
	public GameObject m_userRankObject_1;
	/// <summary>
	/// 会員ランクの十の位
	/// </summary>
	public GameObject m_userRankObject_10;
	/// <summary>
	/// 会員ランクの百の位
	/// </summary>
	public GameObject m_userRankObject_100;
	/// <summary>
	/// メニューアニメーションオブジェクト左
	/// </summary>
	public GameObject m_menuAnimationObject_L;
	/// <summary>
	/// メニューアニメーションオブジェクト右
	/// </summary>
	public GameObject m_menuAnimationObject_R;
	/// <summary>
	/// メニューを開くボタンオブジェクト
	/// </summary>
	public GameObject m_menuButtonOBject;
	/// <summary>
	/// メニューを開いているかどうか
	/// </summary>
	private bool m_menuOpenCheck;
	/// <summary>
	/// メニューを開いているかどうかを調べるパブリック関数
	/// </summary>
	public bool MenuOpenCheck { get { return m_menuOpenCheck; } }
	/// <summary>
	/// 管理するオブジェクトへの参照用
	/// </summary>
	public GameObject m_managerObj;
	/// <summary>
	/// 命名によって使い分けるオブジェクト
	/// </summary>
	public GameObject m_botLabelObj;
	/// <summary>
	/// 体力の量を描画する時に少しずらす為に使う変数
	/// </summary>
	private int m_drawLpPoint;
	/// <summary>
	/// 最初にパネルを開く時の処理を行う為のフラグ
	/// </summary>
	private bool m_startFlag;
	/// <summary>
	/// 開く時の時間
	/// </summary>
	private float m_animationTime;
	/// <summary>
	/// ショップイベント中かどうか
	/// </summary>
	public GameObject m_shopEvent;	// ショップイベント中の通知用
	
	/// <summary>
	/// 前回の音符数
	/// </summary>
	private int m_prevHeartNum;
	/// <summary>
	/// 前回の石数
	/// </summary>
	private int m_prevStoneNum;
	/// <summary>
	/// 前回の会員ランク
	/// </summary>
	private int m_prevUserRank;
	/// <summary>
	/// 前回の経験値
	/// </summary>
	private int m_prevExpNum;
	/// <summary>
	/// 前回の経験値の最大値
	/// </summary>
	private int m_prevMaxExpNum;
	/// <summary>
	/// 前回の体力
	/// </summary>
	private int m_prevLpNum;
	/// <summary>
	/// 前回の体力の最大値
	/// </summary>
	private int m_prevMaxLpNum;
	/// <summary>
	/// メニューのボタンたち
	/// </summary>
	public GameObject[]             m_menuButton;
	/// <summary>
	/// Its sprite becomes home_btn_group_change plus the group suffix in ChangeGroupBg.
	/// </summary>
	public GameObject               m_groupChangeBtnImage;
	public GameObject               m_returnButtonObj;                        // 戻るボタン
	public GameObject               m_decideButtonObj;                        // 決定ボタン
	public GameObject               m_homeButtonObj;                          // ホームボタン
	public GameObject               m_commonPivotObj;                         // オブジェクト表示クラス
	public GameObject               m_commonTopUI;
	public GameObject               m_backGroudImage;
	public GameObject               m_backLogoImage;
	/// <summary>
	/// Hidden while the group change selection is open and shown again when it closes.
	/// </summary>
	public GameObject               m_menuLauncherObj;
    /// <summary>
    /// Shown or hidden every frame by DispChangeGroupBtn, depending on the loaded scene and a
    /// global flag.
    /// </summary>
    public GameObject               m_SmallGroupChangeBtn;
    /// <summary>
    /// Its children are the exclamation marks. They are hidden in Start on HomeMenu and whenever
    /// the menu closes, and shown in Update after MenuOpenButton.
    /// </summary>
    public GameObject m_selnezaExMark;
	// タッチイベント
	private bool m_isOpenMenu = false;	// 開閉フラグ
	public GameObject               m_haveStone;
	public GameObject               m_freeStoneNum;
	public GameObject               m_payStoneNum;
	//============================================================================================================
	// 継承関数
	//============================================================================================================
	/// <summary>
	/// 破棄される時に呼ばれる関数
	/// </summary>
	void OnDestroy() 
	{
		// イベントを初期化
		DidSuccessPayment = null;
	}
	
	/// <summary>
	/// Wakeの処理
	/// </summary>
	void Awake()
	{
		// ページタイトルの初期化
		GameStateManager.SetPageTitle( string.Empty );
		// Both globals are cleared first, so the title bar and bottom label stay empty until the
		// new scene sets its own text. Update hides the title's parent whenever the title is
		// empty.
		GameStateManager.SetBottomMessage( string.Empty );
		
		// 最初に現れるまでの時間
		m_animationTime = 0.3f;
		
		// 最初にtrue
		m_startFlag = true;
		
		// 現れる前は見えないように
		this.gameObject.GetComponent<UIPanel>().alpha = 0.0f;

        // Applies the group's sprite names while the panel is still transparent, so the first
        // visible frame already uses the right art. This needs m_backGroudImage, m_commonTopUI and
        // m_groupChangeBtnImage assigned.
        ChangeGroupBg();
        // Passes this instance to the TutorialProcess singleton.
        TutorialProcess.Instance.Set( this );


	}
	
	/// <summary>
	/// Startの処理
	/// </summary>
	void Start ()
	{
		// 体力の描画用にセットする
		m_drawLpPoint = GameStateManager.g_lifePointNum;
		
		// e_INIT is neither e_T_MAX nor e_T_NONE, so Update ignores PopUpManager's return value
		// until LPButtonMessage opens a popup.
		e_step = LIFE_KAIHUKU_STEP.e_INIT;
		
		// メニュー開いているかどうか
		m_menuOpenCheck = true;
		
		// ホーム画面が音符数かメール音符数を減らす場合画像に変化がない為、その対策としてマイナスの値にする
		m_prevHeartNum = -1;
		// -1 can never equal the clamped heart or stone counts, which are at least 0, so the first
		// Update always redraws them. For the other cached values it forces a redraw unless the
		// global itself is -1.
		m_prevStoneNum = -1;
		m_prevUserRank = -1;
		m_prevExpNum = -1;
		m_prevMaxExpNum = -1;
		m_prevLpNum = -1;
		m_prevMaxLpNum = -1;

		// ホーム以外は初期状態を閉じている状態にしておく
		if( GameStateManager.g_SceneName != "HomeMenu" )
		{
			// A speed of -100, started at the clip's end, plays the opening clip backwards almost
			// at once. Scenes other than HomeMenu therefore start with the menu already closed,
			// and the left and right halves are set the same way.
			m_menuAnimationObject_L.animation["global_anime_open_02"].speed = -100f;
			m_menuAnimationObject_L.animation["global_anime_open_02"].time = m_menuAnimationObject_L.animation["global_anime_open_02"].length;
			m_menuAnimationObject_L.animation.Play();
			m_menuAnimationObject_R.animation["global_anime_open_02"].speed = -100f;
			m_menuAnimationObject_R.animation["global_anime_open_02"].time = m_menuAnimationObject_R.animation["global_anime_open_02"].length;
			m_menuAnimationObject_R.animation.Play();
			
			// メニューの開閉フラグを無効に
			m_menuOpenCheck = false;


            // ハーフアニバーサリーイベントのビックリマークを非表示にする処理
            if(Application.loadedLevelName == "HomeMenu" && m_selnezaExMark != null)
            {
                // The marks are hidden here and are shown again by Update only after the menu has
                // been opened.
                foreach(GameObject obj in m_selnezaExMark.GetChildren())
                {
                    obj.SetActive(false);
                }
            }
		}
	}
	
	/// <summary>
	/// 体力と経験値、メニューオブジェクトのＵＩ関連の処理
	/// </summary>
	void Update ()
	{
		// 開く時の処理
		if( m_startFlag && m_animationTime < 0.0f )
		{
			// After about 0.3 seconds (m_animationTime from Awake, reduced by each frame's
			// deltaTime) the panel is made visible once. Clearing m_startFlag keeps this from
			// running again.
			m_startFlag = false;
			this.gameObject.GetComponent<UIPanel>().alpha = 1.0f;
		}
		else
		{
			m_animationTime -= Time.deltaTime;
		}
		
		// ショップイベントがオンになっているかどうか
		m_shopEvent.SetActive( GameStateManager.g_shopEventFlag );
		
		// ショップを出現させているモノが消えればそのオブジェクトの参照を解除する
		if( m_shopObjectInstance != null )
		{
			// Once the shop created by StoneButtonMessage deactivates itself, it is destroyed here
			// and the reference is cleared, so this check stops.
			if( m_shopObjectInstance.activeSelf == false )
			{
				Destroy( m_shopObjectInstance );
				m_shopObjectInstance = null;
			}
		}
		
		// 音符の描画
		HeartChangeNum();
		
		// 石数の描画
		StoneChangeNum();
		
		// 体力回復タイマー
		LPRecovery();
		
		// 経験値の描画
		EXPDraw();
		
		// 体力の描画
		LPDraw();
		
		// 次の体力回復が行われるまでの時間の描画
		NextLPDraw();
		
		// 経験値のゲージをセットする
		EXPGaugeChange();
		
		// 体力のゲージをセットする
		LPGaugeChange();
		
		// ページタイトルがある時だけ表示する
		if( GameStateManager.GetPageTitle() != string.Empty )
		{
			// Hides or shows the label's parent object, so the label and its parent appear
			// together only while a title is set.
			m_pageTitleObject.transform.parent.gameObject.SetActive( true );
			m_pageTitleObject.GetComponent<UILabel>().text = GameStateManager.GetPageTitle();
		}
		else
		{
			m_pageTitleObject.transform.parent.gameObject.SetActive( false );
		}
		
		// 下の小さいメッセージの描画
		if( m_botLabelObj != null && null != m_botLabelObj.GetComponent<UILabel>() )
		{
			m_botLabelObj.GetComponent<UILabel>().text = GameStateManager.GetBottomMessage();
		}


        // ハーフアニバーサリーイベントのビックリマークを表示する処理
        if(m_isOpenMenu && m_selnezaExMark != null)
        {
            // Index 3 is eMenuSelneza. The marks appear only once that button's sprite alpha is
            // exactly 1, and m_isOpenMenu is then cleared, so this runs once per MenuOpenButton.
            if(m_menuButton[3].GetComponent<UISprite>().color.a == 1)
            {
                foreach(GameObject obj in m_selnezaExMark.GetChildren())
                {
                    obj.SetActive(true);
                }
                m_isOpenMenu = false;
            }
        }

		DrawUserRank();

        DispChangeGroupBtn();

		// 回復の時 回復できるかどうかの選択をする処理
		if( e_step == LIFE_KAIHUKU_STEP.e_T_MAX )
		{
			// はい
			if( 0 <= PopUpManager.Instance.m_returnData )
			{
				// With life already full, any answer of 0 or above only resets the shared return
				// slot to -1. e_step stays e_T_MAX, so later answers are consumed the same way.
				PopUpManager.Instance.m_returnData = -1;
			}
		}
		else if( e_step == LIFE_KAIHUKU_STEP.e_T_NONE )
		{
			// はい
			if( PopUpManager.Instance.m_returnData == 1 )
			{
				// Yes (1) sends the recovery request and returns to e_NONE. The slot is reset to
				// -1 so the same answer is not read again on the next frame.
				LP_Recavery_NW_Manager.GetInst().RequestLP_Recavery_NW();
				e_step = LIFE_KAIHUKU_STEP.e_NONE;
				PopUpManager.Instance.m_returnData = -1;
			}
			// いいえ
			else if( PopUpManager.Instance.m_returnData == 0 )
			{
				e_step = LIFE_KAIHUKU_STEP.e_NONE;
				PopUpManager.Instance.m_returnData = -1;
			}
		}
	}
	
	//------------------------------------------------------------------------------------
	// ボタンを押された時の処理
	//------------------------------------------------------------------------------------
	private void LPButtonMessage()
	{
		// Reacts only while the menu is open and no popup is on screen, so a second tap cannot
		// stack popups or overwrite e_step while an answer is pending.
		if( m_menuOpenCheck && PopUpManager.Instance.m_openPopUpNum <= 0 )
		{
			// 体力回復時に最大値以上の時の処理
			if( GameStateManager.g_lifePointMaxNum <= GameStateManager.g_lifePointNum )
			{
				// e_step is set before the popup is created, so Update knows how to read
				// PopUpManager.m_returnData when the player answers.
				e_step = LIFE_KAIHUKU_STEP.e_T_MAX ;
				
				PopUpManager.Instance.Create(
					(int)PopUpManager.TemplateType.e_YES,
					-1,
					false
				);
				PopUpManager.Instance.ChangeLabel( "体力が最大です" );
				// The full case offers only an OK button and the other case asks yes or no. Update
				// handles the two answers differently according to e_step.
				PopUpManager.Instance.ChangeButtonType( (int)PopUpManager.ButtonType_1.e_OK );
			}
			else
			{
				e_step = LIFE_KAIHUKU_STEP.e_T_NONE;
				PopUpManager.Instance.Create(
					(int)PopUpManager.TemplateType.e_YES,
					-1,
					false
				);
				PopUpManager.Instance.ChangeLabel( "音石を使って体力を回復しますか？" );
				PopUpManager.Instance.ChangeButtonType( (int)PopUpManager.ButtonType_2.e_YESorNO );
			}
		}
	}
	
	/// <summary>
	/// Unlike the scene buttons, this does not check m_menuOpenCheck.
	/// </summary>
	private void StoneButtonMessage()
	{
		SoundManager.Instance.PlaySE( SoundManager.SEName.OTHERS_SE_DECIDE );
		
		// ショップを表示させる
		m_shopObjectInstance = (GameObject)Instantiate(m_shopObject);
		GoldShopMenu shop = m_shopObjectInstance.GetComponent<GoldShopMenu>();
		if( shop != null )
		{
			// += copies the static event's current handler list into the shop's event. Handlers
			// added to Common.DidSuccessPayment after this call are not forwarded to this shop,
			// and a null event adds nothing.
			shop.DidSuccessPayment += DidSuccessPayment;
		}
	}
	
	/// <summary>
	/// Does nothing while the menu is closed. With no manager set it loads the scene directly;
	/// otherwise the BaseManager on m_managerObj performs the change. The decide sound plays in
	/// both cases.
	/// </summary>
	private void HomeButtonMessage()
	{
		if( m_menuOpenCheck )
		{
			if( m_managerObj == null )
			{
				GameStateManager.LoadLevel("HomeMenu", false);
			}
			else
			{
				m_managerObj.GetComponent<BaseManager>().ChangeScene( "HomeMenu" );
			}
			SoundManager.Instance.PlaySE( SoundManager.SEName.OTHERS_SE_DECIDE );
		}
	}
	
	/// <summary>
	/// Plays the open clip backwards from its end at MENU_SPEED, so closing takes as long as
	/// opening. It is ignored when the menu is already closed.
	/// </summary>
	private void CloseButtonMessage()
	{
		if( m_menuOpenCheck )
		{
			m_menuAnimationObject_L.animation["global_anime_open_02"].speed = -MENU_SPEED;
			m_menuAnimationObject_L.animation["global_anime_open_02"].time = m_menuAnimationObject_L.animation["global_anime_open_02"].length;
			m_menuAnimationObject_L.animation.Play();
			m_menuAnimationObject_R.animation["global_anime_open_02"].speed = -MENU_SPEED;
			m_menuAnimationObject_R.animation["global_anime_open_02"].time = m_menuAnimationObject_R.animation["global_anime_open_02"].length;
			m_menuAnimationObject_R.animation.Play();
			m_menuOpenCheck = false;
			SoundManager.Instance.PlaySE( SoundManager.SEName.OTHERS_SE_CANCEL );


            // ハーフアニバーサリーイベントのビックリマークを非表示にする処理
            if(m_selnezaExMark != null)
            {
                foreach(GameObject obj in m_selnezaExMark.GetChildren())
                {
                    obj.SetActive(false);
                }
            }
		}
	}
	
	private void MypageButtonMessage()
	{
		if( m_menuOpenCheck )
		{
			if( m_managerObj == null )
			{
				GameStateManager.LoadLevel("member_menu", false);
			}
			else
			{
				m_managerObj.GetComponent<BaseManager>().ChangeScene( "member_menu" );
			}
			SoundManager.Instance.PlaySE( SoundManager.SEName.OTHERS_SE_DECIDE );
		}
	}
	
	private void LessonButtonMessage()
	{
		if( m_menuOpenCheck )
		{
			if( m_managerObj == null )
			{
				GameStateManager.LoadLevel("Lesson", false);
			}
			else
			{
				m_managerObj.GetComponent<BaseManager>().ChangeScene( "Lesson" );
			}
			SoundManager.Instance.PlaySE( SoundManager.SEName.OTHERS_SE_DECIDE );
		}
	}
	
	/// <summary>
	/// Checks run in order and the first match wins: the tutorial jumps, then the group-event
	/// status, then the plain Select scene. The two tutorial branches return before the sound
	/// effect at the end is played.
	/// </summary>
	private void LiveButtonMeesage()
	{
		if( m_menuOpenCheck )
		{
			// 練習場に飛ばしている場合
			if( GameStateManager.g_tutorial == 29 )
			{
				// When g_tutorial is 29 the scene is loaded directly, even if a manager object is
				// set.
				GameStateManager.LoadLevel("LivePractice", false);
				return;
			}

			// チュートリアル中はセレクトに飛ばす
			if( GameStateManager.g_tutorial == 6 || GameStateManager.g_tutorial == 66 )
			{
				// 6 is advanced to 66, and both values take this branch.
				GameStateManager.g_tutorial = 66;
				if( m_managerObj == null )
				{
					GameStateManager.LoadLevel("Select", false);
				}
				else
				{
					m_managerObj.GetComponent<BaseManager>().ChangeScene( "Select" );
				}
				return;
			}
			
			// グループイベントが無いか終了している場合はそのままセレクトへ進む
			if( GameStateManager.g_theaterStatus <= 0 || GameStateManager.GetTheaterStatus( E_THEATER_STATUS.e_END ) )
			{
				// A theater status of 0 or below, or an ended one, goes straight to Select.
				if( m_managerObj == null )
				{
					GameStateManager.LoadLevel("Select", false);
				}
				else
				{
					m_managerObj.GetComponent<BaseManager>().ChangeScene( "Select" );
				}
			}
			else if( GameStateManager.g_oshimenId == 999 )
			{
				// 推しにも登録してなくレベル上げてなくもともとイベント２の状態
				if( PlayerPrefs.HasKey( "GROUPEVENT_FIRST_CHECK" ) 	== false &&
		        	GameStateManager.GetTheaterStatus(2)			== false )
		        {
					// With g_oshimenId at 999, the first tap while the key is absent and status 2
					// is off sets the key and goes to GotoOshihen with e_NOTSET_OSHIMEN. The key
					// is written in both branches, so later taps go to Select.
					PlayerPrefs.SetInt( "GROUPEVENT_FIRST_CHECK", 1 );	// 初回のイベントチェック
					GameStateManager.g_nextGroupEventScene = E_HOME_GROUPEVENT_TYPE.e_NOTSET_OSHIMEN;
					if( m_managerObj == null )
					{
						GameStateManager.LoadLevel("GotoOshihen", false);
					}
					else
					{
						m_managerObj.GetComponent<BaseManager>().ChangeScene( "GotoOshihen" );
					}
		        }
				else
				{
					PlayerPrefs.SetInt( "GROUPEVENT_FIRST_CHECK", 1 );	// 初回のイベントチェック
					if( m_managerObj == null )
					{
						GameStateManager.LoadLevel("Select", false);
					}
					else
					{
						m_managerObj.GetComponent<BaseManager>().ChangeScene( "Select" );
					}
				}
			}
			else if( GameStateManager.GetTheaterStatus(1) )	// グループイベントを発生させて欲しいフラグが付いている場合
			{
				// 推しイベント目当てかどうか
				if( PlayerPrefs.HasKey( "GROUPEVENT_FIRST_CHECK" ) 	== false &&
		        	GameStateManager.GetTheaterStatus(2)			== false )
		        {
					// The GROUPEVENT_FIRST_CHECK key is written here and in the else branch, so
					// this first-time branch runs at most once until the key is deleted.
					PlayerPrefs.SetInt( "GROUPEVENT_FIRST_CHECK", 1 );	// 初回のイベントチェック
					// グループイベントが発生している場合
		        	if( GameStateManager.GetTheaterStatus(2) )
					{
						if( m_managerObj == null )
						{
							GameStateManager.LoadLevel("group_event", false);
						}
						else
						{
							m_managerObj.GetComponent<BaseManager>().ChangeScene( "group_event" );
						}
					}
					else
					{
						GameStateManager.g_nextGroupEventScene = E_HOME_GROUPEVENT_TYPE.e_SET_OSHIMEN;
						if( m_managerObj == null )
						{
							GameStateManager.LoadLevel("GotoOshihen", false);
						}
						else
						{
							m_managerObj.GetComponent<BaseManager>().ChangeScene( "GotoOshihen" );
						}
					}
		        }
				else
				{
					PlayerPrefs.SetInt( "GROUPEVENT_FIRST_CHECK", 1 );	// 初回のイベントチェック
					if( m_managerObj == null )
					{
						GameStateManager.LoadLevel("Select", false);
					}
					else
					{
						m_managerObj.GetComponent<BaseManager>().ChangeScene( "Select" );
					}
				}
			}
			else
			{
				if( m_managerObj == null )
				{
					GameStateManager.LoadLevel("Select", false);
				}
				else
				{
					m_managerObj.GetComponent<BaseManager>().ChangeScene( "Select" );
				}
			}
			// Only the routes that reach this point play the decide sound.
			SoundManager.Instance.PlaySE( SoundManager.SEName.OTHERS_SE_DECIDE );
		}
	}
	
	private void JankenButtonMessage()
	{
		if( m_menuOpenCheck )
		{
			if( m_managerObj == null )
			{
				GameStateManager.LoadLevel("gacha", false);
			}
			else
			{
				m_managerObj.GetComponent<BaseManager>().ChangeScene( "gacha" );
			}
			SoundManager.Instance.PlaySE( SoundManager.SEName.OTHERS_SE_DECIDE );
		}
	}
	
	private void EtcButtonMessage()
	{
		if( m_menuOpenCheck )
		{
			if( m_managerObj == null )
			{
				GameStateManager.LoadLevel("other_menu", false);
			}
			else
			{
				m_managerObj.GetComponent<BaseManager>().ChangeScene( "other_menu" );
			}
			SoundManager.Instance.PlaySE( SoundManager.SEName.OTHERS_SE_DECIDE );
		}
	}
	
	/// <summary>
	/// Plays the same clip forward from time 0. m_isOpenMenu asks Update to show the exclamation
	/// marks once the eMenuSelneza button is fully opaque.
	/// </summary>
	private void MenuOpenButton()
	{
		if( !m_menuOpenCheck )
		{
			m_menuAnimationObject_L.animation["global_anime_open_02"].speed = MENU_SPEED;
			m_menuAnimationObject_L.animation["global_anime_open_02"].time = 0f;
			m_menuAnimationObject_L.animation.Play();
			m_menuAnimationObject_R.animation["global_anime_open_02"].speed = MENU_SPEED;
			m_menuAnimationObject_R.animation["global_anime_open_02"].time = 0f;
			m_menuAnimationObject_R.animation.Play();
			m_menuOpenCheck = true;
			SoundManager.Instance.PlaySE( SoundManager.SEName.OTHERS_SE_DECIDE );
			
			// フラグを立てる
			m_isOpenMenu = true;
		}
	}

	/// <summary>
	/// グループ変更時にメニューを即座に閉じる
	/// </summary>
	private void GroupChangeOpenButton()
	{
		// Unlike CloseButtonMessage, this runs whatever m_menuOpenCheck is and plays no sound.
		// -MENU_SPEED * 100, which is -100 here, rewinds from the clip's end almost at once, as
		// Start does.
		m_menuAnimationObject_L.animation["global_anime_open_02"].speed = -MENU_SPEED * 100;
        m_menuAnimationObject_L.animation["global_anime_open_02"].time = m_menuAnimationObject_L.animation["global_anime_open_02"].length;
        m_menuAnimationObject_L.animation.Play();
        m_menuAnimationObject_R.animation["global_anime_open_02"].speed = -MENU_SPEED * 100;
        m_menuAnimationObject_R.animation["global_anime_open_02"].time = m_menuAnimationObject_R.animation["global_anime_open_02"].length;
        m_menuAnimationObject_R.animation.Play();
        m_menuOpenCheck = false;

        // ハーフアニバーサリーイベントのビックリマークを非表示にする処理
        if(m_selnezaExMark != null)
        {
            foreach(GameObject obj in m_selnezaExMark.GetChildren())
            {
                obj.SetActive(false);
            }
        }
	}
	
	//------------------------------------------------------------------------------------
	// 音符数を変える時の処理
	//------------------------------------------------------------------------------------
	private void HeartChangeNum()
	{
		// 現在の音符数
		int currentNum = GameStateManager.g_heartNum;
		
		// 音符数がマイナスの場合０にしておく
		if( currentNum < 0 )
		{
			currentNum = 0;
		}
		
		// 前回の音符数と同じならば処理をしない
		if( m_prevHeartNum == currentNum )
		{
			// m_prevHeartNum starts at -1, so the first call always draws. After that the
			// FindChild lookups below run only when the count changes.
			return;
		}
		
		// 前回の音符数を更新しておく
		m_prevHeartNum = currentNum;
		
		// 文字列のNumに変換
		string numToStr = currentNum.ToString();
		
		// 表示しているオブジェクトを非表示にしておく
		for( int i = 1; i <= 7; ++i )
		{
			// All seven digit slots are made transparent first, so a shorter number leaves no
			// stale digits. Slots are hidden through alpha, not SetActive.
			m_heartNumObject.transform.FindChild( "heart_point_7_" + i ).gameObject.GetComponent<UISprite>().color = new Color(1.0f, 1.0f, 1.0f, 0.0f );
		}
		
		// 音符数表示
		for( int i = 1; i <= numToStr.Length; ++i )
		{
			// 一文字ずつ取り出し
			char num = numToStr[i - 1];
			
			// 7桁目から1桁目までを使っている為逆に演算する
			int placeNum = numToStr.Length - ( i - 1 );
			
			// 文字列から取り出した数字を設定していく
			m_heartNumObject.transform.FindChild( "heart_point_7_" + placeNum ).gameObject.GetComponent<UISprite>().spriteName = "common_guage_numR_" + num;
			
			// オブジェクトを表示させる
			m_heartNumObject.transform.FindChild( "heart_point_7_" + placeNum ).gameObject.GetComponent<UISprite>().color = new Color(1.0f, 1.0f, 1.0f, 1.0f );
		}
		
		// 数字に会わせて点を表示
		if( 4 <= numToStr.Length )
		{
			// Digits are right-aligned: slot Length-(i-1) gets the i-th character, so 12345 puts 1
			// in slot 5 and 5 in slot 1. The comma after slot 3 appears from 4 digits (1,234) and
			// the one after slot 6 from 7 digits (1,234,567). The seven slots cover counts up to
			// 9,999,999.
			if( 7 <= numToStr.Length )
			{
				m_heartNumObject.transform.FindChild( "heart_point_7_3_comma" ).gameObject.SetActive( true );
				m_heartNumObject.transform.FindChild( "heart_point_7_6_comma" ).gameObject.SetActive( true );
			}
			else
			{
				m_heartNumObject.transform.FindChild( "heart_point_7_3_comma" ).gameObject.SetActive( true );
				m_heartNumObject.transform.FindChild( "heart_point_7_6_comma" ).gameObject.SetActive( false );
			}
		}
		else
		{
			m_heartNumObject.transform.FindChild( "heart_point_7_3_comma" ).gameObject.SetActive( false );
			m_heartNumObject.transform.FindChild( "heart_point_7_6_comma" ).gameObject.SetActive( false );
		}
	}
	
	//------------------------------------------------------------------------------------
	// 石数を変える時の処理
	//------------------------------------------------------------------------------------
	private void StoneChangeNum()
	{
		// 現在の石数
		int currentNum = GameStateManager.g_stoneNum;
		
		// 石数がマイナスの場合０にしておく
		if( currentNum < 0 )
		{
			currentNum = 0;
		}
		
		// 前回の石数と同じならば処理をしない
		if( m_prevStoneNum == currentNum )
		{
			return;
		}
		
		// 前回の石数を更新しておく
		m_prevStoneNum = currentNum;
		
		// 文字列のNumに変換
		string numToStr = currentNum.ToString();
		
		// 表している数を非表示にしておく
		for( int i = 1; i <= 5; ++i )
		{
			// Five slots are cleared, then digits are placed right-aligned as in HeartChangeNum.
			// For example, 350 fills slots 3, 2 and 1 with 3, 5 and 0. The display covers counts
			// up to 99,999.
			m_stoneNumObject.transform.FindChild( "crystal_point_4_" + i ).gameObject.GetComponent<UISprite>().color = new Color(1.0f, 1.0f, 1.0f, 0.0f );
		}
		
		// 石数表示
		for( int i = 1; i <= numToStr.Length; ++i )
		{
			// 一文字ずつ取り出し
			char num = numToStr[i - 1];
			
			// 5桁目から1桁目までを使っているので逆に演算する
			int placeNum = numToStr.Length - ( i - 1 );
			
			// 文字列から取り出した数字を設定していく
			m_stoneNumObject.transform.FindChild( "crystal_point_4_" + placeNum ).gameObject.GetComponent<UISprite>().spriteName = "common_guage_numR_" + num;
			
			// オブジェクトを表示させる
			m_stoneNumObject.transform.FindChild( "crystal_point_4_" + placeNum ).gameObject.GetComponent<UISprite>().color = new Color(1.0f, 1.0f, 1.0f, 1.0f );
		}
		
		// 数字に会わせて点を表示
		if( 4 <= numToStr.Length )
		{
			// This counter has only one comma, shown from 4 digits (1,000 and above).
			m_stoneNumObject.transform.FindChild( "crystal_point_4_3_comma" ).gameObject.SetActive( true );
		}
		else
		{
			m_stoneNumObject.transform.FindChild( "crystal_point_4_3_comma" ).gameObject.SetActive( false );
		}
	}
	
	//------------------------------------------------------------------------------------
	// 体力を描画する関数
	//------------------------------------------------------------------------------------
	private void LPDraw()
	{
		// 前回の体力と現在の体力が同じならば処理をしない
		if( m_prevLpNum == GameStateManager.g_lifePointNum && m_prevMaxLpNum == GameStateManager.g_lifePointMaxNum )
		{
			return;
		}
		
		// 前回の体力と最大体力を更新しておく
		m_prevLpNum = GameStateManager.g_lifePointNum;
		// Both current and maximum are cached, because a change in either one alters the text.
		m_prevMaxLpNum = GameStateManager.g_lifePointMaxNum;
		
		// 文字列のNumに変換
		string maxToStr = GameStateManager.g_lifePointMaxNum.ToString();
		string numToStr = GameStateManager.g_lifePointNum.ToString();
		
		// 表示している数を非表示にしておく
		for( int i = 1; i <= 4; ++i )
		{
			// R_ slots hold the maximum and L_ slots the current value, four each. Both are
			// cleared through alpha before redrawing.
			m_drawLPObject.transform.FindChild( "R_" + i ).gameObject.GetComponent<UISprite>().color = new Color(1.0f, 1.0f, 1.0f, 0.0f );
			m_drawLPObject.transform.FindChild( "L_" + i ).gameObject.GetComponent<UISprite>().color = new Color(1.0f, 1.0f, 1.0f, 0.0f );
		}
		
		int placeNum = 0;
		
		// 最大体力表示
		int placeNumMax = maxToStr.Length - 1;
		// Right-aligned as elsewhere: a maximum of 120 sets R_3, R_2 and R_1 to 1, 2 and 0.
		for( int i = 1; i <= maxToStr.Length; ++i )
		{
			// 一文字ずつ取り出し
			char num = maxToStr[i - 1];
			
			// 三桁目までを使っているので逆に演算する
			--placeNumMax;
			placeNum = maxToStr.Length - ( i - 1 );
			
			// 文字列から取り出した数字を設定していく
			m_drawLPObject.transform.FindChild( "R_" + placeNum ).gameObject.GetComponent<UISprite>().spriteName = "common_guage_numL_" + num;
			
			// オブジェクトを表示させる
			m_drawLPObject.transform.FindChild( "R_" + placeNum ).gameObject.GetComponent<UISprite>().color = new Color(1.0f, 1.0f, 1.0f, 1.0f );
		}
		
		// The comma on each side appears from 4 digits, so a maximum of 1000 shows 1,000.
		if( 4 <= maxToStr.Length )
		{
			m_drawLPObject.transform.FindChild( "L_5_3comma_R" ).gameObject.GetComponent<UISprite>().color = new Color(1.0f, 1.0f, 1.0f, 1.0f );
		}
		else
		{
			m_drawLPObject.transform.FindChild( "L_5_3comma_R" ).gameObject.GetComponent<UISprite>().color = new Color(1.0f, 1.0f, 1.0f, 0.0f );
		}
		
		// 体力表示
		placeNumMax = numToStr.Length - 1;
		// A current value of 85 fills L_2 and L_1 with 8 and 5, and L_3 and L_4 stay transparent
		// from the clear loop.
		for( int i = 1; i <= numToStr.Length; ++i )
		{
			// 一文字ずつ取り出し
			char num = numToStr[i - 1];
			
			// 三桁目までを使っているので逆に演算する
			placeNum = numToStr.Length - ( i - 1 );
			--placeNumMax;
			
			// 文字列から取り出した数字を設定していく
			m_drawLPObject.transform.FindChild( "L_" + placeNum ).gameObject.GetComponent<UISprite>().spriteName = "common_guage_numL_" + num;
			
			// オブジェクトを表示させる
			m_drawLPObject.transform.FindChild( "L_" + placeNum ).gameObject.GetComponent<UISprite>().color = new Color(1.0f, 1.0f, 1.0f, 1.0f );
		}
		
		if( 4 <= numToStr.Length )
		{
			m_drawLPObject.transform.FindChild( "L_5_3comma_L" ).gameObject.GetComponent<UISprite>().color = new Color(1.0f, 1.0f, 1.0f, 1.0f );
		}
		else
		{
			m_drawLPObject.transform.FindChild( "L_5_3comma_L" ).gameObject.GetComponent<UISprite>().color = new Color(1.0f, 1.0f, 1.0f, 0.0f );
		}
	}
	
	//------------------------------------------------------------------------------------
	// 経験値を描画する関数
	//------------------------------------------------------------------------------------
	private void EXPDraw()
	{
		// 前回の経験値と現在の経験値が同じならば処理をしない
		if( m_prevExpNum == GameStateManager.g_expNum && m_prevMaxExpNum == GameStateManager.g_expMaxNum )
		{
			return;
		}
		
		// 前回の経験値と最大経験値を更新しておく
		m_prevExpNum = GameStateManager.g_expNum;
		// The number shown is the experience still needed, not the current total. With a maximum
		// of 500 and a current value of 320, it draws 180 into L_5_3 to L_5_1.
		m_prevMaxExpNum = GameStateManager.g_expMaxNum;
		
		// 次のランクまでに必要な経験値
		int numToStr = GameStateManager.g_expMaxNum - GameStateManager.g_expNum;
		
		// 最大経験値がマイナスだった場合は０にしておく
		if( GameStateManager.g_expMaxNum < 0 )
		{
			// A negative maximum shows 0 instead of a difference.
			numToStr = 0;
		}
		
		// 文字列に変換
		string strNum = numToStr.ToString();
		
		// 表示している数を非表示にしておく
		for( int i = 1; i <= 6; ++i )
		{
			// Six slots cover values up to 999,999, and the single comma appears from 4 digits.
			m_drawEXPObject.transform.FindChild( "L_5_" + i ).gameObject.GetComponent<UISprite>().color = new Color(1.0f, 1.0f, 1.0f, 0.0f );
		}
		
		// 表示
		for( int i = 1; i <= strNum.Length; ++i )
		{
			// 一文字ずつ取り出し
			char num = strNum[i - 1];
			
			// 六桁目までを使っているので逆に演算する
			int placeNum = strNum.Length - ( i - 1 );
			
			// 文字列から取り出した数字を設定していく
			m_drawEXPObject.transform.FindChild( "L_5_" + placeNum ).gameObject.GetComponent<UISprite>().spriteName = "common_guage_numL_" + num;
			
			// オブジェクトを表示させる
			m_drawEXPObject.transform.FindChild( "L_5_" + placeNum ).gameObject.GetComponent<UISprite>().color = new Color(1.0f, 1.0f, 1.0f, 1.0f );
		}
		
		// 数字に会わせて点を表示
		if( 4 <= strNum.Length )
		{
			m_drawEXPObject.transform.FindChild( "L_5_3comma" ).gameObject.SetActive( true );
		}
		else
		{
			m_drawEXPObject.transform.FindChild( "L_5_3comma" ).gameObject.SetActive( false );
		}
	}
	
	//------------------------------------------------------------------------------------
	// 次の経験値を描画する関数
	//------------------------------------------------------------------------------------
	private void NextEXPDraw()
	{
	}
	
	//------------------------------------------------------------------------------------
	// 体力を回復させる処理
	//------------------------------------------------------------------------------------
	private void LPRecovery()
	{
		// 体力フレームと体力タイマーを更新しておく
		if( GameStateManager.g_lifePointMaxNum <= GameStateManager.g_lifePointNum )
		{
			// 体力フレームを更新しておく
			GameStateManager.g_lifePointFrac = GameStateManager.g_lifePointOneSecond;
		}
		else
		{
			// 前回の計測時間と現在の時間の差分だけ回復を進める
			int plusTime = Mathf.FloorToInt( Time.realtimeSinceStartup ) - Mathf.FloorToInt( GameStateManager.g_lifePointPrevTime );
			
			// Both times are floored before subtracting, so only whole-second boundaries count. A
			// previous time of 10.7 and a current time of 11.2 give 1, and the previous time then
			// becomes 11.2. While the result is 0 the previous time is left alone.
			if( 0 < plusTime )
			{
				LPUp( plusTime );
				
				// In the full branch above, g_lifePointFrac equals g_lifePointOneSecond, so
				// NextLPDraw's remaining time comes out as 0 while life is full.
				GameStateManager.g_lifePointPrevTime = Time.realtimeSinceStartup;
			}
		}
	}
	
	/// <summary>
	/// 体力を足して設定する関数
	/// </summary>
	/// <param name="plusNum">プラスで足す値</param>
	private void LPUp( int plusNum )
	{
		// At or above the maximum no time is stored: the fraction is reset to 0 and recursion
		// stops.
		if( GameStateManager.g_lifePointMaxNum <= GameStateManager.g_lifePointNum )
		{
			GameStateManager.g_lifePointFrac = 0;
			return;
		}
		
		// 貯めた時間が体力１回復に必要な時間を超えているかどうか
		if( GameStateManager.g_lifePointOneSecond <= GameStateManager.g_lifePointFrac + plusNum )
		{
			// プラスで回復するフレームをマイナスしておく
			++GameStateManager.g_lifePointNum;
			// plusNum becomes the leftover minus the interval, and the recursive call adds it to
			// the unchanged fraction. With interval 180, fraction 170 and plus 15 this gives one
			// point and plus -165; 170-165=5 is below 180, so the fraction ends at 5, which is
			// 170+15-180.
			plusNum -= GameStateManager.g_lifePointOneSecond;
			
			// マイナスしても超える場合計算し直す
			LPUp( plusNum );
		}
		else
		{
			GameStateManager.g_lifePointFrac += plusNum;
		}
	}
	
	/// <summary>
	/// Shows the time to the next point as two pairs of digits. Remaining seconds =
	/// g_lifePointOneSecond - g_lifePointFrac, and hour counts whole 60-second blocks removed from
	/// it, so 185 gives hour 3 and num 5, drawn as 03 and 05. The tens digit uses %10, so 100
	/// blocks or more wrap.
	/// </summary>
	private void NextLPDraw()
	{
		// 次の回復までの残り秒数
		int num = GameStateManager.g_lifePointOneSecond - GameStateManager.g_lifePointFrac;
		
		// 分
		int hour = 0;
		if( num != 0 )
		{
			while( true )
			{
				if( 60 <= num )
				{
					++hour;
					num -= 60;
				}
				else
				{
					break;
				}
			}
		}
		
		// 分表示を行う
		int drawNum = ( hour / 10 ) % 10;
		// T_4 and T_3 hold the tens and units of hour, and T_2 and T_1 those of the remaining
		// seconds.
		m_drawNextLPObject.transform.FindChild( "T_4" ).gameObject.GetComponent<UISprite>().spriteName = "common_guage_count_" + drawNum;
		m_drawNextLPObject.transform.FindChild( "T_3" ).gameObject.GetComponent<UISprite>().spriteName = "common_guage_count_" + ( hour % 10 );
		
		drawNum = ( num / 10 ) % 10;
		m_drawNextLPObject.transform.FindChild( "T_2" ).gameObject.GetComponent<UISprite>().spriteName = "common_guage_count_" + drawNum;
		m_drawNextLPObject.transform.FindChild( "T_1" ).gameObject.GetComponent<UISprite>().spriteName = "common_guage_count_" + ( num % 10 );
	}
	
	//------------------------------------------------------------------------------------
	// 経験値のゲージを操作する関数
	//------------------------------------------------------------------------------------
	private void EXPGaugeChange()
	{
		// A negative maximum or current value leaves the gauge empty. Otherwise fillAmount is
		// current/maximum, so 320/500 gives 0.64.
		if( GameStateManager.g_expMaxNum < 0 )
		{
			m_gaugeEXPObject.GetComponent<UISprite>().fillAmount = 0;
			return;
		}
		
		if( GameStateManager.g_expNum < 0 )
		{
			m_gaugeEXPObject.GetComponent<UISprite>().fillAmount = 0;
			return;
		}
		
		// 現在の経験値と最大経験値から割合を出しておく(計算の時float型で扱っていない為キャストしておく)
		float currentRate = (float)GameStateManager.g_expNum / (float)GameStateManager.g_expMaxNum;
		
		// ゲージのアニメーションをセット
		m_gaugeEXPObject.GetComponent<UISprite>().fillAmount = currentRate;
	}
	//------------------------------------------------------------------------------------
	// 体力のゲージを操作する関数
	//------------------------------------------------------------------------------------
	private void LPGaugeChange()
	{
		// 描画中の体力を現在の体力に近づける
		if( m_drawLpPoint < GameStateManager.g_lifePointNum )
		{
			// 描画用の体力を足す
			m_drawLpPoint += (int)( Time.deltaTime * 100.0f );
			
			// 体力を越えてしまう場合は現在の体力にしておく
			if( GameStateManager.g_lifePointNum < m_drawLpPoint )
			{
				// m_drawLpPoint moves toward the real life value by (int)(deltaTime*100) per
				// frame, about 1 point a frame at 60 fps, and is clamped so it does not pass the
				// target. The gauge therefore fills or drains gradually.
				m_drawLpPoint = GameStateManager.g_lifePointNum;
			}
		}
		else if( GameStateManager.g_lifePointNum < m_drawLpPoint )
		{
			// 描画用の体力を引く
			m_drawLpPoint -= (int)( Time.deltaTime * 100.0f );
			
			// 体力を下回ってしまう場合は現在の体力にしておく
			if( m_drawLpPoint < GameStateManager.g_lifePointNum )
			{
				m_drawLpPoint = GameStateManager.g_lifePointNum;
			}
		}
		
		if( GameStateManager.g_lifePointMaxNum < 0 )
		{
			m_gaugeEXPObject.GetComponent<UISprite>().fillAmount = 0;
			return;
		}
		
		// マイナスになっていた場合0にしておく
		if( m_drawLpPoint < 0 )
		{
			m_gaugeEXPObject.GetComponent<UISprite>().fillAmount = 0;
			return;
		}
		
		// 描画中の体力と最大体力から割合を出しておく(計算の時float型で扱っていない為キャストしておく)
		float currentRate = (float)m_drawLpPoint / (float)GameStateManager.g_lifePointMaxNum;
		
		// ゲージのアニメーションをセット
		m_gaugeLPObject.GetComponent<UISprite>().fillAmount = currentRate;
	}
	
	/// <summary>
	/// 会員ランクを描画する関数
	/// </summary>
	private void DrawUserRank()
	{
		// 前回の会員ランクと同じならば処理を行わない
		if( m_prevUserRank == GameStateManager.g_userRank )
		{
			return;
		}
		
		// Only three digits are drawn. Rank 57 gives 0, 5 and 7, and any thousands digit is
		// dropped, so 1234 shows 234.
		m_prevUserRank = GameStateManager.g_userRank ;

		// 会員ランクの十の位を計算
		int take2 = ( GameStateManager.g_userRank / 10 ) % 10 ;

		// 会員ランクの百の位を計算
		int take3 = ( GameStateManager.g_userRank / 100 ) % 10 ;

		// それぞれに画像をセット
		m_userRankObject_100.GetComponent<UISprite>().spriteName = "common_guage_rank_" + take3.ToString() ;
		m_userRankObject_10.GetComponent<UISprite>().spriteName = "common_guage_rank_" + take2.ToString() ;
		m_userRankObject_1.GetComponent<UISprite>().spriteName = "common_guage_rank_" + ( GameStateManager.g_userRank % 10 ) ;
	}
	
	/// <summary>
	/// 管理するオブジェクトをセットする関数
	/// </summary>
	public void SetManagerObject( GameObject obj )
	{
		// Once this is set, the scene buttons ask this object's BaseManager to change scene
		// instead of calling GameStateManager.LoadLevel.
		m_managerObj = obj;
	}
	
	/// <summary>
	/// 体力の描画が終わったかどうかをチェックする関数
	/// </summary>
	/// <returns><c>true</c> 終わっている <c>false</c> 終わっていない</returns>
	public bool DrawLpIsEnd()
	{
		// True once the animated gauge value in m_drawLpPoint has caught up with g_lifePointNum in
		// LPGaugeChange.
		if( m_drawLpPoint == GameStateManager.g_lifePointNum )
		{
			return true;
		}
		
		return false;
	}

    /// <summary>
    /// Replaces the menu launcher with the return button while the group change selection is shown.
    /// On HomeMenu the home button is also hidden.
    /// </summary>
    public void StartGroupChangeSelect()
    {
        m_menuLauncherObj.SetActive( false );
        m_returnButtonObj.SetActive( true );
        m_decideButtonObj.SetActive( false );
        m_commonPivotObj.SetActive( true );

        if( Application.loadedLevelName == "HomeMenu" )
        {
            m_homeButtonObj.SetActive( false );
        }
    }

    /// <summary>
    /// Restores the launcher. m_commonPivotObj is hidden again only on HomeMenu, and the return,
    /// decide and home buttons are left as they are.
    /// </summary>
    public void CloseGroupChangeSelect()
    {
        m_menuLauncherObj.SetActive( true );

        if( Application.loadedLevelName == "HomeMenu" )
        {
            m_commonPivotObj.SetActive( false );
        }
    }

    /// <summary>
    /// Maps g_selectedGroup to an index from 0 to 3. BgFiles[index] is put before the sprite names,
    /// and BtnFiles[index] after the group change button's name. A group not listed in the switch
    /// keeps index 0.
    /// </summary>
    public void ChangeGroupBg()
    {
        string[] BgFiles = new string[]
        {
            "",
            "ske_",
            "nmb_",
            "hkt_",
            "",
        };

        string[] BtnFiles = new string[]
        {
            "",
            "_ske",
            "_nmb",
            "_hkt",
            "",
        };

     
        int type = 0;

        switch(GameStateManager.g_selectedGroup)
        {
            case SELECTED_GROUP.SELECTED_GROUP_AKB:
                type = 0;
                break;
            case SELECTED_GROUP.SELECTED_GROUP_SKE:
                type = 1;
                break;
            case SELECTED_GROUP.SELECTED_GROUP_NMB:
                type = 2;
                break;
            case SELECTED_GROUP.SELECTED_GROUP_HKT:
                type = 3;
                break;
        }

        // Menu button sprites are renamed only when one of the two common UI roots exists in the
        // scene. A GameObject converts to false when Find returns null.
        if( GameObject.Find( "UI Root (2D)_common" ) || GameObject.Find( "UI Root (2D)_shop_common" ) )
        {
            GameObject target = null;
            // When an array entry is named gray_out, the sprite is set on the named sibling under
            // the same parent instead of on the entry itself. This needs m_menuButton to hold at
            // least five entries in MenuButtonGroup order.
            if(m_menuButton[(int)MenuButtonGroup.eMenuLive].name == "gray_out" )
            {
                target = m_menuButton[(int)MenuButtonGroup.eMenuLive].transform.parent.FindChild("global_btn_live").gameObject;
            }
		    else
            {
                target = m_menuButton[(int)MenuButtonGroup.eMenuLive];
            }
		    target.GetComponent<UISprite>().spriteName = BgFiles[type] + "common_gnav_btn_live";

		    if(m_menuButton[(int)MenuButtonGroup.eMenuMember].name == "gray_out" )
            {
                target = m_menuButton[(int)MenuButtonGroup.eMenuMember].transform.parent.FindChild("global_btn_member").gameObject;
            }
		    else
            {
                target = m_menuButton[(int)MenuButtonGroup.eMenuMember];
            }
		    target.GetComponent<UISprite>().spriteName = BgFiles[type] + "common_gnav_btn_member";

		    if(m_menuButton[(int)MenuButtonGroup.eMenuLesson].name == "gray_out" )
            {
                target = m_menuButton[(int)MenuButtonGroup.eMenuLesson].transform.parent.FindChild("global_btn_lesson").gameObject;
            }
		    else
            {
                target = m_menuButton[(int)MenuButtonGroup.eMenuLesson];
            }
		    target.GetComponent<UISprite>().spriteName = BgFiles[type] + "common_gnav_btn_lesson";

		    if(m_menuButton[(int)MenuButtonGroup.eMenuSelneza].name == "gray_out" )
            {
                target = m_menuButton[(int)MenuButtonGroup.eMenuSelneza].transform.parent.FindChild("global_btn_janken").gameObject;
            }
		    else
            {
                target = m_menuButton[(int)MenuButtonGroup.eMenuSelneza];
            }
		    target.GetComponent<UISprite>().spriteName = BgFiles[type] + "common_gnav_btn_gacha";

		    if(m_menuButton[(int)MenuButtonGroup.eMenuHeart].name == "gray_out" )
            {
                target = m_menuButton[(int)MenuButtonGroup.eMenuHeart].transform.parent.FindChild("global_btn_etc").gameObject;
            }
		    else
            {
                target = m_menuButton[(int)MenuButtonGroup.eMenuHeart];
            }
		    target.GetComponent<UISprite>().spriteName = BgFiles[type] + "common_gnav_btn_heart";
        }

		

		// Each image is renamed only if it has a UISprite. Of these four objects, m_backLogoImage
		// is the only one also checked for null.
		if( m_backGroudImage.GetComponent<UISprite>() )
		{
			m_backGroudImage.GetComponent<UISprite>().spriteName = BgFiles[type] + "common_gnav_BG_01";
		}

		if( m_commonTopUI.GetComponent<UISprite>() )
		{
			m_commonTopUI.GetComponent<UISprite>().spriteName = BgFiles[type] + "common_top_BG_01";
		}

		if( m_backLogoImage != null && m_backLogoImage.GetComponent<UISprite>() )
		{
			m_backLogoImage.GetComponent<UISprite>().spriteName = BgFiles[type] + "common_BG_02_txt";
		}

		if( m_groupChangeBtnImage.GetComponent<UISprite>() )
		{
			m_groupChangeBtnImage.GetComponent<UISprite>().spriteName = "home_btn_group_change" + BtnFiles[type];
		}
    }

    /// <summary>
    /// Shows the small group change button only in the listed scenes and only while
    /// g_DispChangeGroupBtn is true; in any other scene it is hidden. Update calls this every
    /// frame, so a change to the flag takes effect on the next frame.
    /// </summary>
    private void DispChangeGroupBtn()
    {
        switch( Application.loadedLevelName )
        {
            case "MailBox":
            case "theme":
            case "Select":
            case "member_menu":
            case "CharacterList":
            case "Unit":
            case "protectChara":
            case "byeChara":
            case "zukan":
            case "Lesson":
            case "gacha":
            case "other_menu":
            case "MyPage":
            case "badgelist":
            case "Friend":

                if( GameStateManager.g_DispChangeGroupBtn )
                {
                    m_SmallGroupChangeBtn.SetActive( true );
                }
                else
                {
                    m_SmallGroupChangeBtn.SetActive( false );
                }

                break;
            default:

                m_SmallGroupChangeBtn.SetActive( false );

                break;
        }
    }
};
