/*
 * Drives an album screen as a per-frame state machine. Update first syncs the group setting over
 * the network, then fetches an album list and builds one filterable name entry per member. Picking
 * an entry requests that member's photo, voice and character lists in turn. The screen then shows
 * the three tabs, creating one grid item per frame and paging them 100 at a time. Flags set by
 * button handlers (m_bClickReturn, m_pushNext, m_pushPrev, m_selectItem, m_choiceObj) are read by
 * the Update step that owns them. Group-change and scene-exit steps are entered only from the
 * member-selection step, enWaitFilter.
 */
using UnityEngine;
using System;

public class ZukanManager : BaseManager
{
    /// <summary>
    /// Steps of the Update state machine. The first member has value 0, so an unassigned m_step
    /// starts at eGET_GROUPCHANGE_NW.
    /// </summary>
    enum EnZukanStep
    {
		eGET_GROUPCHANGE_NW,
		eWAIT_GROUPCHANGE_NW,
        enInit,
        enWaitFilterAPI,
        enWaitFilterSort,
        enWaitFilter,
        enWaitSort,
        enWaitPhotoAPI,
        enWaitVoiceAPI,
        enWaitCharaAPI,
        enWait,
        enPhotoView,
        enWaitJoukenPop,
        enDetailView,
        enDetailViewClose,
        enPlayVoice,
        eOUT_ANIMATION_WAIT,		//! 退場アニメーション待ち
        eGROUPCHANGE,
    };

    /// <summary>
    /// Per-tab count of grid slots already instantiated, indexed by EnZukanType cast to int.
    /// UpdateZukan adds one per frame until it reaches m_pageItemMax.
    /// </summary>
    Int32[] m_createItems = new Int32[3];
    /// <summary>
    /// Zero-based page shown on each tab, indexed like m_createItems. It is reset to 0 on every
    /// frame spent in enWaitFilter.
    /// </summary>
    Int32[] m_pageNum = new Int32[3];

    Int32 m_pageItemMax = 100;              // 1ページ表示アイテム最大数
    /// <summary>
    /// Per-tab obtained count and total count, written by UpdatePhoto, UpdateVoice and UpdateChara.
    /// </summary>
    Int32[] m_currentItemMax = new Int32[3];     // 入手枚数
    Int32[] m_totalItemMax = new Int32[3];       // 総枚数

    public GameObject m_photoPref;
    public GameObject m_voicePref;
    public GameObject m_charaPref;
    public GameObject m_filterPref;

    public GameObject m_photoPanel;
    public GameObject m_voicePanel;
    public GameObject m_charaPanel;
    public GameObject m_filterPanel;

    public GameObject m_photoGrid;
    public GameObject m_voiceGrid;
    public GameObject m_charaGrid;
    public GameObject m_filterGrid;

    public GameObject m_CommonRoot;
    public GameObject m_ZukanRoot;

    public GameObject m_ZukanScrollBar;
    public GameObject[] m_toggles;

    public GameObject[] m_ActiveOffObjects;
    public GameObject[] m_DetailOffObjects;

    /// <summary>
    /// Slot arrays for each tab. Their length of 100 matches m_pageItemMax, so one slot per on-page
    /// position is reused across pages.
    /// </summary>
    GameObject[] m_photoItems = new GameObject[100];
    GameObject[] m_voiceItems = new GameObject[100];
    GameObject[] m_charaItems = new GameObject[100];

    /// <summary>
    /// Current state; it decides what Update does each frame.
    /// </summary>
    EnZukanStep m_step;

    /// <summary>
    /// Grid columns. CreateItem uses it to lay out rows, and the Update* methods disable dragging
    /// when a list fits in one row.
    /// </summary>
    Int32 m_ItemWidth = 4;
    /// <summary>
    /// Grid item chosen by PushZukanItem. SelectCheck consumes it, and the steps that finish a view
    /// clear it back to null.
    /// </summary>
    GameObject m_selectItem;

	public GameObject m_FilterWindow;
	public GameObject m_PhotoWindow;
	public GameObject m_DetailWindow;

    public GameObject m_photoTexture;
    public GameObject m_loadingTexture;

    public GameObject m_faceSelect;

    /// <summary>
    /// Set by PressPhoto and consumed in enPhotoView to close the full-size photo.
    /// </summary>
    Boolean m_bClickPhoto = false;
    /// <summary>
    /// Generic back/stop request. Depending on the step, it returns to member selection, closes the
    /// detail window or stops a playing voice.
    /// </summary>
    Boolean m_bClickReturn = false;

    public GameObject m_completeLabel;

    /// <summary>
    /// One-frame page-turn requests. Update clears them at the end of every frame, so only
    /// UpdateZukan in enWait can act on them.
    /// </summary>
    Boolean m_pushPrev = false;
    Boolean m_pushNext = false;

    /// <summary>
    /// Name entries built from the album list. It stays null until the first album response and is
    /// set back to null by ReloadAlbumList so the list is rebuilt.
    /// </summary>
    GameObject[] m_filterItems;

    public GameObject m_prevButton;
    public GameObject m_nextButton;

    public GameObject m_pageLabel;

    /// <summary>
    /// When true, every list entry handed to a grid item has m_bGet forced to true before the item
    /// is initialised.
    /// </summary>
    public Boolean m_fullOpenFlag = false; //!< 全開放フラグ

    /// <summary>
    /// Reused buffer filled from a character entry before it is passed to the detail window.
    /// </summary>
    UnitParameter m_unitParam;

    /// <summary>
    /// Tab last handled by UpdateZukan, compared with the toggles each frame to detect a tab
    /// change.
    /// </summary>
    EnZukanType m_ZukanType;

    /// <summary>
    /// Member entry picked on the selection screen. Only the first press is kept, and
    /// enWaitFilterSort clears it.
    /// </summary>
    GameObject m_choiceObj;

    public GameObject m_commonObj;

    /// <summary>
    /// Objects whose out-animations must all finish before eOUT_ANIMATION_WAIT loads
    /// m_nextSceneName.
    /// </summary>
    public GameObject[] m_outAnimObjects;

    public String m_nextSceneName;

    public AnimationController m_InAnime;

    public UILabel m_TabCounterText;

	public NameFilterMenu m_NameFilterMenu;
    
	//----------------------------------- センバツ変更で変わるところここから↓（見たとここれだけ）
	public GameObject m_groupchange_manager;
	public GameObject m_groupchange_UI;
	public GameObject m_groupchange_btn;
	//----------------------------------- センバツ変更で変わるところここまで↑

    // Use this for initialization
    void Start()
    {
        // Home BGM is started only if it is not already playing, so entering this screen does not
        // restart the track.
        if (SoundManager.Instance.IsHomeBGM() == false)
        {
            SoundManager.Instance.PlayHomeBGM();
        }

        //	処理中にSCENE遷移される可能性があるためSTATIC化するとバグる
        m_createItems[(Int32)EnZukanType.enZukanPhoto] = 0;
        m_createItems[(Int32)EnZukanType.enZukanVoice] = 0;
        m_createItems[(Int32)EnZukanType.enZukanChara] = 0;

        m_pageNum[(Int32)EnZukanType.enZukanPhoto] = 0;
        m_pageNum[(Int32)EnZukanType.enZukanVoice] = 0;
        m_pageNum[(Int32)EnZukanType.enZukanChara] = 0;

        // Grid slot arrays are nulled so the Update* methods skip every slot until UpdateZukan
        // creates it.
        for (int i = 0; i < m_photoItems.Length; i++)
        {
            m_photoItems[i] = null;
        }

        for (int i = 0; i < m_voiceItems.Length; i++)
        {
            m_voiceItems[i] = null;
        }

        for (int i = 0; i < m_charaItems.Length; i++)
        {
            m_charaItems[i] = null;
        }

        // These objects stay hidden from scene start.
        for (int i = 0; i < m_ActiveOffObjects.Length; i++)
        {
            m_ActiveOffObjects[i].SetActive(false);
        }

        // Registers this object with the shared Common component.
        m_commonObj.GetComponent<Common>().SetManagerObject(gameObject);
    }

    void OnDestroy()
    {
        // Frees model data that the character detail view may have loaded.
        AssetBundleCtrl.sInstance.UnloadModelData();
    }

    /// <summary>
    /// Takes a member entry from the selection list. Later presses are ignored until
    /// enWaitFilterSort clears m_choiceObj, and enWaitFilter reacts to the stored entry.
    /// </summary>
    public void PushOshimenItem(GameObject obj)
    {
        if (m_choiceObj == null)
        {
            m_choiceObj = obj;
            SoundManager.Instance.PlaySE(0);
        }
    }

    /// <summary>
    /// Shows only entries whose name text, from table 5 by member ID, starts with a character in
    /// the inclusive range startChar to endChar. A missing name becomes a space (U+0020), which
    /// falls below 'あ' (U+3042), so such entries are hidden under the default filter.
    /// </summary>
    public void Filterring(char startChar, char endChar)
    {
        for (int i = 0; i < m_filterItems.Length; i++)
        {
            if (m_filterItems[i] == null)
            {
                continue;
            }
            string id_name = SystemGlobalText.Instance.GetText(5, m_filterItems[i].GetComponent<OshimenItem>().GetID());
            if (id_name == null)
            {
                id_name = " ";
            }

            m_filterItems[i].SetActive((id_name[0] >= startChar && id_name[0] <= endChar));
        }

        // The grid is laid out again and scrolled back to the top so the visible entries close up
        // without gaps.
        m_filterGrid.GetComponent<UIGrid>().Reposition();
        m_filterPanel.GetComponent<ScrollReseter>().ResetScroll();
    }

    // Update is called once per frame
    void Update()
    {
        switch(m_step)
        {
			// Hides the group-change UI and asks for the group setting before any album data is
			// requested.
			case EnZukanStep.eGET_GROUPCHANGE_NW:
				m_groupchange_UI.SetActive(false);
				GroupChange_NW_Manager.GetInst().RequestAccsessChangeGroupFirst();
				m_step = EnZukanStep.eWAIT_GROUPCHANGE_NW;
				break;
			case EnZukanStep.eWAIT_GROUPCHANGE_NW:
				// The album request waits until the group access finishes.
				if( GroupChange_NW_Manager.GetInst().IsAccessEnd() )
				{
					m_step = EnZukanStep.enInit;
				}
				break;
            // Requests the album list and moves to waiting for it.
            case EnZukanStep.enInit:
                Zukan_NW_Manager.GetInst().RequestAlbumListAPI();
                m_step = EnZukanStep.enWaitFilterAPI;
                m_CommonRoot.SetActive(true);
                break;
            case EnZukanStep.enWaitFilterAPI:
                // On arrival the selection window is shown, the album and detail windows are
                // hidden, and the title and bottom message are set.
                if (Zukan_NW_Manager.GetInst().IsAccessEnd() == true)
                {
                    m_step = EnZukanStep.enWaitFilterSort;
					m_FilterWindow.SetActive(true);
                    m_InAnime.PlayInAnimation();
                    m_PhotoWindow.SetActive(false);
                    m_DetailWindow.SetActive(false);
                    m_ZukanRoot.SetActive(false);
                    GameStateManager.SetPageTitle(SystemGlobalText.Instance.GetText(0, 157));
                    GameStateManager.SetBottomMessage(SystemGlobalText.Instance.GetText(0, 235));

                    GameObject pref = m_filterPref;
                    GameObject panel = m_filterPanel;
                    GameObject grid = m_filterGrid ;

                    stZukanAlbumInfo[] albumList = Zukan_NW_Manager.GetInst().GetAlbumList();

                    // Entries are built only once per album list, so returning here from the album
                    // view reuses the existing entries.
                    if (albumList != null && m_filterItems == null)
                    {
                        m_filterItems = new GameObject[albumList.Length];
                        for (Int32 i = 0; i < albumList.Length; i++)
                        {
                            GameObject item = (GameObject)Instantiate(pref);
                            item.GetComponent<UIDragPanelContents>().draggablePanel = panel.GetComponent<UIDraggablePanel>();
                            item.transform.parent = grid.transform;
                            item.transform.localScale = new Vector3(0.6f, 0.6f, 1.0f);
                            // Zero-padded names such as item_009 and item_010 keep alphabetical
                            // order equal to index order once the grid is sorted by name.
                            item.name = "item_" + string.Format("{0:000}", i);

                            int member_id = 0;
							int id = 0;
                            member_id = albumList[i].m_memberID;

                            // A group-specific number is chosen from the selected group and passed
                            // to CreateOshimenItem. It stays 0 for any group not listed.
                            switch( GameStateManager.g_selectedGroup )
							{
							case SELECTED_GROUP.SELECTED_GROUP_AKB:
								id = 1;
								break;
							case SELECTED_GROUP.SELECTED_GROUP_SKE:
								id = 100001;
								break;
							case SELECTED_GROUP.SELECTED_GROUP_NMB:
								id = 200001;
								break;
							case SELECTED_GROUP.SELECTED_GROUP_HKT:
								id = 300001;
								break;
							}

                            item.GetComponent<OshimenItem>().CreateOshimenItem(gameObject, i, member_id, SystemGlobalText.Instance.GetText(4, member_id), id, albumList[i].m_isPhoto, albumList[i].m_isVoice, albumList[i].m_isChara);
                            item.SetActive(true);
							
                            m_filterItems[i] = ( item );
                        }
                    }

                    grid.GetComponent<UIGrid>().Reposition();
					// Applies the full kana range by default, so every entry whose name starts
					// inside it is shown.
					Filterring('あ', 'ん');

					
                }
                break;
            // Runs one frame after the entries were built. It turns on name sorting, lays out the
            // grid and drops any member chosen before the list was ready.
            case EnZukanStep.enWaitFilterSort:
                {
                    m_step = EnZukanStep.enWaitFilter;
                    m_filterGrid.GetComponent<UIGrid>().sorted = true;
                    m_filterGrid.GetComponent<UIGrid>().Reposition();
                    m_choiceObj = null;
                    
                    break;
                }
            case EnZukanStep.enWaitFilter:
                {
                    // Pages are zeroed on every frame here, so each member's album opens on page 1
                    // of every tab.
                    m_pageNum[0] = 0;
                    m_pageNum[1] = 0;
                    m_pageNum[2] = 0;
                    // Once a member is picked, the three lists are requested one after another,
                    // photos first. Album data from the previous member is unloaded.
                    if (m_choiceObj != null)
                    {
                        m_step = EnZukanStep.enWaitPhotoAPI;
                        Zukan_NW_Manager.GetInst().RequestPhotoListAPI(m_choiceObj.GetComponent<OshimenItem>().GetID());
                        AssetBundleCtrl.sInstance.UnloadAlbumData();
                    }
                }
                break;
            case EnZukanStep.enWaitSort:
                {
                    m_step = EnZukanStep.enWaitFilter;
                    break;
                }
            case EnZukanStep.enWaitPhotoAPI:
                // Each list request starts only after the previous access ends, because the same
                // network manager serves all three.
                if (Zukan_NW_Manager.GetInst().IsAccessEnd() == true)
                {
                    Zukan_NW_Manager.GetInst().RequestVoiceListAPI(m_choiceObj.GetComponent<OshimenItem>().GetID());
                    m_step = EnZukanStep.enWaitVoiceAPI;
                }
                break;
            case EnZukanStep.enWaitVoiceAPI:
                if (Zukan_NW_Manager.GetInst().IsAccessEnd() == true)
                {
                    Zukan_NW_Manager.GetInst().RequestCharaListAPI(m_choiceObj.GetComponent<OshimenItem>().GetID());
                    m_step = EnZukanStep.enWaitCharaAPI;
                }
                break;
            case EnZukanStep.enWaitCharaAPI:
                // After the last list arrives, the album view is shown, titled with the member
                // name followed by the common title text.
                if (Zukan_NW_Manager.GetInst().IsAccessEnd() == true)
                {
                    m_step = EnZukanStep.enWait;
                    m_FilterWindow.SetActive(false);
                    m_PhotoWindow.SetActive(false);
                    m_DetailWindow.SetActive(false);

                    m_CommonRoot.SetActive(true);
                    m_ZukanRoot.SetActive(true);
                    String title = SystemGlobalText.Instance.GetText(4, m_choiceObj.GetComponent<OshimenItem>().GetID());
                    title += SystemGlobalText.Instance.GetText(0, 157);
                    GameStateManager.SetPageTitle(title);
                    GameStateManager.SetBottomMessage(SystemGlobalText.Instance.GetText(0, 235));

                    // Refreshes every tab so reused slots show the new member's data. The last
                    // call repeats the current tab so its counter label and scrollbar state are
                    // the ones left showing.
                    UpdateActivePage(EnZukanType.enZukanPhoto);
                    UpdateActivePage(EnZukanType.enZukanVoice);
                    UpdateActivePage(EnZukanType.enZukanChara);
                    UpdateActivePage(m_ZukanType);
                }
                break;
            case EnZukanStep.enWait:
                // Back from the album view returns to the selection flow. m_filterItems is kept,
                // so enWaitFilterAPI only reshows the entries.
                if (m_bClickReturn == true)
                {
                    m_bClickReturn = false;
                    m_step = EnZukanStep.enWaitFilterAPI;
                    GameStateManager.SetPageTitle(SystemGlobalText.Instance.GetText(0, 157));
                    GameStateManager.SetBottomMessage(SystemGlobalText.Instance.GetText(0, 235));
                }
                else
                {
                    UpdateZukan();
                }
                break;
            case EnZukanStep.enPhotoView:
                // Closing the full-size photo restores the album view and its title.
                if (m_bClickPhoto == true)
                {
                    m_bClickPhoto = false;
                    m_PhotoWindow.SetActive(false);
                    m_ZukanRoot.SetActive(true);
                    m_CommonRoot.SetActive(true);
                    m_step = EnZukanStep.enWait;
                    m_selectItem = null;
                    string title = SystemGlobalText.Instance.GetText(4, m_choiceObj.GetComponent<OshimenItem>().GetID());
                    title += SystemGlobalText.Instance.GetText(0, 157);
					
                    GameStateManager.SetPageTitle(title);
                    GameStateManager.SetBottomMessage(SystemGlobalText.Instance.GetText(0, 235));
                }
                break;
            case EnZukanStep.enWaitJoukenPop:
                // The condition popup is finished once its return value is no longer -1.
                if (PopUpManager.Instance.m_returnData != -1)
                {
                    m_step = EnZukanStep.enWait;
                    m_selectItem = null;
                }
                break;
            case EnZukanStep.enDetailView:
                // Back starts the detail window's close animation. The window stays active until
                // that animation ends.
                if (m_bClickReturn == true)
                {
					m_DetailWindow.GetComponent<CharacterDeteilWindow>().Close();
					m_bClickReturn = false;
					m_step = EnZukanStep.enDetailViewClose;
                }
                break;
			case EnZukanStep.enDetailViewClose:
				// Once the close animation ends, input is restored to the objects disabled when
				// the detail view opened, and the loaded model data is freed.
				if (m_DetailWindow.GetComponent<CharacterDeteilWindow>().IsAnimationEnd() == true)
				{
					m_DetailWindow.SetActive(false);
					m_ZukanRoot.SetActive(true);
					m_step = EnZukanStep.enWait;
					m_selectItem = null;		
					for (int i = 0; i < m_DetailOffObjects.Length; i++)
					{
						BoxCollider collider = m_DetailOffObjects[i].GetComponent<BoxCollider>();
						if (null != collider)
						{
							collider.enabled = true;
						}
						UIDraggablePanel dragablePanel = m_DetailOffObjects[i].GetComponent<UIDraggablePanel>();
						if (null != dragablePanel)
						{
							dragablePanel.enabled = true;
						}
					}

				    AssetBundleCtrl.sInstance.UnloadModelData();
				}
				break;
            case EnZukanStep.enPlayVoice:
                {
                    // A tab change during playback goes through ChangePage, which sets
                    // m_bClickReturn, so switching tabs stops the voice in this same frame.
                    EnZukanType next = GetActivePage();
                    if (m_ZukanType != next)
                    {
                        ChangePage(next, m_ZukanType);
                        m_ZukanType = next;
                    }

                    // Playback ends on back, on an item or page press (both set m_bClickReturn),
                    // or when the voice finishes by itself. The item's voice icon is stopped
                    // either way.
                    if (m_bClickReturn == true || SoundManager.Instance.IsPlayingVO() == false)
                    {
                        SoundManager.Instance.StopVO();
                        m_selectItem.GetComponent<ZukanItem>().StopVoiceIcon();
                        m_bClickReturn = false;
                        m_step = EnZukanStep.enWait;
                        m_selectItem = null;
                    }
                    break;
                }

            //	退場アニメーション待ち
		case EnZukanStep.eOUT_ANIMATION_WAIT:
			// The next scene loads only when every controller in m_outAnimObjects reports its
			// animation ended.
			Boolean EndFlag = true;
			foreach( GameObject Obj in m_outAnimObjects )
			{
				if( !Obj.GetComponent<AnimationController>().IsAnimationEnd() )
				{
					EndFlag = false;
					break;
				}
			}
			
			if(EndFlag)
			{
				GameStateManager.LoadLevel( m_nextSceneName, true );
			}
			break;
		// メンバー変更
		case EnZukanStep.eGROUPCHANGE:
			// Polls the group-change manager. GroupChangeEnd runs first in both cases, because it
			// sets m_step to enWaitFilter, the only step in which ReloadAlbumList acts.
			GROUP_CHANGE_STEP step = m_groupchange_manager.GetComponent<GroupChangeManager>().GetStep();
			switch( step )
			{
			case GROUP_CHANGE_STEP.eRES_SCENE_WAIT:
				GroupChangeEnd();
				ReloadAlbumList();
				break;
			case GROUP_CHANGE_STEP.eEND:
				GroupChangeEnd();
				break;
			}
			break;
        }

        // Page presses that were not consumed this frame are dropped.
        m_pushNext = false;
        m_pushPrev = false;
		
		// メンバー側のO3ボタンおさしたら行けるように
		if(GameStateManager.g_DispChangeGroupBtn == true)
		{
			 // When the flag is on, the group-change button is visible only while a member can be
			 // picked.
			 if( m_step != EnZukanStep.enWaitFilter )
			{
				m_groupchange_btn.SetActiveRecursively(false);
			}
			else
			{
				m_groupchange_btn.SetActiveRecursively(true);
			}
		}
		
    }

    /// <summary>
    /// Acts on the selected grid item according to its tab. An obtained item opens its view: the
    /// photo window, voice playback or the detail window. Otherwise it opens a condition popup. It
    /// returns true whenever a known tab type was handled, so UpdateZukan skips its work that
    /// frame.
    /// </summary>
    private Boolean SelectCheck()
    {
        if (m_selectItem != null)
        {
            EnZukanType type = m_selectItem.GetComponent<ZukanItem>().GetZukanType();
            switch (type)
            {
                case EnZukanType.enZukanPhoto:
                    {
                        stZukanPhotoInfo photoInfo = m_selectItem.GetComponent<ZukanItem>().GetPhotInfo();
                        if (m_selectItem.GetComponent<ZukanItem>().IsGet() == true)
                        {
                            m_PhotoWindow.SetActive(true);
                            m_ZukanRoot.SetActive(false);
                            m_CommonRoot.SetActive(false);
                            // The large photo is loaded asynchronously onto the photo texture by a
                            // component added to this object.
                            gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo(m_photoTexture.GetComponent<UITexture>(), DataBase.GetMemberPhotoL(photoInfo.m_memberID, photoInfo.m_pictureID), true);
                            m_step = EnZukanStep.enPhotoView;
                        }
                        else
                        {
                            // 条件ポップアップ
                            Int32 member = photoInfo.m_memberID;
                            Int32 variation = photoInfo.m_variationID;
                            Int32 accessory = photoInfo.m_accessoryID;
                            String text = SystemGlobalText.Instance.GetText(4, member) + "\n" + SystemGlobalText.Instance.GetText(9, variation);
                            PopUpManager.Instance.Create(0);

                            // The condition text is picked by accessory ID: 0 or 1 gives text 467,
                            // and 2 gives 468.
                            Int32 condition = (accessory <= 1 ? 467 : 468);
                            PopUpManager.Instance.ChangeLabel(text + "\n" + SystemGlobalText.Instance.GetText(0, condition));
                            PopUpManager.Instance.ChangeButtonType(2);
                            m_step = EnZukanStep.enWaitJoukenPop;
                        }
                        return true;
                    }
                case EnZukanType.enZukanVoice:
                    {
                        stZukanVoiceInfo voiceInfo = m_selectItem.GetComponent<ZukanItem>().GetVoiceInfo();
                        if (m_selectItem.GetComponent<ZukanItem>().IsGet() == true)
                        {
                            SoundManager.Instance.PlayVO(voiceInfo.m_memberID, voiceInfo.m_voiceID);
                            m_selectItem.GetComponent<ZukanItem>().PlayVoiceIcon();
                            m_step = EnZukanStep.enPlayVoice;
                        }
                        else
                        {
                            Int32 member = voiceInfo.m_memberID;
                            Int32 variation = voiceInfo.m_variationID;
                            Int32 accessory = voiceInfo.m_accessoryID;

                            const Int32 msg_max = 5;

                            String msg;
                            // Voice IDs 1 to 5 use the fixed text 481 instead of the member and
                            // variation names. Voice ID 6 uses the names.
                            if (voiceInfo.m_voiceID <= msg_max)
                            {
                                msg = SystemGlobalText.Instance.GetText(0, 481);
                            }
                            else
                            {
                                msg = SystemGlobalText.Instance.GetText(4, member) + "\n" + SystemGlobalText.Instance.GetText(9, variation);
                            }

                            // 条件ポップアップ
                            PopUpManager.Instance.Create(0);

                            Int32 condition = (accessory <= 1 ? 467 : 468);
                            PopUpManager.Instance.ChangeLabel(msg + "\n" + SystemGlobalText.Instance.GetText(0, condition));
                            PopUpManager.Instance.ChangeButtonType(2);
                            m_step = EnZukanStep.enWaitJoukenPop;
                        }
                        return true;
                    }
                case EnZukanType.enZukanChara:
                    {
                        stZukanCharaInfo charaInfo = m_selectItem.GetComponent<ZukanItem>().GetCharaInfo();
                        if (m_selectItem.GetComponent<ZukanItem>().IsGet() == true)
                        {
                            m_DetailWindow.SetActive(true);
                            // Copies every character field into m_unitParam for the detail window.
                            m_unitParam.id = charaInfo.m_member;
                            m_unitParam.kind = charaInfo.m_variation;
                            m_unitParam.accessory = charaInfo.m_accessory_id;
                            m_unitParam.rarity = charaInfo.m_rarity;
                            m_unitParam.attr = charaInfo.m_attr;
                            m_unitParam.perf = charaInfo.m_performance;
                            m_unitParam.perfMax = charaInfo.m_performance_max;
                            m_unitParam.ment = charaInfo.m_mental;
                            m_unitParam.mentMax = charaInfo.m_mental_max;
                            m_unitParam.uniqSkilID = charaInfo.m_skill_name;
                            m_unitParam.skillEffect = charaInfo.m_skill_effect;
                            m_unitParam.skillTrigger = charaInfo.m_skill_trigger;
                            m_unitParam.growth_average = charaInfo.m_growth_average;
                            m_unitParam.evoNum = charaInfo.m_evol_count;
                            m_unitParam.akbFlag = charaInfo.m_akbflag;
                            m_unitParam.skeFlag = charaInfo.m_skeflag;
                            m_unitParam.nmbFlag = charaInfo.m_nmbflag;
                            m_unitParam.hktFlag = charaInfo.m_hktflag;
                            m_unitParam.friendship = charaInfo.m_friendship;
                            m_unitParam.friendshipMax = charaInfo.m_friendship_max;

                            m_DetailWindow.SetActive(true);
                            m_DetailWindow.GetComponent<CharacterDeteilWindow>().CreateCharaDeteil(m_unitParam);
							m_DetailWindow.GetComponent<CharacterDeteilWindow>().ExpOff();
							// Colliders and drag panels behind the detail window are disabled so
							// touches do not reach the grid. enDetailViewClose turns them back on.
							for (int i = 0; i < m_DetailOffObjects.Length; i++)
							{
								BoxCollider collider = m_DetailOffObjects[i].GetComponent<BoxCollider>();
								if (null != collider)
								{
									collider.enabled = false;
								}
								UIDraggablePanel dragablePanel = m_DetailOffObjects[i].GetComponent<UIDraggablePanel>();
								if (null != dragablePanel)
								{
									dragablePanel.enabled = false;
								}
							}
							
							// Clears any earlier back press so the new detail view does not close
							// on its first frame.
							m_bClickReturn = false;
                            m_step = EnZukanStep.enDetailView;
                        }
                        else
                        {
                            // 条件ポップアップ
                            Int32 member = charaInfo.m_member;
                            Int32 variation = charaInfo.m_variation;
                            Int32 accessory = charaInfo.m_accessory_id;
                            String text = SystemGlobalText.Instance.GetText(4, member) + "\n" + SystemGlobalText.Instance.GetText(9, variation);

                            PopUpManager.Instance.Create(0);

                            Int32 condition = (accessory <= 1 ? 467 : 468);
                            PopUpManager.Instance.ChangeLabel(text + "\n" + SystemGlobalText.Instance.GetText(0, condition));
                            PopUpManager.Instance.ChangeButtonType(2);
                            m_step = EnZukanStep.enWaitJoukenPop;
                        }
                        return true;
                    }
            }
            // An item of an unknown type is discarded.
            m_selectItem = null;
        }

        return false;
    }

    /// <summary>
    /// Instantiates one grid item at a fixed cell of a 190 by 245 layout and binds it to list entry
    /// totalIndex of the given tab. Index 5 with 4 columns lands at x=190, y=-245. Past the end of
    /// the list the item is created inactive. If the list is null, the item is left without data.
    /// </summary>
    private GameObject CreateItem(ref GameObject itemPref, ref GameObject dragpanel, ref GameObject grid, Int32 index, Int32 totalIndex, EnZukanType type)
    {
        Vector3 vec = Vector3.zero;
        vec.x = (index % m_ItemWidth) * 190;
        vec.y = (index / m_ItemWidth) * -245;
        vec.z = 0.0f;

        GameObject item = (GameObject)Instantiate(itemPref);
        item.GetComponent<UIDragPanelContents>().draggablePanel = dragpanel.GetComponent<UIDraggablePanel>();
        item.transform.parent = grid.transform;
        item.transform.localScale = Vector3.one;
        item.transform.localPosition = vec;
        item.name = "item_" + string.Format("{0:000}", (index));

        EnZukanType typeHoge = type;
        switch (typeHoge)
        {
            case EnZukanType.enZukanPhoto:
                {

                    stZukanPhotoInfo[] photoList = Zukan_NW_Manager.GetInst().GetPhotoList();
                    if (photoList != null)
                    {
                        if (totalIndex < photoList.Length)
                        {
                            if (m_fullOpenFlag)
                            {
                                photoList[totalIndex].m_bGet = true;
                            }

                            item.GetComponent<ZukanItem>().PhotoInit(
                                gameObject,
                                totalIndex,
                                photoList[totalIndex]
                            );
                        }
                        else
                        {
                            item.SetActive(false);
                        }
                    }
                }
                break;
            case EnZukanType.enZukanVoice:
                {
                    stZukanVoiceInfo[] voiceList = Zukan_NW_Manager.GetInst().GetVoiceList();
                    if (voiceList != null)
                    {
                        if (totalIndex < voiceList.Length)
                        {
                            if (m_fullOpenFlag)
                            {
                                voiceList[totalIndex].m_bGet = true;
                            }

                            item.GetComponent<ZukanItem>().VoiceInit(
                                gameObject,
                                totalIndex,
                                voiceList[totalIndex]
                            );
                        }
                        else
                        {
                            item.SetActive(false);
                        }
                    }
                }
                break;
            case EnZukanType.enZukanChara:
                {
                    stZukanCharaInfo[] charaList = Zukan_NW_Manager.GetInst().GetCharaList();
                    if (charaList != null)
                    {
                        if (totalIndex < charaList.Length)
                        {
                            if (m_fullOpenFlag)
                            {
                                charaList[totalIndex].m_bGet = true;
                            }

                            item.GetComponent<ZukanItem>().CharaInit(
                                gameObject,
                                totalIndex,
                                charaList[totalIndex],
                                m_faceSelect
                            );
                        }
                        else
                        {
                            item.SetActive(false);
                        }
                    }
                }
                break;
        }


        return item;
    }

    /// <summary>
    /// Runs every frame in enWait. It handles a selection first, then tab changes, creates at most
    /// one grid item for the active tab, and applies page presses. Lastly it updates the paging
    /// buttons and page label.
    /// </summary>
    private void UpdateZukan()
    {
        if (SelectCheck() == true)
        {
            return;
        }

        EnZukanType next = GetActivePage();
        if (m_ZukanType != next)
        {
            ChangePage(next, m_ZukanType);
            m_ZukanType = next;
            UpdateActivePage(next);
        }

        Int32 active = (Int32)next;

        Int32 allItemNum = 0;

        EnZukanType typeHoge = next;
        switch (typeHoge)
        {
            case EnZukanType.enZukanPhoto:
                {
                    stZukanPhotoInfo[] photoList = Zukan_NW_Manager.GetInst().GetPhotoList();
                    if (photoList == null)
                    {
                        break;
                    }
                    allItemNum = photoList.Length;
					
					// Shows obtained and total counts as five-digit numbers, such as 00012/00150.
					m_completeLabel.GetComponent<UILabel>().text = 
                        Zukan_NW_Manager.GetInst().GetPhotoGetNum().ToString("D5") + "/" + photoList.Length.ToString("D5");
					
                    Int32 createIndex = m_createItems[active];

                    // Slot creation stops at m_pageItemMax. Later pages reuse the same 100 slots
                    // through UpdateActivePage.
                    if (createIndex < m_pageItemMax)
                    {
                        // totalIndex maps a slot to its list entry. Slot 3 on page 1 maps to entry
                        // 3 + 1 * 100 = 103.
                        Int32 totalIndex = createIndex + m_pageNum[active] * m_pageItemMax;

                        m_photoItems[createIndex] = CreateItem(
                            ref m_photoPref, ref m_photoPanel, ref m_photoGrid,
                            createIndex, totalIndex,
                            next
                        );

						m_createItems[active]++;
                    }
                }
                break;
            case EnZukanType.enZukanVoice:
                {
                    stZukanVoiceInfo[] voiceList = Zukan_NW_Manager.GetInst().GetVoiceList();
                    if (voiceList == null)
                    {
                        break;
                    }
                    allItemNum = voiceList.Length;
					
					m_completeLabel.GetComponent<UILabel>().text = 
                        Zukan_NW_Manager.GetInst().GetVoiceGetNum().ToString("D5") + "/" + voiceList.Length.ToString("D5");
					
                    Int32 createIndex = m_createItems[active];

                    if (createIndex < m_pageItemMax)
                    {
                        Int32 totalIndex = createIndex + m_pageNum[active] * m_pageItemMax;

                        m_voiceItems[createIndex] = CreateItem(
                            ref m_voicePref, ref m_voicePanel, ref m_voiceGrid,
                            createIndex, totalIndex,
                            next
                        );

						m_createItems[active]++;
                    }
                }
                break;
            case EnZukanType.enZukanChara:
                {
                    stZukanCharaInfo[] charaList = Zukan_NW_Manager.GetInst().GetCharaList();
                    if (charaList == null)
                    {
                        break;
                    }
                    allItemNum = charaList.Length;
					
					m_completeLabel.GetComponent<UILabel>().text = 
                        Zukan_NW_Manager.GetInst().GetCharaGetNum().ToString("D5") + "/" + charaList.Length.ToString("D5");
					
                    Int32 createIndex = m_createItems[active];

                    if (createIndex < m_pageItemMax)
                    {
                        Int32 totalIndex = createIndex + m_pageNum[active] * m_pageItemMax;

                        m_charaItems[createIndex] = CreateItem(
                            ref m_charaPref, ref m_charaPanel, ref m_charaGrid,
                            createIndex, totalIndex,
                            next
                        );

						m_createItems[active]++;
                    }
                }
                break;
        }

        // Last zero-based page. With 250 entries it is 249 / 100 = 2, shown as 01/03. With no
        // entries, integer division of -1 gives 0.
        Int32 maxPage = (allItemNum - 1) / m_pageItemMax;

        if (m_pushNext == true)
        {
            // Next and previous are clamped to pages 0 through maxPage, then the tab's slots are
            // rebound to the new page.
            m_pageNum[active]++;
            if (m_pageNum[active] > maxPage)
            {
                m_pageNum[active] = maxPage;
            }
            UpdateActivePage(next);
        }
        else if (m_pushPrev == true)
        {
            m_pageNum[active]--;
            if (m_pageNum[active] < 0)
            {
                m_pageNum[active] = 0;
            }
            UpdateActivePage(next);
        }

        m_prevButton.SetActive(0 < m_pageNum[active]);
        m_nextButton.SetActive(maxPage > m_pageNum[active]);

        // The page label is hidden when everything fits on one page.
        if (m_pageNum[active] == 0 && maxPage == 0)
        {
            m_pageLabel.SetActive(false);
        }
        else
        {
            m_pageLabel.SetActive(true);
            m_pageLabel.GetComponent<UILabel>().text = (m_pageNum[active] + 1).ToString("D2") + "/" + (maxPage + 1).ToString("D2");
        }
    }

    /// <summary>
    /// A tab change during voice playback requests a stop. In other steps it has no effect.
    /// </summary>
    private void ChangePage(EnZukanType next, EnZukanType prev)
    {
        switch (m_step)
        {
            case EnZukanStep.enPlayVoice:
                m_bClickReturn = true;
                break;
        }
    }

    /// <summary>
    /// Returns the index of the first toggle that is on, cast to EnZukanType, so toggle order must
    /// match the enum's values. If none is on, it returns value 0.
    /// </summary>
    private EnZukanType GetActivePage()
    {
        Int32 active = 0;
        for (Int32 i = 0; i < m_toggles.Length; i++)
        {
            if (m_toggles[i].GetComponent<UIToggle>().value == true)
            {
                active = i;
                break;
            }
        }
        return (EnZukanType)(active);
    }

    /// <summary>
    /// Scrolls back to the top and rebinds the given tab's existing slots to its current page.
    /// </summary>
    private void UpdateActivePage(EnZukanType toggle)
    {
        m_ZukanScrollBar.GetComponent<UIScrollBar>().value = 0.0f;

        EnZukanType typeHoge = toggle;
        switch (typeHoge)
        {
            case EnZukanType.enZukanPhoto:
                UpdatePhoto();
                break;
            case EnZukanType.enZukanVoice:
                UpdateVoice();
                break;
            case EnZukanType.enZukanChara:
                UpdateChara();
                break;
        }
    }

    /// <summary>
    /// Rebinds created photo slots to the current page. Slots past the list end are hidden. With
    /// 250 photos on page 2, checkNum is 50, so slots 0 to 49 show entries 200 to 249. getItem
    /// counts obtained entries among the shown, created slots only.
    /// </summary>
    private void UpdatePhoto()
    {
        Int32 page = m_pageNum[(Int32)EnZukanType.enZukanPhoto];
        stZukanPhotoInfo[] photoList = Zukan_NW_Manager.GetInst().GetPhotoList();
        Int32 getItem = 0;
        Int32 checkNum = photoList.Length - page * m_photoItems.Length;
        for (Int32 i = 0; i < m_photoItems.Length; i++)
        {
            Int32 itemNum = page * m_pageItemMax + i;

            if (m_photoItems[i] != null)
            {
                if (i < checkNum)
                {
                    if (m_fullOpenFlag)
                    {
                        photoList[itemNum].m_bGet = true;
                    }
                    m_photoItems[i].SetActive(true);
                    m_photoItems[i].GetComponent<ZukanItem>().PhotoInit(gameObject, itemNum, photoList[itemNum]);
                    if (photoList[itemNum].m_bGet == true)
                    {
                        getItem++;
                    }
                }
                else
                {
                    m_photoItems[i].SetActive(false);
                }
            }
        }

        m_currentItemMax[(Int32)EnZukanType.enZukanPhoto] = getItem;
        m_totalItemMax[(Int32)EnZukanType.enZukanPhoto] = photoList.Length;

        // Dragging and the scrollbar are turned off when all photos fit in one row of m_ItemWidth.
        if (photoList.Length <= m_ItemWidth)
        {
            m_photoPanel.GetComponent<UIDraggablePanel>().enabled = false;
            m_ZukanScrollBar.SetActive(false);
        }
        else
        {
            m_photoPanel.GetComponent<UIDraggablePanel>().enabled = true;
            m_ZukanScrollBar.SetActive(true);
        }

        m_TabCounterText.text = "フォト数";
    }

    /// <summary>
    /// Same rebinding as UpdatePhoto, applied to the voice slots and voice list.
    /// </summary>
    private void UpdateVoice()
    {
        Int32 page = m_pageNum[(Int32)EnZukanType.enZukanVoice];
        stZukanVoiceInfo[] voiceList = Zukan_NW_Manager.GetInst().GetVoiceList();
        Int32 getItem = 0;
        Int32 checkNum = voiceList.Length - page * m_photoItems.Length;
        for (Int32 i = 0; i < m_photoItems.Length; i++)
        {
            Int32 itemNum = page * m_pageItemMax + i;

            if (m_voiceItems[i] != null)
            {
                if (i < checkNum)
                {
                    if (m_fullOpenFlag)
                    {
                        voiceList[itemNum].m_bGet = true;
                    }
                    m_voiceItems[i].SetActive(true);
                    m_voiceItems[i].GetComponent<ZukanItem>().VoiceInit(gameObject, itemNum, voiceList[itemNum]);
                    if (voiceList[itemNum].m_bGet == true)
                    {
                        getItem++;
                    }
                }
                else
                {
                    m_voiceItems[i].SetActive(false);
                }
            }
        }

        m_currentItemMax[(Int32)EnZukanType.enZukanVoice] = getItem;
        m_totalItemMax[(Int32)EnZukanType.enZukanVoice] = voiceList.Length;

        if (voiceList.Length <= m_ItemWidth)
        {
            m_voicePanel.GetComponent<UIDraggablePanel>().enabled = false;
            m_ZukanScrollBar.SetActive(false);
        }
        else
        {
            m_voicePanel.GetComponent<UIDraggablePanel>().enabled = true;
            m_ZukanScrollBar.SetActive(true);
        }

        m_TabCounterText.text = "ボイス数";
    }

    /// <summary>
    /// Same rebinding as UpdatePhoto, applied to the character slots. CharaInit also gets the
    /// face-select object.
    /// </summary>
    private void UpdateChara()
    {
        Int32 page = m_pageNum[(Int32)EnZukanType.enZukanChara];
        stZukanCharaInfo[] charaList = Zukan_NW_Manager.GetInst().GetCharaList();
        Int32 getItem = 0;
        Int32 checkNum = charaList.Length - page * m_photoItems.Length;
        for (Int32 i = 0; i < m_charaItems.Length; i++)
        {
            Int32 itemNum = page * m_pageItemMax + i;

            if (m_charaItems[i] != null)
            {
                if (i < checkNum)
                {
                    if (m_fullOpenFlag)
                    {
                        charaList[itemNum].m_bGet = true;
                    }
                    m_charaItems[i].SetActive(true);
                    m_charaItems[i].GetComponent<ZukanItem>().CharaInit(gameObject, itemNum, charaList[itemNum], m_faceSelect);
                    if (charaList[itemNum].m_bGet == true)
                    {
                        getItem++;
                    }
                }
                else
                {
                    m_charaItems[i].SetActive(false);
                }
            }
        }

        m_currentItemMax[(Int32)EnZukanType.enZukanChara] = getItem;
        m_totalItemMax[(Int32)EnZukanType.enZukanChara] = charaList.Length;

        if (charaList.Length <= m_ItemWidth)
        {
            m_charaPanel.GetComponent<UIDraggablePanel>().enabled = false;
            m_ZukanScrollBar.SetActive(false);
        }
        else
        {
            m_charaPanel.GetComponent<UIDraggablePanel>().enabled = true;
            m_ZukanScrollBar.SetActive(true);
        }

        m_TabCounterText.text = "メンバー数";
    }

    /// <summary>
    /// In list-loading, album, detail and voice steps, back only sets m_bClickReturn for Update to
    /// handle. During a group change it is forwarded to the group-change manager. In all other
    /// steps it tries to leave for the member menu, which ChangeScene allows only from
    /// enWaitFilter.
    /// </summary>
    private void PressReturn()
    {
        SoundManager.Instance.PlaySE(2);
        switch (m_step)
        {
            case EnZukanStep.enWaitPhotoAPI:
            case EnZukanStep.enWaitVoiceAPI:
            case EnZukanStep.enWaitCharaAPI:
            case EnZukanStep.enWait:
            case EnZukanStep.enDetailView:
            case EnZukanStep.enPlayVoice:
                m_bClickReturn = true;
                break;
			case EnZukanStep.eGROUPCHANGE:
				m_groupchange_manager.GetComponent<GroupChangeManager>().SendMessage("PressReturnButton");
				break;
            default:
                ChangeScene("member_menu");
                break;
        }
    }

    /// <summary>
    /// A press on a grid item stops a playing voice instead of selecting. Otherwise only the first
    /// press is kept until SelectCheck consumes it.
    /// </summary>
    private void PushZukanItem(GameObject obj)
    {
        SoundManager.Instance.PlaySE(0);
        switch (m_step)
        {
            case EnZukanStep.enPlayVoice:
                m_bClickReturn = true;
                break;
            default:
                if (m_selectItem == null)
                {
                    m_selectItem = obj;
                }
                break;
        }
    }

    public void PressPhoto()
    {
        SoundManager.Instance.PlaySE(0);
        m_bClickPhoto = true;
    }

    /// <summary>
    /// Page turns are ignored while an asset bundle is loading. During voice playback the press
    /// stops the voice instead.
    /// </summary>
    public void PressNext()
    {
        SoundManager.Instance.PlaySE(0);
        switch (m_step)
        {
            case EnZukanStep.enPlayVoice:
                m_bClickReturn = true;
                break;
            default:
				if(!AssetBundleCtrl.sInstance.isLoading())
					m_pushNext = true;
                break;
        }
    }

    public void PressPrev()
    {
        SoundManager.Instance.PlaySE(0);
        switch (m_step)
        {
            case EnZukanStep.enPlayVoice:
                m_bClickReturn = true;
                break;
            default:
				if(!AssetBundleCtrl.sInstance.isLoading())
					m_pushPrev = true;
                break;
        }
    }

    /// <summary>
    /// Leaving is allowed only from the member-selection step. Only active objects play their
    /// out-animation, and eOUT_ANIMATION_WAIT then waits for all of them before loading.
    /// </summary>
    public override void ChangeScene(string sceneName)
    {
        if (m_step == EnZukanStep.enWaitFilter)     
        {
            m_nextSceneName = sceneName;
            foreach (GameObject obj in m_outAnimObjects)
            {
                if (obj.activeInHierarchy)
                {
                    obj.GetComponent<AnimationController>().PlayOutAnimation();
                }
            }
            m_step = EnZukanStep.eOUT_ANIMATION_WAIT;
        }
    }

	public void PressFilterring(NameFilterMenu menu)
	{
		Filterring(menu.m_filterStart, menu.m_filterEnd);
	}

	// 図鑑のアルバム一覧をリロード
	public void ReloadAlbumList()
	{
		// Rebuilds from the album request. The old entries are destroyed, the filter buttons are
		// reset, and m_filterItems is nulled so enWaitFilterAPI creates fresh ones.
		if(m_step == EnZukanStep.enWaitFilter)
		{
			m_filterItems = null;
			foreach(Transform child in m_filterGrid.transform)
			{
				Destroy(child.gameObject);
			}
			m_NameFilterMenu.ResetFilterBtn();
			m_step = EnZukanStep.enInit;
        
		}
	}

	
	//-------------------------------------- メンバー表示変更用Msg
	public void OnGroupChange()
	{
		// A group change can start only from member selection. It moves to eGROUPCHANGE, where
		// Update polls the group-change manager.
		if( m_step == EnZukanStep.enWaitFilter )
		{
			m_groupchange_manager.SetActive(true);
	        SoundManager.Instance.PlaySE(0);
			m_commonObj.GetComponent<Common>().SendMessage("GroupChangeOpenButton");
	        m_step = EnZukanStep.eGROUPCHANGE;
			m_groupchange_UI.SetActive(true);
			m_groupchange_manager.GetComponent<GroupChangeManager>().Init();
		}
	}

	// グループ変更終了時のリセット処理
	public void GroupChangeEnd()
	{
		// Returns to member selection and plays the group-change manager's closing wipe for the
		// now-selected group. It does nothing if already in enWaitFilter.
		if( m_step != EnZukanStep.enWaitFilter )
		{
	        m_step = EnZukanStep.enWaitFilter;
			m_groupchange_UI.SetActive(false);
	        m_groupchange_manager.GetComponent<GroupChangeManager>().OutWipeAnim(GameStateManager.g_selectedGroup, false);
		}
	}
	//-------------------------------------- メンバー表示変更用Msg
}
