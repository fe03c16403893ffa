/*
 * Runs the gacha menu screen as a per-frame state machine: Update calls UpdateStep for the current
 * enGachaPageStep, then clears the one-frame input flags that the button handlers set. Starting
 * from enGetGroupChangeNW, the steps chain server requests for the janken, selneza, ticket,
 * special ticket, point exchange and memorial banner data. Each reply appends page objects to
 * m_pageObj, with the object to animate at the same index in m_pageAnim, and records where each
 * kind begins in m_pageList. After the starting page is chosen and the announcements are shown,
 * the screen rests in enWaitPushButton. From there, button flags lead to confirmation popups,
 * ticket exchanges, character detail views, web views, page turns, or OutScene, which plays the
 * out-animations before the next scene loads; a group change destroys the built pages and restarts
 * the request chain.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class GachaPageManager : BaseManager {
	/// <summary>
	/// Caps how many ticket item objects exist at once; the ticket list is paged in blocks of this
	/// size, so 45 items give Ceil(45/20) = 3 pages.
	/// </summary>
	private const int scTicketListNum = 20;	// チケット交換アイテムの最大表示数
	
	// ジャンケンガシャ関係変数
	public GameObject[] m_ActiveOff;
	public GameObject m_shopPref;
	public GameObject m_ticketConfirmWindow;	// チケット交換確認ウィンドウ
	public GameObject m_ticketGrid;		// チケット交換物表示ができるグリッド
	public GameObject m_ticketPref;		// チケット交換プレハブ
	/// <summary>
	/// Set by a long tap on a special ticket item and cleared at the end of every Update, so it
	/// only ever holds the tap from the current frame.
	/// </summary>
	private GameObject m_choiceCharaObj;

	public UIDraggablePanel m_ticketDraggablePanel;

	/// <summary>
	/// Ticket kind of the exchange in progress, set by the normal or special push handler and
	/// passed to the exchange API and the result getters; m_currencyID below is only assigned on
	/// special ticket pushes.
	/// </summary>
	private ETicketType		m_ticketType;
	private int				m_currencyID;

	public GameObject		m_UiRoot;
	/// <summary>
	/// Shop instance opened after the player agrees to buy stones; enWaitShopping treats its
	/// deactivation as the shop closing and destroys it.
	/// </summary>
	private GameObject		m_shopObjectInstance;

	/// <summary>
	/// ガチャページ遷移タイトルステップ
	/// </summary>
	public enum enGachaPageStep
	{
		/// <summary>
		/// With the default value 0 the screen begins at the group change request. The declaration
		/// order is not the run order: enInit leads to the janken requests, which come before
		/// enWaitGachaInfoAPI.
		/// </summary>
		enGetGroupChangeNW = 0,
		enWaitGroupChangeNW,
		enInit,					// 初期化(アクセス前)
		enWaitGachaInfoAPI,		// サーバ情報待ち
		enWaitJankenListAPI,	// サーバ情報待ち
		enWaitJankenInfoAPI,	// サーバ情報待ち
		enWaitTicketListAPI,	// サーバ情報待ち
		enWaitSpecialTicketListAPI,	// サーバ情報待ち
		enWaitSpecialTicketCharaDetail,		// 特別交換券キャラ詳細表示待ち
		enWaitPointExchangeAPI, //ポイント交換のバナー取得待ち
		enWaitMemorialShopBanner,	// メモリアルショップバナー情報取得待ち
		enWaitTutorial,			// チュートリアル終了待ち
		enWaitAnnounceAPI,		// お知らせAPI情報待ち
		enWaitAnnounceView,		// お知らせ表示
		enWaitPushButton,		// ボタン選択待ち
		enWaitAnimation,
		enWaitTicketTutorial,	// チケットチュートリアル終了待ち
		enWaitGachaYasNo,
		enWaitKakinYasNo,
		enWaitShopping,
		enWaitJankenErrPopup,
		enWaitTicketErrPopup,
		enWaitTicketConfirm,
		enWaitTicketKoukanAPI,
		enWaitTicketKoukanDeteil,
		enWaitTicketKoukanDirection,
		enWaitTicketPopUp,
		enWaitOutAnimation,
		enWaitWebview,
		enGroupSelect,			// グループ選択画面
		enChangeGroup,			// グループ選択画面からの戻し
		enCreateAssetAnnounce,  // アセットお知らせ作成
		enWaitAssetAnnounce,    // アセットお知らせ情報待ち
		enWaitAssetAnimationAnnounce,	// アセットお知らせアニメーション
		enWaitThisManager,		//このマネージャとは別の挙動待ち
		enWaitPopupList,		//ポップアップリスト表示処理
		enWaitCharaDetail,		// キャラ詳細表示
		enWaitNewCharaDetail,		// 新規キャラ詳細表示
	}

	// ガチャページデータ
	public List<GameObject> m_pageObj = new List<GameObject>();				// ページオブジェクト
	/// <summary>
	/// Parallel to m_pageObj: index i holds the object whose AnimationController slides page i,
	/// which is the page itself for janken and selneza pages and a child animation object for
	/// special ticket, point exchange and banner pages.
	/// </summary>
	public List<GameObject> m_pageAnim = new List<GameObject>();			// ページアニメーション
	/// <summary>
	/// Indexed by enPageType; each slot stores the m_pageObj index where that kind of page begins,
	/// taken as the page count just before its pages are added. Example: one janken page, then two
	/// selneza pages gives slot 0 = 0, slot 1 = 1 and a ticket start of 3. Slot 4 becomes -1 when
	/// no point exchange page is built.
	/// </summary>
	private int[] m_pageList =  { 0, 1, 2, 3, 4, 5 };	// ページの位置
	/// <summary>
	/// Animation objects to play when leaving the scene; every add is guarded by Contains so an
	/// object that is rebuilt or reused is listed once.
	/// </summary>
	public List<GameObject> m_outAnimObjects = new List<GameObject>();

// Menu_GAChA用変数
/// <summary>
/// タイトルページタブ。
/// </summary>
	public enum enGachaType
	{
		/// <summary>
		/// These numeric values are compared directly with the server's selnezaType and
		/// m_selnezaType integers, so their order and values matter.
		/// </summary>
		enNone = 0,		// ボタン未選択
		enSelneza,			// 打診ガシャボタン
		en10RenSelneza,	// 10連ガシャボタン
		enJanken,		// ジャンケンボタン
	}

	private enum enPageType
	{
		/// <summary>
		/// Used as indexes into m_pageList, so each value must stay below its length of six.
		/// </summary>
		enJanken = 0,	// ジャンケンページ
		enSelneza = 1,		// ガシャページ
		enTicket = 2,	// チケットページ
		enSpecialTicket = 3,	// 特別交換券ページ
		enPointExchange = 4,	// ポイント交換券ページ
		enMemorialBanner = 5,	// メモリアルバナーページ
	}
	private enum EPageID
	{
		/// <summary>
		/// Same numbering as the first four enPageType values; used when choosing the starting page
		/// from the first-state global.
		/// </summary>
		eJANKEN = 0,
		eSELNEZA = 1,
		eTICKET = 2,
		eSPECIAL_TICKET = 3,

	}

	public enum ETicketType
	{
		/// <summary>
		/// Selects which exchange result the network manager reports and which out-of-tickets
		/// message is shown.
		/// </summary>
		eNORMAL = 0,		// 通常チケット
		eSPECIAL,			// 特別チケット
	}
	
	// 特別交換用
	public int m_SpecialTicketPageNum = 1;

    /// <summary>
    /// One-frame flag set by PressReturn and read by several wait steps, such as the character
    /// detail views.
    /// </summary>
    bool m_pushreturn;

	/// <summary>
	/// Current state of the screen; public methods such as IsCanPush, ChangeScene and PushBanner
	/// check it so input only acts in the steps that allow it.
	/// </summary>
	public enGachaPageStep				m_step;					// ガチャページのステップ情報
	private GameObject					m_pushTicketButton;
	private GameObject					m_pushSpecialTicketButton;
	private bool						m_pushLeft;
	private bool						m_pushRight;
	/// <summary>
	/// Index into m_pageObj and m_pageAnim of the page on screen; page turns wrap it from the last
	/// page to 0 and back.
	/// </summary>
	public int							m_pageNum;
	/// <summary>
	/// m_pushedGachaButton is cleared each frame, so the press is copied into m_choicedGachaButton,
	/// which stays set through the confirmation popup, the shop and the reopened popup.
	/// </summary>
	private enGachaType					m_pushedGachaButton;
	private enGachaType					m_choicedGachaButton;
	/// <summary>
	/// The page being left during a page turn; it is hidden only after the new page's animation
	/// ends.
	/// </summary>
	private GameObject					m_prevPage;
	public GameObject					m_SelnezaBunner;
	public GameObject					m_JankenBunner;
	public GameObject					m_TicketBunner;
	public GameObject					m_commonObj;
	public string						m_nextSceneName;
	public GameObject					m_CharaDeteil;
	public CharaGetDirection			m_getDirection;
	public GameObject					m_WebViewEventObj;
	private GameObject					m_webView;
	/// <summary>
	/// Zero-based current ticket list page and the total page count; the label shows page + 1.
	/// </summary>
	private int 						m_ticketListPage;
	private int 						m_ticketListPageMax;
	public GameObject					m_ticketScrollReseter;
	/// <summary>
	/// Fixed-size pool of scTicketListNum ticket item objects that paging refills instead of
	/// recreating.
	/// </summary>
	private GameObject[]				m_ticketItems;					// チケット交換アイテムオブジェクト
	public UIButton						m_ticketListPrev;
	public UIButton						m_ticketListNext;
	public UILabel						m_ticketListPageNum;
	public GameObject					m_arrowObject;

	public GameObject					m_selnezaParentObject;
	public GameObject					m_jankenParentObject;
	public GameObject					m_ticketParentObject;
	
	public GameObject					m_ticketAnim;
	public GameObject					m_Anchor;

	// ポイント交換機関
	public GameObject					m_pointExchangePrefab;
	public GameObject					m_pointExchangeObject;

	// 特別交換券ページ変数
	private GameObject m_SpecialTicketObj;		//グループチェンジ前のWindowをいれておくオブジェクト。リストに重複で入ってしまうため。
	private GameObject m_SpecialTicketAnim;
	public GameObject m_SpecialTicketPagePrefab;
	/// <summary>
	/// One instance per special ticket page built in enWaitSpecialTicketListAPI; ClearPageList sets
	/// it to null.
	/// </summary>
	public GameObject[] m_SpecialTicketPage;

	// グループ画像
	public UISprite[]					m_windowObj;
	
	/// <summary>
	/// Cursor markers hidden for the selneza first state and whenever there is at most one page to
	/// turn to.
	/// </summary>
	public GameObject[]					m_gachaCursol;
	
	// グループチェンジマネージャー
	public GameObject					m_groupChangeManager;
	public GameObject					m_groupChangeUI;
	public GameObject					m_groupChangeButton;

	public GameObject					m_announce;			// お知らせ
	/// <summary>
	/// Index of the next web announcement to show; it advances by one each time an announcement
	/// opens.
	/// </summary>
	private int							m_announceCount;	// お知らせカウント

	// メモリアルバナー
	public GameObject m_memorialShopBtn;
	public GameObject m_memorialShopBanner;

	// アセットお知らせ
	public GameObject					m_assetAnnounce;
	public GameObject					m_assetAnnouncePrefab;
	/// <summary>
	/// One object per asset announcement URL; m_assetAnnouncePage below indexes it and wraps at
	/// both ends.
	/// </summary>
	public GameObject[]					m_assetAnnounceObj;
	public GameObject					m_assetAnnounceCreatePos;
	public int 							m_assetAnnouncePage;
	public GameObject					m_assetAnnounceLeftBtn;
	public GameObject					m_assetAnnounceRightBtn;

	// ショップ遷移用
	public BoxCollider					m_shopBtnCollider;
	// キャラ画面終了時のアクション登録用
	private System.Action m_didEndCharaDetail;

	/// <summary>
	/// Hides the listed objects and the UI root until the request steps have built the pages, sets
	/// the header texts, and picks the window frame sprites for the selected group.
	/// </summary>
	void Start() {
		foreach (GameObject obj in m_ActiveOff ) {
			obj.SetActive(false);
		}
		m_memorialShopBtn.SetActive(false);
		m_UiRoot.SetActive(false);

        m_pageNum = 0;

        GameStateManager.SetPageTitle(SystemGlobalText.Instance.GetText(SystemGlobalText.GAME_INFO.MENU_TITLE_GACHA));
        GameStateManager.SetBottomMessage(SystemGlobalText.Instance.GetText(SystemGlobalText.GAME_INFO.MENU_CONFIRM_STATUS));

		// Cleared here so the lists only ever hold pages added by the request steps.
		m_pageObj.Clear();
		m_pageAnim.Clear();

		m_CharaDeteil.SetActive(false);

		// Window色変更
		string[] windowSprite = 
			{ 
				"akb_",
				"ske_",
				"nmb_",
				"hkt_",
				""
			};
		
		// A group not matched in the switch keeps index 0.
		int AspriteId = 0;
		
		switch( GameStateManager.g_selectedGroup ){
		case SELECTED_GROUP.SELECTED_GROUP_AKB:
			AspriteId = 0;
			break;
		case SELECTED_GROUP.SELECTED_GROUP_SKE:
			AspriteId = 1;
			break;
		case SELECTED_GROUP.SELECTED_GROUP_NMB:
			AspriteId = 2;
			break;
		case SELECTED_GROUP.SELECTED_GROUP_HKT:
			AspriteId = 3;
			break;
		}
		// The sprite name is the group prefix plus a base name; for example, index 1 gives the
		// second prefix followed by "dasstop_win_top".
		m_windowObj[0].spriteName = windowSprite[AspriteId] + "dasstop_win_top";
		m_windowObj[1].spriteName = windowSprite[AspriteId] + "dasstop_win_bottom";
		
	}
	
	/// <summary>
	/// UpdateStep runs before the flags are cleared, so a press set by a UI callback since the last
	/// frame is seen by exactly one step update; if a step ignores it, the press is discarded
	/// instead of firing later in another step.
	/// </summary>
	void Update() {

		// ステップに応じた動作を行う。
		UpdateStep();

		// 前フレームで利用したフラグをFALSEに設定する
		m_pushreturn = false;
		m_pushLeft = false;
		m_pushRight = false;
		m_pushedGachaButton = enGachaType.enNone;
		m_pushTicketButton = null;
		m_pushSpecialTicketButton = null;
		m_choiceCharaObj = null;
	}

////////////// ステップ用関数 /////////////////

	///<summary>
	///現在のステップに応じた処理
	///</summary>
	private void UpdateStep(){ 
		// グループ選択ボタンの表示非表示設定
		if(GameStateManager.g_DispChangeGroupBtn){
			// Only when the global flag allows the button at all: it is hidden while the group
			// select screen is open and shown in every other step.
			if (m_step == enGachaPageStep.enGroupSelect) {
				m_groupChangeButton.SetActive (false);
			}else{
				m_groupChangeButton.SetActive(true);
			}
		}

	////// アクセス関連 /////
		
		switch (m_step) {
			
		// グループチェンジAPIアクセス開始
		case enGachaPageStep.enGetGroupChangeNW:
			// Starts the chain of server requests; each later wait step polls its manager's
			// IsAccessEnd before it reads the results and requests the next set of data.
			GroupChange_NW_Manager.GetInst().RequestAccsessChangeGroupFirst();
			m_step = enGachaPageStep.enWaitGroupChangeNW;
			break;
			
		// グループチェンジAPIアクセス待ち
		case enGachaPageStep.enWaitGroupChangeNW:
			if(GroupChange_NW_Manager.GetInst().IsAccessEnd())
			{
				m_step = enGachaPageStep.enInit;
			}
			break;

		// ジャンケン情報取得
		case enGachaPageStep.enInit:
			// The janken score is requested first; its totals are passed to every janken page once
			// the janken list arrives.
			JankenGacha_NW_Manager.GetInst().JankenScore();

            m_step = enGachaPageStep.enWaitJankenListAPI;

			break;

		// ジャンケン情報待ち
		case enGachaPageStep.enWaitJankenListAPI:
			// 通信中チェック
			if (JankenGacha_NW_Manager.GetInst().IsAccessEnd()) {
				// ガシャ情報取得
				GachaMenu_NW_Manager.GetInst().RequestJankenListAPI( (int)GameStateManager.g_selectedGroup );

		        m_step = enGachaPageStep.enWaitJankenInfoAPI;
			}

			break;

		// ジャンケン情報待ち
		case enGachaPageStep.enWaitJankenInfoAPI:
            if (GachaMenu_NW_Manager.GetInst().IsAccessEnd())
            {
				// ページリスト初期値
				// ジャンケン
				m_pageList[0] = m_pageObj.Count;

				// Every janken entry goes into the one shared janken parent object with its index
				// i, so however many entries there are, they form a single page.
				for (int i = 0;i < GachaMenu_NW_Manager.GetInst ().GetJankenPageInfo ().Length;i++) {
					// ジャンケンマネージャーにデータを送る
					m_jankenParentObject.GetComponent<JankenParentManager>().JankenCreater(
						JankenGacha_NW_Manager.GetInst ().GetJankenScoreResult ().m_totalWin,
						JankenGacha_NW_Manager.GetInst ().GetJankenScoreResult ().m_maxWin,
						GachaMenu_NW_Manager.GetInst ().GetJankenPageInfo()[i].m_useStone,
						GachaMenu_NW_Manager.GetInst ().GetJankenPageInfo()[i].m_bannerURL,
						gameObject.GetComponent<GachaPageManager>(),
						GachaMenu_NW_Manager.GetInst ().GetJankenPageInfo()[i].m_jankenType,
						GachaMenu_NW_Manager.GetInst ().GetJankenPageInfo()[i].m_webUrl,
						i);
				}

				// The shared parent becomes a page only when at least one janken entry exists;
				// otherwise the slot still records the index the next page will take.
				if (GachaMenu_NW_Manager.GetInst ().GetJankenPageInfo ().Length > 0) {
					m_pageObj.Add (m_jankenParentObject);
					m_pageAnim.Add (m_jankenParentObject);
					if (!m_outAnimObjects.Contains (m_jankenParentObject)) {
						m_outAnimObjects.Add (m_jankenParentObject);
					}
				}

				// ガシャ打診情報取得
				GachaMenu_NW_Manager.GetInst().RequestGachaListAPI( (int)GameStateManager.g_selectedGroup );

		        m_step = enGachaPageStep.enWaitGachaInfoAPI;
            }
			break;

		// ガシャ情報待ち
		case enGachaPageStep.enWaitGachaInfoAPI:
            if (GachaMenu_NW_Manager.GetInst().IsAccessEnd())
            {
				// ページリスト初期値
				// 打診
				m_pageList[1] = m_pageObj.Count;

				if (GachaMenu_NW_Manager.GetInst().GetSelnezaPageInfoList().Count > 0) {

					List<GameObject> selnezaParentList = new List<GameObject> ();
					for (int i = 0; i < GachaMenu_NW_Manager.GetInst().GetSelnezaPageInfoList().Count; i++) {
						// Entries of the plain selneza type hide the cursor markers when the
						// screen opens in the none or selneza first state.
						if (GachaMenu_NW_Manager.GetInst ().GetSelnezaPageInfoList () [i].selnezaType == (int)enGachaType.enSelneza) {
							// 打診初期終了時に表示するガシャマークのリセット
							if (GameStateManager.g_gachaFirstState == EGACHA_FIRST_STATE.e_NONE
								|| GameStateManager.g_gachaFirstState == EGACHA_FIRST_STATE.e_SELNEZA)
							{
								foreach(GameObject g in m_gachaCursol)
								{
									g.SetActive(false);
								}
							}
						}

						// m_selnezaPos chooses which parent page an entry joins; the loop creates
						// parents until the list reaches that position, so positions 0 and 2
						// create three parents even if none lands on 1.
						int selnezaParentPos = GachaMenu_NW_Manager.GetInst ().GetSelnezaPageInfoList () [i].m_selnezaPos;
						// New parents are instances of the selneza prefab placed under the anchor
						// with unit scale and zero position.
						while (selnezaParentList.Count <= selnezaParentPos) {
							//打診ページを作ります。
							//打診ページそのものを作り、その後打診マネージャーに値を入れることでページ生成を行う。
							
							//打診ページを作り、フロアを作る
							var newPage = GameObject.Instantiate(m_selnezaParentObject) as GameObject;
							//リストの項目をmenuのフロアに設定し、
							newPage.transform.parent = m_Anchor.transform;
							//transform関連を初期化
							//ローカル座標1
							newPage.transform.localScale = Vector3.one;;
							newPage.transform.localPosition = Vector3.zero;

							//リストに追加
							selnezaParentList.Add(newPage);
						}
						//打診マネージャーにデータを送る
						selnezaParentList [selnezaParentPos].GetComponent<SelnezaParentManager> ().SelnezaCreater (GachaMenu_NW_Manager.GetInst ().GetSelnezaPageInfoList () [i], gameObject.GetComponent<GachaPageManager> ());					
					}

					// Parents that received no entries are destroyed, so a skipped position leaves
					// no empty page; the remaining parents are added in position order.
					int selnezaParentCnt = 0;
					foreach (GameObject g in selnezaParentList) {
						if (g.GetComponent<SelnezaParentManager> ().GetLength () >= 1) {
							m_pageObj.Add (g);
							m_pageAnim.Add (g);
							if (!m_outAnimObjects.Contains (g)) {
								m_outAnimObjects.Add (g);
							}
							selnezaParentCnt++;
						} else {
							Destroy (g);
						}
					}

					// Clamps the saved selneza page number to the pages actually built; with 2
					// pages and a saved value of 5 it becomes 1, and with no pages it becomes -1,
					// which the later clamp raises to 0.
					if (GameStateManager.g_gachaFirstState == EGACHA_FIRST_STATE.e_SELNEZA) {
						if (GameStateManager.g_gachaPagenum >= selnezaParentCnt) {
							GameStateManager.g_gachaPagenum = selnezaParentCnt - 1;
						}
					}
				}

				// チケット交換情報取得
				GachaMenu_NW_Manager.GetInst().RequestTicketItemListAPI( (int)GameStateManager.g_selectedGroup );
		        m_step = enGachaPageStep.enWaitTicketListAPI;
            }
			break;

		// チケット交換情報待ち
		case enGachaPageStep.enWaitTicketListAPI:
            if (GachaMenu_NW_Manager.GetInst().IsAccessEnd())
            {
				// アイテム生成
				CreateTicketItem();

				// Loads the ticket banner texture from the server URL through an added
				// AttachAssetBundleTexture component.
				if (m_TicketBunner != null) {
                    gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo(m_TicketBunner.GetComponent<UITexture>(), GachaMenu_NW_Manager.GetInst().GetTicketBannerURL(), true);
				}

				// 特別交換チケット情報取得
				GachaMenu_NW_Manager.GetInst().RequestSpecialTicketItemListAPI((int)GameStateManager.g_selectedGroup);
				m_step = enGachaPageStep.enWaitSpecialTicketListAPI;
            }
			break;

		// 特別交換チケット情報取得待ち
		case enGachaPageStep.enWaitSpecialTicketListAPI:
            if (GachaMenu_NW_Manager.GetInst().IsAccessEnd())
            {
				// Number of special ticket pages the server reports; pages are only built below
				// when display is also enabled.
				int ticketCnt = GachaMenu_NW_Manager.GetInst().GetSpecialTicketPageNum();

				// Recorded even when no special pages are built, in which case it equals the index
				// of the next page added.
				m_pageList[3] = m_pageObj.Count;
				
				// When the pages are skipped, the count drops to 0 so the later clamp, the count
				// refresh after an exchange and the page setup loops all see no pages.
				if(GachaMenu_NW_Manager.GetInst().GetSpecialTicketDisp()
				   && (ticketCnt > 0))
				{
					m_SpecialTicketPageNum = ticketCnt;
					m_SpecialTicketPage = new GameObject[m_SpecialTicketPageNum];
					// The first loop creates every page under the UI root camera and registers it
					// and its animation object; Init runs in a second loop only after all pages
					// exist, giving each page this manager and its index.
					for (int i = 0; i < m_SpecialTicketPageNum; i++)
					{
						
						m_SpecialTicketPage[i] = GameObject.Instantiate (m_SpecialTicketPagePrefab) as GameObject;
						m_SpecialTicketPage[i].transform.parent = m_UiRoot.transform.FindChild ("Camera");
						m_SpecialTicketPage[i].transform.localScale = Vector3.one;
						m_SpecialTicketPage[i].transform.localPosition = Vector3.zero;
						
						m_pageObj.Add (m_SpecialTicketPage[i]);
						m_pageAnim.Add (m_SpecialTicketPage[i].GetComponent<SpecialTicketPage>().m_pageAnim);
						
						if (!m_outAnimObjects.Contains (m_SpecialTicketPage[i].GetComponent<SpecialTicketPage>().m_pageAnim)) {
							m_outAnimObjects.Add (m_SpecialTicketPage[i].GetComponent<SpecialTicketPage>().m_pageAnim);
						}
					}
					
					for (int i = 0; i < m_SpecialTicketPageNum; i++) 
					{
						//特別交換チケット画面を作る
						m_SpecialTicketPage[i].GetComponent<SpecialTicketPage>().Init(this.gameObject,i);
					}
				}
				else
				{
					// Whether or not special pages exist, a point exchange view is then created
					// and given callbacks for character detail, new character direction, banner
					// navigation and special ticket count updates, and its own access is polled
					// next.
					m_SpecialTicketPageNum = 0;
				}

				//ポイントマネージャーを作る
				m_pointExchangeObject = GameObject.Instantiate(m_pointExchangePrefab) as GameObject;
				
				//ポイントマネージャーに必要なものを渡してあげる
				m_pointExchangeObject.GetComponent<View_PointExchangeTop>().Init(SetCharaDetail, SetNewCharaDetail, GoToPathScene, UpdateHaveSpecialTicketNum);
		        m_step = enGachaPageStep.enWaitPointExchangeAPI;

            }
			break;

		// ポイント交換情報取得待ち
		case enGachaPageStep.enWaitPointExchangeAPI:
			//ポイントマネージャー取得
			View_PointExchangeTop pointMgr = m_pointExchangeObject.GetComponent<View_PointExchangeTop>();
			// The view either finishes loading and becomes one page, or reports that no point
			// exchange exists and is destroyed with its slot set to -1; until one of these holds,
			// the step keeps waiting.
			if(pointMgr.IsAccessEnd)
			{
				
				// Parented under the UI root camera only now, after its data has arrived.
				m_pointExchangeObject.transform.parent = m_UiRoot.transform.FindChild ("Camera");
				m_pointExchangeObject.transform.localScale = Vector3.one;
				m_pointExchangeObject.transform.localPosition = Vector3.zero;
				
				//リストを設定
				m_pageList [4] = m_pageObj.Count;
				m_pageObj.Add (m_pointExchangeObject);
				m_pageAnim.Add (pointMgr.m_anim);
				if (!m_outAnimObjects.Contains (pointMgr.m_anim)) {
					m_outAnimObjects.Add (pointMgr.m_anim);
				}

                GachaMenu_NW_Manager.GetInst().RequestMemorialShopBannerList();
                m_step = enGachaPageStep.enWaitMemorialShopBanner;
			}
			else if(!pointMgr.IsExist)
			{
				// The -1 slot leaves m_pageNum at -1 for the point exchange first state, which the
				// range check below resets to 0.
				Destroy(m_pointExchangeObject);
				m_pageList[4] = -1;
                GachaMenu_NW_Manager.GetInst().RequestMemorialShopBannerList();
                m_step = enGachaPageStep.enWaitMemorialShopBanner;
			}
			break;

		// メモリアルショップバナー情報待ち
		case enGachaPageStep.enWaitMemorialShopBanner:
            // Banners and the memorial shop button are only built when g_tutorial is 0; each
            // banner becomes its own page after the point exchange page.
            if (GachaMenu_NW_Manager.GetInst().IsAccessEnd()) {
				//メモリアルショップバナーオブジェクトを作る
				int memorialShopBannerCount = GachaMenu_NW_Manager.GetInst().GetMemorialShopBanner().Length;
				if(GameStateManager.g_tutorial == 0){
					//ショップボタンの表示
					if(GachaMenu_NW_Manager.GetInst().GetMemorialShopId() > 0){
						m_memorialShopBtn.SetActive(true);
						EventDelegate.Add(m_memorialShopBtn.GetComponent<UIButton>().onClick, PushMemorialShop);
					}
					// Each banner gets the shared navigation callback GoToPathScene, so a tap
					// follows the same step guard as other banner navigation.
					foreach(SAnnounceInfo info in GachaMenu_NW_Manager.GetInst().GetMemorialShopBanner()){
						GameObject banner = GameObject.Instantiate(m_memorialShopBanner) as GameObject;
						banner.transform.parent = m_UiRoot.transform.FindChild ("Camera");
						banner.transform.localScale = Vector3.one;
						banner.transform.localPosition = Vector3.zero;
						banner.GetComponent<GachaMenu_AnnounceBanner>().Init(info,GoToPathScene);
						
						m_pageObj.Add (banner);
						m_pageAnim.Add (banner.GetComponent<GachaMenu_AnnounceBanner>().m_anim);
						
						if (!m_outAnimObjects.Contains (banner.GetComponent<GachaMenu_AnnounceBanner>().m_anim)) {
							m_outAnimObjects.Add (banner.GetComponent<GachaMenu_AnnounceBanner>().m_anim);
						}
					}
				}else{
					memorialShopBannerCount = 0;
				}

				// The UI root is shown only after all pages exist; the step keeps it hidden until
				// then.
				m_UiRoot.SetActive(true);

				// ページオブジェクトを非表示化する
				// ガシャTOPは自身と連結するSTAMINA切り替えボタンを先輩しており、
				// 他のページが重なると十字キーが反応しない

		        switch ((int)GameStateManager.g_gachaFirstState ) {
		            case (int)EGACHA_FIRST_STATE.e_NONE:
		            case (int)EGACHA_FIRST_STATE.e_SELNEZA:
                        // The starting page is the selneza start plus the saved selneza page
                        // number, clamped to the last page. Example: selneza starts at 1 with 5
                        // pages in all and a saved value of 6; since 1 + 6 >= 5 the value becomes
                        // 3, giving m_pageNum 4.
                        m_pageNum = m_pageList[(int)EPageID.eSELNEZA];
                        
                        if (m_pageNum + GameStateManager.g_gachaPagenum >= m_pageObj.Count) {
                            GameStateManager.g_gachaPagenum = (m_pageObj.Count - m_pageNum) - 1;
                        }

                        if (GameStateManager.g_gachaPagenum < 0) {
                            GameStateManager.g_gachaPagenum = 0;
                        }

                        m_pageNum += GameStateManager.g_gachaPagenum;

		                break;

		            case (int)EGACHA_FIRST_STATE.e_TICKET:
                        m_pageNum = m_pageList[(int)EPageID.eTICKET];
		                break;
					case (int)EGACHA_FIRST_STATE.e_SPECIAL_TICKET:
						// Same clamping over the special ticket pages; with 0 pages the saved
						// value becomes -1 and is then raised to 0.
						m_pageNum = m_pageList[(int)EPageID.eSPECIAL_TICKET];
						if(GameStateManager.g_gachaPagenum > m_SpecialTicketPageNum-1){
							GameStateManager.g_gachaPagenum = m_SpecialTicketPageNum-1;
						}

						if (GameStateManager.g_gachaPagenum < 0) {
							GameStateManager.g_gachaPagenum = 0;
						}
						
						m_pageNum += GameStateManager.g_gachaPagenum;
						break;
		            case (int)EGACHA_FIRST_STATE.e_JANKEN:
                        m_pageNum = m_pageList[(int)EPageID.eJANKEN];
                        break;
					case (int)EGACHA_FIRST_STATE.e_POINT_EXCHANGE:
						
						m_pageNum = m_pageList[(int)enPageType.enPointExchange];
						
						break;
		            }

                // Final guard for a -1 slot, a start index equal to the count when that kind has
                // no pages, or an empty list; all fall back to page 0.
                if (m_pageNum < 0 || m_pageNum >= m_pageObj.Count) {
                    m_pageNum = 0;
                }

				//全て非表示にする
				for (int i = 0; i < m_pageObj.Count; i++) {
					// All pages are hidden and only the chosen one is shown, since overlapping
					// pages would block the cursor buttons of the visible one.
					m_pageObj[i].SetActive(false);
				}
				
				//選ばれたページのみ表示
				if (m_pageObj.Count > 0) {
					// Skipped on an empty list, where index 0 would be out of range.
					m_pageObj[m_pageNum].SetActive( true );
				}

				//画面初期設定完了
                GameStateManager.g_gachaFirstState = EGACHA_FIRST_STATE.e_NONE;
                GameStateManager.g_gachaPagenum = 0;

				// ページが存在しなかったらガシャマークも消します
				if (m_pageObj.Count <= 1) { 
					foreach (GameObject g in m_gachaCursol) {
						g.SetActive (false);
					}
				}

				m_step = enGachaPageStep.enCreateAssetAnnounce;
            }
			break;

		// チュートリアル終了待ち
		case enGachaPageStep.enWaitTutorial:
			// PopUpManager reports -1 while its popup is open; any value of 0 or above means the
			// tutorial finished.
			if (0 <= PopUpManager.Instance.m_returnData) {
				m_step = enGachaPageStep.enCreateAssetAnnounce;
			}
			break;
			
		// お知らせAPI情報待ち
		case enGachaPageStep.enWaitAnnounceAPI:
			{
				//初回のみお知らせを要求しに行く
				if(GameStateManager.g_tutorial == 0){
					GachaMenu_NW_Manager.GetInst().RequestAnnounceListAPI(0);
					m_step = enGachaPageStep.enWaitAnnounceView;
				}else{
					m_step = enGachaPageStep.enWaitPushButton;
				}
			}

			break;

		// お知らせ表示
		case enGachaPageStep.enWaitAnnounceView:
				// Web announcements are shown one at a time: while m_announce is active nothing
				// happens, and once the player closes it the next entry opens, until the list runs
				// out, is null or is marked noticed.
				if(GachaMenu_NW_Manager.GetInst().IsAccessEnd()){
					SAnnounceWebViewInfo[] announceArray = GachaMenu_NW_Manager.GetInst().GetAnnounceInfoList();
					bool announceNoticed = GachaMenu_NW_Manager.GetInst().GetAnnouceNoticed();

					if(!m_announce.activeSelf){ //お知らせNow!表示時に呼ばれて1回目終了すると二つ追加される
						if(announceArray != null && m_announceCount < announceArray.Length && announceNoticed != true){
							//お知らせ表示の設定
							m_announce.SetActive(true);
							m_announce.GetComponent<Webview>().m_Url = announceArray[m_announceCount].m_linkPass;
							m_announceCount += 1;
						}else{
							// Finishing the announcements also re-enables the shop button collider
							// that the asset announcement step disabled.
							m_step = enGachaPageStep.enWaitPushButton;
							m_shopBtnCollider.enabled = true;
						}
					}
				}

				
				break;
				
				
		// ボタン選択待ち
		case enGachaPageStep.enWaitPushButton:
				
			// The page arrows are hidden with no pages and shown when the current page is a
			// selneza parent with more than one entry, or the janken parent is active with more
			// than one entry. The name test relies on instances keeping the prefab name.
			if(m_pageObj.Count == 0){
				if (m_arrowObject.activeSelf) {
					m_arrowObject.SetActive(false);
				}
			}
			else if (m_pageObj[m_pageNum].name.IndexOf("SelnezaScrollParent") != -1 
			    && 1 < m_pageObj[m_pageNum].GetComponent<SelnezaParentManager>().GetLength()) {
				if(!m_arrowObject.activeSelf)
				{
					m_arrowObject.SetActive(true);
				}
			}
			else if(m_jankenParentObject.activeSelf
			        &&  1 < m_jankenParentObject.GetComponent<JankenParentManager>().GetLength()) {
				if(!m_arrowObject.activeSelf)
				{
					m_arrowObject.SetActive(true);
				}
			} else {
				if(m_arrowObject.activeSelf)
				{
					m_arrowObject.SetActive(false);
				}
			}
			
			// A gacha press opens the confirmation popup and resolves needStone for the chosen
			// gacha, then builds the message text from the balances.
			if (m_pushedGachaButton != enGachaType.enNone) {	// ボタン操作が発生した
				m_choicedGachaButton = m_pushedGachaButton;
				PopUpManager.Instance.Create(0, -1, false);

                // The value 5 is kept when no janken or selneza entry matches the sent id.
                int needStone = 5;
                int remainSelneza = 0;
                int selnezaType = 0;
				bool isSelneza = false;
				bool isOnlyPayDiamond = false;
				bool isDiamond = false;

				// ガチャボタンが押された
				if (m_choicedGachaButton == enGachaType.enJanken) {
                    // The janken cost comes from the entry whose m_jankenType equals the id stored
                    // by PushGacha.
                    for (int i = 0; i < GachaMenu_NW_Manager.GetInst().GetJankenPageInfo().Length; i++) {
                        if (GachaMenu_NW_Manager.GetInst().GetJankenPageInfo()[i].m_jankenType == GameStateManager.g_sendJankenId) {
                            needStone = GachaMenu_NW_Manager.GetInst().GetJankenPageInfo()[i].m_useStone;
                            break;
                        }
                    }
                }
                else if (m_choicedGachaButton == enGachaType.enSelneza) {
                    // 選ばれた打診ガシャの残り回数、必要とされる石数を取得する
					for (int i = 0; i < GachaMenu_NW_Manager.GetInst().GetSelnezaPageInfoList().Count; i++) {
						if (GachaMenu_NW_Manager.GetInst().GetSelnezaPageInfoList()[i].m_selnezaId == GameStateManager.g_sendSelnezaId) {
							stGachaPageInfo info = GachaMenu_NW_Manager.GetInst ().GetSelnezaPageInfoList () [i];
							isSelneza = true;
							selnezaType = info.selnezaType;
							// Of the cost entries whose primary currency is the expendable
							// currency or id 60, the last one scanned decides needStone and
							// whether only paid stones may be spent (primary 60 with no secondary
							// currency).
							foreach (stSelnezaCostData cost in info.m_selnezaCost) {
								if (cost.m_primaryCurrencyId == (int)enGameCurrencyType.eGameCurrencyType_EXPENDABLE_CURRENCY 
									|| cost.m_primaryCurrencyId == 60) {
									needStone = cost.m_useStone;
									if (cost.m_primaryCurrencyId == 60 && cost.m_secondaryCurrencyId == 0) {
										isOnlyPayDiamond = true;
									} else {
										isOnlyPayDiamond = false;
									}
								}
							}
                            break;
                        }
                    }
                }
                else if (m_choicedGachaButton == enGachaType.en10RenSelneza) {
					// For the 10-pull button, remainSelneza is the held amount of the ticket
					// cost's primary currency, shown in the ticket-based message.
					stSelnezaCostData selectCost = GachaMenu_NW_Manager.GetInst().GetCostWithTicket(GameStateManager.g_sendSelnezaId);
					remainSelneza = GachaMenu_NW_Manager.GetInst().GetHaveCurrencyNum(selectCost.m_primaryCurrencyId);
					
                    // 選ばれた打診ガシャの残り回数、必要とされる石数を取得する
                    for (int i = 0; i < GachaMenu_NW_Manager.GetInst().GetSelnezaPageInfoList().Count; i++) {
                        if (GachaMenu_NW_Manager.GetInst().GetSelnezaPageInfoList()[i].m_selnezaId == GameStateManager.g_sendSelnezaId) {
							isSelneza = true;
							if (GachaMenu_NW_Manager.GetInst ().GetSelnezaPageInfoList () [i].selnezaType == (int)enGachaType.enSelneza
								|| GachaMenu_NW_Manager.GetInst ().GetSelnezaPageInfoList () [i].selnezaType == (int)enGachaType.en10RenSelneza
							   ) {
								// isDiamond holds for server types equal to enSelneza or
								// en10RenSelneza as integers, and the 10-pull cost uses
								// m_continueUseStone.
								isDiamond = true;
							}
                            stGachaPageInfo info = GachaMenu_NW_Manager.GetInst().GetSelnezaPageInfoList()[i];
							selnezaType = info.selnezaType;
							foreach (stSelnezaCostData cost in info.m_selnezaCost) {
								if (cost.m_primaryCurrencyId == (int)enGameCurrencyType.eGameCurrencyType_EXPENDABLE_CURRENCY 
									|| cost.m_primaryCurrencyId == 60) {
									needStone = cost.m_continueUseStone;
									if (cost.m_primaryCurrencyId == 60 && cost.m_secondaryCurrencyId == 0) {
										isOnlyPayDiamond = true;
									} else {
										isOnlyPayDiamond = false;
									}
								}
							}
                            break;
                        }
                    }
                }

				// An unavailable janken or gacha shows the error text with button type 2 and waits
				// in enWaitJankenErrPopup; the gacha case below reuses the same step.
				if (m_choicedGachaButton == enGachaType.enJanken) {
					if(!GachaMenu_NW_Manager.GetInst().IsJankenEnable()){
						//正しく届いてない場合などジャンケン情報がない場合また開催期間がリミットを超えた時などの対応をする。
						PopUpManager.Instance.ChangeLabel(SystemGlobalText.Instance.GetText(SystemGlobalText.GAME_INFO.GACHA_ERR_MESSEAGE_20));
						PopUpManager.Instance.ChangeButtonType(2);
						m_step = enGachaPageStep.enWaitJankenErrPopup;
					}else{
						// The message shows the current and required stones, then either the
						// balance after paying or a shortage notice.
						string label = string.Format(SystemGlobalText.Instance.GetText(SystemGlobalText.GAME_INFO.GACHA_ALERT_MESSAGE_14), GameStateManager.g_stoneNum, needStone);
						if (GameStateManager.g_stoneNum >= needStone)
						{
							label = label +  string.Format(SystemGlobalText.Instance.GetText(SystemGlobalText.GAME_INFO.GACHA_ALERT_MESSAGE_16), GameStateManager.g_stoneNum , GameStateManager.g_stoneNum - needStone);
						}
						else
						{
							label = label + SystemGlobalText.Instance.GetText(SystemGlobalText.GAME_INFO.GACHA_ALERT_MESSAGE_12);
						}
						
						//正しく届いている場合に行う処理。
						PopUpManager.Instance.ChangeLabel(label);
						m_step = enGachaPageStep.enWaitGachaYasNo;
					}
				} else {
					if(!GachaMenu_NW_Manager.GetInst().IsGachaEnable()){
						//正しく届いてない場合などのガシャ情報がない場合また開催期間がリミットを超えた時などの対応をする。
						PopUpManager.Instance.ChangeLabel(SystemGlobalText.Instance.GetText(SystemGlobalText.GAME_INFO.GACHA_ERR_MESSEAGE_20));
						PopUpManager.Instance.ChangeButtonType(2);
						m_step = enGachaPageStep.enWaitJankenErrPopup;
					}else{
						string selnezaTypeString = "";
						// Picks the gacha kind text by the server type; any other type leaves it
						// empty.
						switch(selnezaType){
							case (int)MasterDataMaster.GachaType.NORMAL:
								selnezaTypeString = SystemGlobalText.Instance.GetText(SystemGlobalText.GAME_INFO.GACHA_ALERT_MESSAGE_18);
								break;
							case (int)MasterDataMaster.GachaType.DIAMOND_ONLY:
								selnezaTypeString = SystemGlobalText.Instance.GetText(SystemGlobalText.GAME_INFO.GACHA_ALERT_MESSAGE_19);
								break;
							case (int)MasterDataMaster.GachaType.PERSONAL_DISCOUNT:
								selnezaTypeString = SystemGlobalText.Instance.GetText(SystemGlobalText.GAME_INFO.GACHA_ALERT_MESSAGE_20);
								break;
							default:
								break;
						}
						
						string label = "";
						// The message is chosen in priority order: isDiamond gives a fixed text,
						// then a ticket-paid 10-pull, then a paid-only gacha, then the mixed free
						// and paid case.
						if(isDiamond){
							label = SystemGlobalText.Instance.GetText(SystemGlobalText.GAME_INFO.GACHA_ALERT_MESSAGE_DIAMOND_GACHA);
						}else if(m_choicedGachaButton == enGachaType.en10RenSelneza && GameStateManager.g_nJurenUseTicketCost > 0){
							// チケットを使う10連打診
							label = string.Format(SystemGlobalText.Instance.GetText(SystemGlobalText.GAME_INFO.GACHA_ALERT_MESSAGE_JUREN_TICKET), GameStateManager.g_nJurenUseTicketCost, remainSelneza, remainSelneza, remainSelneza - GameStateManager.g_nJurenUseTicketCost);
							// The ticket message arguments are the cost, the held amount twice and
							// the amount left; cost 10 with 25 held gives 10, 25, 25, 15.
							PopUpManager.Instance.ChangeLabel(label);
							m_step = enGachaPageStep.enWaitGachaYasNo;
						}else if(isOnlyPayDiamond){
							// Paid-only gachas compare against paid stones alone, g_PayStoneNum,
							// and the balance after paying is shown only when they cover
							// needStone.
							label = string.Format(SystemGlobalText.Instance.GetText(SystemGlobalText.GAME_INFO.GACHA_ALERT_MESSAGE_27),selnezaTypeString, GachaMenu_NW_Manager.GetInst().GetAssumptionPointGacha(true, needStone).ToString(),needStone);
							if (selnezaType == 4) {
								label = label + SystemGlobalText.Instance.GetText(SystemGlobalText.GAME_INFO.GACHA_ALERT_MESSAGE_31);
							}
							label = label + string.Format(SystemGlobalText.Instance.GetText(SystemGlobalText.GAME_INFO.GACHA_ALERT_MESSAGE_29), GameStateManager.g_PayStoneNum);
							if (GameStateManager.g_PayStoneNum >= needStone)
							{
								label = label + string.Format(SystemGlobalText.Instance.GetText(SystemGlobalText.GAME_INFO.GACHA_ALERT_MESSAGE_30), GameStateManager.g_PayStoneNum , GameStateManager.g_PayStoneNum - needStone);
							}
							else
							{
								label = label + "\n" + SystemGlobalText.Instance.GetText(SystemGlobalText.GAME_INFO.GACHA_ALERT_MESSAGE_12);
							}
						}else{
							// Free stones are spent first. Example: needStone 50, free 30, paid
							// 100 gives free 0 and paid 100 - (50 - 30) = 80; with 80 free stones
							// it gives free 30 and paid 100 unchanged.
							int likeDiaCost = GachaMenu_NW_Manager.GetInst().GetAssumptionPointGacha(false, needStone);
							int replaceFreeStoneNum = needStone >= GameStateManager.g_freeStoneNum ? 0 : GameStateManager.g_freeStoneNum - needStone;
							int replcePayStoneNum = needStone <= GameStateManager.g_freeStoneNum ? GameStateManager.g_PayStoneNum : GameStateManager.g_PayStoneNum - (needStone - GameStateManager.g_freeStoneNum);

							label = string.Format(SystemGlobalText.Instance.GetText(SystemGlobalText.GAME_INFO.GACHA_ALERT_MESSAGE_27),selnezaTypeString, likeDiaCost.ToString(),needStone);
							label = label + string.Format(SystemGlobalText.Instance.GetText(SystemGlobalText.GAME_INFO.GACHA_ALERT_MESSAGE_28), GameStateManager.g_stoneNum);
							if (GameStateManager.g_stoneNum >= needStone)
							{
								label = label + string.Format(SystemGlobalText.Instance.GetText(SystemGlobalText.GAME_INFO.GACHA_ALERT_MESSAGE_33), GameStateManager.g_freeStoneNum , replaceFreeStoneNum);
								label = label + string.Format(SystemGlobalText.Instance.GetText(SystemGlobalText.GAME_INFO.GACHA_ALERT_MESSAGE_30), GameStateManager.g_PayStoneNum , replcePayStoneNum);
								label = label + string.Format(SystemGlobalText.Instance.GetText(SystemGlobalText.GAME_INFO.GACHA_ALERT_MESSAGE_22), GameStateManager.g_stoneNum - needStone);
							}
							else
							{
								label = label + "\n" + SystemGlobalText.Instance.GetText(SystemGlobalText.GAME_INFO.GACHA_ALERT_MESSAGE_12);
							}
						}
						
						PopUpManager.Instance.ChangeLabel(label);
						m_step = enGachaPageStep.enWaitGachaYasNo;
					}
				}
			} else if (m_pushreturn) {	// 戻るボタン操作が発生した
				// Returns home through ChangeScene, which leaves only from enWaitPushButton or
				// enWaitTicketKoukanDeteil.
				ChangeScene("HomeMenu");
			} else if (m_pushTicketButton != null ) { // チケット交換ボタンが押された
				// A normal ticket item opens the confirmation window only when the required ticket
				// count is at most the player's ticket total; otherwise an error popup is shown.
				stTicketItemInfo info = m_pushTicketButton.GetComponent<TicketKoukanItem>().GetParam();
				if(info.m_ticketNum <= GameStateManager.g_ticketNum){
					m_ticketConfirmWindow.SetActive(true);
					m_ticketConfirmWindow.GetComponent<TicketKoukanConfirmWindow>().SetTicketInfo(info);
					m_step = enGachaPageStep.enWaitTicketConfirm;
				}else{
					PopUpManager.Instance.Create(0, -1, false);
					PopUpManager.Instance.ChangeLabel(SystemGlobalText.Instance.GetText(SystemGlobalText.GAME_INFO.GACHA_ERR_MESSEAGE_12));
					PopUpManager.Instance.ChangeButtonType(2);
					m_step = enGachaPageStep.enWaitTicketPopUp;
				}
			}else if(m_pushSpecialTicketButton != null) { // 特別交換チケット交換ボタンが押された
				// A special ticket item is checked against the count held by the current special
				// page, whose currency id was captured when the button was pressed.
				stTicketItemInfo info = m_pushSpecialTicketButton.GetComponent<SpecialTicketKoukanItem>().GetParam();
				if(info.m_ticketNum <= m_pageObj[m_pageNum].GetComponent<SpecialTicketPage>().m_specialTicketNum){
					m_ticketConfirmWindow.SetActive(true);
					m_ticketConfirmWindow.GetComponent<TicketKoukanConfirmWindow>().SetTicketInfo(info);
					m_step = enGachaPageStep.enWaitTicketConfirm;
				}else{
					PopUpManager.Instance.Create(0, -1, false);
					PopUpManager.Instance.ChangeLabel(SystemGlobalText.Instance.GetText(SystemGlobalText.GAME_INFO.GACHA_ERR_MESSEAGE_14));
					PopUpManager.Instance.ChangeButtonType(2);
				}
			} else if (m_pushLeft) {	// 左ページ送り
				
				//ポイント交換マネージャーの場合は別の待ち処理に移行
				if(m_pageObj[m_pageNum] == m_pointExchangeObject && m_pointExchangeObject != null)
				{
					// Leaving the point exchange page is refused while it is busy; the return
					// below ends this update, and the cleared flag drops the press. Otherwise the
					// page is told to wait until the turn animation ends.
					if(m_pointExchangeObject.GetComponent<View_PointExchangeTop>().IsProc == true)
					{
						return;
					}
					else
					{
						if (m_pointExchangeObject != null) {
							m_pointExchangeObject.GetComponent<View_PointExchangeTop>().WaitProc(true);
						}
					}
				}
				
				// The outgoing page is remembered so enWaitAnimation can hide it after the
				// incoming animation ends.
				m_prevPage = m_pageObj[m_pageNum];

				// A left turn plays the current page's out animation and the new page's in
				// animation reversed; the right turn below uses the mirrored pair.
				m_pageAnim[m_pageNum].GetComponent<AnimationController>().PlayOutAnimation();

				// Wraps to the last page; with 4 pages, index 0 becomes 3.
				m_pageNum--;
				if (m_pageNum < 0) {
					m_pageNum = m_pageObj.Count - 1;
				}

				m_pageObj[m_pageNum].SetActive( true );
				m_pageAnim[m_pageNum].GetComponent<AnimationController>().ReversePlayInAnimation();

				m_step = enGachaPageStep.enWaitAnimation;
				
			} else if (m_pushRight) {	// 右ページ送り
				
				//ポイント交換マネージャーの場合は別の待ち処理に移行
				if(m_pageObj[m_pageNum] == m_pointExchangeObject && m_pointExchangeObject != null)
				{
					if(m_pointExchangeObject.GetComponent<View_PointExchangeTop>().IsProc == true)
					{
						return;
					}
					else
					{
						if (m_pointExchangeObject != null) {
							m_pointExchangeObject.GetComponent<View_PointExchangeTop>().WaitProc(true);
						}
					}
				}
				
				m_prevPage = m_pageObj[m_pageNum];
				
				m_pageAnim[m_pageNum].GetComponent<AnimationController>().PlayInAnimation();
				
				// Wraps to the first page; with 4 pages, index 3 becomes 0.
				m_pageNum++;
				if (m_pageNum >= m_pageObj.Count) {
					m_pageNum = 0;
				}
				
				m_pageObj[m_pageNum].SetActive(true);
				m_pageAnim[m_pageNum].GetComponent<AnimationController>().ReversePlayOutAnimation();
				
				m_step = enGachaPageStep.enWaitAnimation;
			}
			else if(m_choiceCharaObj != null){	// 特殊交換券にキャラ詳細へ
				// A long-tapped special ticket item opens the character detail window and hides
				// the UI root until the return button is pressed.
				stTicketItemInfo info = m_choiceCharaObj.GetComponent<SpecialTicketKoukanItem>().GetParam();
				
				m_CharaDeteil.SetActive(true);
				m_CharaDeteil.GetComponent<CharacterDeteilWindow> ().CreateCharaDeteil (info.m_unitParam);
				//ページを非表示
				m_UiRoot.SetActive(false);
				
				//キャラ詳細ステップへ
				m_step = enGachaPageStep.enWaitSpecialTicketCharaDetail;
			}

			break;
		// 特別交換券のキャラ詳細表示待ち
		case enGachaPageStep.enWaitSpecialTicketCharaDetail:
			
			// Closing the detail restores the page UI and unloads the model data the detail view
			// loaded.
			if(m_pushreturn)
			{
				m_CharaDeteil.SetActive(false);
				m_UiRoot.SetActive(true);
				m_step = enGachaPageStep.enWaitPushButton;
				// モデルデータのアンロード(UnloadModelData)
				AssetBundleCtrl.sInstance.UnloadModelData();
			}
			break;
			
		// アニメーション終了待ち
		case enGachaPageStep.enWaitAnimation:
			// ガシャページのタブアニメーション
			if (m_pageAnim[m_pageNum].GetComponent<AnimationController>().IsAnimationEnd()) {
				if(m_pointExchangeObject != null)
				{
					m_pointExchangeObject.GetComponent<View_PointExchangeTop>().WaitProc(false);
				}
				
				//チケットページがアニメーション終了したら、かつまだチケットページを
				//表示したことがない場合にチュートリアルの開始する
				bool isStartTicketTutorial = false;
				// The ticket tutorial runs only the first time the ticket page finishes appearing;
				// the PlayerPrefs key "TICKET" records that it has run.
				if(m_pageObj[m_pageNum] == m_ticketParentObject
				   && !PlayerPrefs.HasKey("TICKET"))
				{
					PlayerPrefs.SetInt("TICKET",1);
					isStartTicketTutorial = true;
				}
				
				m_prevPage.SetActive (false);
				
				//TICKETチュートリアル開始
				if(isStartTicketTutorial == true)
				{
					TutorialManager.Instance.StartTutorial(eTUTORIAL_STEP.TICKET,null);
					m_step = enGachaPageStep.enWaitTicketTutorial;
				}
				else
				{
					m_step = enGachaPageStep.enWaitPushButton;
				}
			}
			break;
			
		// チケットチュートリアル終了待ち
		case enGachaPageStep.enWaitTicketTutorial:
			// As with enWaitTutorial, any popup result of 0 or above ends the wait.
			if (0 <= PopUpManager.Instance.m_returnData) {
				m_step = enGachaPageStep.enWaitPushButton;
			}
			break;
			
		// ガシャはいYESNO
		case enGachaPageStep.enWaitGachaYasNo:
			// A popup result of 1 means yes; needStone and the pay flags are looked up again from
			// the same data because the earlier locals are gone.
			if (PopUpManager.Instance.m_returnData == 1) {
				TutorialProcess.Instance.step = TutorialProcess.LiveSelect.eSELNEZA_SELECT;

                int needStone = 5;
				bool isSelneza = false;
				bool isOnlyPayDiamond = false;
				bool isDiamond = false;

				// ガチャボタンが押された.
				if (m_choicedGachaButton == enGachaType.enJanken) {
					// 選ばれたジャンケンガシャに必要とされる石数を取得する
					for (int i = 0; i < GachaMenu_NW_Manager.GetInst().GetJankenPageInfo().Length; i++) {
						if (GachaMenu_NW_Manager.GetInst().GetJankenPageInfo()[i].m_jankenType == GameStateManager.g_sendJankenId) {
							needStone = GachaMenu_NW_Manager.GetInst().GetJankenPageInfo()[i].m_useStone;
							break;
						}
					}
				}
				else if (m_choicedGachaButton == enGachaType.enSelneza) {
					// 選ばれた打診ガシャの残り回数、必要とされる石数を取得する
					for (int i = 0; i < GachaMenu_NW_Manager.GetInst().GetSelnezaPageInfoList().Count; i++) {
						if (GachaMenu_NW_Manager.GetInst().GetSelnezaPageInfoList()[i].m_selnezaId == GameStateManager.g_sendSelnezaId) {
							stGachaPageInfo info = GachaMenu_NW_Manager.GetInst ().GetSelnezaPageInfoList () [i];
							isSelneza = true;
							foreach (stSelnezaCostData cost in info.m_selnezaCost) {
								if (cost.m_primaryCurrencyId == (int)enGameCurrencyType.eGameCurrencyType_EXPENDABLE_CURRENCY 
									|| cost.m_primaryCurrencyId == 60) {
									needStone = cost.m_useStone;
									if (cost.m_primaryCurrencyId == 60 && cost.m_secondaryCurrencyId == 0) {
										isOnlyPayDiamond = true;
									}
								}
							}
							break;
						}
					}
				}
				else if (m_choicedGachaButton == enGachaType.en10RenSelneza) {
					//10連ガシャ、必要ストーンを取る
					for (int i = 0; i < GachaMenu_NW_Manager.GetInst().GetSelnezaPageInfoList().Count; i++) {
						if (GachaMenu_NW_Manager.GetInst().GetSelnezaPageInfoList()[i].m_selnezaId == GameStateManager.g_sendSelnezaId) {
							stGachaPageInfo info = GachaMenu_NW_Manager.GetInst ().GetSelnezaPageInfoList () [i];
							isSelneza = true;
							if (GachaMenu_NW_Manager.GetInst ().GetSelnezaPageInfoList () [i].selnezaType == (int)enGachaType.enSelneza
								|| GachaMenu_NW_Manager.GetInst ().GetSelnezaPageInfoList () [i].selnezaType == (int)enGachaType.en10RenSelneza
							    ) {
								isDiamond = true;
							}
							foreach (stSelnezaCostData cost in info.m_selnezaCost) {
								if (cost.m_primaryCurrencyId == (int)enGameCurrencyType.eGameCurrencyType_EXPENDABLE_CURRENCY 
									|| cost.m_primaryCurrencyId == 60) {
									needStone = cost.m_continueUseStone;
									if (cost.m_primaryCurrencyId == 60 && cost.m_secondaryCurrencyId == 0) {
										isOnlyPayDiamond = true;
									}
								}
							}
							break;
						}
					}
				}
				
				// A 10-pull paid with tickets skips the stone check and goes straight to the
				// selneza scene.
				if (m_choicedGachaButton == enGachaType.en10RenSelneza && GameStateManager.g_nJurenUseTicketCost > 0) {
					// チケットで10連打診をします
					SetReturnPageNumber(GameStateManager.g_sendSelnezaId);
					GameStateManager.g_isJuren = true;
					OutScene("Selneza");
				}
				// ガシャ挙動
				else if (!isOnlyPayDiamond && GameStateManager.g_stoneNum >= needStone || isOnlyPayDiamond && GameStateManager.g_PayStoneNum >= needStone || isDiamond) {
					// ガシャにiiいくYES
					if (m_choicedGachaButton == enGachaType.enJanken) {
						// This branch requires, since && binds tighter than ||, enough total
						// stones for a normal gacha, enough paid stones for a paid-only one, or
						// isDiamond, which skips the balance check.
						OutScene("janken");
					}
					else if (m_choicedGachaButton == enGachaType.enSelneza) {
						// 打診をします
						SetReturnPageNumber( GameStateManager.g_sendSelnezaId );
						GameStateManager.g_isJuren = false;
						OutScene("Selneza");
					}
					else if (m_choicedGachaButton == enGachaType.en10RenSelneza) {
						// 10連打診をします
						SetReturnPageNumber(GameStateManager.g_sendSelnezaId);
						GameStateManager.g_isJuren = true;
						OutScene("Selneza");
					}
				} else {
					// ストーンが不足
					PopUpManager.Instance.Create(0, -1, false);
					// A shortage asks whether to buy stones and waits for the answer in
					// enWaitKakinYasNo.
					PopUpManager.Instance.ChangeLabel(SystemGlobalText.Instance.GetText(SystemGlobalText.GAME_INFO.COMMUNITY_ALERT_MESSAGE_12));
					m_step = enGachaPageStep.enWaitKakinYasNo;
				}
			} else if (PopUpManager.Instance.m_returnData == 0) {
				// A result of 0 cancels; values other than 0 and 1, such as -1 while the popup is
				// open, keep the step waiting.
				m_step = enGachaPageStep.enWaitPushButton;
				GameStateManager.g_nJurenUseTicketCost = 0;
			}
			break;
			
		// 課金確認はいiieiYESNO
		case enGachaPageStep.enWaitKakinYasNo:
			if (PopUpManager.Instance.m_returnData == 1) {
                // Agreeing opens the shop prefab; enWaitShopping watches the instance.
                m_shopObjectInstance = Instantiate(m_shopPref) as GameObject;
                m_step = enGachaPageStep.enWaitShopping;
			}
			else if (PopUpManager.Instance.m_returnData == 0) {
				m_step = enGachaPageStep.enWaitPushButton;
			}
			
			break;
			
		//ロード画面待ち
		case enGachaPageStep.enWaitShopping:
			// ショップが閉じたらストーン残数が変わる
			if (this.m_shopObjectInstance != null && !this.m_shopObjectInstance.activeSelf) {
				// Once the shop closes, the gacha confirmation popup is rebuilt with the balances
				// as they are now and control returns to enWaitGachaYasNo.
				Destroy(this.m_shopObjectInstance);
				this.m_shopObjectInstance = null;
				// ガシャを回すを選択
				m_step = enGachaPageStep.enWaitGachaYasNo;
				PopUpManager.Instance.Create ( 0, -1, false);
				
				int needStone = 5;
				int selnezaType = 0;
				bool isSelneza = false;
				bool isOnlyPayDiamond = false;
				
				// ガチャボタンが押された.
				if (m_choicedGachaButton == enGachaType.enJanken) {
					// 選ばれたガシャの石数を取得する
					for (int i = 0; i < GachaMenu_NW_Manager.GetInst().GetJankenPageInfo().Length; i++) {
						if (GachaMenu_NW_Manager.GetInst().GetJankenPageInfo()[i].m_jankenType == GameStateManager.g_sendJankenId) {
							needStone = GachaMenu_NW_Manager.GetInst().GetJankenPageInfo()[i].m_useStone;
							break;
						}
					}
				}
				else if (m_choicedGachaButton == enGachaType.enSelneza) {
					// 選ばれた打診ガシャの残り回数、必要とされる石数を取得する
					for (int i = 0; i < GachaMenu_NW_Manager.GetInst().GetSelnezaPageInfoList().Count; i++) {
						if (GachaMenu_NW_Manager.GetInst().GetSelnezaPageInfoList()[i].m_selnezaId == GameStateManager.g_sendSelnezaId) {
							stGachaPageInfo info = GachaMenu_NW_Manager.GetInst ().GetSelnezaPageInfoList () [i];
							isSelneza = true;
							selnezaType = info.selnezaType;
							foreach (stSelnezaCostData cost in info.m_selnezaCost) {
								if (cost.m_primaryCurrencyId == (int)enGameCurrencyType.eGameCurrencyType_EXPENDABLE_CURRENCY 
									|| cost.m_primaryCurrencyId == 60) {
									needStone = cost.m_useStone;
									if (cost.m_primaryCurrencyId == 60 && cost.m_secondaryCurrencyId == 0) {
										isOnlyPayDiamond = true; 
									}
								}
							}
							break;
						}
					}
				}
				else if (m_choicedGachaButton == enGachaType.en10RenSelneza) {
					// 選ばれた打診ガシャの残り回数、必要とされる石数を取得する
					for (int i = 0; i < GachaMenu_NW_Manager.GetInst().GetSelnezaPageInfoList().Count; i++) {
						if (GachaMenu_NW_Manager.GetInst().GetSelnezaPageInfoList()[i].m_selnezaId == GameStateManager.g_sendSelnezaId) {
							stGachaPageInfo info = GachaMenu_NW_Manager.GetInst ().GetSelnezaPageInfoList () [i];
							isSelneza = true;
							selnezaType = info.selnezaType;
							foreach (stSelnezaCostData cost in info.m_selnezaCost) {
								if (cost.m_primaryCurrencyId == (int)enGameCurrencyType.eGameCurrencyType_EXPENDABLE_CURRENCY 
									|| cost.m_primaryCurrencyId == 60) {
									needStone = cost.m_continueUseStone;
									if (cost.m_primaryCurrencyId == 60 && cost.m_secondaryCurrencyId == 0) {
										isOnlyPayDiamond = true;
									}
								}
							}
							break;
						}
					}
				}
				
				string selnezaTypeString = "";
				// The gacha kind text here is chosen from the raw type numbers 0, 3 and 4.
				switch(selnezaType){
				case 0:
					selnezaTypeString = SystemGlobalText.Instance.GetText(SystemGlobalText.GAME_INFO.GACHA_ALERT_MESSAGE_18);
					break;
				case 3:
					selnezaTypeString = SystemGlobalText.Instance.GetText(SystemGlobalText.GAME_INFO.GACHA_ALERT_MESSAGE_19);
					break;
				case 4:
					selnezaTypeString = SystemGlobalText.Instance.GetText(SystemGlobalText.GAME_INFO.GACHA_ALERT_MESSAGE_20);
					break;
				default:
					break;
				}
				
				// This rebuilt message has only janken, paid-only and mixed forms, with the same
				// free-first split as the first popup.
				if (m_choicedGachaButton == enGachaType.enJanken) {
					string label = string.Format(SystemGlobalText.Instance.GetText(SystemGlobalText.GAME_INFO.GACHA_ALERT_MESSAGE_14), GameStateManager.g_stoneNum, needStone);
					if (GameStateManager.g_stoneNum >= needStone)
					{
						label = label +  string.Format(SystemGlobalText.Instance.GetText(SystemGlobalText.GAME_INFO.GACHA_ALERT_MESSAGE_16), GameStateManager.g_stoneNum , GameStateManager.g_stoneNum - needStone);
					}
					else
					{
						label = label + SystemGlobalText.Instance.GetText(SystemGlobalText.GAME_INFO.GACHA_ALERT_MESSAGE_12);
					}
					
					//正しく届いている場合に行う処理。
					PopUpManager.Instance.ChangeLabel(label);
				}
				else if (isOnlyPayDiamond) {
					string label = "";
					int likeDiaCost = GachaMenu_NW_Manager.GetInst().GetAssumptionPointGacha(true, needStone);
					label = string.Format(SystemGlobalText.Instance.GetText(SystemGlobalText.GAME_INFO.GACHA_ALERT_MESSAGE_27),selnezaTypeString, likeDiaCost.ToString(),needStone);
					if (selnezaType == 4) {
						label = label + SystemGlobalText.Instance.GetText(SystemGlobalText.GAME_INFO.GACHA_ALERT_MESSAGE_31);
					}
					label = label + string.Format(SystemGlobalText.Instance.GetText(SystemGlobalText.GAME_INFO.GACHA_ALERT_MESSAGE_29), GameStateManager.g_PayStoneNum);
					if (GameStateManager.g_PayStoneNum >= needStone)
					{
						label = label + string.Format(SystemGlobalText.Instance.GetText(SystemGlobalText.GAME_INFO.GACHA_ALERT_MESSAGE_30), GameStateManager.g_PayStoneNum , GameStateManager.g_PayStoneNum - needStone);
					}
					else
					{
						label = label + "\n" + SystemGlobalText.Instance.GetText(SystemGlobalText.GAME_INFO.GACHA_ALERT_MESSAGE_12);
					}
					
					PopUpManager.Instance.ChangeLabel(label);
				}
				else {
					string label = "";

					int likeDiaCost = GachaMenu_NW_Manager.GetInst().GetAssumptionPointGacha(false, needStone);
					int replaceFreeStoneNum = needStone >= GameStateManager.g_freeStoneNum ? 0 : GameStateManager.g_freeStoneNum - needStone;
					int replcePayStoneNum = needStone <= GameStateManager.g_freeStoneNum ? GameStateManager.g_PayStoneNum : GameStateManager.g_PayStoneNum - (needStone - GameStateManager.g_freeStoneNum);

					label = string.Format(SystemGlobalText.Instance.GetText(SystemGlobalText.GAME_INFO.GACHA_ALERT_MESSAGE_27),selnezaTypeString, likeDiaCost.ToString(),needStone);
					label = label + string.Format(SystemGlobalText.Instance.GetText(SystemGlobalText.GAME_INFO.GACHA_ALERT_MESSAGE_28), GameStateManager.g_stoneNum);
					if (GameStateManager.g_stoneNum >= needStone)
					{
						label = label + string.Format(SystemGlobalText.Instance.GetText(SystemGlobalText.GAME_INFO.GACHA_ALERT_MESSAGE_33), GameStateManager.g_freeStoneNum , replaceFreeStoneNum);
						label = label + string.Format(SystemGlobalText.Instance.GetText(SystemGlobalText.GAME_INFO.GACHA_ALERT_MESSAGE_30), GameStateManager.g_PayStoneNum , replcePayStoneNum);
						label = label + string.Format(SystemGlobalText.Instance.GetText(SystemGlobalText.GAME_INFO.GACHA_ALERT_MESSAGE_22), GameStateManager.g_stoneNum - needStone);
					}
					else
					{
						label = label + "\n" + SystemGlobalText.Instance.GetText(SystemGlobalText.GAME_INFO.GACHA_ALERT_MESSAGE_12);
					}
					
					PopUpManager.Instance.ChangeLabel(label);
				}
			}
			break;
			
		// ジャンケンエラー
		case enGachaPageStep.enWaitJankenErrPopup:
			// Any result other than -1 means the popup was closed.
			if (PopUpManager.Instance.m_returnData != -1) {
				m_step = enGachaPageStep.enWaitPushButton;
			}
			break;
			
		// チケットエラー
		case enGachaPageStep.enWaitTicketErrPopup:
			if (PopUpManager.Instance.m_returnData != -1) {
				m_step = enGachaPageStep.enWaitPushButton;
			}
			break;	
			
		// チケット交換確認表示
		case enGachaPageStep.enWaitTicketConfirm:
			// The confirmation window hides itself when answered, so its result is read only once
			// it is inactive; yes sends the exchange request with the item id, ticket kind, group
			// and special currency id.
			if (m_ticketConfirmWindow.activeSelf == false) {
				
				// ウィンドウからの返答取得
				enTicketKoukanConfYesNo result = m_ticketConfirmWindow.GetComponent<TicketKoukanConfirmWindow>().GetResult();
				
				// YES
				if (result == enTicketKoukanConfYesNo.enYes) {
					// チケット交換APIアクセス準備
					m_step = enGachaPageStep.enWaitTicketKoukanAPI;

					
					// チケット交換APIアクセス開始
					GachaMenu_NW_Manager.GetInst().RequestExchangeTicketAPI(
						m_ticketConfirmWindow.GetComponent<TicketKoukanConfirmWindow>().GetInfo().m_id,
						m_ticketType,
						(int)GameStateManager.g_selectedGroup,
						m_currencyID
					);
					
				} else if (result == enTicketKoukanConfYesNo.enNo) {
					m_step = enGachaPageStep.enWaitPushButton;
				}
			}
			break;
			
		// チケット交換API結果待ち
		case enGachaPageStep.enWaitTicketKoukanAPI:

			// アクセス終了チェック
			if (GachaMenu_NW_Manager.GetInst().IsAccessEnd()) {

				// eNodata means the exchange did not happen, and the message depends on the ticket
				// kind.
				if (GachaMenu_NW_Manager.GetInst().GetTicketJoinResult(m_ticketType) == EJoinMemberResult.eNodata) {
					PopUpManager.Instance.Create(0, -1, false);

					if(m_ticketType == ETicketType.eSPECIAL){
						PopUpManager.Instance.ChangeLabel(SystemGlobalText.Instance.GetText(SystemGlobalText.GAME_INFO.GACHA_ERR_MESSEAGE_14));
					}else{
						PopUpManager.Instance.ChangeLabel(SystemGlobalText.Instance.GetText(SystemGlobalText.GAME_INFO.GACHA_ERR_MESSEAGE_12));
					}
					PopUpManager.Instance.ChangeButtonType(2);
					m_step = enGachaPageStep.enWaitTicketPopUp;
					
				} else {
					
					// 交換できたキャラの情報取得
					stTicketItemInfo info = m_ticketConfirmWindow.GetComponent<TicketKoukanConfirmWindow>().GetInfo();
					// 新規キャラ取得
					if (GachaMenu_NW_Manager.GetInst().GetTicketIsNew(m_ticketType)){
						// A newly obtained character plays the get direction with the common UI
						// hidden until it ends; an already owned one opens the detail window
						// instead.
						m_getDirection.StartDirection( 
							info.m_unitParam , 
							GachaMenu_NW_Manager.GetInst ().GetTicketNewCharacterInfo(m_ticketType)
						);
						
						m_commonObj.SetActive(false);
						// キャラ取得演出表示終了済み待ち
						m_step = enGachaPageStep.enWaitTicketKoukanDirection;
					
					} else {
						// すでに持っているキャラ
						m_CharaDeteil.SetActive(true);
						m_CharaDeteil.GetComponent<CharacterDeteilWindow>().CreateCharaDeteil(info.m_unitParam);
						//ページを非表示
						m_UiRoot.SetActive(false);
						// キャラ詳細ウィンドウ表示キャラ詳細ボタン女性随時待ち
						m_step = enGachaPageStep.enWaitTicketKoukanDeteil;
					}

					// After a special exchange each page's count is refreshed from the server list
					// by position, so entry i goes to page i.
					if(m_ticketType == ETicketType.eSPECIAL){
						int[] specialTicketNumList = GachaMenu_NW_Manager.GetInst().GetSpecialTicketNumsAfter();
						for(int i=0; i<m_SpecialTicketPageNum; i++)
						{
							m_SpecialTicketPage[i].GetComponent<SpecialTicketPage>().SetSpecialTicketNum(specialTicketNumList[i]);
							
						}
					}
				}
			}
			break;
			
		// チケット交換結果待ちCASE1キャラ詳細ページ表示中
		case enGachaPageStep.enWaitTicketKoukanDeteil:
			
			if(m_pushreturn)
			{
				// On return, a result of eJoinMail adds a notice popup before input resumes; the
				// model data is unloaded either way.
				m_CharaDeteil.SetActive(false);
				m_UiRoot.SetActive(true);
				if (GachaMenu_NW_Manager.GetInst().GetTicketJoinResult(m_ticketType) == EJoinMemberResult.eJoinMail) {
					// ガシャコンテンツ持っているキャラ、通常交換によりメール送信になった際のポップアップ
					PopUpManager.Instance.Create(0,-1,false);
					PopUpManager.Instance.ChangeLabel(SystemGlobalText.Instance.GetText(SystemGlobalText.GAME_INFO.GACHA_ERR_MESSEAGE_10));
					PopUpManager.Instance.ChangeButtonType(2);
					m_step = enGachaPageStep.enWaitTicketPopUp;
				}
				else
				{
					m_step = enGachaPageStep.enWaitPushButton;
				}
				// モデルデータのアンロード(UnloadModelData)
				AssetBundleCtrl.sInstance.UnloadModelData();
			}
			break;
			
		// チケット交換結果待ちCASE2キャラ取得演出
		case enGachaPageStep.enWaitTicketKoukanDirection:
			// 演出終了
			if (m_getDirection.IsEnd()) {
				
				// The common UI hidden for the direction is restored before any mail notice is
				// shown.
				m_commonObj.SetActive(true);
				// メール送信へ飛ばされたら報告画面
				if (GachaMenu_NW_Manager.GetInst().GetTicketJoinResult(m_ticketType) == EJoinMemberResult.eJoinMail) {
					// ガシャコンテンツ持っているキャラ、通常交換によりメール送信になった際のポップアップ
					PopUpManager.Instance.Create(0,-1,false);
					PopUpManager.Instance.ChangeLabel(SystemGlobalText.Instance.GetText(SystemGlobalText.GAME_INFO.GACHA_ERR_MESSEAGE_10));
					PopUpManager.Instance.ChangeButtonType(2);
					m_step = enGachaPageStep.enWaitTicketPopUp;
				}
				else
				{
					m_step = enGachaPageStep.enWaitPushButton;
				}
				// モデルデータのアンロード(UnloadModelData)
				AssetBundleCtrl.sInstance.UnloadModelData();
			}
			break;
			
		// チケット交換結果待ちCASE3確認ポップアップ表示中
		case enGachaPageStep.enWaitTicketPopUp:
			if (PopUpManager.Instance.m_returnData != -1) {
				m_step = enGachaPageStep.enWaitPushButton;
			}
			break;
			
		// 外側アニメーション終了待ち
		case enGachaPageStep.enWaitOutAnimation:
			// Waits until every active out-animation object has finished; inactive ones are
			// ignored, and the next scene loads once all are done.
			bool isAnimationEnded = true;
			foreach (GameObject animObj in m_outAnimObjects) {
				if (animObj.activeInHierarchy && !animObj.GetComponent<AnimationController>().IsAnimationEnd()) {
					isAnimationEnded = false;
					break;
				}
			}

			if (isAnimationEnded) {
				GameStateManager.LoadLevel(m_nextSceneName,false);
			}
			break;

		// ウェブビュー表示中
		case enGachaPageStep.enWaitWebview:
			// The web view counts as closed when it deactivates itself; it is then destroyed so
			// the next banner tap creates a new one.
			if (!m_webView.activeSelf) {
				m_step = enGachaPageStep.enWaitPushButton;
				Destroy(m_webView);
				m_webView = null;
			}
			break;
			// グループ選択画面
		case enGachaPageStep.enGroupSelect:
			// Polls the group change manager: at eRES_SCENE_WAIT the page lists are rebuilt for
			// the new group, and at eEND the select screen closes.
			if(m_groupChangeManager.GetComponent<GroupChangeManager>().GetStep() == GROUP_CHANGE_STEP.eRES_SCENE_WAIT){
				ReloadGachaList();
			}
			if(m_groupChangeManager.GetComponent<GroupChangeManager>().GetStep() == GROUP_CHANGE_STEP.eEND){
				EndGroupChange();
			}
			break;
			
			// グループチェンジによるリストの再生成
		case enGachaPageStep.enChangeGroup:

			// 新規Accessをする前に特別交換券ページは保持しておく
			if(m_pageObj.Count != 4 && m_SpecialTicketObj != null){	//特別交換券以外はからだと交換券ページが未だあるためそのままにし
				m_pageObj.Insert(3,m_SpecialTicketObj);
			}
			if(m_pageAnim.Count != 4 && m_SpecialTicketAnim != null){	// 特別交換券
				m_pageAnim.Insert(3,m_SpecialTicketAnim);
			}
			// リストをDeleteする
			m_selnezaParentObject.GetComponent<SelnezaParentManager>().SelnezaDeleter ();
			// The shared janken and selneza parents are emptied, then ClearPageList destroys the
			// generated pages and empties the lists.
			m_jankenParentObject.GetComponent<JankenParentManager> ().JankenDeleter ();
			ClearPageList();

			// Window色変更
			string[] windowSprite = 
			{ 
				"akb_",
				"ske_",
				"nmb_",
				"hkt_",
				""
			};
			
			// Same group-to-prefix selection as Start, so the window frame matches the newly
			// selected group.
			int spriteId = 0;
			
			switch( GameStateManager.g_selectedGroup ){
			case SELECTED_GROUP.SELECTED_GROUP_AKB:
				spriteId = 0;
				break;
			case SELECTED_GROUP.SELECTED_GROUP_SKE:
				spriteId = 1;
				break;
			case SELECTED_GROUP.SELECTED_GROUP_NMB:
				spriteId = 2;
				break;
			case SELECTED_GROUP.SELECTED_GROUP_HKT:
				spriteId = 3;
				break;
			}
			m_windowObj[0].spriteName = windowSprite[spriteId] + "dasstop_win_top";
			m_windowObj[1].spriteName = windowSprite[spriteId] + "dasstop_win_bottom";


			// Restarting at the first step rebuilds every page and runs the starting-page
			// selection again for the new group.
			m_step = enGachaPageStep.enGetGroupChangeNW;
			m_groupChangeManager.GetComponent<GroupChangeManager> ().OutWipeAnim (GameStateManager.g_selectedGroup, false);
			break;
		
		//アセットお知らせを用意する
		case enGachaPageStep.enCreateAssetAnnounce:
				string[] assetAnnounceArray = GachaMenu_NW_Manager.GetInst().GetAnnounceURL();
				if(GachaMenu_NW_Manager.GetInst().GetAnnounceFlag()){
					m_assetAnnounce.SetActive(false);
					m_step = enGachaPageStep.enWaitAnnounceAPI;
				}

				// Builds one inactive page per asset announcement URL under the creation point,
				// shows the first, and enables the arrows only when there are at least two; the
				// shop collider stays off and a popup background is shown until
				// CloseAssetAnnounce.
				if(m_assetAnnounce != null && !m_assetAnnounce.activeSelf){
					if(assetAnnounceArray != null && assetAnnounceArray.Length > 0){
						//お知らせ表示の設定
						m_shopBtnCollider.enabled = false;
						m_commonObj.GetComponent<Common>().SetManagerObject(this.gameObject);
						PopUpManager.Instance.CreatePopUpBG();
						
						m_assetAnnounceLeftBtn.SetActive(false);
						m_assetAnnounceRightBtn.SetActive(false);
						
						m_assetAnnounceObj = new GameObject[assetAnnounceArray.Length];
						for(int i=0; i<assetAnnounceArray.Length; i++){
							GameObject g = GameObject.Instantiate(m_assetAnnouncePrefab,Vector3.zero,Quaternion.identity) as GameObject;
							g.transform.parent = m_assetAnnounceCreatePos.transform;
							g.transform.localScale = Vector3.one;
							g.transform.localPosition = Vector3.zero;
							g.GetComponent<AssetInfomation>().SetAnnounce(assetAnnounceArray[i]);
							g.SetActive(false);
							m_assetAnnounceObj[i] = g;
						}
						
						if(assetAnnounceArray.Length >= 2){
							m_assetAnnounceLeftBtn.SetActive(true);
							m_assetAnnounceRightBtn.SetActive(true);
						}
						
						m_assetAnnounceObj[0].SetActive(true);
						
						m_assetAnnounce.SetActive(true);
						m_step = enGachaPageStep.enWaitAssetAnnounce;
					}else{
						m_assetAnnounce.SetActive(false);
						m_step = enGachaPageStep.enWaitAnnounceAPI;
					}
				}
			break;
		
		//アセットお知らせアニメーション終了待ち
		case enGachaPageStep.enWaitAssetAnimationAnnounce: 
			// Input returns to the announcement once the page turned to has finished animating.
			if(m_assetAnnounceObj[m_assetAnnouncePage].GetComponent<AnimationController>().IsAnimationEnd()){
				m_step = enGachaPageStep.enWaitAssetAnnounce;
			}
			break;
		
		// キャラ詳細画面表示中
		case enGachaPageStep.enWaitCharaDetail:
			
			// Closing a detail opened by the point exchange view calls that view's completion
			// callback before input resumes.
			if (m_pushreturn) {
				m_CharaDeteil.SetActive(false);

				if (m_didEndCharaDetail != null) {
					m_didEndCharaDetail();
				}
				
				m_step = enGachaPageStep.enWaitPushButton;
				// モデルデータのアンロード(UnloadModelData)
				AssetBundleCtrl.sInstance.UnloadModelData();
			}
			break;
			
		// 新規キャラ演出待ち
		case enGachaPageStep.enWaitNewCharaDetail:
			// 演出終了
			if (m_getDirection.IsEnd()) {
				
				// After a new character direction ends, the common UI is restored and the point
				// exchange callback runs.
				m_commonObj.SetActive(true);

				if (m_didEndCharaDetail != null) {
					m_didEndCharaDetail();
				}
				
				m_step = enGachaPageStep.enWaitPushButton;
				// モデルデータのアンロード(UnloadModelData)
				AssetBundleCtrl.sInstance.UnloadModelData();
			}
			break;
		}
		
	}
	/// <summary>
	/// Called by the group change flow; the next UpdateStep rebuilds the page lists.
	/// </summary>
	public void ReloadGachaList(){
		m_step = enGachaPageStep.enChangeGroup;
	}

	// 生成したページを破棄してページリストを空にする
	private void ClearPageList(){
		// The janken and ticket parents are scene objects reused across loads, so they are
		// skipped; every other page is destroyed after its animation object at the same index is
		// removed from the out list.
		for (int i = 0; i < m_pageObj.Count; i++) {
			GameObject page = m_pageObj[i];
			if (page == null || page == m_jankenParentObject || page == m_ticketParentObject) {
				continue;
			}
			if (i < m_pageAnim.Count) {
				m_outAnimObjects.Remove(m_pageAnim[i]);
			}
			Destroy(page);
		}
		m_pageObj.Clear();
		m_pageAnim.Clear();
		// The special pages were destroyed above, so the array is dropped too;
		// UpdateHaveSpecialTicketNum does nothing while it is null.
		m_SpecialTicketPage = null;
	}

	// グループチェンジ画面
	public void OnGroupChange(){
		// Only opens from the idle input step, so it cannot interrupt a popup, animation or
		// request.
		if (m_step == enGachaPageStep.enWaitPushButton){
			m_groupChangeUI.SetActive(true);
			m_groupChangeManager.SetActive(true);
			m_step = enGachaPageStep.enGroupSelect;
			m_groupChangeManager.GetComponent<GroupChangeManager>().DispCursor();
		}
	}
	
	// グループチェンジ画面終了
	public void EndGroupChange(){
		// Hides the manager and returns to waiting for input.
		m_groupChangeManager.SetActive(false);
		m_step = enGachaPageStep.enWaitPushButton;
	}

    // 最初にでるガシャページを調整
    public void SettingPageObj(int cnt)
    {
        // Rotates both lists left by one position cnt times, keeping page and animation paired;
        // [A, B, C] with cnt 1 becomes [B, C, A].
        GameObject tmpObj = null;
        GameObject tmpAno = null;
        for (int i = 0; i < cnt; i++) {
            tmpObj = m_pageObj[0];
            tmpAno = m_pageAnim[0];
            for (int j = 0; j < (m_pageObj.Count -1); j++) {
                m_pageObj[j] = m_pageObj[j + 1];
                m_pageAnim[j] = m_pageAnim[j + 1];
            }
            m_pageObj[m_pageObj.Count - 1] = tmpObj;
            m_pageAnim[m_pageObj.Count - 1] = tmpAno;
        }
    }

	//############　3枚のページのリスト設定　################

	///<summary>
	///チケット交換のリスト作成
	///</summary>
	public void CreateTicketItem()
	{
		// Builds the ticket exchange page: records where it starts, adds the shared ticket parent
		// as a page only when items exist, and fills the first page of the item list.
		stTicketItemInfo[] info =  GachaMenu_NW_Manager.GetInst().GetTicketItemList((int)GameStateManager.g_selectedGroup);
		
		m_pageList[(int)enPageType.enTicket] = m_pageObj.Count;
		
		if (info.Length > 0) {
			m_pageObj.Add (m_ticketParentObject);
			m_pageAnim.Add (m_ticketAnim);
			if (!m_outAnimObjects.Contains (m_ticketAnim)) {
				m_outAnimObjects.Add (m_ticketAnim);
			}
		}
		
		// 最大ページ取得
		m_ticketListPageMax = (int)Mathf.Ceil((float)info.Length / (float)scTicketListNum);
		m_ticketListPageNum.text = string.Format("{0:00}", 1) + "/" + string.Format("{0:00}", m_ticketListPageMax);
			
		// Objects from an earlier load are destroyed and their slots reused; the array is created
		// once on the first call.
		if (m_ticketItems != null) {
			for (int i = 0; i < scTicketListNum; i++) {
				if(m_ticketItems[i] != null){
					Destroy(m_ticketItems[i]);
					m_ticketItems[i] = null;
				}
			}
		} else {
			m_ticketItems = new GameObject[scTicketListNum];
		}

		// Up to scTicketListNum items are created, stacked 199 units apart downward, so item 3
		// sits at y = -597.
		for (int i = 0; i < scTicketListNum; i++) {
			if (i >= info.Length) {
				break;
			}
			
			GameObject g = GameObject.Instantiate(m_ticketPref, Vector3.zero, Quaternion.identity) as GameObject;
			g.transform.parent = m_ticketGrid.transform;
			g.transform.localScale = Vector3.one;
			g.transform.localPosition = Vector3.zero;
			g.transform.localPosition = new Vector3(0, -199*i, 0);
			g.GetComponent<TicketKoukanItem>().SetParam(this.gameObject, info[i],false);
			m_ticketItems[i] = g;
		}

		// 一番前ページなので戻るボタン不可
		m_ticketListPrev.isEnabled = false;
		m_ticketListPrev.UpdateColor(false, false);
			

		// 最大ページ以上だったら次ページボタン除外
		if (m_ticketListPageMax > 1) {
			m_ticketListNext.isEnabled = true;
		} else {
			m_ticketListNext.UpdateColor(false, false);
			m_ticketListNext.isEnabled = false;
		}

		// 表示設定を更新
		m_ticketScrollReseter.GetComponent<ScrollReseter>().ResetScroll();
	}

	///<summary>
	///チケット報酬データの更新
	///</summary>
	public void SetTicketItemInfo(int page = 0)
	{
		// Refills the fixed item slots for a zero-based page: slot i shows item i + page * 20.
		// Example with 45 items: page 1 shows items 20 to 39; page 2 shows 40 to 44 and hides
		// slots 5 to 19.
		stTicketItemInfo[] info =  GachaMenu_NW_Manager.GetInst().GetTicketItemList((int)GameStateManager.g_selectedGroup);
		
		for (int i = 0; i < scTicketListNum; i++) {
			if (i + (page * scTicketListNum) >= info.Length) {
				if (m_ticketItems[i] != null) {
					m_ticketItems[i].SetActive(false);
				}
				
			} else {
				m_ticketItems[i].SetActive(true);
				m_ticketItems[i].GetComponent<TicketKoukanItem>().SetParam(this.gameObject, info[i + (page * scTicketListNum)],true);
			}
		}

		//描画位置をリセット
		m_ticketDraggablePanel.SetDragAmount(0.0f, 0.0f, false);
		
		// 表示設定を更新
		m_ticketScrollReseter.GetComponent<ScrollReseter>().ResetScroll();
	}

	///<summary>
	///ボタン関数
	///</summary>

	public void PushGacha(int id) {
			// Janken button handler; the id is kept in the global so the cost lookups and the
			// janken scene can find the chosen entry.
			m_pushedGachaButton = enGachaType.enJanken;
			GameStateManager.g_sendJankenId = id;
			SoundManager.Instance.PlaySE(0);
	}
	
	private void PressReturn() {
		// During group selection the return button closes the group change screen instead of
		// raising the return flag.
		if(m_step == enGachaPageStep.enGroupSelect){
			SoundManager.Instance.PlaySE(2);
			EndGroupChange();
			return;
		}
		m_pushreturn = true;
		SoundManager.Instance.PlaySE(2);
	}
	
	private void PushTicketKoukan(GameObject obj) {
		// Normal ticket items do not set m_currencyID; it is only used for special exchanges.
		m_ticketType = ETicketType.eNORMAL;
		m_pushTicketButton = obj;
		SoundManager.Instance.PlaySE(0);
	}
	
	private void PushSpecialTicketKoukan(GameObject obj) {
		m_ticketType = ETicketType.eSPECIAL;
		// The currency id comes from the page on screen when the button is pressed, so a later
		// page turn does not change it.
		m_currencyID = m_pageObj[m_pageNum].GetComponent<SpecialTicketPage>().m_currencyID;
		m_pushSpecialTicketButton = obj;
		SoundManager.Instance.PlaySE(0);
	}
	
	private void LongTapSpecialTicketKoukanItem(GameObject obj) {
		// Long tap on a special ticket item; handled as a character detail request in
		// enWaitPushButton.
		m_choiceCharaObj = obj;
		SoundManager.Instance.PlaySE(0);
	}
	
	private void PressLeftCursol() {
		m_pushLeft = true;
		SoundManager.Instance.PlaySE(0);
	}
	
	private void PressRightCursol() {
		m_pushRight = true;
		SoundManager.Instance.PlaySE(0);
	}	
	
	public void PushSelneza( int id,enGachaType type) {
			// Besides raising the button flag, this starts AddInfoPopup, which takes over the step
			// until any extra notices for this gacha are answered.
			m_pushedGachaButton = type;
			GameStateManager.g_sendSelnezaId = id;
			SoundManager.Instance.PlaySE(0);

			//情報ポップ
			StartCoroutine(AddInfoPopup());
		
	}
	
	//###########################
	///<summary>
	///チケット交換リストを次のページに
	///</summary>
	private void PushTicketNextPage() {
		// ネクストボタンを許可
		m_ticketListPage += 1;
		// Moves to the next ticket page and disables the next button once the last page is shown;
		// with 3 pages, reaching index 2 disables it.
		SetTicketItemInfo(m_ticketListPage);
		
		m_ticketListPrev.isEnabled = true;
		
		// 最後のページだったらネクストボタンを除外
		if (m_ticketListPageMax <= m_ticketListPage + 1) {
			m_ticketListNext.isEnabled = false;
		}
		
		// The label shows one-based page numbers padded to two digits, such as "02/03".
		m_ticketListPageNum.text = string.Format("{0:00}", m_ticketListPage+1) + "/" + string.Format("{0:00}", m_ticketListPageMax);
	}

	///<summary>
	///チケット交換リストを1ページ戻してそのページを表示。
	///</summary>
	private void PushTicketPrevPage() {
		// Nothing happens on the first page.
		if (m_ticketListPage <= 0) {
			return;
		}
		
		// プレブボタンを許可
		m_ticketListPage -= 1;
		SetTicketItemInfo(m_ticketListPage);
		
		if (m_ticketListPage <= 0) {
			m_ticketListPrev.isEnabled = false;
		}
		
		// 最後のページだったらネクストボタンを除外
		if (1 <= m_ticketListPageMax) {
			m_ticketListNext.isEnabled = true;
		}
		
		m_ticketListPageNum.text = string.Format("{0:00}", m_ticketListPage+1) + "/" + string.Format("{0:00}", m_ticketListPageMax);
	}
	
	public override void ChangeScene(string sceneName) {
		// Scene changes are only allowed from idle input or the post-exchange detail view.
		if (m_step == enGachaPageStep.enWaitPushButton || m_step == enGachaPageStep.enWaitTicketKoukanDeteil) {
			OutScene(sceneName);
		}
	}

	public void OutScene(string sceneName)
	{
		// Stores the target scene and plays the out animation of every active listed object;
		// enWaitOutAnimation loads the scene once they finish.
		m_nextSceneName = sceneName;

		foreach (GameObject animObj in m_outAnimObjects) {
			if (animObj.activeInHierarchy) {
				animObj.GetComponent<AnimationController> ().PlayOutAnimation ();
			}
		}
		m_step = enGachaPageStep.enWaitOutAnimation;
	}
	
	public void PushBanner(int id,string url) {
		// Banner taps act only while idle and are ignored without a URL; a web view instance is
		// created once and reused while it exists.
		if(m_step == enGachaPageStep.enWaitPushButton){
			if(string.IsNullOrEmpty(url)){
				return;
			}
            if (m_webView == null) {
                m_webView = GameObject.Instantiate(m_WebViewEventObj) as GameObject;
            }

            m_webView.SetActive(true);
            m_webView.GetComponent<Webview>().m_Url = url;

            m_step = enGachaPageStep.enWaitWebview;

            SoundManager.Instance.PlaySE(EnSE.Tap);
        
        
        }
	}

    //アセットお知らせを閉じる
    public void CloseAssetAnnounce() {
        // Only valid while an asset announcement is shown; the pages are destroyed, the background
        // removed, the shop collider re-enabled, and the flow moves on to the web announcements.
        if (m_step == enGachaPageStep.enWaitAssetAnnounce) {
            m_assetAnnounce.SetActive(false);
            for (int i = 0; i < m_assetAnnounceObj.Length; i++) {
                Destroy(m_assetAnnounceObj[i]);
            }
            m_assetAnnounceObj = null;

            PopUpManager.Instance.DestroyPopUpBG();
            m_shopBtnCollider.enabled = true;

			m_commonObj.GetComponent<Common>().SetManagerObject(null);
            m_step = enGachaPageStep.enWaitAnnounceAPI;
        }
    }

    //アセットお知らせを左
    public void PushAssetAnnounceLeft() {
        SoundManager.Instance.PlaySE(0);
        // The current page plays its in animation reversed, then the index steps back, wrapping to
        // the last page and skipping pages whose PathNullCheak returns true.
        m_assetAnnounceObj[m_assetAnnouncePage].GetComponent<AnimationController>().ReversePlayInAnimation();

		//ぺジ送り先がリンクなしアセットリンクかを判定してアイコンを選ぶ
        m_assetAnnounceObj[m_assetAnnouncePage].GetComponent<AssetInfomation>().ResetFlagOn();
        bool isAgain = true;
        while (isAgain) {
            m_assetAnnouncePage--;
            if (m_assetAnnouncePage < 0) {
                m_assetAnnouncePage = m_assetAnnounceObj.Length - 1;
            }
            isAgain = m_assetAnnounceObj[m_assetAnnouncePage].GetComponent<AssetInfomation>().PathNullCheak();
        }

        // The page landed on is reset, shown, and plays its out animation reversed; the step waits
        // for it before input resumes.
        m_assetAnnounceObj[m_assetAnnouncePage].GetComponent<AssetInfomation>().ResetFlagOn();
        m_assetAnnounceObj[m_assetAnnouncePage].SetActive(true);
        m_assetAnnounceObj[m_assetAnnouncePage].GetComponent<AnimationController>().ReversePlayOutAnimation();

        m_step = enGachaPageStep.enWaitAssetAnimationAnnounce;
    }

    //アセットお知らせを右
    public void PushAssetAnnounceRihgt() {
        SoundManager.Instance.PlaySE(0);
        // Mirror of the left turn: the index steps forward, wrapping to 0, with the same skip
        // test, and the new page plays its in animation.
        m_assetAnnounceObj[m_assetAnnouncePage].GetComponent<AnimationController>().PlayOutAnimation();

		//ぺジ送り先がリンクなしアセットリンクかを判定してアイコンを選ぶ
        m_assetAnnounceObj[m_assetAnnouncePage].GetComponent<AssetInfomation>().ResetFlagOn();
        bool isAgain = true;
        while (isAgain) {
            m_assetAnnouncePage++;
            if (m_assetAnnouncePage >= m_assetAnnounceObj.Length) {
                m_assetAnnouncePage = 0;
            }
            isAgain = m_assetAnnounceObj[m_assetAnnouncePage].GetComponent<AssetInfomation>().PathNullCheak();
        }

        m_assetAnnounceObj[m_assetAnnouncePage].GetComponent<AssetInfomation>().ResetFlagOn();
        m_assetAnnounceObj[m_assetAnnouncePage].SetActive(true);
        m_assetAnnounceObj[m_assetAnnouncePage].GetComponent<AnimationController>().PlayInAnimation();
        m_step = enGachaPageStep.enWaitAssetAnimationAnnounce;
    }

    public bool IsCanPush() {
        // Lets other components ask whether the screen is idle and accepting input.
        if (m_step == enGachaPageStep.enWaitPushButton) {
            return true;
        }
        return false;
    }

	public UIButton[] GetSelneza10Button(){
		// Returns the UIButtons on the second 10-pull button object of the first selneza item on
		// the current page that has one, or null when the current page is not a selneza page or no
		// item qualifies.
		SelnezaParentManager parentMGR = m_pageObj [m_pageNum].GetComponent<SelnezaParentManager> ();
		if( parentMGR != null && parentMGR.SelnezaObjectList != null ){
			foreach(GameObject g in parentMGR.SelnezaObjectList){
				SelnezaMenuItem selnezaMGR = g.GetComponent<SelnezaMenuItem>();
				if( selnezaMGR != null && selnezaMGR.m_selneza10ButtonObjects != null && 1 < selnezaMGR.m_selneza10ButtonObjects.Length ){
					return selnezaMGR.m_selneza10ButtonObjects[1].GetComponents<UIButton>();
				}
			}
		}
		return null;
	}

	/// <summary>
	/// 他クラスの挙動によりページ捲り行わない時のステップ設定
	/// </summary>
	/// <param name="isWait">If set to <c>true</c> is wait.</param>
	public void WaitManager(bool isWait){
		// Lets another component hold the screen in a step that ignores input, and then release it
		// back to idle.
		if (isWait) {
			m_step = enGachaPageStep.enWaitThisManager;
		} else {
			m_step = enGachaPageStep.enWaitPushButton;
		}
	}

	public void SetReturnPageNumber(int selnezaId) {
        // num counts only selneza pages, so the saved value is relative to the first selneza page,
        // as the start page calculation expects. Example: pages [janken, selneza A, selneza B,
        // ticket] with the id in B give 1; if no item matches, the global is left unchanged.
        int num = 0;
        for (int i = 0; i < m_pageObj.Count; i++) {
            if (m_pageObj[i].name.IndexOf("SelnezaScrollParent") != -1) {
				foreach(GameObject child in GameObjectEx.GetChildren(m_pageObj[i].GetComponent<SelnezaParentManager>().m_parentObject)){
					if(child.GetComponent<SelnezaMenuItem>().m_selnezaId == selnezaId){
						GameStateManager.g_gachaPagenum = num;
						return;
					}
				}

                num++;
            }
        }
	}

	//ポップアップリストから処理してシーン移動するまでのコルーチン
	private IEnumerator AddInfoPopup() {
		// While in enWaitPopupList UpdateStep ignores input, so the press captured here cannot
		// open the gacha popup early.
		m_step = enGachaPageStep.enWaitPopupList;

		enGachaType holdType = m_pushedGachaButton;
		//ポップアップリスト。
		List<string> popupTextList = new List<string>();
		
		//ガシャ情報を取得して送られているポップデータを取得
		if(GachaMenu_NW_Manager.GetInst().GetSelnezaAddInfoList() != null)
		{
			// Collects the popup messages of entries that list the chosen id; entries of type
			// enNone apply to both single and 10-pull buttons, and entries with empty messages are
			// skipped.
			foreach(stSelnezaAddInfo info in GachaMenu_NW_Manager.GetInst().GetSelnezaAddInfoList()){
				if(string.IsNullOrEmpty(info.m_popupMessage)){
					continue;
				}

				if(System.Array.IndexOf(info.m_selnezaID, GameStateManager.g_sendSelnezaId) >= 0)
				{
					switch (holdType) {
					case enGachaType.enSelneza:
						if(info.m_selnezaType == (int)enGachaType.enNone 
						   || info.m_selnezaType == (int)enGachaType.enSelneza
						   ){
							popupTextList.Add(info.m_popupMessage);
						}
						break;
						
					case enGachaType.en10RenSelneza:
						if(info.m_selnezaType == (int)enGachaType.enNone 
						   || info.m_selnezaType == (int)enGachaType.en10RenSelneza
						   ){
							popupTextList.Add(info.m_popupMessage);
						}
						break;
					}
				}
			}
		}
		
		if(popupTextList == null || popupTextList.Count <= 0){
			// With no messages, this runs inside the StartCoroutine call, so the restored button
			// press is seen by the next UpdateStep as usual.
			m_pushedGachaButton = holdType;
			m_step = enGachaPageStep.enWaitPushButton;
			yield break;
		}
		
		// Waits one frame before opening the first popup.
		yield return null;
		
		int popupNum = 0;
		
		PopUpManager.Instance.Create(0,-1,false);
		PopUpManager.Instance.ChangeLabel(popupTextList[popupNum]);
		PopUpManager.Instance.ChangeButtonType(1);
		
		// Each OK (1) moves to the next message until all are shown; a cancel (0) returns to idle
		// and resets the ticket cost.
		while(popupNum < popupTextList.Count){
			if (PopUpManager.Instance.m_returnData == 1) {
				popupNum++;
				
				if(popupNum != popupTextList.Count){//ポップアップを並べる
					PopUpManager.Instance.Create(0,-1,false);
					PopUpManager.Instance.ChangeLabel(popupTextList[popupNum]);
					PopUpManager.Instance.ChangeButtonType(1);
				}
			} else if (PopUpManager.Instance.m_returnData == 0) {
				m_step = enGachaPageStep.enWaitPushButton;
				GameStateManager.g_nJurenUseTicketCost = 0;
				yield break;
			}
			yield return null;
		}

		// The coroutine resumes after Update has cleared the flags, so restoring the press here
		// lets the next frame's UpdateStep open the gacha confirmation popup.
		m_pushedGachaButton = holdType;
		m_step = enGachaPageStep.enWaitPushButton;
	}

	// メモリアルショップボタンを押した際の遷移処理
	public void PushMemorialShop() {
		// Only from idle input or the post-exchange detail; sets the global shop type and
		// category, then leaves for the shop scene.
		if(m_step == enGachaPageStep.enWaitPushButton || m_step == enGachaPageStep.enWaitTicketKoukanDeteil) {
			SoundManager.Instance.PlaySE(0);
			GameStateManager.g_newShopType = 2;
			GameStateManager.g_newShopCategoryId = GachaMenu_NW_Manager.GetInst().GetMemorialShopId();
			OutScene("NewShop");
		}
	}

	// 指定バナーによって遷移先を変更
	private void GoToPathScene(string path){
		// Navigation from a banner or the point exchange view follows the same step guard; a
		// hidden web view is created for BannerManager, and a null scene name means no transition.
		if(m_step == enGachaPageStep.enWaitPushButton || m_step == enGachaPageStep.enWaitTicketKoukanDeteil) {
            SoundManager.Instance.PlaySE(0);
            if (m_webView == null) {
				m_webView = GameObject.Instantiate(m_WebViewEventObj) as GameObject;
				m_webView.SetActive(false);
			}
			string nextScene = BannerManager.GetNextSceneName(path,m_webView,null,null);
			if(nextScene != null){
				OutScene(nextScene);
			}
		}
	}

	//キャラ詳細表示ステップへ
	private void SetCharaDetail(UnitParameter param,System.Action didEnd){
		// Called by the point exchange view; the callback runs when the detail is closed in
		// enWaitCharaDetail.
		m_didEndCharaDetail = didEnd;
		m_step = enGachaPageStep.enWaitCharaDetail;
		m_CharaDeteil.SetActive(true);
		m_CharaDeteil.GetComponent<CharacterDeteilWindow> ().CreateCharaDeteil (param);
	}
	
	//新規キャラ詳細表示ステップへ
	private void SetNewCharaDetail(UnitParameter param,System.Action didEnd){
		// Plays the new character direction with no voice, hiding the common UI until
		// enWaitNewCharaDetail sees it end.
		m_didEndCharaDetail = didEnd;
		m_commonObj.SetActive (false);
		m_step = enGachaPageStep.enWaitNewCharaDetail;
		
		NewCharacterInfo info = new NewCharacterInfo();
		info.m_newVoice = null;
		m_getDirection.StartDirection(param,info);
	}

	//特別交換券の数を更新する。
	private void UpdateHaveSpecialTicketNum(stHaveTicketData[] list){
		// Does nothing before the special pages exist or after ClearPageList; each page takes the
		// count from the first entry with its currency id, and pages with no match keep their
		// count.
		if(list == null || m_SpecialTicketPage == null){ return; }

		foreach(GameObject page in m_SpecialTicketPage){
			foreach(stHaveTicketData data in list){
				if(page.GetComponent<SpecialTicketPage>().m_currencyID == data.m_currencyId){
					page.GetComponent<SpecialTicketPage>().SetSpecialTicketNum(data.m_haveNum);
					break;
				}
			}
		}
	}
}
