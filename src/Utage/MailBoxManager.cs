/*
 * Runs the mail box screen as a per-frame state machine in Update, driven by m_step. The scene
 * first checks group-change access, then fetches one page of mail from MailBox_NW_Manager and
 * rebuilds the list in CreatePage. It then idles in LOAD_END, where the public button handlers
 * (claim one or all presents, delete one or all mail, sort, page, group change, leave) can move
 * m_step to another state. Each network request gets a "send" step followed by a "wait" step that
 * polls IsAccessEnd. Results are shown through PopUpManager, and the screen usually returns to
 * LOAD so the list is fetched again.
 */
using UnityEngine;

public class MailBoxManager : BaseManager {

	private int m_mailNum;
	public GameObject	m_baseMailObj;
	/// <summary>
	/// One clone of m_baseMailObj per mail entry; CreatePage replaces the whole array each time, so
	/// its indices match those of GetMailList.
	/// </summary>
	private GameObject[] m_cloneMailObjects;
	public GameObject	m_mailPopObj;
	public GameObject	m_mailIconPopObj;
	public GameObject m_mailBgObj;
	public GameObject m_mailPanel;
	/// <summary>
	/// Current state of the Update state machine; LOAD_END is the idle state that every button
	/// handler requires before it acts.
	/// </summary>
	private MAIN_STEP m_step;
	private int m_substep;
	private const string csSORT_KEY = "MailBoxSort";
	/// <summary>
	/// Id of the mail picked by RequestGetPresent or RequestDeleteMail, read by the PRESENT and
	/// DELETE_MAIL steps on the next frame.
	/// </summary>
	private int m_mailId;

	/// <summary>
	/// Several steps advance with m_step++, so LOAD→LOAD_WAIT→LOAD_END, PRESENT→PRESENT_WAIT and
	/// DELETE_MAIL→DELETE_MAIL_WAIT must stay adjacent and in this order.
	/// </summary>
	public enum MAIN_STEP
	{
		LOAD,
		LOAD_WAIT,
		LOAD_END,
		PRESENT,
		PRESENT_WAIT,
		PRESENT_ALL,
		PRESENT_ALL_WAIT,
		DELETE_MAIL,
		DELETE_MAIL_WAIT,
		EXPANSION_ASK,
		EXPANSION_STONE,
		EXPANSION_LOAD,
		EXPANSION_WAIT,
		SORT_WINDOW,
		eOUT_ANIMATION_WAIT,
		DELETE_ALL_MAIL_CHECK,
		DELETE_ALL_MAIL,
		DELETE_ALL_MAIL_WAIT,
		GROUP_CHANGE,
		GROUP_CHANGE_START,
		GROUP_CHANGE_ACCESS_WAIT,
		GET_GROUPCHANGE_NW,
		WAIT_GROUPCHANGE_NW,
	}

	public GameObject	m_sortUIRoot;
	public ScrollReseter m_sScrollReseter;
	public GameObject	m_commonObj;

	public GameObject[]	m_outAnimObjects;
	public string		m_nextSceneName;
	public AnimationController	m_InAnime;

	public GameObject	m_NextButton;
	public GameObject	m_PrevButton;
	/// <summary>
	/// Set by PressNext/PressPrev and consumed in LOAD_END; CreatePage clears both after each load.
	/// </summary>
	private bool		m_pushNext;
	private bool		m_pushPrev;
	public GameObject	m_PageLabel;
	private int			m_pageNum;
	private int			m_pageMax;

	public GameObject m_shopObject;
	private GameObject m_shopObjectInstance;
	/// <summary>
	/// Character cap before an expansion, kept so the success popup can show the old and new caps
	/// together.
	/// </summary>
	int prevCharaMaxNum;

	// ソートアイテムラベル
	public GameObject[] m_sortItemLabel = new GameObject[2];

	// フィルターラベル
	private int m_mailtypeSort			= 0;
	private int m_mailtypeFilter			= 0;
	/// <summary>
	/// Exclusive upper bound for a filter index taken from the sort window; valid values are 0, 1
	/// and 2.
	/// </summary>
	private int m_FilterTypeMAX			= 3;
	/// <summary>
	/// Used only to size the first clone array in Start; CreatePage later sizes it by the fetched
	/// list.
	/// </summary>
	private int m_mailMaxNum				= 20;

	private float m_leftSelectSizeThreshold		= 60.0f;	// 左側のメールボタンと重ならない最低限サイズ

	//! @brief グループチェンジマネージャー
	public GameObject	m_groupchange_manager;
	//! @brief グループチェンジボタン
	public GameObject	m_groupchange_UI;
	public GameObject	m_groupchange_btn;

	private void Start() {
		//============================================
		// BGM再生
		if(!SoundManager.Instance.IsHomeBGM())
		{
			SoundManager.Instance.PlayHomeBGM();
		}
		//============================================

		
		// タイトル
		string title = SystemGlobalText.Instance.GetText( SystemGlobalText.GLOBALTEXT_LABEL.MAIL_TITLE );
		GameStateManager.SetPageTitle(title);
		GameStateManager.SetBottomMessage(SystemGlobalText.Instance.GetText( SystemGlobalText.GLOBALTEXT_LABEL.HOME_MESSAGE_MAIL ));
		
		// The first state checks group-change access; the mail list is only requested after that
		// check finishes.
		m_step = MAIN_STEP.GET_GROUPCHANGE_NW;
		
		m_cloneMailObjects = new GameObject[m_mailMaxNum];


		/* フィルター・ソートボタン用字幕 */
		CreateSortItems();

		m_mailPopObj.SetActive(false);

		m_commonObj.GetComponent<Common>().SetManagerObject(this.gameObject);

		// イン演出
		m_InAnime.PlayInAnimation();

		m_pageNum = 1;
		m_pageMax = 1;

		// Sort and filter are kept zero-based in PlayerPrefs under keys built from "SORTTYPE_" or
		// "FILTERTYPE_" plus the enum name.
		m_mailtypeSort		= PlayerPrefs.GetInt("SORTTYPE_"+SortSceneType.eMail.ToString(), 0);
		m_mailtypeFilter	= PlayerPrefs.GetInt("FILTERTYPE_"+SortSceneType.eMail.ToString(), 0);

		// The sort and filter labels stay hidden until CreatePage has filled them after the first
		// load.
		m_sortItemLabel[0].SetActive(false);
		m_sortItemLabel[1].SetActive(false);

		m_sortUIRoot.GetComponent<DoubleMailSortWindow>().InitSetting(SortSceneType.eMail);
	}

	void OnDestroy()
	{
		AssetBundleCtrl.sInstance.UnloadModelData();
	}

	private void Update()
	{
		// When the global flag is set, the group-change button is hidden only while the
		// group-change UI is open, and shown in every other state.
		if(GameStateManager.g_DispChangeGroupBtn)
		{
			if(m_step == MAIN_STEP.GROUP_CHANGE) {
				m_groupchange_btn.SetActiveRecursively(false);
			} else {
				m_groupchange_btn.SetActiveRecursively(true);
			}
		}

		switch (m_step) {
		case MAIN_STEP.GET_GROUPCHANGE_NW:
			//! @brief グループチェンジUIを非表示
			m_groupchange_UI.SetActive(false);
			GroupChange_NW_Manager.GetInst().RequestAccsessChangeGroupFirst();
			m_step = MAIN_STEP.WAIT_GROUPCHANGE_NW;
			break;

		case MAIN_STEP.WAIT_GROUPCHANGE_NW:
			if(GroupChange_NW_Manager.GetInst().IsAccessEnd())
			{
				m_step = MAIN_STEP.LOAD;
			}
			break;



		case MAIN_STEP.LOAD:
			// Both values are read again from PlayerPrefs on each load, so the request uses the
			// stored values even if the fields were changed just before.
			m_mailtypeSort			= PlayerPrefs.GetInt("SORTTYPE_"+SortSceneType.eMail.ToString(), 0);
			m_mailtypeFilter			= PlayerPrefs.GetInt("FILTERTYPE_"+SortSceneType.eMail.ToString(), 0);
			// The server request takes one-based filter and sort values, hence the +1 on the
			// stored zero-based ones.
			MailBox_NW_Manager.GetInst().GetMailData(m_pageNum, m_mailtypeFilter+1,m_mailtypeSort+1);
			m_step++;
			break;
		case MAIN_STEP.LOAD_WAIT:
			if (MailBox_NW_Manager.GetInst().IsAccessEnd())
			{
				CreatePage();
				m_step++;
			}
			break;
		// Page changes are handled only when no popup is open and no request is running; if both
		// flags are set, Next wins.
		case MAIN_STEP.LOAD_END:
			if( PopUpManager.Instance.m_openPopUpNum <= 0 )
			{
				if (MailBox_NW_Manager.GetInst().IsAccessEnd() == false){
					break;
				}
				if (m_pushNext)
				{
					m_pageNum++;
					m_step = MAIN_STEP.LOAD;
					// Model data for the current page is unloaded before the next page is fetched.
					AssetBundleCtrl.sInstance.UnloadModelData();
				}
				else if (m_pushPrev)
				{
					m_pageNum--;
					m_step = MAIN_STEP.LOAD;
					AssetBundleCtrl.sInstance.UnloadModelData();
				}
			}
			break;
		case MAIN_STEP.PRESENT:
			MailBox_NW_Manager.GetInst().GetPresent(m_mailId);
			m_step++;
			break;
		case MAIN_STEP.PRESENT_WAIT:
			if (MailBox_NW_Manager.GetInst().IsAccessEnd())
			{
				string messageText = "";
				// Result 1 and 2 choose a message, 3 offers a character-cap expansion, and 4
				// reports an ended event mail; any other result leaves the message empty and still
				// shows the popup.
				if ( MailBox_NW_Manager.GetInst().GetPresentData().Result == 1 )
				{
					messageText = SystemGlobalText.Instance.GetText(SystemGlobalText.GLOBALTEXT_LABEL.RESULT_PRESENT_NEW);
				}
				else
				{
					if ( MailBox_NW_Manager.GetInst().GetPresentData().Result == 2 )
					{
						messageText = SystemGlobalText.Instance.GetText(SystemGlobalText.GLOBALTEXT_LABEL.RESULT_PRESENT_HEART);
					}
					else
					{
						if ( MailBox_NW_Manager.GetInst().GetPresentData().Result == 3 )
						{
							// The message is a format string filled with Ext_01 from the present
							// data.
							messageText = SystemGlobalText.Instance.GetText(SystemGlobalText.GLOBALTEXT_LABEL.MAIL_GET_POINT_BONUS );
							PopUpManager.Instance.Create(0);
							PopUpManager.Instance.ChangeLabel( string.Format( messageText, MailBox_NW_Manager.GetInst().GetPresentData().Ext_01 ) );
							PopUpManager.Instance.ChangeButtonType(PopUpManager.BUTTON_TYPE.YES_NO);
							PopUpManager.Instance.SetPointIcon(MailBox_NW_Manager.GetInst().GetPointBonusExpansion());
							m_step = MAIN_STEP.EXPANSION_ASK;
							// This break leaves the switch, so the generic OK popup and the reload
							// below are skipped, and the YES/NO answer is handled in
							// EXPANSION_ASK.
							break;
						}
						else
						{
							if ( MailBox_NW_Manager.GetInst().GetPresentData().Result == 4 )
							{
								messageText = SystemGlobalText.Instance.GetText( SystemGlobalText.GLOBALTEXT_LABEL.MAIL_CARD_BATTLE_MAIL_END);
							}
						}
					}
				}

				PopUpManager.Instance.Create(0);
				PopUpManager.Instance.ChangeLabel( messageText );
				PopUpManager.Instance.ChangeButtonType(PopUpManager.BUTTON_TYPE.OK);

				// Reloads the list so the claimed mail's new state is shown.
				m_step = MAIN_STEP.LOAD;
			}
			break;

		case MAIN_STEP.PRESENT_ALL:
			// The stored zero-based filter and sort are passed here without the +1 that LOAD adds.
			MailBox_NW_Manager.GetInst().GetPresentAll(m_pageNum, m_mailtypeFilter, m_mailtypeSort);
			m_step = MAIN_STEP.PRESENT_ALL_WAIT;
			break;
		case MAIN_STEP.PRESENT_ALL_WAIT:
			if (MailBox_NW_Manager.GetInst().IsAccessEnd())
			{
				string messageText = "";
				bool isFallChara = MailBox_NW_Manager.GetInst().IsFallCharaGetPresentALL();
				bool isFallHeart = MailBox_NW_Manager.GetInst().IsFallHeartGetPresentALL();
				// With both flags set, the two notes are joined by a newline; with neither, the
				// general "received all" text is used.
				if(isFallChara || isFallHeart) {
					if(isFallChara) {
						messageText = SystemGlobalText.Instance.GetText(SystemGlobalText.GLOBALTEXT_LABEL.RESULT_PRESENT_NEW_ALL);
					}

					if(isFallHeart) {
						if(isFallChara) {
							messageText += "\n";
						}
						messageText += SystemGlobalText.Instance.GetText(SystemGlobalText.GLOBALTEXT_LABEL.RESULT_PRESENT_HEART);
					}
				} else {
					// どちらも所持上限オーバーな場合

					messageText = SystemGlobalText.Instance.GetText(SystemGlobalText.GLOBALTEXT_LABEL.RESULT_PRESENT_ALL);
				}

				// The counts are filled by GetPresentAllNum; each nonzero one adds a line ending
				// in a newline, in the order money, characters, hearts, bonus points, CTP, stones,
				// followed by the item list text.
				int acquitionStone = 0;
				int acquitionCount = 0;
				int acquitionHeart = 0;
				int acquitionMoney = 0;
				int acquitionBonusPoint = 0;
				int acquitionCTP = 0;
				string presentItemList = null;
				MailBox_NW_Manager.GetInst().GetPresentAllNum(out acquitionCount, out acquitionMoney, out acquitionHeart, out acquitionStone, out acquitionBonusPoint, out acquitionCTP, out presentItemList);
				string acquitionText = string.Empty;
				if(acquitionMoney != 0) {
					acquitionText += string.Format(SystemGlobalText.Instance.GetText(SystemGlobalText.GLOBALTEXT_LABEL.IN_GET_MONEY), acquitionMoney) + "\n";
				}
				if(acquitionCount != 0) {
					acquitionText += string.Format(SystemGlobalText.Instance.GetText(SystemGlobalText.GLOBALTEXT_LABEL.IN_GET_CHARA), acquitionCount) + "\n";
				}
				if(acquitionHeart != 0) {
					acquitionText += string.Format(SystemGlobalText.Instance.GetText(SystemGlobalText.GLOBALTEXT_LABEL.IN_GET_HEART), acquitionHeart) + "\n";
				}
				if(acquitionBonusPoint != 0) {
					acquitionText += string.Format(SystemGlobalText.Instance.GetText(SystemGlobalText.GLOBALTEXT_LABEL.RESULT_PRESENT_POINT), acquitionBonusPoint) + "\n";
				}
				if(acquitionCTP != 0) {
					acquitionText += string.Format(SystemGlobalText.Instance.GetText(SystemGlobalText.GLOBALTEXT_LABEL.RESULT_PRESENT_CTP), acquitionCTP) + "\n";
				}
				if(acquitionStone != 0) {
					acquitionText += string.Format(SystemGlobalText.Instance.GetText(SystemGlobalText.GLOBALTEXT_LABEL.IN_GET_STONE), acquitionStone) + "\n";
				}
				// Appending a null item list leaves the text unchanged. So if all counts are zero
				// and there is no item text, the result is empty and the "no present" popup is
				// chosen.
				acquitionText += presentItemList;

				if(acquitionText == string.Empty) {
					PopUpManager.Instance.Create(0);
					PopUpManager.Instance.ChangeLabel( SystemGlobalText.Instance.GetText(SystemGlobalText.GLOBALTEXT_LABEL.NO_PRESENT) );
					PopUpManager.Instance.ChangeButtonType(PopUpManager.BUTTON_TYPE.OK);
				} else {
					PopUpManager.Instance.Create(0);
					// Example: 500 money and 3 stones give "<money 500>\n<stone 3>\n" followed by
					// the note built above.
					PopUpManager.Instance.ChangeLabel( acquitionText + messageText );
					PopUpManager.Instance.ChangeButtonType(PopUpManager.BUTTON_TYPE.OK);
				}

				m_step = MAIN_STEP.LOAD;
			}
			break;

		case MAIN_STEP.DELETE_MAIL:
			MailBox_NW_Manager.GetInst().DeleteMail(m_mailId);
			m_step++;
			break;
		case MAIN_STEP.DELETE_MAIL_WAIT:
			if (MailBox_NW_Manager.GetInst().IsAccessEnd())
			{
				PopUpManager.Instance.Create(0);
				PopUpManager.Instance.ChangeLabel( SystemGlobalText.Instance.GetText(SystemGlobalText.GLOBALTEXT_LABEL.RESULT_DELETE_MAIL) );
				PopUpManager.Instance.ChangeButtonType(PopUpManager.BUTTON_TYPE.OK);
				m_step = MAIN_STEP.LOAD;
			}
			break;
		case MAIN_STEP.EXPANSION_ASK:
			// A negative m_returnData keeps this step waiting; 0 is No and a positive value is
			// Yes.
			if( PopUpManager.Instance.m_returnData >= 0 ){
				if( PopUpManager.Instance.m_returnData > 0 ){
					// Expansion is only requested when the player holds at least one stone.
					// Otherwise a second YES/NO popup asks whether to go to the shop.
					if( GameStateManager.g_stoneNum > 0 )
					{
						prevCharaMaxNum = GameStateManager.MAX_CHARA_NUM;
						m_step = MAIN_STEP.EXPANSION_LOAD;
					}
					else
					{
						PopUpManager.Instance.Create(0);
						PopUpManager.Instance.ChangeLabel( SystemGlobalText.Instance.GetText(SystemGlobalText.GLOBALTEXT_LABEL.CHARACTER_EXPANSION_STONE_LACK ) );
						PopUpManager.Instance.ChangeButtonType(PopUpManager.BUTTON_TYPE.YES_NO);
						m_step = MAIN_STEP.EXPANSION_STONE;
					}
				}else{
					m_step = MAIN_STEP.LOAD_END;
				}
			}
			break;
		case MAIN_STEP.EXPANSION_STONE:
			// Any other value, such as the pending negative value, keeps waiting.
			if( PopUpManager.Instance.m_returnData == 0 ){
				m_step = MAIN_STEP.LOAD_END;
			}
			else if ( PopUpManager.Instance.m_returnData == 1 )
			{
				m_step = MAIN_STEP.LOAD_END;
				// On Yes the shop prefab is opened over this screen while the state returns to
				// idle.
				ShopCreate();
			}
			break;
		case MAIN_STEP.EXPANSION_LOAD:
			MailBox_NW_Manager.GetInst().RequestAddCharacterNum();
			m_step = MAIN_STEP.EXPANSION_WAIT;
			break;
		case MAIN_STEP.EXPANSION_WAIT:
			if( MailBox_NW_Manager.GetInst().IsAccessEnd() ){
				// A zero or negative error number counts as success; the popup then shows the cap
				// before and after the expansion.
				if ( MailBox_NW_Manager.GetInst().GetErrorNum() <= 0 )
				{
					SoundManager.Instance.PlaySE( EnSE.WinStar );
					PopUpManager.Instance.Create(0);
					PopUpManager.Instance.ChangeLabel( string.Format(SystemGlobalText.Instance.GetText(SystemGlobalText.GLOBALTEXT_LABEL.CARD_MAX_EXPANSION_FINISH), prevCharaMaxNum, GameStateManager.MAX_CHARA_NUM) );
					PopUpManager.Instance.ChangeButtonType(PopUpManager.BUTTON_TYPE.OK);
				}
				else
				{
					PopUpManager.Instance.Create(0);
					PopUpManager.Instance.ChangeLabel( SystemGlobalText.Instance.GetText(SystemGlobalText.GLOBALTEXT_LABEL.FAILED_PRESENT) );
					PopUpManager.Instance.ChangeButtonType(PopUpManager.BUTTON_TYPE.OK);
				}

				// Goes back to idle, not to LOAD, so the mail list is not fetched again after an
				// expansion.
				m_step = MAIN_STEP.LOAD_END;
			}
			break;
		case MAIN_STEP.SORT_WINDOW:
			// Waits until the sort window root has been deactivated, that is, until the window is
			// closed.
			if( m_sortUIRoot.activeSelf == false )
			{
				int sortIndex = m_sortUIRoot.GetComponent<DoubleMailSortWindow>().GetIndex(0);

				// ラベル更新
				m_sortUIRoot.GetComponent<DoubleMailSortWindow>().SetSortText(m_sortItemLabel[0].GetComponent<UILabel>());
				m_sortUIRoot.GetComponent<DoubleMailSortWindow>().SetFilterText(m_sortItemLabel[1].GetComponent<UILabel>());

				// Only an in-range filter index starts a reload from page 1. Any other index
				// returns to idle with the current list.
				if(sortIndex >= 0 && sortIndex < m_FilterTypeMAX )
				{
					m_mailtypeFilter = sortIndex;
					m_pageNum = 1;
					m_step = MAIN_STEP.LOAD;
				}
				else
				{
					m_step = MAIN_STEP.LOAD_END;
				}

				AssetBundleCtrl.sInstance.UnloadModelData();
			}
			break;
		case MAIN_STEP.eOUT_ANIMATION_WAIT:
			// With an empty m_outAnimObjects array the scene loads on the first frame of this
			// step.
			bool isAnimationEnd = true;
			foreach ( GameObject obj in m_outAnimObjects )
			{
				if ( obj.GetComponent<AnimationController>().IsAnimationEnd() == false )
				{
					isAnimationEnd = false;
					break;
				}
			}

			if ( isAnimationEnd == true )
			{
				GameStateManager.LoadLevel( m_nextSceneName , false ); 
			}
			break;
		case MAIN_STEP.DELETE_ALL_MAIL_CHECK:
			if( PopUpManager.Instance.m_returnData >= 0 )
			{
				if( PopUpManager.Instance.m_returnData > 0 )
				{
					// A positive return confirms deleting all mail, and 0 cancels back to idle.
					m_step = MAIN_STEP.DELETE_ALL_MAIL;
				}
				else
				{
					m_step = MAIN_STEP.LOAD_END;
					// Noと押した時の処理
				}
			}
			break;
		case MAIN_STEP.DELETE_ALL_MAIL:
			MailBox_NW_Manager.GetInst().DeletePresentAll();
			m_step = MAIN_STEP.DELETE_ALL_MAIL_WAIT;
			break;
		case MAIN_STEP.DELETE_ALL_MAIL_WAIT:
			if (MailBox_NW_Manager.GetInst().IsAccessEnd())
			{
				string deleteStr = string.Empty;
				// 削除できたか
				if(MailBox_NW_Manager.GetInst().GetDeleteMailCount() <= 0)
				{	//できなかった場合
					deleteStr = SystemGlobalText.Instance.GetText( SystemGlobalText.GLOBALTEXT_LABEL.RESULT_DELETE_ALL_MAIL_NON );
				}
				else
				{	//できた場合
					deleteStr = SystemGlobalText.Instance.GetText( SystemGlobalText.GLOBALTEXT_LABEL.RESULT_DELETE_ALL_MAIL );
				}
				PopUpManager.Instance.Create(0);
				PopUpManager.Instance.ChangeLabel( deleteStr );
				PopUpManager.Instance.ChangeButtonType(PopUpManager.BUTTON_TYPE.OK);
				// The page resets to 1 because deletion can leave fewer pages than the current
				// page number.
				m_pageNum = 1;
				m_step = MAIN_STEP.LOAD;
			}
			break;
		case MAIN_STEP.GROUP_CHANGE:
			{
				// Polls the group-change manager each frame: eRES_SCENE_WAIT starts a reload for
				// the new group, and eEND closes the UI without a reload.
				GROUP_CHANGE_STEP step = m_groupchange_manager.GetComponent<GroupChangeManager>().GetStep();
				switch(step)
				{
				case GROUP_CHANGE_STEP.eRES_SCENE_WAIT:
					m_step = MAIN_STEP.GROUP_CHANGE_START;
					break;
				case GROUP_CHANGE_STEP.eEND:
					GroupChangeEnd();
					break;
				}
			}
			break;
		case MAIN_STEP.GROUP_CHANGE_START:
			// Refetches the mail with the current page, filter and sort for the newly selected
			// group.
			MailBox_NW_Manager.GetInst().GetMailData(m_pageNum, m_mailtypeFilter+1,m_mailtypeSort+1);
			m_step = MAIN_STEP.GROUP_CHANGE_ACCESS_WAIT;
			break;
		case MAIN_STEP.GROUP_CHANGE_ACCESS_WAIT:
			if(MailBox_NW_Manager.GetInst().IsAccessEnd())
			{
				CreatePage();
				// Rebuilds the page, closes the group-change UI, and then plays the wipe-out for
				// the selected group.
				GroupChangeEnd();
				m_step = MAIN_STEP.LOAD_END;
				m_groupchange_manager.GetComponent<GroupChangeManager>().OutWipeAnim(GameStateManager.g_selectedGroup, false);
			}
			break;
		}

	}

	private void PressReturn() { 
		
		if(m_step == MAIN_STEP.GROUP_CHANGE) {
			// While the group-change UI is open, Return is forwarded to it instead of leaving the
			// scene.
			m_groupchange_manager.GetComponent<GroupChangeManager>().SendMessage("PressReturnButton");
		} else {
			// シーン遷移
			ChangeScene ( "HomeMenu" );
			// The cancel sound plays even when ChangeScene ignores the request because the screen
			// is not idle.
			SoundManager.Instance.PlaySE(EnSE.Cancel);
		}
	}

	public void ChangeMailItemBoxColider( bool set )
	{
		// Bounded by m_mailNum, which CreatePage sets to the clone array's length; before the
		// first page is built it is 0 and the loop does nothing.
		for ( int i = 0 ; i < m_mailNum ; i++ ){
			m_cloneMailObjects[i].GetComponent<BoxCollider>().enabled = set;
		}
	}

	public void RequestGetPresent( int id )
	{
		// Every request handler acts only in LOAD_END, so input during a running request or an
		// open dialog is dropped.
		if ( m_step == MAIN_STEP.LOAD_END )
		{
			m_mailId = id;
			m_step = MAIN_STEP.PRESENT;
		}
	}

	public void RequestGetPresentAll()
	{
		if ( m_step == MAIN_STEP.LOAD_END )
		{
			m_step = MAIN_STEP.PRESENT_ALL;
			SoundManager.Instance.PlaySE(EnSE.OK);
		}
	}

	public void DeleatAllButton()
	{
		if ( m_step == MAIN_STEP.LOAD_END )
		{
			// 全削除ボタンの処理
			PopUpManager.Instance.Create(0);
			// Only the confirmation is shown here; the delete request is sent by the state machine
			// after a Yes.
			PopUpManager.Instance.ChangeLabel( SystemGlobalText.Instance.GetText(SystemGlobalText.GLOBALTEXT_LABEL.NO_DELETE_ALL_PRESENT_MAIL) );
			PopUpManager.Instance.ChangeButtonType(PopUpManager.BUTTON_TYPE.YES_NO);

			m_step = MAIN_STEP.DELETE_ALL_MAIL_CHECK;
			SoundManager.Instance.PlaySE(EnSE.OK);
		}
	}

	public void RequestDeleteMail( int id )
	{
		if ( m_step == MAIN_STEP.LOAD_END )
		{
			m_mailId = id;
			m_step = MAIN_STEP.DELETE_MAIL;
		}
	}

	public void PushSortButton( )
	{
		if ( m_step == MAIN_STEP.LOAD_END )
		{
			m_step = MAIN_STEP.SORT_WINDOW;
			// The window is filled and activated here; the SORT_WINDOW step then waits for it to
			// close.
			m_sortUIRoot.GetComponent<DoubleMailSortWindow>().CreateCharaSortItems();
			m_sortUIRoot.SetActive(true);
			m_sortUIRoot.GetComponent<DoubleMailSortWindow>().OpenSortWindow();

			// SE再生
			SoundManager.Instance.PlaySE(EnSE.OK);
		}
	}

	// if ( type == 0 ) { type は指定しない }
	// type: 1：重要，2：配布，3：ゲーム内
	public void FilterItem( int type )
	{
		// カウンタ
		int count = 0;

		// 取得している全データをスクロールアイテムから戻す
		MailItemData[] data = MailBox_NW_Manager.GetInst().GetMailList();
		for ( int i = 0 ; i < data.Length ; i++ )
		{
			// Type 0 shows every entry. The clone at index i belongs to the mail at index i, so
			// this relies on the clones having been built by CreatePage from the same list.
			if ( type == 0 || type == data[i].type ) { 
				// OK
				m_cloneMailObjects[i].SetActive(true);
				m_cloneMailObjects[i].transform.parent = m_mailPanel.transform;
				m_cloneMailObjects[i].transform.localScale = Vector3.one;
				// Shown items are packed downward from y=0. Example: types [1,2,1] filtered by 1
				// put item 0 at 0 and item 2 at -100, and hide item 1.
				m_cloneMailObjects[i].transform.localPosition = new Vector3( 0f, -100*count, 0f );
				++count;
			} else {
				// NG
				m_cloneMailObjects[i].SetActive(false);
			}
		}

	}

	//ソートアイテム生成
	void CreateSortItems()
	{
	}

	public void CreatePage()
	{
		// Prev is enabled only past page 1, and Next only before the last page; both the collider
		// and the button are switched off so a disabled arrow takes no input.
		m_pageMax = MailBox_NW_Manager.GetInst().GetPageMaxNum();
		m_pushNext = false;
		m_pushPrev = false;


		m_PrevButton.GetComponent<BoxCollider>().enabled	= m_pageNum > 1 ? true : false;
		m_NextButton.GetComponent<BoxCollider>().enabled	= m_pageMax > m_pageNum ? true : false;

		m_PrevButton.GetComponent<UIButton>().enabled		= m_pageNum > 1 ? true : false;
		m_NextButton.GetComponent<UIButton>().enabled		= m_pageMax > m_pageNum ? true : false;
		// Zero-padded to two digits, for example page 3 of 12 shows "03/12".
		m_PageLabel.GetComponent<UILabel>().text = m_pageNum.ToString("D2") + "/" + m_pageMax.ToString("D2");


		if ( m_cloneMailObjects.Length > 0 ){
			foreach(GameObject obj in m_cloneMailObjects){
				// All old clones are destroyed before the list is rebuilt, so handlers must not
				// keep references to them.
				Destroy( obj );
			}
		}

		m_pushNext = false;
		m_pushPrev = false;
		MailItemData[] mailData = MailBox_NW_Manager.GetInst().GetMailList();
		int startIndex = m_pageNum * m_mailMaxNum;
		int endIndex = startIndex + m_mailMaxNum;
		if ( endIndex > mailData.Length )
		{
			endIndex = mailData.Length;
		}
		startIndex = 0;
		endIndex = mailData.Length;
		// The array takes the returned list's length, and one clone is built for each entry of
		// that list.
		m_cloneMailObjects = new GameObject[endIndex];
		for ( int i = startIndex ; i < endIndex ; i++ ){
			m_cloneMailObjects[i] = Instantiate( m_baseMailObj ) as GameObject;
			m_cloneMailObjects[i].transform.parent = m_mailPanel.transform;
			m_cloneMailObjects[i].transform.localScale = Vector3.one;
			// The first item sits at y=100 and each following one 100 units lower.
			m_cloneMailObjects[i].transform.localPosition = new Vector3( 0f, 100-100*i, 0f );
			// Mail with a nonzero presentType uses the icon popup; others use the plain mail
			// popup.
			if ( mailData[i].presentType != 0 )
			{
				m_cloneMailObjects[i].GetComponent<MailItem>().SetMailPopObj( m_mailIconPopObj );
			}
			else
			{
				m_cloneMailObjects[i].GetComponent<MailItem>().SetMailPopObj( m_mailPopObj );
			}
			m_cloneMailObjects[i].GetComponent<MailItem>().DataSet( mailData[i] );
			m_cloneMailObjects[i].GetComponent<MailItem>().SetManagerObj( this.gameObject );
		}
		m_mailNum = mailData.Length;

		// スクロールリセット
		m_mailPanel.transform.parent.GetComponent<ScrollReseter>().ResetScroll();

		m_sortItemLabel[0].SetActive(true);
		m_sortItemLabel[1].SetActive(true);
		// The labels are shown and refreshed from the sort window after every load.
		m_sortUIRoot.GetComponent<DoubleMailSortWindow>().SetSortText(m_sortItemLabel[0].GetComponent<UILabel>());
		m_sortUIRoot.GetComponent<DoubleMailSortWindow>().SetFilterText(m_sortItemLabel[1].GetComponent<UILabel>());

	}

	public void PressNext()
	{
		// Only a flag is set here; the page changes in LOAD_END once no popup is open and no
		// request is running.
		if(m_pageNum<m_pageMax)
		{
			m_pushNext = true;
			SoundManager.Instance.PlaySE(EnSE.OK);
		}

	}

	public void PressPrev()
	{
		if(m_pageNum>1)
		{
			m_pushPrev = true;
			SoundManager.Instance.PlaySE(EnSE.OK);
		}
	}

	public void SetBGObjectEnable( bool enable )
	{
		m_mailBgObj.SetActive( enable );
	}

	public bool IsCanOpen()
	{
		// True only in the idle state, when no request, dialog or transition is active.
		return m_step == MAIN_STEP.LOAD_END ;
	}

	public override void ChangeScene( string sceneName )
	{
		// Outside idle the request is ignored. Otherwise every out animation starts, and
		// eOUT_ANIMATION_WAIT loads m_nextSceneName once they have all finished.
		if ( m_step == MAIN_STEP.LOAD_END )
		{
			m_nextSceneName = sceneName;

			// アウト演出
			foreach ( GameObject obj in m_outAnimObjects )
			{
				obj.GetComponent<AnimationController>().PlayOutAnimation();
			}

			m_step = MAIN_STEP.eOUT_ANIMATION_WAIT;
		}
	}

	public void ShopCreate()
	{
		// The instance is kept in a field, but this class never destroys it.
		m_shopObjectInstance = (GameObject)Instantiate( m_shopObject ) ;
	}

	public void OnGroupChangeButton()
	{
		if ( m_step == MAIN_STEP.LOAD_END )
		{
			SoundManager.Instance.PlaySE(EnSE.OK);
			// Enters GROUP_CHANGE, which Update polls, after telling Common to open and showing
			// the group-change manager and its UI.
			m_commonObj.GetComponent<Common>().SendMessage("GroupChangeOpenButton");
			m_step = MAIN_STEP.GROUP_CHANGE;
			m_groupchange_manager.SetActive(true);
			m_groupchange_UI.SetActive(true);
			m_groupchange_manager.GetComponent<GroupChangeManager>().DispCursor();
		}
	}

	public void GroupChangeEnd()
	{
		// Does nothing when already idle, so calling it twice neither hides the UI again nor
		// changes the state.
		if(m_step != MAIN_STEP.LOAD_END) {
			m_step = MAIN_STEP.LOAD_END;
			m_groupchange_UI.SetActive(false);
		}
	}
}
