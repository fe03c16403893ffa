/*
 * Runs a character list screen as a step machine advanced once per frame in Update. Init requests
 * the member list; once it arrives, CreateMemberItem copies the owned characters into
 * m_baseFaceInfo and hands that array to DoubleSortWindow, which builds the icons and pages. In
 * WaitChoice the machine reads flags set by UI callbacks (SelectFaceItem, the sort buttons,
 * PressNext/PressPrev) and branches to the detail window, the sort window, a page change or a
 * group change. Those flags are shared between the callbacks and Update, and InitInput clears them
 * after each action so the next tap is accepted. The expansion popups and the scene exit run as
 * their own chains of steps.
 */
using UnityEngine;

public class CharacterListManager : BaseManager
{
	/// <summary>
	/// Steps of the Update machine. m_step starts at Init, and each case sets the step that follows
	/// it.
	/// </summary>
	private enum ProtectCharaStep{
		enGetGroupChangeNW,	//最初にグループチェンジNWを取得
		enWaitGroupChangeNW,//グループチェンジNWの完了待ち
		Init,
		WaitGetList,
		WaitChoice,
		WaitNewOff,
		WaitConfirm,
		WaitSort,
		ExpansionAsk,
		ExpansionStone,
		ExpansionLoad,
		ExpansioWait,
		ExpansionEnd,
		eOUT_ANIMATION_WAIT,	// アウトアニメーション終了待ち
		GroupSelectWait,
		GroupChangeWait,
	};
	public GameObject m_charaListRoot;
	public GameObject m_charaGrid;
	public GameObject m_charaPanel;
	public GameObject m_charaPref;
	public GameObject m_charaDeteil;
	public GameObject[] m_CommonactiveOff;

	public GameObject m_SortButtonLabel1;
	public GameObject m_SortButtonLabel2;

	/// <summary>
	/// Master list of slots, sized to the character cap when the object is built. DoubleSortWindow
	/// sorts and pages it by ref, so later changes to an entry, such as clearing isNew, carry into
	/// the next sort.
	/// </summary>
	SortUnitParameter[] m_baseFaceInfo = new SortUnitParameter[GameStateManager.MAX_CHARA_NUM];

	/// <summary>
	/// The icon the player tapped. It stays set while its detail window is open, so further taps
	/// are ignored until InitInput clears it.
	/// </summary>
	GameObject m_choiceCharaObj = null;

	public GameObject m_sortWindow;
	public GameObject m_baseScroll;
	public GameObject m_ScrollBar;
	bool m_PushSort;

	public GameObject m_sortPoint;

	public GameObject m_groupChangeManager;
	public GameObject m_groupChangeButton;

	public AnimationController m_PanelAnimObj;
	public AnimationController m_ButtonAnimObj;

	bool m_pushNext = false;
	bool m_pushPrev = false;

	public GameObject m_prevButton;
	public GameObject m_nextButton;
	public GameObject m_pageLabel;

	public GameObject m_shopObject;
	GameObject m_shopObjectInstance;

	ProtectCharaStep m_step = ProtectCharaStep.Init;


	/// <summary>
	/// The cap before an expansion request, kept so the result popup can show the old and new
	/// counts.
	/// </summary>
	int prevCharaMaxNum;
	/// <summary>
	/// Expansion values from the last list or expansion response. PressExpansion passes them as the
	/// format arguments of the confirmation text.
	/// </summary>
	int member_ext_1;
	int member_ext_2;

	public GameObject m_commonObj;
	public GameObject[] m_outAnimObjects;

	public string	m_nextSceneName;				// 次のシーン名

	public GameObject m_pointIconPrefab;			// ポイントアイコンプレファブ
	public GameObject m_pointIconPlace;				// ポイントアイコンプレファブ生成座標

	void InitInput()
	{
		m_PushSort = false;
		m_choiceCharaObj = null;
		m_pushNext = false;
		m_pushPrev = false;
	}

	void Awake()
	{
	}

	// Use this for initialization
	void Start ()
	{
		GameStateManager.SetPageTitle(SystemGlobalText.Instance.GetText(SYSTEM_GLOBAL_TEXT.MenuCategory,161));
		GameStateManager.SetBottomMessage(SystemGlobalText.Instance.GetText(SYSTEM_GLOBAL_TEXT.MenuCategory,214));
	
		// The sort window is set up before any data is loaded, so SortStart and PageChange later
		// write to these labels, buttons and the icon prefab.
		m_sortWindow.GetComponent<DoubleSortWindow>().InitSetting(SortSceneType.eCharacterList);
		
		m_sortWindow.GetComponent<DoubleSortWindow>().SetSortText(m_SortButtonLabel1.GetComponent<UILabel>());
		m_sortWindow.GetComponent<DoubleSortWindow>().SetFilterText(m_SortButtonLabel2.GetComponent<UILabel>());
		m_sortWindow.GetComponent<DoubleSortWindow>().PageObjInit(m_prevButton, m_nextButton, m_pageLabel);
		m_sortWindow.GetComponent<DoubleSortWindow>().SetIconPrefab(m_charaPref, gameObject, m_baseScroll.GetComponent<UIDraggablePanel>());
		
		for(int i = 0;i < m_CommonactiveOff.Length;i++)
		{
			m_CommonactiveOff[i].SetActive(false);
		}
		// The list stays hidden until WaitGetList has data to show.
		m_charaListRoot.SetActive(false);
		m_commonObj.GetComponent<Common>().SetManagerObject(gameObject);
	}
	
	void OnDestroy()
	{
		// Frees model data loaded for the list. Page changes and re-sorts also call this.
		AssetBundleCtrl.sInstance.UnloadModelData();
	}

	// Update is called once per frame
	void Update ()
	{
		// アクティブ判定
		if( GameStateManager.g_DispChangeGroupBtn ) {
			// The group button is hidden only while the group picker is open.
			if( m_step == ProtectCharaStep.GroupSelectWait ) {
				m_groupChangeButton.SetActive(false);
			} else {
				m_groupChangeButton.SetActive(true);
			}
		}

		// Read once per frame and used by the WaitChoice, GroupSelectWait and GroupChangeWait
		// cases.
		GROUP_CHANGE_STEP result = m_groupChangeManager.GetComponent<GroupChangeManager>().GetStep();

		switch (m_step)
		{
		case ProtectCharaStep.enGetGroupChangeNW:
			{
				// 最初にグループチェンジNWを取得
				GroupChange_NW_Manager.GetInst().RequestAccsessChangeGroupFirst();
				// NW待ち
				m_step = ProtectCharaStep.enWaitGroupChangeNW;
			}
			break;
		case ProtectCharaStep.enWaitGroupChangeNW:
			if( GroupChange_NW_Manager.GetInst().IsAccessEnd() ){
				// 待ち終わったら次へ
				m_step = ProtectCharaStep.Init;
			}
			break;
		case ProtectCharaStep.Init:
			Lesson_NW_Manager.GetInst().RequestMemberList();
			m_step = ProtectCharaStep.WaitGetList;
			// The sort items are created while the list request is still in flight.
			m_sortWindow.GetComponent<DoubleSortWindow>().CreateCharaSortItems();
			break;
			
		case ProtectCharaStep.WaitGetList:
			if (Lesson_NW_Manager.GetInst().IsAccessEnd())
			{
				member_ext_1 = Lesson_NW_Manager.GetInst().GetExtend1Num();
				member_ext_2 = Lesson_NW_Manager.GetInst().GetExtend2Num();
				
				m_charaListRoot.SetActive(true);

				// キャラ生成
				CreateMemberItem();
				
				// Uses the number of owned characters and the current cap.
				m_sortPoint.GetComponent<CharaSortPoint>().SetParamOnlyChoiceMember(GameStateManager.g_MyCharaData.Length, GameStateManager.MAX_CHARA_NUM);
				
				m_step = ProtectCharaStep.WaitChoice;
				
				//ここでアニメーション
				m_PanelAnimObj.PlayInAnimation();
				m_ButtonAnimObj.PlayInAnimation();
				
				//ボーナスアイコン生成
				if( m_pointIconPrefab != null && m_pointIconPlace != null ){
					GameObject icon = Instantiate(m_pointIconPrefab) as GameObject;
					icon.transform.parent        = m_pointIconPlace.transform;
					icon.transform.localPosition = Vector3.zero;
					icon.transform.localScale    = Vector3.one;
					icon.GetComponent<PointBonusIcon>().Init(Lesson_NW_Manager.GetInst().GetPointBonusExpansion(), false);
				}
			}
			break;
			
		case ProtectCharaStep.WaitChoice:
			// Input is ignored until the panel's in-animation ends, so taps during it stay queued
			// in the flags.
			if (m_PanelAnimObj.IsAnimationEnd())
			{
				// Branches are checked in priority order and only one runs per frame: a selection,
				// then sort, then next page, then previous page.
				if( m_choiceCharaObj != null )
				{
					UnitParameter Param = m_choiceCharaObj.GetComponent<LessonFaceItem>().GetParam();
					
					if (Param.isNew)
					{
						// A character marked new first sends the clear request, then opens its
						// detail in WaitNewOff after the request ends. Otherwise the detail opens
						// at once.
						ProtectChara_NW_Manager.GetInst().OffNewAPI(Param.originalId);
						m_choiceCharaObj.GetComponent<LessonFaceItem>().OffNew();
						
						// Every slot with the same originalId is cleared, so the new mark does not
						// come back when the list is re-sorted.
						for( int i = 0; i < m_baseFaceInfo.Length; i++ )
						{
							if( Param.originalId == m_baseFaceInfo[i].Parameter.originalId ){
								m_baseFaceInfo[i].Parameter.isNew = false;
							}
						}
						
						m_step = ProtectCharaStep.WaitNewOff;
					} else {
						//インスタンス生成
						m_charaDeteil.SetActive(true);
						m_charaDeteil.GetComponent<CharacterDeteilWindow>().CreateCharaDeteil(Param);
						m_step = ProtectCharaStep.WaitConfirm;
						m_charaListRoot.SetActive(false);
					}
				}
				else if( m_PushSort)
				{
					m_sortWindow.SetActive(true);
					m_sortWindow.GetComponent<DoubleSortWindow>().OpenSortWindow();
					m_step = ProtectCharaStep.WaitSort;
				}
				else if( m_pushNext )
				{
					m_sortWindow.GetComponent<DoubleSortWindow>().PageChange(1, ref m_baseFaceInfo, m_baseScroll, 
							m_charaGrid, m_prevButton, m_nextButton, m_pageLabel);
					// Clears every flag, including a sort or prev press made in the same frame, so
					// a page change takes a single step.
					InitInput();
					AssetBundleCtrl.sInstance.UnloadModelData();
				}
				else if( m_pushPrev )
				{
					m_sortWindow.GetComponent<DoubleSortWindow>().PageChange(-1, ref m_baseFaceInfo, m_baseScroll, 
							m_charaGrid, m_prevButton, m_nextButton, m_pageLabel);
					InitInput();
					AssetBundleCtrl.sInstance.UnloadModelData();
				}

				// グループ変更判定
				if( result == GROUP_CHANGE_STEP.eRES_SCENE_WAIT ){
					m_groupChangeManager.GetComponent<GroupChangeManager>().OutWipeAnim(GameStateManager.g_selectedGroup, false);
					m_step = ProtectCharaStep.GroupChangeWait;
				}
			}
			break;
			
		case ProtectCharaStep.WaitNewOff:
			if (ProtectChara_NW_Manager.GetInst().IsAccessEnd())
			{
				UnitParameter Param = m_choiceCharaObj.GetComponent<LessonFaceItem>().GetParam();
				//インスタンス生成
				m_charaDeteil.SetActive(true);
				m_charaDeteil.GetComponent<CharacterDeteilWindow>().CreateCharaDeteil(Param);
				m_step = ProtectCharaStep.WaitConfirm;
				m_charaListRoot.SetActive(false);
			}
			break;
			
		case ProtectCharaStep.WaitConfirm:
			// The detail window hides itself or is hidden by PressReturn. When it is hidden, the
			// list comes back and the held selection is released.
			if (m_charaDeteil.activeSelf == false)
			{
				m_charaDeteil.SetActive(false);
				m_charaListRoot.SetActive(true);
				m_step = ProtectCharaStep.WaitChoice;
				InitInput();
			}
			break;
			
		case ProtectCharaStep.WaitSort:
			// Waits for the sort window to deactivate itself, then rebuilds the pages with the
			// chosen order and refreshes both button labels.
			if (m_sortWindow.activeSelf == false)
			{
				m_step = ProtectCharaStep.WaitChoice;
				m_sortWindow.GetComponent<DoubleSortWindow>().SortStart(
								ref m_baseFaceInfo, 
								m_baseScroll, m_charaGrid, 
								m_prevButton, m_nextButton, m_pageLabel);
				
				m_sortWindow.GetComponent<DoubleSortWindow>().SetSortText(m_SortButtonLabel1.GetComponent<UILabel>());
				m_sortWindow.GetComponent<DoubleSortWindow>().SetFilterText(m_SortButtonLabel2.GetComponent<UILabel>());
				
				InitInput();
				AssetBundleCtrl.sInstance.UnloadModelData();
			}
			break;
		case ProtectCharaStep.eOUT_ANIMATION_WAIT:	// アウトアニメーション終了待ち
			{
				bool animEnd = true;
				// Waits for every out-animation. Any one still playing delays the scene load by
				// another frame.
				foreach( GameObject obj in m_outAnimObjects ){
					if( !(obj.GetComponent<AnimationController>().IsAnimationEnd()) ){
						animEnd = false;
						break;
					}
				}
				
				if( animEnd ){
					GameStateManager.LoadLevel(m_nextSceneName, false);
				}
			}
			break;
		case ProtectCharaStep.ExpansionAsk:
			// A negative value means the popup is still open. A positive value means yes, and zero
			// means no.
			if (PopUpManager.Instance.m_returnData >= 0)
			{
				if (PopUpManager.Instance.m_returnData > 0)
				{
					if (GameStateManager.g_stoneNum > 0)
					{
						// Captured before the request, so a cap of 30 raised to 40 shows 30 and
						// then the value from GetMemberNum.
						prevCharaMaxNum = GameStateManager.MAX_CHARA_NUM;
						m_step = ProtectCharaStep.ExpansionLoad;
					} else {
						PopUpManager.Instance.Create(0, -1, false);
						PopUpManager.Instance.ChangeLabel(SystemGlobalText.Instance.GetText(SYSTEM_GLOBAL_TEXT.MenuCategory,247));
						PopUpManager.Instance.ChangeButtonType(1);
						m_step = ProtectCharaStep.ExpansionStone;
					}
				} else {
					m_step = ProtectCharaStep.WaitChoice;
				}
			}
			break;
		case ProtectCharaStep.ExpansionStone:
			// In the no-stones popup, 0 returns to the list and 1 also opens the shop.
			if (PopUpManager.Instance.m_returnData == 0)
			{
				m_step = ProtectCharaStep.WaitChoice;
			} else if (PopUpManager.Instance.m_returnData == 1) {
				m_step = ProtectCharaStep.WaitChoice;
				ShopCreate();
			}
			break;
		case ProtectCharaStep.ExpansionLoad:
			MailBox_NW_Manager.GetInst().RequestAddCharacterNum();
			m_step = ProtectCharaStep.ExpansioWait;
			break;
		case ProtectCharaStep.ExpansioWait:
		{
			if (MailBox_NW_Manager.GetInst().IsAccessEnd())
			{
				// Zero or a negative error number counts as success. Either way a popup is shown
				// and ExpansionEnd waits for it to be closed.
				if (MailBox_NW_Manager.GetInst().GetErrorNum() <= 0)
				{
					member_ext_1 = MailBox_NW_Manager.GetInst().GetExtend1Num();
					member_ext_2 = MailBox_NW_Manager.GetInst().GetExtend2Num();
					int currentCharaMaxNum = MailBox_NW_Manager.GetInst().GetMemberNum();
					string tempStr = string.Format(SystemGlobalText.Instance.GetText(SYSTEM_GLOBAL_TEXT.MenuCategory,459), prevCharaMaxNum, currentCharaMaxNum);
					SoundManager.Instance.PlaySE(EnSE.WinStar);
					PopUpManager.Instance.Create(0, -1, false);
					PopUpManager.Instance.ChangeLabel(tempStr);
					PopUpManager.Instance.ChangeButtonType(2);
				
				m_sortPoint.GetComponent<CharaSortPoint>().SetParamOnlyChoiceMember(GameStateManager.g_MyCharaData.Length, GameStateManager.MAX_CHARA_NUM);
				} else {
					PopUpManager.Instance.Create(0, -1, false);
					PopUpManager.Instance.ChangeLabel(SystemGlobalText.Instance.GetText(SYSTEM_GLOBAL_TEXT.MenuCategory,329));
					PopUpManager.Instance.ChangeButtonType(2);
				}
				m_step = ProtectCharaStep.ExpansionEnd;
			}
			break;
		}
		case ProtectCharaStep.ExpansionEnd:
			// Waits for a positive answer from the result popup.
			if (PopUpManager.Instance.m_returnData > 0)
			{
				m_step = ProtectCharaStep.WaitChoice;
			}
			break;
		case ProtectCharaStep.GroupSelectWait:
			{
				// The picker can start a change (in-animation) or be closed (eEND).
				if( result == GROUP_CHANGE_STEP.eIN_ANIMATION_WAIT ){
					m_step = ProtectCharaStep.GroupChangeWait;
				} else if( result == GROUP_CHANGE_STEP.eEND ){
					m_step = ProtectCharaStep.WaitChoice;
				}
			}
			break;
		case ProtectCharaStep.GroupChangeWait:
			{
				// When the group manager leaves eRES_SCENE_WAIT, the list is torn down and
				// reloaded. ReloadCharaList sets m_step to Init, so this runs once. While it stays
				// in that state, the step returns to WaitChoice when the manager object is
				// deactivated.
				if( result != GROUP_CHANGE_STEP.eRES_SCENE_WAIT ){
					ReloadCharaList();
				} else if( !m_groupChangeManager.activeSelf ) {
					m_step = ProtectCharaStep.WaitChoice;
				}
			}
			break;
		}
	}
	
	public void SelectFaceItem(GameObject obj)
	{
		// Only the first tap is kept until the held selection is cleared. A long tap is handled
		// the same as a short one.
		if( m_choiceCharaObj == null ){
			SoundManager.Instance.PlaySE(EnSE.Ok);
			m_choiceCharaObj = obj;
		}
	}
	
	public void LongTapFaceItem(GameObject obj)
	{
		if( m_choiceCharaObj == null ){
			SoundManager.Instance.PlaySE(EnSE.Ok);
			m_choiceCharaObj = obj;
		}
	}
	
	public void CreateMemberItem()
	{
		// For example, with 30 slots and 12 characters, slots 0 to 11 get character data and slots
		// 12 to 29 stay in their reset state.
		for( int i = 0; i < m_baseFaceInfo.Length; i++ ){
			m_baseFaceInfo[i].Reset();
			
			if( i < GameStateManager.g_MyCharaData.Length ){
				m_baseFaceInfo[i].Parameter = GameStateManager.g_MyCharaData[i];
				m_baseFaceInfo[i].isNoData = false;
			}
		}
		
		m_sortWindow.GetComponent<DoubleSortWindow>().SortStart(ref m_baseFaceInfo, m_baseScroll, m_charaGrid, m_prevButton, m_nextButton, m_pageLabel);
	}
	
	public void PushSortUnder()
	{
		m_PushSort = true;
		SoundManager.Instance.PlaySE(EnSE.Ok);
	}
	
	public void PushSortUpper()
	{
		m_PushSort = true;
		SoundManager.Instance.PlaySE(EnSE.Ok);
	}
	
	/// <summary>
	/// もどるボタン
	/// </summary>
	public void PressReturn()
	{
		SoundManager.Instance.PlaySE(EnSE.Cancel);
		
		// Back is handled in order: it cancels the group picker, then closes an open detail
		// window, and otherwise asks to leave for member_menu, which ChangeScene may ignore.
		if( m_step == ProtectCharaStep.GroupSelectWait ){
			m_groupChangeManager.GetComponent<GroupChangeManager>().SetStep(GROUP_CHANGE_STEP.eEND);
			m_step = ProtectCharaStep.WaitChoice;
		}
		else if (m_charaDeteil.activeSelf == true)
		{
			m_charaDeteil.SetActive(false);
		}
		else
		{
			ChangeScene("member_menu");
		}
	}
	
	/// <summary>
	/// 「＞」ボタン
	/// </summary>
	public void PressNext()
	{
		SoundManager.Instance.PlaySE(EnSE.Ok);
		m_pushNext = true;
	}
	
	/// <summary>
	/// 「＜」ボタン
	/// </summary>
	public void PressPrev()
	{
		SoundManager.Instance.PlaySE(EnSE.Ok);
		m_pushPrev = true;
	}
	
	private void PressExpansion()
	{
		// Only offered from the idle list. The popup answer is read in ExpansionAsk.
		if (m_step == ProtectCharaStep.WaitChoice)
		{
			string tempStr = string.Format(SystemGlobalText.Instance.GetText(SYSTEM_GLOBAL_TEXT.MenuCategory,461), member_ext_1, member_ext_2);
			PopUpManager.Instance.Create(0, -1, false);
			PopUpManager.Instance.ChangeLabel(tempStr);
			PopUpManager.Instance.ChangeButtonType(1);
			PopUpManager.Instance.SetPointIcon(Lesson_NW_Manager.GetInst().GetPointBonusExpansion());
			m_step = ProtectCharaStep.ExpansionAsk;
		}
	}
	
	public override void ChangeScene(string sceneName)
	{
		//ソート画面出てれば飛ばないように条件付け
		if (m_step == ProtectCharaStep.WaitChoice || m_step == ProtectCharaStep.WaitConfirm)
		{
			m_nextSceneName = sceneName;
			
			// 詳細画面開いてたらフェードしない
			if( m_step == ProtectCharaStep.WaitConfirm ){
				GameStateManager.LoadLevel(m_nextSceneName, false);
			} else {
				// アウトアニメーション再生
				foreach( GameObject obj in m_outAnimObjects ){
					obj.GetComponent<AnimationController>().PlayOutAnimation();
				}
				
				// アニメーション終了後にシーン移動
				m_step = ProtectCharaStep.eOUT_ANIMATION_WAIT;
			}
		}
	}
	
	public void ShopCreate()
	{
		// The instance is not parented or tracked beyond this field.
		m_shopObjectInstance = (GameObject)Instantiate(m_shopObject);
	}
	
	// グループ変更時などに画像を読み直すために、リストを再読み込み
	public void ReloadCharaList()
	{
		// 生成したオブジェクトを消す
		foreach( Transform trans in m_charaGrid.transform ){
			// Unity destroys these at the end of the frame, before Init rebuilds the grid in a
			// later Update.
			Destroy( trans.gameObject );
		}
		
		m_step = ProtectCharaStep.Init;
	}
	
	public void PressGroupChange()
	{
		// Accepted only from the idle list. The picker state is then read from the group manager's
		// step each frame.
		if( m_step == ProtectCharaStep.WaitChoice ){
			SoundManager.Instance.PlaySE(EnSE.Ok);
			
			// 特訓場グループチェンジ決定ボタンを非表示
			m_commonObj.GetComponent<Common>().SendMessage("GroupChangeOpenButton");
			
			m_step = ProtectCharaStep.GroupSelectWait;
			m_groupChangeManager.SetActive(true);
			m_groupChangeManager.GetComponent<GroupChangeManager>().DispCursor();
		}
	}
}
