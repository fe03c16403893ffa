/*
 * Runs the group selection screen as a per-frame step machine. Init finds the scene objects, shows
 * the cursor on the current group and loads a photo into the texture_phot texture. Update then
 * asks GroupChange_NW_Manager whether this is the first change, and may run the tutorial before
 * the panels respond. A panel tap opens a yes/no popup. On yes, the group is written to
 * GameStateManager, the change is sent unless that group's own GameStateManager value is 0, and a
 * wipe animation plays. After the wipe, the screen either loads the download scene toward the
 * opening movie when m_select is set, or leaves through OutWipeAnim, and finally deactivates
 * itself, while PlayerPrefs keeps one bit per group already entered.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UniRx;

public class GroupChangeManager : BaseManager
{

	//==========================================================
	//
	//	変数定義
	//
	//==========================================================

	//動的データ
	public GameObject m_akbGroupCursor;							//AKB48グループカーソル
	/// <summary>
	/// The four cursor frames are looked up again in InitGameObject under
	/// Camera/Group_Select_Window, replacing anything set in the inspector; DispCursor shows at
	/// most one of them.
	/// </summary>
	public GameObject m_skeGroupCursor;							//SkE48グループカーソル
	public GameObject m_nmbGroupCursor;							//NMB48グループカーソル
	public GameObject m_hktGroupCursor;							//HKT48グループカーソル

	/// <summary>
	/// InitGameObject replaces this with the Switchng_Wipe child, and InWipeAnim activates it
	/// before a wipe plays.
	/// </summary>
	public GameObject m_switchWipeObj;                          //グループ変更ワイプオブジェクト
	/// <summary>
	/// Each wipe array must already hold at least eWipeNum (two) slots, because InitGameObject
	/// fills index 0 (top) and 1 (bottom) without allocating.
	/// </summary>
	public GameObject[] m_akbWipeAnimObjects;					//対象となるActiveFalseのオブジェクト
	public GameObject[] m_skeWipeAnimObjects;					//対象となるActiveFalseのオブジェクト
	public GameObject[] m_nmbWipeAnimObjects;					//対象となるActiveFalseのオブジェクト
	public GameObject[] m_hktWipeAnimObjects;					//対象となるActiveFalseのオブジェクト

	/// <summary>
	/// Found by name in InitGameObject; its Common component opens and closes the selection and
	/// swaps the background.
	/// </summary>
	public GameObject m_rootCommonObj;							//共通ルートオブジェクト
	public GameObject m_groupSelectUI;							//グループ選択UIオブジェクト

	/// <summary>
	/// Current step of the Update state machine; the button handlers, DispCursor and InWipeAnim
	/// also move it, and SetStep lets other code set it.
	/// </summary>
	private GROUP_CHANGE_STEP m_step;                           //処理ステップ
	/// <summary>
	/// Latch so StartTutorial is called only once while in eIN_CHANGE_TUTORIAL.
	/// </summary>
	private bool m_tutorial;                                    //チュートリアルフラグ
	/// <summary>
	/// Set on confirm when the chosen group's GameStateManager value is 0; after the wipe it routes
	/// to eIN_MEMBER_SELECT instead of eEXIT.
	/// </summary>
	private bool m_select;                                      //選択状態の確認
	/// <summary>
	/// In eWAIT, false means the first-change check has not been requested yet and true means it
	/// was sent; it returns to false once the result is read.
	/// </summary>
	private bool m_change;                                      //グループ変更状況確認

	private enum GroupType
	{
		eGroupAKBUI,
		eGroupSKEUI,
		eGroupNMBUI,
		eGroupHKTUI,
		eGroupMax
	}

	private enum eWipeAnim
	{
		eTopWipe,
		eBottomWipe,
		eWipeNum,
	}

	private enum MenuButtonGroup
	{
		eMenuLive,				// ライブ
		eMenuMember,			// メンバー
		eMenuLesson,		// レッスン
		eMenuSelneza,				// ダス稽古
		eMenuHeart,				// ハート稽古
		eMenuMax,
	}

	//==========================================================
	//
	//	プロトタイプ宣言
	//
	//==========================================================
	//初期化処理
	public void Init()
	{
		// eLoad is set first, but DispCursor below switches the step to eWAIT, so Update can start
		// the server check while the photo loads.
		m_step = GROUP_CHANGE_STEP.eLoad;
		m_tutorial = false;
		// Must run before DispCursor, which uses m_groupSelectUI, m_rootCommonObj and the cursors
		// found here.
		InitGameObject();

		DispCursor();
		m_change = false;

		// When the LoadPhoto coroutine completes, the subscription sets the step to eWAIT.
		System.IDisposable disposable = Observable
								.FromCoroutine(LoadPhoto)
								.Subscribe(_ =>
		{
			m_step = GROUP_CHANGE_STEP.eWAIT;
		});
	}

	//--写真読み込み
	IEnumerator LoadPhoto()
	{
		// Only the first loaded asset is used, and it is cast to Texture2D, so that asset must be
		// a texture.
		var objs = Resources.LoadAll<Object>("Texture/Dummy/Group_Select_Image");
		if (objs.Length > 0)
		{
			// Nothing is assigned when no asset, no texture_phot child or no UITexture is found.
			List<GameObject> objlist = GameObjectEx.AllChildrenWithName(m_groupSelectUI, "texture_phot");
			GameObject imareObj = objlist.Find((GameObject a) => { return a.name == "texture_phot"; });
			if(imareObj != null)
			{
				UITexture imgTex = imareObj.GetComponent<UITexture>();
				// this != null uses Unity's overloaded comparison, which is false once the
				// component is destroyed, so no texture is assigned after the manager is gone.
				if(imgTex != null && this != null)
				{
					imgTex.mainTexture = (Texture2D)objs[0];
				}
			}
		}
        yield return null;
	}

	//グループ変更画面のボタン設定
	private void SetButton()
	{
		// Collects every object under the selection UI with a UIButton; panels are told apart only
		// by exact name, and other buttons are left as they are.
		List<GameObject> objlist = GameObjectEx.GetAllCommponent<UIButton>(m_groupSelectUI);		

		foreach (GameObject obj in objlist)
		{
			if (obj.name == "AKB_panel")
			{
				// EventDelegate.Set replaces the onClick list, so repeated calls do not stack
				// handlers.
				EventDelegate.Set(obj.GetComponent<UIButton>().onClick, new EventDelegate.Callback(PressAKBGroup));
			}
			else if (obj.name == "SKE_panel")
			{
				EventDelegate.Set(obj.GetComponent<UIButton>().onClick, new EventDelegate.Callback(PressSKEGroup));
			}
			else if (obj.name == "NMB_panel")
			{
				EventDelegate.Set(obj.GetComponent<UIButton>().onClick, new EventDelegate.Callback(PressNMBGroup));
			}
			else if (obj.name == "HKT_panel")
			{
				EventDelegate.Set(obj.GetComponent<UIButton>().onClick, new EventDelegate.Callback(PressHKTGroup));
			}
		}
	}

	//更新処理
	void Update()
	{
		switch (m_step)
		{
			case GROUP_CHANGE_STEP.eWAIT:
				// The first frame in eWAIT sends the first-change check; later frames poll until
				// the access ends.
				if(m_change == false)
				{
					m_change = true;
					GroupChange_NW_Manager.GetInst().RequestAccsessChangeGroupFirst();
				}
				else if(GroupChange_NW_Manager.GetInst().IsAccessEnd())
				{
					// GetChangeGroupFirst clears its flag as it reads it, so a 1 from the server
					// starts the tutorial only once.
					if (GroupChange_NW_Manager.GetInst().GetChangeGroupFirst())
					{
						m_step = GROUP_CHANGE_STEP.eIN_CHANGE_TUTORIAL;
						m_change = false;
					}
					else
					{
						m_step = GROUP_CHANGE_STEP.eWAIT_SELECT;
						m_change = false;
					}
				}

				break;
			case GROUP_CHANGE_STEP.eIN_CHANGE_TUTORIAL:
				// Any m_returnData of 0 or more from the tutorial popup ends the wait and lets the
				// panel handlers act.
				if (m_tutorial == false)
				{
					TutorialManager.Instance.StartTutorial(eTUTORIAL_STEP.GROUP_CHANGE, null);
					m_tutorial = true;
				}
				if (PopUpManager.Instance.m_returnData >= 0)
				{
					m_tutorial = false;
					m_step = GROUP_CHANGE_STEP.eWAIT_SELECT;
				}
				break;

			case GROUP_CHANGE_STEP.eWAIT_SELECT:
				break;

			// Waits on the yes/no popup: 1 commits the group, 0 returns to selection, any other
			// value keeps waiting; the other three confirm cases follow the same pattern for their
			// own group.
			case GROUP_CHANGE_STEP.eWAIT_AKB_Confirm:
				if (PopUpManager.Instance.m_returnData == 1)
				{
					m_step = GROUP_CHANGE_STEP.eACCESS_WAIT;
					GameStateManager.g_selectedGroup = SELECTED_GROUP.SELECTED_GROUP_AKB;
					// When g_selectedAKB is 0, no change request is sent here and m_select is set
					// so the flow ends in member selection; otherwise the change is sent and
					// eACCESS_WAIT waits for it.
					if (GameStateManager.g_selectedAKB == 0)
					{
						m_select = true;
					}
					else
					{
						GroupChange_NW_Manager.GetInst().RequestGroupChange();
					}
				}
				else if (PopUpManager.Instance.m_returnData == 0)
				{
					m_step = GROUP_CHANGE_STEP.eWAIT_SELECT;
				}
				break;

			case GROUP_CHANGE_STEP.eWAIT_SKE_Confirm:
				if (PopUpManager.Instance.m_returnData == 1)
				{
					m_step = GROUP_CHANGE_STEP.eACCESS_WAIT;
					GameStateManager.g_selectedGroup = SELECTED_GROUP.SELECTED_GROUP_SKE;
					if (GameStateManager.g_selectedSKE == 0)
					{
						m_select = true;
					}
					else
					{
						GroupChange_NW_Manager.GetInst().RequestGroupChange();
					}
				}
				else if(PopUpManager.Instance.m_returnData == 0)
				{
					m_step = GROUP_CHANGE_STEP.eWAIT_SELECT;
				}
				break;

			case GROUP_CHANGE_STEP.eWAIT_NMB_Confirm:
				if (PopUpManager.Instance.m_returnData == 1)
				{
					m_step = GROUP_CHANGE_STEP.eACCESS_WAIT;
					GameStateManager.g_selectedGroup = SELECTED_GROUP.SELECTED_GROUP_NMB;
					if (GameStateManager.g_selectedNMB == 0)
					{
						m_select = true;
					}
					else
					{
						GroupChange_NW_Manager.GetInst().RequestGroupChange();
					}
				}
				else if (PopUpManager.Instance.m_returnData == 0)
				{
					m_step = GROUP_CHANGE_STEP.eWAIT_SELECT;
				}
				break;

			case GROUP_CHANGE_STEP.eWAIT_HKT_Confirm:
				if (PopUpManager.Instance.m_returnData == 1)
				{
					m_step = GROUP_CHANGE_STEP.eACCESS_WAIT;
					GameStateManager.g_selectedGroup = SELECTED_GROUP.SELECTED_GROUP_HKT;
					if (GameStateManager.g_selectedHKT == 0)
					{
						m_select = true;
					}
					else
					{
						GroupChange_NW_Manager.GetInst().RequestGroupChange();
					}
				}
				else if (PopUpManager.Instance.m_returnData == 0)
				{
					m_step = GROUP_CHANGE_STEP.eWAIT_SELECT;
				}
				break;

			case GROUP_CHANGE_STEP.eIN_ANIMATION_WAIT:
				// Only the chosen group's top wipe is polled; without m_select, OutWipeAnim is
				// called with bGroupChange true, so a group already marked in PlayerPrefs goes
				// straight to HomeMenu.
				if (IsWipeAnimPlay() == false)
				{
					m_rootCommonObj.GetComponent<Common>().CloseGroupChangeSelect();
					if (m_rootCommonObj != null)
					{
						m_rootCommonObj.GetComponent<Common>().ChangeGroupBg();
					}

					if (m_select)
					{
						m_step = GROUP_CHANGE_STEP.eIN_MEMBER_SELECT;
					}
					else
					{
						OutWipeAnim(GameStateManager.g_selectedGroup, true);
						m_step = GROUP_CHANGE_STEP.eEXIT;
					}
				}
				break;

			case GROUP_CHANGE_STEP.eACCESS_WAIT:
				// InWipeAnim moves the step to eIN_ANIMATION_WAIT, so this block runs once per
				// access, and g_searchID is reset to -1 at the same time.
				if (GroupChange_NW_Manager.GetInst().IsAccessEnd())
				{
					InWipeAnim(GameStateManager.g_selectedGroup);
					GameStateManager.g_searchID = -1;
				}

				break;

			case GROUP_CHANGE_STEP.eOUT_ANIMATION_WAIT:
				// Same routing as eIN_ANIMATION_WAIT, but without closing the selection or calling
				// OutWipeAnim.
				if (IsWipeAnimPlay() == false)
				{
					if (m_select)
					{
						m_step = GROUP_CHANGE_STEP.eIN_MEMBER_SELECT;
					}
					else
					{
						m_step = GROUP_CHANGE_STEP.eEXIT;

					}
				}
				break;

			case GROUP_CHANGE_STEP.eIN_MEMBER_SELECT:
				// Prepares the globals the next scenes read: the opening movie for the group, no
				// skipping, Startup after the movie, and a download of data, images and movies for
				// the group bits from DataBase; SELECTED_GROUP_NONE leaves g_movieType unchanged.
				GameStateManager.g_tutorial = (int)eTUTORIAL_STEP.GROUP_CHANGE;
				switch (GameStateManager.g_selectedGroup)
				{
					case SELECTED_GROUP.SELECTED_GROUP_AKB:
						GameStateManager.g_movieType = CriMovie.EMovieType.eMOVIE_OP;
						break;
					case SELECTED_GROUP.SELECTED_GROUP_SKE:
						GameStateManager.g_movieType = CriMovie.EMovieType.eMOVIE_OP_SKE;
						break;
					case SELECTED_GROUP.SELECTED_GROUP_NMB:
						GameStateManager.g_movieType = CriMovie.EMovieType.eMOVIE_OP_NMB;
						break;
					case SELECTED_GROUP.SELECTED_GROUP_HKT:
						GameStateManager.g_movieType = CriMovie.EMovieType.eMOVIE_OP_HKT;
						break;
				}
				GameStateManager.g_movieNotSkipFlag = true;
				GameStateManager.g_nextSceneName = "Startup";
				GameStateManager.g_firstDLNextName = "MovieScene";
				GameStateManager.g_firstDownloadBit = (int)DownLoadClient.eDLBit.DATA + (int)DownLoadClient.eDLBit.IMAGE + (int)DownLoadClient.eDLBit.MOVIE;
				GameStateManager.g_firstDownloadGroupBit = DataBase.GetGroupDownloadBit();

				GameStateManager.LoadLevel("FirstDownload", false);
				// Marks the group in PlayerPrefs so a later OutWipeAnim with bGroupChange true can
				// go directly to HomeMenu.
				SetGroupChangeFlag(GameStateManager.g_selectedGroup);

				break;
			case GROUP_CHANGE_STEP.eEXIT:

				// Hides every wipe and the selection UI and restores the common_top_L panel if it
				// exists before moving to eEND.
				SetGroupWipe(false, false, false, false);
				m_rootCommonObj.GetComponent<Common>().CloseGroupChangeSelect();
				m_groupSelectUI.SetActive(false);

				List<GameObject> objs = GameObjectEx.GetAllCommponent<Transform>(m_rootCommonObj);
				// The search covers all transforms under m_rootCommonObj, so common_top_L may sit
				// at any depth; the first match by name is used.
				GameObject commonUI = objs.Find((GameObject a) => { return a.name == "common_top_L"; });
				if (commonUI != null)
				{
					commonUI.SetActive(true);
				}

				m_step = GROUP_CHANGE_STEP.eEND;
				break;

			case GROUP_CHANGE_STEP.eEND:
				// Deactivating the object stops Update, so the step machine halts here.
				gameObject.SetActive(false);
				break;
			default:
				break;
		}
	}
	
	//アニメーションが終了したかを判定
	private bool IsWipeAnimPlay()
	{
		// Reports true (still playing) until the chosen group's top wipe ends; for any other group
		// value, including SELECTED_GROUP_NONE, it stays true.
		bool bPlay = true;

		switch (GameStateManager.g_selectedGroup)
		{
			case SELECTED_GROUP.SELECTED_GROUP_AKB:
				if (m_akbWipeAnimObjects[0].GetComponent<AnimationController>().IsAnimationEnd())
				{
					bPlay = false;
				}
				break;
			case SELECTED_GROUP.SELECTED_GROUP_SKE:
				if (m_skeWipeAnimObjects[0].GetComponent<AnimationController>().IsAnimationEnd())
				{
					bPlay = false;
				}
				break;
			case SELECTED_GROUP.SELECTED_GROUP_NMB:
				if (m_nmbWipeAnimObjects[0].GetComponent<AnimationController>().IsAnimationEnd())
				{
					bPlay = false;
				}
				break;
			case SELECTED_GROUP.SELECTED_GROUP_HKT:
				if (m_hktWipeAnimObjects[0].GetComponent<AnimationController>().IsAnimationEnd())
				{
					bPlay = false;
				}
				break;
		}
		return bPlay;
	}

	//--ゲームオブジェクトのセット
	private void InitGameObject()
	{
		this.transform.parent = this.transform;

		// GameObject.Find only returns active objects, so the common root must be active when Init
		// runs.
		m_rootCommonObj = GameObject.Find("UI Root (2D)_common");
		m_switchWipeObj = transform.Find("Switchng_Wipe").gameObject;
		m_groupSelectUI = transform.Find("UI Root (2D)_UI_bg_Group_Select").gameObject;
		m_groupSelectUI.SetActive(true);

		if (m_groupSelectUI != null)
		{
			m_akbGroupCursor = m_groupSelectUI.transform.Find("Camera/Group_Select_Window/currentframe_AKB").gameObject;
			m_skeGroupCursor = m_groupSelectUI.transform.Find("Camera/Group_Select_Window/currentframe_SKE").gameObject;
			m_nmbGroupCursor = m_groupSelectUI.transform.Find("Camera/Group_Select_Window/currentframe_NMB").gameObject;
			m_hktGroupCursor = m_groupSelectUI.transform.Find("Camera/Group_Select_Window/currentframe_HKT").gameObject;
		}

		if (m_switchWipeObj != null)
		{
			// Each group has a top (_00) and bottom (_01) sprite under the same panel.
			m_akbWipeAnimObjects[(int)eWipeAnim.eTopWipe] = m_switchWipeObj.transform.Find("Camera/Anchor/Panel/Sprite (wipe_akb_00)").gameObject;
			m_akbWipeAnimObjects[(int)eWipeAnim.eBottomWipe] = m_switchWipeObj.transform.Find("Camera/Anchor/Panel/Sprite (wipe_akb_01)").gameObject;
			m_skeWipeAnimObjects[(int)eWipeAnim.eTopWipe] = m_switchWipeObj.transform.Find("Camera/Anchor/Panel/Sprite (wipe_ske_00)").gameObject;
			m_skeWipeAnimObjects[(int)eWipeAnim.eBottomWipe] = m_switchWipeObj.transform.Find("Camera/Anchor/Panel/Sprite (wipe_ske_01)").gameObject;
			m_nmbWipeAnimObjects[(int)eWipeAnim.eTopWipe] = m_switchWipeObj.transform.Find("Camera/Anchor/Panel/Sprite (wipe_nmb_00)").gameObject;
			m_nmbWipeAnimObjects[(int)eWipeAnim.eBottomWipe] = m_switchWipeObj.transform.Find("Camera/Anchor/Panel/Sprite (wipe_nmb_01)").gameObject;
			m_hktWipeAnimObjects[(int)eWipeAnim.eTopWipe] = m_switchWipeObj.transform.Find("Camera/Anchor/Panel/Sprite (wipe_hkt_00)").gameObject;
			m_hktWipeAnimObjects[(int)eWipeAnim.eBottomWipe] = m_switchWipeObj.transform.Find("Camera/Anchor/Panel/Sprite (wipe_hkt_01)").gameObject;
		}
	}

	/// <summary>
	/// With bGroupChange true and the group's PlayerPrefs bit set, HomeMenu loads directly;
	/// otherwise the bit is recorded and FirstDownload loads, told to continue to HomeMenu.
	/// </summary>
	public void OutWipeAnim(SELECTED_GROUP group, bool bGroupChange = false)
	{
		string sceneName = (string)"FirstDownload";

		int groupBit = PlayerPrefs.GetInt(PlayerPrefsDefine.KEY_GROUP_CHANGE, 0);

		// Example: a group with value 2 and a stored groupBit of 5 (binary 101) give (5 >> 2) & 1
		// = 1, so HomeMenu is loaded; with groupBit 1 the result is 0 and FirstDownload is used.
		if(bGroupChange && ((groupBit >> (int)group) & 1) > 0)
		{
			sceneName = (string)"HomeMenu";
		}
		else
		{
			SetGroupChangeFlag(group);
		}
		// The global group is set before the scene load so the next scene reads the new choice.
		GameStateManager.g_selectedGroup = group;
		SoundManager.Instance.PlayHomeBGM();
		GameStateManager.g_firstDLNextName = "HomeMenu";
		GameStateManager.g_firstDownloadBit = (int)DownLoadClient.eDLBit.DATA + (int)DownLoadClient.eDLBit.IMAGE + (int)DownLoadClient.eDLBit.MOVIE;
		GameStateManager.g_firstDownloadGroupBit = DataBase.GetGroupDownloadBit();
		GameStateManager.LoadLevel(sceneName, false);
	}

	//ウィープアニメーションの呼び出し
	private void InWipeAnim(SELECTED_GROUP group)
	{
		SoundManager.Instance.StopBGM();
		m_switchWipeObj.SetActive(true);
		m_switchWipeObj.GetComponent<WindowSize>().SetAspect();

		if(TutorialManager.Instance != null)
		{
			TutorialManager.Instance.Init();
		}

		switch (group)
		{
			case SELECTED_GROUP.SELECTED_GROUP_AKB:
				// Only the chosen group's pair is activated, and both sprites are updated before
				// their in-animations start.
				SetGroupWipe(true, false, false, false);
				m_akbWipeAnimObjects[(int)eWipeAnim.eTopWipe].GetComponent<UISprite>().Update();
				m_akbWipeAnimObjects[(int)eWipeAnim.eBottomWipe].GetComponent<UISprite>().Update();
				m_akbWipeAnimObjects[(int)eWipeAnim.eTopWipe].GetComponent<AnimationController>().PlayInAnimation();
				m_akbWipeAnimObjects[(int)eWipeAnim.eBottomWipe].GetComponent<AnimationController>().PlayInAnimation();
				break;
			case SELECTED_GROUP.SELECTED_GROUP_SKE:
				SetGroupWipe(false, true, false, false);
				m_skeWipeAnimObjects[(int)eWipeAnim.eTopWipe].GetComponent<UISprite>().Update();
				m_skeWipeAnimObjects[(int)eWipeAnim.eBottomWipe].GetComponent<UISprite>().Update();
				m_skeWipeAnimObjects[(int)eWipeAnim.eTopWipe].GetComponent<AnimationController>().PlayInAnimation();
				m_skeWipeAnimObjects[(int)eWipeAnim.eBottomWipe].GetComponent<AnimationController>().PlayInAnimation();
				break;
			case SELECTED_GROUP.SELECTED_GROUP_NMB:
				SetGroupWipe(false, false, true, false);
				m_nmbWipeAnimObjects[(int)eWipeAnim.eTopWipe].GetComponent<UISprite>().Update();
				m_nmbWipeAnimObjects[(int)eWipeAnim.eBottomWipe].GetComponent<UISprite>().Update();
				m_nmbWipeAnimObjects[(int)eWipeAnim.eTopWipe].GetComponent<AnimationController>().PlayInAnimation();
				m_nmbWipeAnimObjects[(int)eWipeAnim.eBottomWipe].GetComponent<AnimationController>().PlayInAnimation();
				break;
			case SELECTED_GROUP.SELECTED_GROUP_HKT:
				SetGroupWipe(false, false, false, true);
				m_hktWipeAnimObjects[(int)eWipeAnim.eTopWipe].GetComponent<UISprite>().Update();
				m_hktWipeAnimObjects[(int)eWipeAnim.eBottomWipe].GetComponent<UISprite>().Update();
				m_hktWipeAnimObjects[(int)eWipeAnim.eTopWipe].GetComponent<AnimationController>().PlayInAnimation();
				m_hktWipeAnimObjects[(int)eWipeAnim.eBottomWipe].GetComponent<AnimationController>().PlayInAnimation();
				break;
		}
		// Setting this step is what ends eACCESS_WAIT; the wipe sound plays after it.
		m_step = GROUP_CHANGE_STEP.eIN_ANIMATION_WAIT;
		SoundManager.Instance.PlaySE(EnSE.WipeMove);
	}

	private void SetGroupWipe(bool akb, bool ske, bool nmb, bool hkt)
	{
		// An unassigned array is skipped, but each assigned array needs its first two slots
		// filled.
		if (m_akbWipeAnimObjects != null)
		{
			m_akbWipeAnimObjects[(int)eWipeAnim.eTopWipe].SetActive(akb);
			m_akbWipeAnimObjects[(int)eWipeAnim.eBottomWipe].SetActive(akb);
		}
		if (m_skeWipeAnimObjects != null)
		{
			m_skeWipeAnimObjects[(int)eWipeAnim.eTopWipe].SetActive(ske);
			m_skeWipeAnimObjects[(int)eWipeAnim.eBottomWipe].SetActive(ske);
		}
		if (m_nmbWipeAnimObjects != null)
		{
			m_nmbWipeAnimObjects[(int)eWipeAnim.eTopWipe].SetActive(nmb);
			m_nmbWipeAnimObjects[(int)eWipeAnim.eBottomWipe].SetActive(nmb);
		}
		if (m_hktWipeAnimObjects != null)
		{
			m_hktWipeAnimObjects[(int)eWipeAnim.eTopWipe].SetActive(hkt);
			m_hktWipeAnimObjects[(int)eWipeAnim.eBottomWipe].SetActive(hkt);
		}
	}

	//UIボタンから呼び出される、前のシーンに戻る処理
	void PressReturnButton()
	{
        SoundManager.Instance.PlaySE(EnSE.Button1);

        // Buttons act only in eWAIT_SELECT, so taps during loading, confirmation, access or
        // animation only play the click sound.
        if (m_step == GROUP_CHANGE_STEP.eWAIT_SELECT)
		{
			m_step = GROUP_CHANGE_STEP.eEXIT;
		}
	}

	void PressAKBGroup()
	{
		SoundManager.Instance.PlaySE(EnSE.Button1);
		if (m_step == GROUP_CHANGE_STEP.eWAIT_SELECT)
		{
			// Picking the group already in use closes the screen without a popup; the other three
			// handlers work the same way.
			if (GameStateManager.g_selectedGroup != SELECTED_GROUP.SELECTED_GROUP_AKB)
			{
				m_step = GROUP_CHANGE_STEP.eWAIT_AKB_Confirm;
				SetPopupWindow();
			}
			else
			{
				m_step = GROUP_CHANGE_STEP.eEXIT;
			}
		}
	}

	void PressSKEGroup()
	{
        SoundManager.Instance.PlaySE(EnSE.Button1);
        if (m_step == GROUP_CHANGE_STEP.eWAIT_SELECT)
		{
			if (GameStateManager.g_selectedGroup != SELECTED_GROUP.SELECTED_GROUP_SKE)
			{
				m_step = GROUP_CHANGE_STEP.eWAIT_SKE_Confirm;
				SetPopupWindow();
			}
			else
			{
				m_step = GROUP_CHANGE_STEP.eEXIT;
			}
		}
	}

	void PressNMBGroup()
	{
        SoundManager.Instance.PlaySE(EnSE.Button1);
        if (m_step == GROUP_CHANGE_STEP.eWAIT_SELECT)
		{
			if (GameStateManager.g_selectedGroup != SELECTED_GROUP.SELECTED_GROUP_NMB)
			{
				m_step = GROUP_CHANGE_STEP.eWAIT_NMB_Confirm;
				SetPopupWindow();
			}
			else
			{
				m_step = GROUP_CHANGE_STEP.eEXIT;
			}
		}
	}

	void PressHKTGroup()
	{
        SoundManager.Instance.PlaySE(EnSE.Button1);
        if (m_step == GROUP_CHANGE_STEP.eWAIT_SELECT)
		{
			if (GameStateManager.g_selectedGroup != SELECTED_GROUP.SELECTED_GROUP_HKT)
			{
				m_step = GROUP_CHANGE_STEP.eWAIT_HKT_Confirm;
				SetPopupWindow();
			}
			else
			{
				m_step = GROUP_CHANGE_STEP.eEXIT;
			}
		}
	}

	private void SetPopupWindow()
	{
		// A popup is created only when none is open; the step has already moved to the confirm
		// state, which waits on m_returnData either way.
		if (PopUpManager.Instance.m_openPopUpNum <= 0)
		{
			PopUpManager.Instance.Create((int)PopUpManager.POPUP_TYPE.eDATA, -1, false);
			PopUpManager.Instance.ChangeLabel("グループを変更しますか？");
			PopUpManager.Instance.ChangeButtonType((int)PopUpManager.POPUP_BUTTON_TYPE.YESNO);
		}
	}

	public void DispCursor()
	{
		m_step = GROUP_CHANGE_STEP.eWAIT;
		m_groupSelectUI.SetActive(true);
		m_rootCommonObj.GetComponent<Common>().StartGroupChangeSelect();
		
		// Cursors change only when all four were found; SELECTED_GROUP_NONE hides all of them, and
		// any other group shows only its own frame.
		if (m_akbGroupCursor != null && m_skeGroupCursor != null && m_nmbGroupCursor != null && m_hktGroupCursor != null)
		{
			switch (GameStateManager.g_selectedGroup)
			{
				case SELECTED_GROUP.SELECTED_GROUP_NONE:
					SetCursorActivity(false, false, false, false);
					break;
				case SELECTED_GROUP.SELECTED_GROUP_AKB:
					SetCursorActivity(true, false, false, false);
					break;
				case SELECTED_GROUP.SELECTED_GROUP_SKE:
					SetCursorActivity(false, true, false, false);
					break;
				case SELECTED_GROUP.SELECTED_GROUP_NMB:
					SetCursorActivity(false, false, true, false);
					break;
				case SELECTED_GROUP.SELECTED_GROUP_HKT:
					SetCursorActivity(false, false, false, true);
					break;
			}
		}
	}

	private void SetCursorActivity(bool akb, bool ske, bool nmb, bool hkt)
	{
		m_akbGroupCursor.SetActive(akb);
		m_skeGroupCursor.SetActive(ske);
		m_nmbGroupCursor.SetActive(nmb);
		m_hktGroupCursor.SetActive(hkt);
	}

	public GROUP_CHANGE_STEP GetStep()
	{
		return m_step;
	}

	public void SetStep(GROUP_CHANGE_STEP step)
	{
		m_step = step;
	}

	public void SetGroupChangeFlag(SELECTED_GROUP group)
	{
		// Example: a stored value of 1 and a group value of 2 give group_add 4 and a new value of
		// 5; calling again leaves 5, since the write is skipped when the bit is set.
		int groupBit = PlayerPrefs.GetInt(PlayerPrefsDefine.KEY_GROUP_CHANGE, 0);
		int group_add = 1 << (int)group;
		if (((groupBit >> (int)group) & 1) == 0)
		{
			PlayerPrefs.SetInt(PlayerPrefsDefine.KEY_GROUP_CHANGE, groupBit | group_add);
		}
	}
}
