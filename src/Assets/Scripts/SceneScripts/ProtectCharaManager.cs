/*
 * Runs the character-protection screen as a per-frame state machine in Update, while the button
 * handlers only set flags or fields that the next Update consumes. It loads the member list
 * through Lesson_NW_Manager, fills a pool of sort entries from GameStateManager's character data
 * and hands paging, sorting and filtering to a DoubleSortWindow. Tapping icons fills selection
 * slots. Deciding opens a confirmation window, and confirming sends the selected ids through
 * ProtectChara_NW_Manager and then reloads the list. A long tap opens a detail window, and first
 * clears the new flag on the server when it is set; group change and leaving the scene also go
 * through the step value.
 */
using UnityEngine;

public class ProtectCharaManager : BaseManager
{
	/// <summary>
	/// Update switches on this value; the first two steps only pass through to Init over two
	/// frames.
	/// </summary>
	enum ProtectCharaStep
	{
		enGetGroupChangeNW = 0,
		enWaitGroupChangeNW,
		Init,
		WaitGetList,
		WaitChoice,
		WaitConfirm,
		WaitProtectAPI,
		WaitReGetListAPI,
		WaitSort,
		WaitNewOff,
		WaitDeteil,
		eOUT_ANIMATION_WAIT,
		GroupSelectWait,
		GroupChangeWait,
	};

	/// <summary>
	/// Starting at Init makes the first Update request the member list.
	/// </summary>
	private ProtectCharaStep	m_step = ProtectCharaStep.Init;
	public GameObject m_charaListRoot;
	public GameObject m_charaGrid;
	public GameObject m_charaPanel;
	public GameObject m_charaPref;

	public GameObject m_decideBuuton;
	public GameObject m_returnButton;

	//お別れウィンドウ
	public GameObject m_owakareWindowRoot;
	public GameObject m_owakarePanel;
	public GameObject m_owakareGrid;
	public GameObject m_owakareItemPref;

	//ソート
	public GameObject m_SortPoint;

	GameObject m_choiceCharaObj = null;

	//センターウィンドウ
	public GameObject m_charaDeteil;

	/// <summary>
	/// Set by PressDecide and read in the WaitChoice step; while it is true, SelectFaceItem ignores
	/// taps.
	/// </summary>
	private	bool	m_bdecideList = false;

	/// <summary>
	/// Reused buffer for the protect request; WaitConfirm indexes it and m_selectInfo with the same
	/// counter, so both must have the same length.
	/// </summary>
	private int[]	m_selectCharaIds = new int[10];
	/// <summary>
	/// Count of filled selection slots, kept by UpdateSyoukei; the confirm window opens only when
	/// it is non-zero.
	/// </summary>
	private int		m_choiceNum = 0;

	//グループ変更機能
	public GameObject m_groupChangeManager = null;
	public GameObject m_groupChangeButton = null;

	//床下追加用
	public GameObject	m_sortWindow;
	public GameObject	m_baseScroll;
	public GameObject	m_ScrollBar;

	//床下追加用
	bool	m_PushSort = false;
	public GameObject	m_SortButtonLabel1;
	public GameObject	m_SortButtonLabel2;

	public GameObject m_commonObj;
	public GameObject[] m_outAnimObjects;
	public string				  m_nextSceneName;

	//全キャラリスト
	private SortUnitParameter[] m_baseFaceInfo = new SortUnitParameter[GameStateManager.MAX_CHARA_NUM];

	//プレイヤーズ情報
	[HideInInspector] public SortUnitParameter[] m_selectInfo = new SortUnitParameter[10];

	public AnimationController	m_PanelAnimObj;
	public AnimationController	m_ButtonAnimObj;
	/// <summary>
	/// Makes the panel and button in-animations play only on the first list load and not on later
	/// reloads.
	/// </summary>
	private	bool				m_firstAnim = false;

	void Awake()
	{
	}

	// Use this for initialization
	void Start ()
	{
		GameStateManager.SetPageTitle(SystemGlobalText.Instance.GetText(0, 162));
		GameStateManager.SetBottomMessage(SystemGlobalText.Instance.GetText(0, 215));
		// Starts the counter display at zero selected.
		UpdateSyoukei(0);

		//厳選の初期化
		m_sortWindow.GetComponent<DoubleSortWindow>().CreateCharaSortItems();
		m_sortWindow.GetComponent<DoubleSortWindow>().InitSetting(SortSceneType.eHogo);
		m_sortWindow.GetComponent<DoubleSortWindow>().SetSortText(m_SortButtonLabel1.GetComponent<UILabel>());
		m_sortWindow.GetComponent<DoubleSortWindow>().SetFilterText(m_SortButtonLabel2.GetComponent<UILabel>());
		m_sortWindow.GetComponent<DoubleSortWindow>().PageObjInit(m_prevButton, m_nextButton, m_pageLabel);

		//アイコン設定
		m_sortWindow.GetComponent<DoubleSortWindow>().SetIconPrefab(m_charaPref, this.gameObject, m_baseScroll.GetComponent<UIDraggablePanel>());
		
		//共通オブジェクトにマネージャー設定
		m_commonObj.GetComponent<Common>().SetManagerObject(this.gameObject);
		
		//床下アニメ
		m_charaListRoot.SetActive(false);

		//設定インデックス初期化
		m_sortWindow.GetComponent<DoubleSortWindow>().m_unitIndex = new int[m_selectInfo.Length];
	}

	//入力系
	private void InitInput()
	{
		// Clears every one-shot input flag after a step consumes one, so each press is handled
		// once.
		m_PushSort = false;
		m_choiceCharaObj = null;
		m_bdecideList = false;
		m_owakareYesNo = -1;
		m_pushNext = false;
		m_pushPrev = false;
	}
	void OnDestroy()
	{
		AssetBundleCtrl.sInstance.UnloadModelData();
	}
	// Update is called once per frame
	void Update ()
	{
		// Read once per frame so that every step compares against the same group-change step.
		GROUP_CHANGE_STEP groupChangeStep = m_groupChangeManager.GetComponent<GroupChangeManager>().GetStep();

		// While the setting is on, the group button is hidden only during group selection.
		if(GameStateManager.g_DispChangeGroupBtn == true)
		{
			if(m_step == ProtectCharaStep.GroupSelectWait)
			{
				m_groupChangeButton.SetActive(false);
			}
			else
			{
				m_groupChangeButton.SetActive(true);
			}
		}
		switch(m_step)
		{
		case ProtectCharaStep.enGetGroupChangeNW:
			m_step = ProtectCharaStep.enWaitGroupChangeNW;
			break;
		case ProtectCharaStep.enWaitGroupChangeNW:
			m_step = ProtectCharaStep.Init;
			break;
		case ProtectCharaStep.Init:
			Lesson_NW_Manager.GetInst().RequestMemberList();
			m_step = ProtectCharaStep.WaitGetList;
			// Decide stays disabled until SelectFaceItem fills a slot.
			m_decideBuuton.GetComponent<UIButton>().isEnabled = false;
			m_decideBuuton.GetComponent<BoxCollider>().enabled = false;
			break;
		case ProtectCharaStep.WaitGetList:
			if(Lesson_NW_Manager.GetInst().IsAccessEnd() == true)
			{
				CreateMemberItem();
				m_step = ProtectCharaStep.WaitChoice;
				m_charaListRoot.SetActive(true);
				if(!m_firstAnim)
				{
					m_PanelAnimObj.PlayInAnimation();
					m_ButtonAnimObj.PlayInAnimation();
					m_firstAnim = true;
				}
			}
			break;
		// The checks run in priority order and at most one input is handled per frame:
		// group-change result, decide, long tap, sort, then paging.
		case ProtectCharaStep.WaitChoice:
			if(groupChangeStep == GROUP_CHANGE_STEP.eRES_SCENE_WAIT)
			{
				m_groupChangeManager.GetComponent<GroupChangeManager>().OutWipeAnim(GameStateManager.g_selectedGroup, false);
				m_step = ProtectCharaStep.GroupChangeWait;
			}
			else if(m_choiceNum != 0 && m_bdecideList == true)
			{
				// Both buttons are disabled while the confirmation window is open and re-enabled
				// only when the answer is no.
				m_owakareWindowRoot.SetActive(true);
				CreateOwakareWindow();
				m_step = ProtectCharaStep.WaitConfirm;
				m_decideBuuton.GetComponent<UIButton>().isEnabled = false;
				m_decideBuuton.GetComponent<BoxCollider>().enabled = false;
				m_returnButton.GetComponent<UIButton>().isEnabled = false;
				m_returnButton.GetComponent<BoxCollider>().enabled = false;
			}
			else if(m_choiceCharaObj != null)
			{
				// A long tap either clears the new flag and waits for the reply, or goes straight
				// to the detail window.
				UnitParameter	work = m_choiceCharaObj.GetComponent<LessonFaceItem>().GetParam();
				//NEWキャラなら
				if(work.isNew == true)
				{
					// The icon is updated without waiting for the reply.
					ProtectChara_NW_Manager.GetInst().OffNewAPI(work.originalId);
					m_choiceCharaObj.GetComponent<LessonFaceItem>().OffNew();
					//あったら、配列も書き換えて置く
					for(int count = 0;count < m_baseFaceInfo.Length;count++)
					{
						// Every pool entry with this id is updated so that a later sort or page
						// change does not show the flag again.
						if(work.originalId == m_baseFaceInfo[count].Parameter.originalId)
						{
							m_baseFaceInfo[count].Parameter.isNew = false;
						}
					}
					// WaitNewOff opens the detail window only after the request ends.
					m_step = ProtectCharaStep.WaitNewOff;
				}
				else
				{
					m_charaDeteil.SetActive(true);
					m_charaDeteil.GetComponent<CharacterDeteilWindow>().CreateCharaDeteil(work);
					m_step = ProtectCharaStep.WaitDeteil;
					m_charaListRoot.SetActive(false);
				}
			}
			//厳選
			else if(m_PushSort)
			{
				m_sortWindow.SetActive(true);
				m_sortWindow.GetComponent<DoubleSortWindow>().OpenSortWindow();
				m_step = ProtectCharaStep.WaitSort;
			}
			else if(m_pushNext)
			{
				// InitInput afterwards clears the flag, so each press moves by one page.
				m_sortWindow.GetComponent<DoubleSortWindow>().PageChange(1, ref m_baseFaceInfo, m_baseScroll, m_charaGrid, m_prevButton, m_nextButton, m_pageLabel);
				InitInput();
				AssetBundleCtrl.sInstance.UnloadModelData();
			}
			else if(m_pushPrev)
			{
				m_sortWindow.GetComponent<DoubleSortWindow>().PageChange(-1, ref m_baseFaceInfo, m_baseScroll, m_charaGrid, m_prevButton, m_nextButton, m_pageLabel);
				InitInput();
				AssetBundleCtrl.sInstance.UnloadModelData();
			}
			break;
		case ProtectCharaStep.WaitConfirm:
			// -1 means no answer yet, 1 means yes and 0 means no; OwakarePressYes and
			// OwakarePressNo set it.
			if(m_owakareYesNo == 1)
			{
				m_owakareWindowRoot.SetActive(false);
				PopUpManager.Instance.DestroyPopUpBG();
				m_step = ProtectCharaStep.WaitProtectAPI;
				InitInput();
				//送信用キャラリスト作成
				for(int count = 0;count < m_selectCharaIds.Length;count++)
				{
					// Filled slots send their originalId and empty ones send -1, e.g. slots
					// holding 12, empty, 30 give {12, -1, 30, -1, ...}.
					if(m_selectInfo[count].isNoData == false)
					{
						m_selectCharaIds[count] = m_selectInfo[count].Parameter.originalId;
					}
					else
					{
						m_selectCharaIds[count] = -1;
					}
				}
				// ProtectCharaAPI keeps this array reference rather than a copy, so the buffer
				// must not change until the request is built; it is refilled only at the next
				// confirmation.
				ProtectChara_NW_Manager.GetInst().ProtectCharaAPI(m_selectCharaIds);
				//送ったらリセットしておく
				for(int i = 0;i < m_selectInfo.Length; ++i)
				{
					// Slots are cleared right after sending; CreateMemberItem clears them again
					// after the reload.
					m_selectInfo[i].Reset();
				}
			}
			else if(m_owakareYesNo == 0)
			{
				m_owakareWindowRoot.SetActive(false);
				PopUpManager.Instance.DestroyPopUpBG();
				m_step = ProtectCharaStep.WaitChoice;
				InitInput();
				m_decideBuuton.GetComponent<UIButton>().isEnabled = true;
				m_decideBuuton.GetComponent<BoxCollider>().enabled = true;
				m_returnButton.GetComponent<UIButton>().isEnabled = true;
				m_returnButton.GetComponent<BoxCollider>().enabled = true;
			}
			break;
		case ProtectCharaStep.WaitProtectAPI:
			// The member list is re-requested, and WaitReGetListAPI rebuilds the icons once that
			// request ends; decide stays disabled until a new selection is made.
			if(ProtectChara_NW_Manager.GetInst().IsAccessEnd() == true)
			{
				m_step = ProtectCharaStep.WaitReGetListAPI;
				Lesson_NW_Manager.GetInst().RequestMemberList();
				InitInput();
			}
			break;
		case ProtectCharaStep.WaitReGetListAPI:
			if(Lesson_NW_Manager.GetInst().IsAccessEnd() == true)
			{
				m_owakareWindowRoot.SetActive(false);
				m_step = ProtectCharaStep.WaitChoice;
				InitInput();
				m_returnButton.GetComponent<UIButton>().isEnabled = true;
				m_returnButton.GetComponent<BoxCollider>().enabled = true;
				CreateMemberItem();
			}
			break;
		case ProtectCharaStep.WaitSort:
			// The sort window deactivating itself signals that it is done; the list is then
			// resorted and both button labels are refreshed.
			if(m_sortWindow.activeSelf == false)
			{
				//アクセス後再ソート
				m_sortWindow.GetComponent<DoubleSortWindow>().SortStart(ref m_baseFaceInfo, m_baseScroll, m_charaGrid,
				m_prevButton, m_nextButton, m_pageLabel);

				m_sortWindow.GetComponent<DoubleSortWindow>().SetSortText(m_SortButtonLabel1.GetComponent<UILabel>());
				m_sortWindow.GetComponent<DoubleSortWindow>().SetFilterText(m_SortButtonLabel2.GetComponent<UILabel>());

				m_step = ProtectCharaStep.WaitChoice;
				InitInput();
				AssetBundleCtrl.sInstance.UnloadModelData();
			}
			break;
		case ProtectCharaStep.WaitNewOff:
			if(ProtectChara_NW_Manager.GetInst().IsAccessEnd() == true)
			{
				UnitParameter	work = m_choiceCharaObj.GetComponent<LessonFaceItem>().GetParam();
				m_charaDeteil.SetActive(true);
				m_charaDeteil.GetComponent<CharacterDeteilWindow>().CreateCharaDeteil(work);
				m_step = ProtectCharaStep.WaitDeteil;
				m_charaListRoot.SetActive(false);
			}
			break;
		case ProtectCharaStep.WaitDeteil:
			// The detail window is closed either by itself or by PressReturn.
			if(m_charaDeteil.activeSelf == false)
			{
				m_charaDeteil.SetActive(false);
				m_charaListRoot.SetActive(true);
				m_step = ProtectCharaStep.WaitChoice;
				InitInput();
			}
			break;
		case ProtectCharaStep.eOUT_ANIMATION_WAIT:
		{
			// The next scene loads only once all out-animations have ended; an empty array loads
			// it on the first check.
			bool IsAllAnimEnd = true;
			foreach(GameObject obj in m_outAnimObjects)
			{
				if(obj.GetComponent<AnimationController>().IsAnimationEnd() == false)
				{
					IsAllAnimEnd = false;
					break;
				}
			}
			if(IsAllAnimEnd == true)
			{
				GameStateManager.LoadLevel(m_nextSceneName, false);
			}
			break;
		}
		case ProtectCharaStep.GroupSelectWait:
			// An in-animation from the group manager means a group was picked; eEND means
			// selection was cancelled.
			if(groupChangeStep == GROUP_CHANGE_STEP.eIN_ANIMATION_WAIT)
			{
				m_step = ProtectCharaStep.GroupChangeWait;
			}
			else if(groupChangeStep == GROUP_CHANGE_STEP.eEND)
			{
				m_step = ProtectCharaStep.WaitChoice;
				m_commonObj.GetComponent<Common>().m_homeButtonObj.SetActive(true);
				m_commonObj.GetComponent<Common>().m_decideButtonObj.SetActive(true);
				m_commonObj.GetComponent<Common>().CloseGroupChangeSelect();
			}
			break;
		case ProtectCharaStep.GroupChangeWait:
			// A finished group change destroys the icons and restarts at Init to reload the list.
			if(groupChangeStep == GROUP_CHANGE_STEP.eRES_SCENE_WAIT)
			{
				ReloadProtextChara();
			}
			else if(m_groupChangeManager.activeSelf == false)
			{
				m_step = ProtectCharaStep.WaitChoice;
				m_commonObj.GetComponent<Common>().m_homeButtonObj.SetActive(true);
				m_commonObj.GetComponent<Common>().m_decideButtonObj.SetActive(true);
				m_commonObj.GetComponent<Common>().CloseGroupChangeSelect();
			}
			break;
		}
	}

	public void UpdateSyoukei(int num)
	{
		// Keeps the count used by WaitChoice in step with the counter display.
		m_choiceNum = num;
		m_SortPoint.GetComponent<CharaSortPoint>().SetParamOnlyChoiceMember(num, m_selectInfo.Length);
	}

	/// <summary>
	/// Toggles an icon's selection. A checked icon clears every slot holding its id; an unchecked
	/// one takes the first empty slot. When all slots are full, nothing is filled and no sound
	/// plays.
	/// </summary>
	public void SelectFaceItem(GameObject obj)
	{
		if(m_bdecideList == false)
		{
			int count = 0;

			if(obj.GetComponent<LessonFaceItem>().check == true)
			{
				SoundManager.Instance.PlaySE(0);
				obj.GetComponent<LessonFaceItem>().ChangeState(false);
				obj.GetComponent<LessonFaceItem>().RevarseLock(false);
				for(int i = 0; i < m_selectInfo.Length; i++)
				{
					// The id is compared before the isNoData check, so a slot reset here is not
					// counted.
					if(m_selectInfo[i].Parameter.originalId == obj.GetComponent<LessonFaceItem>().GetParam().originalId)
					{
						m_selectInfo[i].Reset();
					}
					if(m_selectInfo[i].isNoData == false)
					{
						count+= 1;
					}
				}
				UpdateSyoukei(count);
				if(count == 0)
				{
					m_decideBuuton.GetComponent<UIButton>().isEnabled = false;
					m_decideBuuton.GetComponent<BoxCollider>().enabled = false;
				}
				
				//メンバー設定リスト作成
				SetSelectMember();
				return;
			}

			// Ensures only the first empty slot is filled, while the loop goes on to count the
			// filled ones.
			bool getCheck = false;
			for(int i = 0;i < m_selectInfo.Length; i++)
			{
				if(m_selectInfo[i].isNoData == false)
				{
					count += 1;
				}
				else
				{	
					//そこが空いていれば
					if(getCheck == false)
					{
						m_selectInfo[i].Parameter = obj.GetComponent<LessonFaceItem>().GetParam();
						m_selectInfo[i].isNoData = false;
						//状態を変えてあげる
						obj.GetComponent<LessonFaceItem>().ChangeState(true);
						obj.GetComponent<LessonFaceItem>().RevarseLock(true);
						//Syoukeiの表示更新
						count+= 1;
						getCheck = true;
						SoundManager.Instance.PlaySE(0);
					}
				}
			}
			UpdateSyoukei(count);
			// A count of zero here means no slot was free and none was filled, so decide keeps its
			// previous state.
			if(count != 0)
			{
				m_decideBuuton.GetComponent<UIButton>().isEnabled = true;
				m_decideBuuton.GetComponent<BoxCollider>().enabled = true;
			}
			
			//メンバー設定リスト作成
			SetSelectMember();
		}
	}
	/// <summary>
	/// Clears selections and sort indices, copies owned characters into the front of the pool, then
	/// sorts. This relies on Start having sized m_unitIndex to the slot count.
	/// </summary>
	public void CreateMemberItem()
	{
		//選択キャラ初始化
		for(int i=0;i<m_selectInfo.Length;i++)
		{
			m_selectInfo[i].Reset();
			//ソートインデックスも初期化
			m_sortWindow.GetComponent<DoubleSortWindow>().m_unitIndex[i] = -1;
		}

		//動的に、アイコンPrefab生成
		if(m_baseFaceInfo == null)
		{
			m_baseFaceInfo = new SortUnitParameter[GameStateManager.g_MyCharaData.Length];
		}

		int	   valIndex = 0;
		for(int i=0;i< m_baseFaceInfo.Length;i++)
		{
		    // True past the owned characters, e.g. with 3 owned and a pool of 5, entries 0 to 2
		    // are filled and 3 to 4 are reset.
		    bool	condition = (i >= GameStateManager.g_MyCharaData.Length);
			if(!condition)
			{
				m_baseFaceInfo[i].Reset();
				m_baseFaceInfo[i].Parameter = GameStateManager.g_MyCharaData[i];
				m_baseFaceInfo[i].isNoData = false;
			}
			else
			{
				//これがないと前のを引きづる
				m_baseFaceInfo[i].Reset();
			}
		}

		
		//ソート関連処理
		m_sortWindow.GetComponent<DoubleSortWindow>().SortStart(ref m_baseFaceInfo, m_baseScroll, m_charaGrid,
		m_prevButton, m_nextButton, m_pageLabel);
	}

	//お別れウィンドウ
	GameObject[]	m_owakareObjects = new GameObject[10];
	/// <summary>
	/// Reset to -1 by InitInput before each confirmation.
	/// </summary>
	private	int		m_owakareYesNo = -1;
	/// <summary>
	/// Destroys the items from the previous opening, then spawns one item per filled slot; items
	/// are stored by slot index, not by display position.
	/// </summary>
	public void CreateOwakareWindow()
	{
		PopUpManager.Instance.CreatePopUpBG();
		//既存削除
		for(int i=0;i< m_owakareObjects.Length;i++)
		{
			if (m_owakareObjects[i] != null)
			{
				Destroy(m_owakareObjects[i]);
				m_owakareObjects[i] = null;
			}
		}

		//選択キャラ表示
		int	valIndex = 0;
		for(int i=0;i< m_selectInfo.Length;i++)
		{
			if (m_selectInfo[i].isNoData)
			{
				continue;
			}
			//生成
			GameObject tempItem = Instantiate(m_owakareItemPref, new Vector3(0, 0, 0),
			Quaternion.identity) as GameObject;
			tempItem.transform.parent = m_owakareGrid.transform;
			tempItem.transform.localScale = Vector3.one;
			// Items are then placed in two columns by valIndex: 0 at (0,0), 1 at (370,0), 2 at
			// (0,-120), 3 at (370,-120).
			tempItem.transform.localPosition = Vector3.zero;
			//位置
			tempItem.transform.localPosition = new Vector3(370 * (valIndex % 2), -120 * (valIndex / 2) , 0);
			//データ受け渡し
			UnitParameter tempParam = m_selectInfo[i].Parameter;
			tempItem.GetComponent<ByeCharaConfirmItem>().SetParam(tempParam, true);
			
			m_owakareObjects[i] = tempItem;
			valIndex++;
		}
		
		//設定
		m_owakareWindowRoot.GetComponent<ConfirmMultiCharaWindow>().SettingProtectParam();
		//位置リセット
		m_owakareWindowRoot.GetComponent<ConfirmMultiCharaWindow>().ResetScrollPosition();
	}

	/// <summary>
	/// Closes the topmost layer: group selection first, then the detail window, otherwise leaves
	/// the scene through ChangeScene.
	/// </summary>
	public void PressReturn()
	{
		SoundManager.Instance.PlaySE(2);

		if(m_step == ProtectCharaStep.GroupSelectWait)
		{
			m_groupChangeManager.GetComponent<GroupChangeManager>().SetStep(GROUP_CHANGE_STEP.eEND);
			m_step = ProtectCharaStep.WaitChoice;
			m_commonObj.GetComponent<Common>().m_homeButtonObj.SetActive(true);
			m_commonObj.GetComponent<Common>().m_decideButtonObj.SetActive(true);
			m_commonObj.GetComponent<Common>().CloseGroupChangeSelect();
		}
		else if(m_charaDeteil.activeSelf)
		{
			m_charaDeteil.SetActive(false);
		}
		else
		{
			ChangeScene("member_menu");
		}
	
	}
	/// <summary>
	/// Only sets a flag; WaitChoice acts on it when at least one slot is filled.
	/// </summary>
	public void PressDecide()
	{
		m_bdecideList = true;
		SoundManager.Instance.PlaySE(0);
	}
	public void OwakarePressYes()
	{
		m_owakareYesNo = 1;
		SoundManager.Instance.PlaySE(0);
	}
	public void OwakarePressNo()
	{
		m_owakareYesNo = 0;
		SoundManager.Instance.PlaySE(2);
	}

	//厳選
	public void PushSort()
	{
		m_PushSort = true;
		SoundManager.Instance.PlaySE(0);
	}
	/// <summary>
	/// Only the first long tap is kept until InitInput clears it.
	/// </summary>
	public void LongTapFaceItem(GameObject obj)
	{
		if(m_choiceCharaObj == null)
		{
			SoundManager.Instance.PlaySE(0);
			m_choiceCharaObj = obj;
		}
	}

	//ページ
	private bool	m_pushNext = false;
	private bool	m_pushPrev = false;
	public GameObject m_prevButton;
	public GameObject m_nextButton;
	public GameObject m_pageLabel;
	
	public void PressNext()
	{
		SoundManager.Instance.PlaySE(0);
		m_pushNext = true;
	}
	public void PressPrev()
	{
		SoundManager.Instance.PlaySE(0);
		m_pushPrev = true;
	}
	
	//ハンバーガーメニューClick時はこの関数コール
	public override void ChangeScene(string sceneName)
	{
		// Other steps ignore the request. From the detail window the scene loads at once, without
		// the out-animation.
		if((m_step == ProtectCharaStep.WaitChoice
			|| m_step == ProtectCharaStep.WaitDeteil)/*メンバー確認ボタンの時用・・・*/)
		{
			m_nextSceneName = sceneName;
			if(m_step == ProtectCharaStep.WaitDeteil)
			{
				GameStateManager.LoadLevel(m_nextSceneName, false);
			}
			else
			{
				foreach(GameObject obj in m_outAnimObjects)
				{
					obj.GetComponent<AnimationController>().PlayOutAnimation();
				}
				m_step = ProtectCharaStep.eOUT_ANIMATION_WAIT;
			}
		}
	}

	/// <summary>
	/// Destroys the icons under the grid and returns to Init, which requests the member list again.
	/// </summary>
	public void ReloadProtextChara()
	{
		foreach(Transform child in m_charaGrid.transform)
		{
			Destroy(child.gameObject);
		}
		m_step = ProtectCharaStep.Init;
	}

	/// <summary>
	/// Opens group selection only from WaitChoice, so other steps cannot be interrupted.
	/// </summary>
	public void PressGroupChange()
	{
		if(m_step == ProtectCharaStep.WaitChoice)
		{
			SoundManager.Instance.PlaySE(0);
			m_commonObj.GetComponent<Common>().SendMessage("GroupChangeOpenButton");
			m_step = ProtectCharaStep.GroupSelectWait;
			m_groupChangeManager.SetActive(true);
			m_groupChangeManager.GetComponent<GroupChangeManager>().DispCursor();
		}
	}

	/// <summary>
	/// Uses the same convention as the send buffer, with -1 for an empty slot. Each call replaces
	/// m_unitIndex with a new array.
	/// </summary>
	private void SetSelectMember()
	{
		//メンバー設定リスト作成
		int[] settingMemberList= new int[m_selectInfo.Length];
		for(int i=0;i<settingMemberList.Length;i++)
		{
			if(m_selectInfo[i].isNoData == false)
			{
				settingMemberList[i] = m_selectInfo[i].Parameter.originalId;
			}
			else
			{
				settingMemberList[i] = -1;
			}
		}
		//メンバーリスト情報を、SortWindow側に伝達して厳選時に新規メンバーに設定するためのリストを上書きする
		m_sortWindow.GetComponent<DoubleSortWindow>().m_unitIndex = settingMemberList;
	}
}
