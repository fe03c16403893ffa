/*
 * Drives a live-start screen as a per-frame state machine on m_selectStep. It loads the song list,
 * lets the player scroll a wrapping list of song plates and pick a stage, then loads units, live
 * bonuses and helpers, and finally requests the live start and loads the next scene. Update
 * advances the steps by polling the network managers' IsAccessEnd and PopUpManager's return
 * values, while button handlers such as NextStep, ReturnStep, OutStageList and RequestLive change
 * the step directly. The centred plate, read from the scroll position each frame, drives a delayed
 * preview-music coroutine that downloads the audio file on first use. Unit, helper and bonus state
 * is shared through GameStateManager statics, which Change2Live fills in before leaving the scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Derives from BaseManager and overrides its ChangeScene; the public GameObjects and labels below
/// are the panels, prefabs and widgets the state machine shows, hides and fills.
/// </summary>
public class SongSelectManager : BaseManager
{
    /// <summary>
    /// Tracks the boost-button window's animation state so BoostBtnStatusChange plays an in or out
    /// animation only on a real change; eNone is the starting value, before the window has been
    /// shown or hidden once.
    /// </summary>
    private enum BoostWindowAnimStatus
    {
        eNone = 0,
        eInWindow,
        eOutWindow
    }
    /// <summary>
    /// Song grouping id seen on the previous frame; Update compares it with m_setSongNo to detect a
    /// new selection. Starting at -1, and being reset to -1 by ReloadSongList, makes the first
    /// comparison count as a change.
    /// </summary>
    public int m_prevSetSongNo = -1;

    /// <summary>
    /// Set when the selection changes and cleared once the preview coroutine has been started, so
    /// each selection starts at most one preview load.
    /// </summary>
    private bool m_updateSong = true;

    /// <summary>
    /// Delay in seconds between a selection change and the start of its preview music, counted only
    /// while no BGM plays; quick scrolling keeps resetting the timer, so plates that are only
    /// passed over are not loaded.
    /// </summary>
    private const float m_waitTime = 0.1f;

    public GameObject m_songSelectObj;

    public GameObject m_unitSelectObj;

    public GameObject m_friendSelectObj;

    /// <summary>
    /// Grouping id of the plate centred in the list, set by UpdateSongSelect; it is 0 after
    /// ReloadSongList until a plate is centred again, and preview music only starts for values
    /// above 0.
    /// </summary>
    public int m_setSongNo;

    /// <summary>
    /// Song id of the centred plate; LoadSelectMusic builds the preview file path from it and
    /// compares against it to drop a preview that finished downloading after the player moved on.
    /// </summary>
    public int m_setSongMusic;

    public int m_setStageNo;

    /// <summary>
    /// Seconds since the last selection change, advanced in Update only while no BGM plays.
    /// </summary>
    public float m_waitTimer;

    /// <summary>
    /// Unit index used on the previous UnitSelect frame; when m_unitNo differs, the chosen helper
    /// is cleared. It survives trips to the friend list, so returning with the same unit keeps the
    /// helper.
    /// </summary>
    private int m_prevUnitNo = -1;

    /// <summary>
    /// Number of stage plates in each of m_stageObjects and m_subStageObjects; every loop over
    /// those arrays uses this count.
    /// </summary>
    private int MAX_STAGE_NUM = 5;

    private int m_prevSetmemberid = -1;

    /// <summary>
    /// Current step of the state machine; Update dispatches on it every frame, and the public
    /// handlers check it before acting.
    /// </summary>
    public SELECT_STEP m_selectStep;

    public GameObject m_LeftScrollPanel;
    public GameObject m_rightScrollPanel;
    /// <summary>
    /// Objects whose BoxColliders are switched off during the select tutorial and switched back on
    /// when a shop instance closes.
    /// </summary>
    public GameObject[] m_FreezeObjects;

    public GameObject m_RightButtonObj;

    /// <summary>
    /// Horizontal spacing between helper items in the friend list.
    /// </summary>
    private const float FRIEND_SPACE_SIZE_X = 250f;

    private const int MAX_UNIT_NUM = 5;

    private bool m_tutorial;

    public GameObject m_shopObject;

    /// <summary>
    /// Shop instance created by ShopCreate; Update destroys it once it has been deactivated and
    /// re-enables the freeze colliders.
    /// </summary>
    private GameObject m_shopObjectInstance;


    public GameObject m_StoneNumberObjects;

    public GameObject m_leftParentPanel;

    public GameObject m_rightParentPanel;

    public GameObject m_songPrefabs;

    public GameObject m_stagePrefabs;

    /// <summary>
    /// All song plates in the scene, including the repeated copies CreateSongList makes so the list
    /// can wrap; each plate's index matches its m_placeId.
    /// </summary>
    private GameObject[] m_songObj;

    public GameObject m_leftObjRoot;

    public GameObject m_rightObjRoot;

    public GameObject m_helperPrefabs;

    public GameObject[] m_helperObj;

    public GameObject m_helperPanel;

    /// <summary>
    /// Helper chosen on the friend list, copied in by PressFriendButton. An aolId of -1 marks no
    /// helper: Start and unit changes set it, and RequestLive and SongStartLoad refuse to start the
    /// live while it is negative.
    /// </summary>
    private HELPER_DATA m_helperData;

    /// <summary>
    /// Face icons per unit, one array for each of the five units with one element per member slot;
    /// CreateUnitData fills array n from row n-1 of GameStateManager.g_UnitData.
    /// </summary>
    public GameObject[] m_unitFaceObjects_1;

    public GameObject[] m_unitFaceObjects_2;

    public GameObject[] m_unitFaceObjects_3;

    public GameObject[] m_unitFaceObjects_4;

    public GameObject[] m_unitFaceObjects_5;

    public GameObject[] m_unitNameObjects_1;

    public GameObject[] m_unitNameObjects_2;

    public GameObject[] m_unitNameObjects_3;

    public GameObject[] m_unitNameObjects_4;

    public GameObject[] m_unitNameObjects_5;

    public GameObject m_stageAnimObj;

    public GameObject m_subStageAnimObj;

    public GameObject m_stageEffAnimObj;

    public GameObject[] m_stageObjects;

    public GameObject[] m_subStageObjects;

    /// <summary>
    /// Chooses which of the two stage plate sets and animations the next stage change uses;
    /// StageWait flips it after every finished change, so the two sets alternate.
    /// </summary>
    private bool m_stageSwitch;

    /// <summary>
    /// Reset to 0 when a stage change finishes, then counted up in StageOut to delay the move to
    /// unit loading by one second.
    /// </summary>
    private float m_time;

    public GameObject[] m_helperFaceObj;

    public GameObject[] m_helperPerfObj;

    public GameObject[] m_helperMentObj;

    public GameObject[] m_helperNameObj;

    public GameObject m_unitNameObj;

    public GameObject m_unitNoObj;

    public GameObject m_unitPrefObj;

    public GameObject m_unitMentObj;

    public GameObject m_totalPrefObj;

    public GameObject m_totalMentObj;

    /// <summary>
    /// Index 0 to 4 of the unit centred in the unit drag panel, recomputed every UnitSelect frame
    /// from the panel position; network calls send it plus one.
    /// </summary>
    private int m_unitNo;

    public GameObject m_centerPhotoObj;

    public GameObject m_centerTitleObj;

    public GameObject m_unitPerfObjTop;

    public GameObject m_unitMentObjTop;

    public GameObject m_unitNameObjTop;

    private GameObject[] m_songDataObjects;

    public GameObject m_playSongTitleObj;

    public GameObject m_playStageTitleObj;

    public GameObject m_playStageRankObj;

    public GameObject m_playStageLpObj;

    public GameObject m_playStageLvObj;

    public GameObject m_playStageBgObj;

    public GameObject m_setSongObject;

    public GameObject m_setStageObject;

    public GameObject m_unitDragPanelObj;

    /// <summary>
    /// World position of the song scroll panel, captured in Start.
    /// </summary>
    private Vector3 m_m_baseLeftScrollViewPosition;

    public GameObject m_commonObj;

    public GameObject m_detailPrefab;

    public GameObject m_detailObj;

    /// <summary>
    /// Scene loaded by Change2Live, chosen in RequestLive by whether the live music still has to be
    /// downloaded.
    /// </summary>
    private string m_nextSceneName;

    public GameObject m_rewardDetailPanel;

    /// <summary>
    /// World and local y of the plate whose group matches the previous live, recorded by
    /// CreateSongPlate; when the world value is above 0, LoadWait scrolls the list so that plate is
    /// centred. ReloadSongList resets it to 0.
    /// </summary>
    private float m_firstPosY;

    private float m_firstLocalPosY;

    public GameObject m_prevPageButton;

    public GameObject m_nextPageButton;

    public UILabel m_pageLabel;

    /// <summary>
    /// Friend list page shown; PressNextPage and PressPrevPage change it and FriendWait passes it
    /// to CreateHelperItem.
    /// </summary>
    private int m_pageNum = 1;

    private int m_maxPageNum = 1;

    public UIDraggablePanel m_friendDraggablePanel;

    private LiveBonusInfo m_liveBonusInfo;

    /// <summary>
    /// Per-entry member counts rebuilt by BonusIconCheck, one element per live bonus entry;
    /// Change2Live treats an empty array as no bonus.
    /// </summary>
    private BONUS_COUNT_DATA[] m_bonusCountData;

    public UILabel m_bonusScoreLabel;

    public UILabel m_bonusIsyoLabel;

    /// <summary>
    /// Score multiplier last computed by BonusIconCheck, 1 plus the summed extra of every matching
    /// member; Change2Live stores it in the live bonus data.
    /// </summary>
    private float m_lastBonusKeisu;

    //top
    public GameObject[] m_bonusIconObjects_01;

    public GameObject[] m_bonusIconObjects_02;

    public GameObject[] m_bonusIconObjects_03;

    public GameObject[] m_bonusIconObjects_04;

    public GameObject[] m_bonusIconObjects_05;

    //main
    public GameObject m_bonusIconHelperObject;

    //top event
    public GameObject[] m_eventBonusIconObjects_01;

    public GameObject[] m_eventBonusIconObjects_02;

    public GameObject[] m_eventBonusIconObjects_03;

    public GameObject[] m_eventBonusIconObjects_04;

    public GameObject[] m_eventBonusIconObjects_05;

    //main
    public GameObject m_eventBonusIconHelperObject;

    /// <summary>
    /// Sprites for the ones digit of each event bonus multiplier, per unit and slot; the _b arrays
    /// hold the tens digit.
    /// </summary>
    public UISprite[] m_eventBonusIconSprite_01a;

    public UISprite[] m_eventBonusIconSprite_02a;

    public UISprite[] m_eventBonusIconSprite_03a;

    public UISprite[] m_eventBonusIconSprite_04a;

    public UISprite[] m_eventBonusIconSprite_05a;

    public UISprite m_eventBonusIconHelperSprite_a;

    public UISprite[] m_eventBonusIconSprite_01b;

    public UISprite[] m_eventBonusIconSprite_02b;

    public UISprite[] m_eventBonusIconSprite_03b;

    public UISprite[] m_eventBonusIconSprite_04b;

    public UISprite[] m_eventBonusIconSprite_05b;

    public UISprite m_eventBonusIconHelperSprite_b;

    public GameObject m_groupEventMusicBonusIconObject;
    public UISprite m_groupEventMusicBonusIconSprite_a;

    public UISprite m_groupEventMusicBonusIconSprite_b;

    /// <summary>
    /// Member id of the centred plate, checked together with m_setSongNo so that a plate with the
    /// same grouping id but a different member still counts as a selection change.
    /// </summary>
    private int m_setMemberId;

    public GameObject m_friendProfilePrefab;

    public GameObject m_friendProfileObject;

    public GameObject m_comment_list;

    public GameObject m_comment_input;

    public GameObject m_groupEventInfo;

    public UILabel m_groupEventAudienceNum;

    public UILabel m_groupEventTheaterInfoText;

    public UISprite m_groupEventBg;

    public GameObject m_groupChangeManager;

    public GameObject m_groupChangeUI;

    public GameObject m_groupChangeButton;
    public GameObject m_Switchng_Wipe;

    /// <summary>
    /// Copy, taken in Start, of whether the group change button may be shown at all; while it is
    /// set, Update clears the global flag during UnitSelect and sets it again during SongSelect.
    /// </summary>
    private bool m_PermitDispGroupBtn;

    /// <summary>
    /// Song id of a preview waiting for another download to finish, or 0; a newer LoadSelectMusic
    /// call overwrites it, and the older waiting call then exits.
    /// </summary>
    private int m_standbySongMusic;

    /// <summary>
    /// Song id whose preview file is downloading, or 0; a repeat request for that song returns at
    /// once and lets the running download play it.
    /// </summary>
    private int m_downloadSongMusic;
    /// <summary>
    /// Song panel y from the previous UpdateSongPlateRepeat call, used to tell the scroll
    /// direction.
    /// </summary>
    private float m_LeftScrollPanelBefore;

    /// <summary>
    /// Downloader component added to this object on the first preview download and reused for later
    /// ones.
    /// </summary>
    private Download_NonAssetBundle m_sNonBundleDownload;

    //Banner
    public BannerManager m_bannerManager;

    /// <summary>
    /// Event data read from Select_NW_Manager; when its m_EventMusic list is present, event bonus
    /// icons apply only to game ids in it, and m_BonusData gives the bonus kinds, accessories and
    /// multipliers.
    /// </summary>
    private LiveEventData m_LiveEventData;

    public GameObject m_releaseMusicListPrefab;

    private GameObject m_releaseMusicListObj;

    public GameObject m_releaseMusicListBtn;

    public GameObject m_musicLock;
    public GameObject m_musicLockSub;
    /// <summary>
    /// Set by UpdateStageData when the song's first stage has isRank above 0; StageWait then shows
    /// both lock overlays.
    /// </summary>
    private bool m_isMusicLock;

    public GameObject m_boostBtnWindow;
    public GameObject m_boostBtnsRoot;
    public GameObject m_boostTypeGroupOn;
    public GameObject m_boostTypePointOn;
    public Animation m_boostBtnWindowAnim;
    private BoostWindowAnimStatus m_boostStatus;

    /// <summary>
    /// Plate spacing used only by GetLeftSelectNum; the list layout itself uses
    /// m_leftSelectSizeThreshold.
    /// </summary>
    private float m_leftGridSizeY = 110f;

    /// <summary>
    /// Vertical spacing between song plates: CreateSongPlate puts plate n at -110*n, and
    /// UpdateSongPlateRepeat moves wrapped plates by this times the plate count.
    /// </summary>
    private float m_leftSelectSizeThreshold = 110f;
    private const int m_ScrollRepeatBorder = 3;
    /// <summary>
    /// Lower bound on the plate count: CreateSongList repeats a list of more than three songs until
    /// it has at least this many plates.
    /// </summary>
    private const int m_ScrollRepeatMinimum = 16;
    /// <summary>
    /// Distance from the panel centre beyond which UpdateSongPlateRepeat moves a plate to the other
    /// end of the list.
    /// </summary>
    private const int m_ScrollRepeatRange = 660;
    
    /// <summary>
    /// Prepares the screen before the first Update: registers with the tutorial, wires the boost
    /// buttons, hides the three selection panels and all bonus icons, and sets the first step to
    /// GROUPCHANGE so Update starts the server round trips.
    /// </summary>
    void Start()
    {
        TutorialProcess.Instance.Set(this);
        TutorialProcess.Instance.SetTutorial((eTUTORIAL_STEP)GameStateManager.g_tutorial,true);
        m_commonObj.GetComponent<Common>().ChangeGroupBg();

        this.ChangeGroupBg();
        // Wires each boost button whose name is btn_ followed by a number; for example, btn_3 sets
        // the magnification to 3. num is declared inside the loop, so each lambda keeps its own
        // value. Buttons whose names do not parse are left unwired, and each wired toggle starts
        // on only if its number equals the stored magnification.
        foreach (var btn in m_boostBtnsRoot.GetComponentsInChildren<UIButton>()) {
            int num = 0;
            if (int.TryParse(btn.name.Replace("btn_", string.Empty), out num)) {
                
                EventDelegate.Add(btn.onClick, () => {
                    UpdateBoostMagnification(num);
                    SoundManager.Instance.PlaySE(EnSE.Select);
                });
                btn.GetComponent<UIToggle>().value = (num == GameStateManager.g_boostMagnification);
            }
        }
        m_boostBtnWindow.SetActive(false);
        GameStateManager.SetPageTitle("ライブ");
        m_commonObj.GetComponent<Common>().SetManagerObject(gameObject);
        GameStateManager.SetBottomMessage(SystemGlobalText.Instance.GetText(0,229));
        
        m_songSelectObj.SetActive(false);
        m_unitSelectObj.SetActive(false);
        m_friendSelectObj.SetActive(false);
        m_selectStep = SELECT_STEP.GROUPCHANGE;
        m_RightButtonObj.SetActive(false);

        m_helperData.aolId = -1;
        m_stageSwitch = false;
        m_m_baseLeftScrollViewPosition = m_LeftScrollPanel.transform.position;
        //songBonus check
        m_liveBonusInfo = new LiveBonusInfo();
        // Each of the ten icon arrays must hold at least five elements.
        for (int j = 0; j < 5; j++)
        {
            m_bonusIconObjects_01[j].SetActive(false);
            m_bonusIconObjects_02[j].SetActive(false);
            m_bonusIconObjects_03[j].SetActive(false);
            m_bonusIconObjects_04[j].SetActive(false);
            m_bonusIconObjects_05[j].SetActive(false);
            m_eventBonusIconObjects_01[j].SetActive(false);
            m_eventBonusIconObjects_02[j].SetActive(false);
            m_eventBonusIconObjects_03[j].SetActive(false);
            m_eventBonusIconObjects_04[j].SetActive(false);
            m_eventBonusIconObjects_05[j].SetActive(false);
        }
        m_bonusIconHelperObject.SetActive(false);
        m_eventBonusIconHelperObject.SetActive(false);
        m_groupEventMusicBonusIconObject.SetActive(false);
        // Read once here because Update later rewrites the global flag, so this copy keeps the
        // permission as it was on entry.
        m_PermitDispGroupBtn = GameStateManager.g_DispChangeGroupBtn;
    }

    /// <summary>
    /// Runs once per frame: global UI housekeeping, one step of the state machine, then
    /// preview-music scheduling and the select tutorial. Steps that wait on the network poll
    /// IsAccessEnd and move on only when it reports true, so each request is sent once and its
    /// result read once.
    /// </summary>
    void Update()
    {
        KeyOperation();
        if (GameStateManager.g_DispChangeGroupBtn)
        {
            m_groupChangeButton.SetActive(m_selectStep != SELECT_STEP.GroupSelect);
        }
        // The shop closes itself by deactivating; only then is it destroyed and the list made
        // clickable again.
        if (m_shopObjectInstance != null && !m_shopObjectInstance.activeSelf)
        {
            GameObject.Destroy(m_shopObjectInstance);
            foreach (GameObject freezeObj in m_FreezeObjects)
            {
                freezeObj.GetComponent<BoxCollider>().enabled = true;
            }
        }
        if (m_PermitDispGroupBtn && m_selectStep == SELECT_STEP.UnitSelect)
        {
            GameStateManager.g_DispChangeGroupBtn = false;
        }
        else if (m_PermitDispGroupBtn && m_selectStep == SELECT_STEP.SongSelect)
        {
            GameStateManager.g_DispChangeGroupBtn = true;
        }

        switch (m_selectStep)
        {
            // Start of the load chain: group access first, then the song list. LoadWait does not
            // choose its own next step; SetGruupEventInfo sets it to Banner_NW_Wait or
            // StageTutolialInit.
            case SELECT_STEP.GROUPCHANGE:
                GroupChange_NW_Manager.GetInst().RequestAccsessChangeGroupFirst();
                m_selectStep = SELECT_STEP.WAIT_GROUPCHANGE;
                break;
            case SELECT_STEP.WAIT_GROUPCHANGE:
                if (GroupChange_NW_Manager.GetInst().IsAccessEnd())
                {
                    m_selectStep = SELECT_STEP.Load;
                }
                break;
            case SELECT_STEP.Load:
                Select_NW_Manager.GetInst().RequestGetSongDataList();
                m_selectStep = SELECT_STEP.LoadWait;
                break;
            case SELECT_STEP.LoadWait:
                if (Select_NW_Manager.GetInst().IsAccessEnd())
                {
                    CreateSongList();
                    m_songSelectObj.SetActive(true);
                    m_unitSelectObj.SetActive(false);
                    m_friendSelectObj.SetActive(false);
                    this.ChangeGroupBg();
                    m_Switchng_Wipe.SetActive(false);
                    // Plays the in-animation of every AnimationController in the scene, found by
                    // type.
                    AnimationController[] anims = FindObjectsOfType(typeof(AnimationController)) as AnimationController[];
                    foreach (AnimationController anim in anims)
                    {
                        anim.PlayInAnimation();
                    }
                    // Re-centres the list on the plate from the previous live: the jump uses the
                    // recorded world y, and the spring then settles on the recorded local y.
                    if (m_firstPosY > 0f)
                    {
                        m_LeftScrollPanel.GetComponent<UIDraggablePanel>().MoveAbsolute(new Vector3(0f, m_firstPosY, 0f));
                        SpringPanel.Begin(m_LeftScrollPanel.gameObject, new Vector3(0f, m_firstLocalPosY, 0f), 10f);
                    }
                    SetGruupEventInfo();
                }
                break;
            case SELECT_STEP.Banner_NW_Wait:
                if (Select_NW_Manager.GetInst().IsAccessEnd())
                {
                    SAnnounceInfo[] banners = Select_NW_Manager.GetInst().GetSelectBanner();
                    m_bannerManager.CreateBanner(banners);
                    m_selectStep = SELECT_STEP.StageTutolialInit;
                }
                break;
            // Tutorial chain after loading: the stage tutorial when g_tutorial is 66, then the
            // live bonus tutorial once per device (remembered in PlayerPrefs), then normal song
            // selection. Each wait step moves on when PopUpManager.IsPopUpData stops returning -1.
            case SELECT_STEP.StageTutolialInit:
                if (GameStateManager.g_tutorial == 66)
                {
                    TutorialManager.Instance.StartTutorial(eTUTORIAL_STEP.STAGE, null);
                    m_selectStep = SELECT_STEP.StageTutolialWait;
                }
                else
                {
                    m_selectStep = SELECT_STEP.BonusTutolialInit;
                }
                break;
            case SELECT_STEP.StageTutolialWait:
                if (PopUpManager.Instance.IsPopUpData() != -1)
                {
                    m_selectStep = SELECT_STEP.BonusTutolialInit;
                    TutorialProcess.Instance.step = TutorialProcess.LiveSelect.eANIME;
                }
                break;
            case SELECT_STEP.BonusTutolialInit:
                if (!PlayerPrefs.HasKey("LIVE_BONUS_TUTORIAL"))
                {
                    TutorialManager.Instance.StartTutorial(eTUTORIAL_STEP.LIVE_BONUS, null);
                    PlayerPrefs.SetInt("LIVE_BONUS_TUTORIAL", 1);
                    m_selectStep = SELECT_STEP.BonusTutolialWait;
                }
                else
                {
                    m_selectStep = SELECT_STEP.SongSelect;
                }
                break;
            case SELECT_STEP.BonusTutolialWait:
                if (PopUpManager.Instance.IsPopUpData() != -1)
                {
                    m_selectStep = SELECT_STEP.SongSelect;
                }
                break;
            // Wraps plates for the current scroll direction, then reads which plate is centred; a
            // change is picked up by the check after the switch.
            case SELECT_STEP.SongSelect:
                UpdateSongPlateRepeat(false);
                UpdateSongSelect();
                break;
            // Starts a stage change only once both stage animations have stopped, so a change
            // requested mid-animation waits here.
            case SELECT_STEP.StageLoad:
                if (m_subStageAnimObj.GetComponent<AnimationController>().IsAnimationEnd() && m_stageAnimObj.GetComponent<AnimationController>().IsAnimationEnd())
                {
                    if (!m_stageSwitch)
                    {
                        m_stageAnimObj.GetComponent<AnimationController>().PlayInAnimation();
                    }
                    else
                    {
                        m_subStageAnimObj.GetComponent<AnimationController>().PlayInAnimation();
                    }
                    UpdateStageData(m_setSongObject.GetComponent<SelectGridItem>().GetSongData());
                    m_selectStep = SELECT_STEP.StageWait;
                }
                break;
            // When the active animation ends, this hides one plate set, plays the other set's
            // animation backwards, flips m_stageSwitch and returns to SongSelect. UpdateSongSelect
            // runs right away, so a song that became centred during the animation is noticed in
            // this same frame and starts another change.
            case SELECT_STEP.StageWait:
                {
                    GameObject activeAnimObj = m_stageSwitch ? m_subStageAnimObj : m_stageAnimObj;
                    if (activeAnimObj.GetComponent<AnimationController>().IsAnimationEnd())
                    {
                        m_musicLock.SetActive(m_isMusicLock);
                        m_musicLockSub.SetActive(m_isMusicLock);
                        if (m_stageSwitch)
                        {
                            for (int i = 0; i < MAX_STAGE_NUM; i++)
                            {
                                m_subStageObjects[i].SetActive(false);
                            }
                            m_stageAnimObj.GetComponent<AnimationController>().ReversePlayInAnimation();
                        }
                        else
                        {
                            for (int i = 0; i < MAX_STAGE_NUM; i++)
                            {
                                m_stageObjects[i].SetActive(false);
                            }
                            m_subStageAnimObj.GetComponent<AnimationController>().ReversePlayInAnimation();
                        }
                        m_time = 0f;
                        m_stageSwitch = !m_stageSwitch;
                        UpdateSongSelect();
                        m_selectStep = SELECT_STEP.SongSelect;
                    }
                    UpdateSongPlateRepeat(false);
                }
                break;
            // Delays the move to unit loading by one second after a stage plate is picked.
            case SELECT_STEP.StageOut:
                if (m_time >= 1f)
                {
                    Change2UnitSelect();
                }
                else
                {
                    m_time += Time.deltaTime;
                }
                break;
            // Unit chain: request the units, build the unit panels, then request live bonuses;
            // UnitSelect is entered only after m_liveBonusInfo has been replaced.
            case SELECT_STEP.UnitLoad:
                Select_NW_Manager.GetInst().RequestGetUnitList();
                GameStateManager.SetBottomMessage(SystemGlobalText.Instance.GetText(0, 229));
                m_selectStep = SELECT_STEP.UnitWait;
                break;
            case SELECT_STEP.UnitWait:
                if (Select_NW_Manager.GetInst().IsAccessEnd())
                {
                    CreateUnitData();
                    m_songSelectObj.SetActive(false);
                    m_unitSelectObj.SetActive(true);
                    m_friendSelectObj.SetActive(false);
                    this.ChangeGroupBg();
                    m_selectStep = SELECT_STEP.BonusLoad;
                }
                break;
            case SELECT_STEP.BonusLoad:
                Select_NW_Manager.GetInst().RequestGetLiveBonusList();
                m_selectStep = SELECT_STEP.BonusWait;
                break;
            case SELECT_STEP.BonusWait:
                if (Select_NW_Manager.GetInst().IsAccessEnd())
                {
                    m_selectStep = SELECT_STEP.UnitSelect;
                    m_liveBonusInfo = Select_NW_Manager.GetInst().GetLiveBonusList();
                }
                break;
            case SELECT_STEP.UnitSelect:
                {
                    m_unitDragPanelObj.GetComponent<UIDraggablePanel>().enabled = true;
                    // Snaps the panel position to the nearest unit, each 800 wide and offset by
                    // 100. For x = -1300: |-1200| = 1200, and the remainder 400 is not above 400,
                    // so unit 1. For x = -1400: 1300 with remainder 500, so unit 2.
                    float unitPos = Mathf.Abs(m_unitDragPanelObj.transform.localPosition.x + 100f);
                    float unitWidth = 800f;
                    float unitRest = unitPos % unitWidth;
                    unitPos /= unitWidth;
                    if (unitRest > unitWidth / 2f)
                    {
                        m_unitNo = (int)unitPos + 1;
                    }
                    else
                    {
                        m_unitNo = (int)unitPos;
                    }
                    m_unitNameObj.GetComponent<UILabel>().text = GameStateManager.g_unitName[m_unitNo];
                    m_unitNoObj.GetComponent<UILabel>().text = (m_unitNo + 1).ToString();
                    // Changing unit drops the chosen helper and resets its centre parameters, so
                    // the helper figures below show the reset values.
                    if (m_unitNo != m_prevUnitNo)
                    {
                        m_helperData.aolId = -1;
                        m_helperData.info.m_centerMemberParam.Reset();
                        CreateHelperData();
                    }
                    // Totals add perf and perfBoost, and ment and mentBoost, over the five member
                    // slots; the helper's centre values are shown separately in coloured markup.
                    var totalPerf = GameStateManager.g_UnitData[m_unitNo, 0].perf + GameStateManager.g_UnitData[m_unitNo, 0].perfBoost;
                    var totalMent = GameStateManager.g_UnitData[m_unitNo, 0].ment + GameStateManager.g_UnitData[m_unitNo, 0].mentBoost;
                    for (int i = 1; i < MAX_UNIT_NUM; i++)
                    {
                        totalPerf += GameStateManager.g_UnitData[m_unitNo, i].perf + GameStateManager.g_UnitData[m_unitNo, i].perfBoost;
                        totalMent += GameStateManager.g_UnitData[m_unitNo, i].ment + GameStateManager.g_UnitData[m_unitNo, i].mentBoost;
                    }
                    m_totalPrefObj.GetComponent<UILabel>().text = totalPerf.ToString() + "[E86244] ( +" + m_helperData.info.m_centerMemberParam.perf + " )[-]";
                    m_totalMentObj.GetComponent<UILabel>().text = totalMent.ToString() + "[E86244] ( +" + m_helperData.info.m_centerMemberParam.ment + " )[-]";
                    // Bonus icons are recomputed every frame, so they follow the unit being swiped
                    // to.
                    BonusIconCheck();
                    EventBonusIconCheck();
                    m_prevUnitNo = m_unitNo;
                }
                break;
            // Friend chain: request helpers for the current unit (one-based), then build the list.
            // PressNextPage and PressPrevPage re-enter at FriendWait without a new request, so the
            // list is rebuilt from the helper info already fetched.
            case SELECT_STEP.FriendLoad:
                Select_NW_Manager.GetInst().RequestHelperList(m_unitNo + 1);
                m_selectStep = SELECT_STEP.FriendWait;
                break;
            case SELECT_STEP.FriendWait:
                if (Select_NW_Manager.GetInst().IsAccessEnd())
                {
                    CreateHelperItem(Select_NW_Manager.GetInst().GetHelperInfo(), m_pageNum);
                    m_songSelectObj.SetActive(false);
                    m_unitSelectObj.SetActive(false);
                    m_friendSelectObj.SetActive(true);
                    this.ChangeGroupBg();
                    m_selectStep = SELECT_STEP.FriendSelect;
                    AssetBundleCtrl.sInstance.UnloadModelData();
                }
                break;
            case SELECT_STEP.FriendSelect:
                break;
            case SELECT_STEP.FriendApiWait:
                // Waits for both the profile and the comment request from DisplayCharaDetail; a
                // profile whose m_aolId is -1 leaves the step here with no window.
                if (Friend_NW_Manager.GetInst().IsAccessEnd() && MyPage_NW_Manager.GetInst().IsAccessEnd())
                {
                    if (Friend_NW_Manager.GetInst().GetProfileData().m_aolId != -1)
                    {
                        CreateProfileWindow(Friend_NW_Manager.GetInst().GetProfileData());
                    }
                }
                break;
            case SELECT_STEP.FriendView:
            case SELECT_STEP.FriendDetailView2:
                // During tutorial 66 the return button is re-enabled every frame while a profile
                // or detail is shown; ReturnStep disables it again when going back to the list.
                if (GameStateManager.g_tutorial == 66)
                {
                    GameObject returnButton = m_commonObj.GetComponent<Common>().m_returnButtonObj;
                    returnButton.GetComponent<BoxCollider>().enabled = true;
                    returnButton.GetComponent<UIButtonMessage>().enabled = true;
                    returnButton.GetComponent<UIButton>().enabled = true;
                }
                break;
            case SELECT_STEP.FriendDetailView:
                break;
            case SELECT_STEP.ReturnHome:
                // Leaves for the home menu once the out-animation started by ReturnStep has
                // finished.
                if (m_leftObjRoot.transform.GetChild(0).GetComponent<AnimationController>().IsAnimationEnd())
                {
                    Change2HomeMenu();
                }
                break;
            case SELECT_STEP.DownloadConfirm:
                // Reads the download confirmation: 1 goes on towards the live start, 0 returns to
                // unit select, and any other value keeps waiting.
                if (PopUpManager.Instance.m_returnData == 1)
                {
                    m_selectStep = SELECT_STEP.ShinmituTutorialInit;
                }
                else if (PopUpManager.Instance.m_returnData == 0)
                {
                    m_selectStep = SELECT_STEP.UnitSelect;
                }
                break;
            case SELECT_STEP.ShinmituTutorialInit:
                // Shows the SHINMITU tutorial only once per device, recorded in PlayerPrefs,
                // before the live start request is sent.
                if (!PlayerPrefs.HasKey("SHINMITU"))
                {
                    TutorialManager.Instance.StartTutorial(eTUTORIAL_STEP.SHINMITU, null);
                    PlayerPrefs.SetInt("SHINMITU", 1);
                    m_selectStep = SELECT_STEP.ShinmituTutorialWait;
                }
                else
                {
                    m_selectStep = SELECT_STEP.SongStartLoad;
                }
                break;
            case SELECT_STEP.ShinmituTutorialWait:
                if (PopUpManager.Instance.IsPopUpData() != -1)
                {
                    m_selectStep = SELECT_STEP.SongStartLoad;
                }
                break;
            case SELECT_STEP.SongStartLoad:
                // Locks unit dragging and sends the start request with the one-based unit, the
                // helper and the game id; without a helper it shows a message and returns to
                // UnitSelect.
                m_unitDragPanelObj.GetComponent<UIDraggablePanel>().enabled = false;
                if (m_helperData.aolId >= 0)
                {
                    Select_NW_Manager.GetInst().SetStartData(m_unitNo + 1, m_helperData.aolId, GameStateManager.g_LiveData.GameId);
                    Select_NW_Manager.GetInst().RequestLiveStart();
                    m_selectStep = SELECT_STEP.SongStartWait;
                }
                else
                {
                    PopUpManager.Instance.Create(PopUpManager.calledId.SONGSELECT, -1, false);
                    PopUpManager.Instance.ChangeLabel(SystemGlobalText.Instance.GetText(0, 89));
                    PopUpManager.Instance.ChangeButtonType((int)PopUpManager.buttonType.RETURN);
                    m_selectStep = SELECT_STEP.UnitSelect;
                }
                break;
            case SELECT_STEP.SongStartWait:
                if (Select_NW_Manager.GetInst().IsAccessEnd())
                {
                    // Branches on the server's return value. 1 requests the loading background; 2
                    // moves to Recovery with an OK/Cancel popup showing the point bonus; 8 shows
                    // an OK/Cancel popup without changing step; any other value shows the server's
                    // message and returns to UnitSelect.
                    int returnData = Select_NW_Manager.GetInst().GetReturnData();
                    if (returnData == 8)
                    {
                        PopUpManager.Instance.Create(PopUpManager.calledId.SONGSELECT, -1, false);
                        PopUpManager.Instance.ChangeLabel(SystemGlobalText.Instance.GetText(0, 470));
                        PopUpManager.Instance.ChangeButtonType((int)PopUpManager.buttonType.OKCANCEL);
                    }
                    else if (returnData == 1)
                    {
                        GameStateManager.g_loadingBgName = null;
                        Select_NW_Manager.GetInst().RequestGetLoadingBg();
                        m_selectStep = SELECT_STEP.LiveBgWait;
                    }
                    else if (returnData == 2)
                    {
                        m_selectStep = SELECT_STEP.Recovery;
                        PopUpManager.Instance.Create(PopUpManager.calledId.SONGSELECT, -1, false);
                        PopUpManager.Instance.ChangeLabel(SystemGlobalText.Instance.GetText(0, 470));
                        PopUpManager.Instance.ChangeButtonType((int)PopUpManager.buttonType.OKCANCEL);
                        PopUpManager.Instance.SetPointIcon(Select_NW_Manager.GetInst().GetPointBonusLP());
                    }
                    else
                    {
                        PopUpManager.Instance.Create(PopUpManager.calledId.SONGSELECT, -1, false);
                        PopUpManager.Instance.ChangeLabel(Select_NW_Manager.GetInst().GetReturnMessage());
                        PopUpManager.Instance.ChangeButtonType((int)PopUpManager.buttonType.RETURN);
                        m_selectStep = SELECT_STEP.UnitSelect;
                    }
                }
                break;
            case SELECT_STEP.LiveBgWait:
                if (Select_NW_Manager.GetInst().IsAccessEnd())
                {
                    // A loading background error moves to the Error step, which Update never
                    // leaves; the coroutine shows the message and may load another scene.
                    if (Select_NW_Manager.GetInst().GetLoadingBgError() != 0)
                    {
                        m_selectStep = SELECT_STEP.Error;
                        StartCoroutine(LoadingBgNWErrorPopup());
                    }
                    else
                    {
                        m_selectStep = SELECT_STEP.LiveStartWait;
                    }
                }
                break;
            case SELECT_STEP.LiveStartWait:
                // Waits for Common's LP drawing to finish before leaving for the live.
                if (m_commonObj.GetComponent<Common>().DrawLpIsEnd())
                {
                    Change2Live();
                }
                break;
            case SELECT_STEP.Recovery:
                // Answer to the recovery offer: 0 cancels. 1 sends the recovery request if the
                // player has any stones, otherwise offers the shop and moves to IsStone.
                if (PopUpManager.Instance.m_returnData == 0)
                {
                    m_selectStep = SELECT_STEP.UnitSelect;
                }
                else if (PopUpManager.Instance.m_returnData == 1)
                {
                    if (GameStateManager.g_stoneNum > 0)
                    {
                        m_selectStep = SELECT_STEP.RecoveryWait;
                        LP_Recavery_NW_Manager.GetInst().RequestLP_Recavery_NW();
                    }
                    else
                    {
                        PopUpManager.Instance.Create(PopUpManager.calledId.SONGSELECT, -1, false);
                        PopUpManager.Instance.ChangeLabel("音石が足りません。\n音石購入画面に移動しますか？");
                        PopUpManager.Instance.ChangeButtonType((int)PopUpManager.buttonType.OKCANCEL);
                        m_selectStep = SELECT_STEP.IsStone;
                    }
                }
                break;
            case SELECT_STEP.IsStone:
                if (PopUpManager.Instance.m_returnData == 0)
                {
                    m_selectStep = SELECT_STEP.UnitSelect;
                }
                else if (PopUpManager.Instance.m_returnData == 1)
                {
                    m_selectStep = SELECT_STEP.UnitSelect;
                    ShopCreate();
                }
                break;
            case SELECT_STEP.RecoveryWait:
                if (LP_Recavery_NW_Manager.GetInst().IsAccessEnd())
                {
                    PopUpManager.Instance.Create(PopUpManager.calledId.SONGSELECT, -1, false);
                    // Shows one message for a return value of 1 and another for any other value,
                    // then waits for the popup to be closed.
                    if (LP_Recavery_NW_Manager.GetInst().GetReturnData() != 1)
                    {
                        PopUpManager.Instance.ChangeLabel("回復しました。");
                    }
                    else
                    {
                        PopUpManager.Instance.ChangeLabel("失敗しました。");
                    }
                    PopUpManager.Instance.ChangeButtonType((int)PopUpManager.buttonType.RETURN);
                    m_selectStep = SELECT_STEP.RecoveryReturnMessage;
                }
                break;
            case SELECT_STEP.RecoveryReturnMessage:
                if (PopUpManager.Instance.m_returnData >= 0)
                {
                    m_selectStep = SELECT_STEP.UnitSelect;
                }
                break;
            case SELECT_STEP.GroupSelect:
                // Polls the group change manager: eRES_SCENE_WAIT starts the wipe and reload, and
                // eEND closes the picker without reloading.
                if (m_groupChangeManager.GetComponent<GroupChangeManager>().GetStep() == GROUP_CHANGE_STEP.eRES_SCENE_WAIT)
                {
                    m_selectStep = SELECT_STEP.GroupWipeOut;
                }
                else if (m_groupChangeManager.GetComponent<GroupChangeManager>().GetStep() == GROUP_CHANGE_STEP.eEND)
                {
                    CloseGroupChange();
                }
                break;
            case SELECT_STEP.GroupWipeOut:
                // ReloadSongList sets the step back to GROUPCHANGE, so this runs for one frame and
                // restarts the whole load chain.
                ReloadSongList();
                break;
        }

        // A newly centred song or member resets the preview delay and stops the current preview;
        // it also starts a stage panel change, but only from SongSelect.
        if (m_prevSetSongNo != m_setSongNo || m_prevSetmemberid != m_setMemberId)
        {
            m_waitTimer = 0f;
            ChangeStagePanel();
            SoundManager.Instance.StopMusicSelect();
            m_updateSong = true;
        }
        if (!SoundManager.Instance.IsPlayingBGM())
        {
            // The preview starts once no BGM is playing and the delay has passed; at 60 frames a
            // second that is about seven frames after the last change. Nothing is loaded while
            // m_setSongNo is 0.
            if (m_waitTimer > m_waitTime && m_updateSong)
            {
                if (m_setSongNo > 0)
                {
                    StartCoroutine(LoadSelectMusic(m_setSongMusic));
                }
                m_updateSong = false;
            }
            m_waitTimer += Time.deltaTime;
        }
        m_prevSetmemberid = m_setMemberId;
        m_prevSetSongNo = m_setSongNo;

        // Select tutorial. On its first frame it opens the tutorial and scrolls to y 330, which
        // centres the plate placed at -330 (index 3 before any wrap). On later frames it keeps the
        // freeze colliders off until a popup answer arrives, then enables the right button and
        // increments g_tutorial, which ends this block.
        if (GameStateManager.g_tutorial == 5)
        {
            if (!m_tutorial)
            {
                TutorialManager.Instance.StartTutorial(eTUTORIAL_STEP.SELECT, null);
                Vector3 scrollPos = m_LeftScrollPanel.transform.localPosition;
                m_LeftScrollPanel.transform.localPosition = new Vector3(scrollPos.x, 330f, scrollPos.z);
                m_tutorial = true;
            }
            else
            {
                for (int i = 0; i < m_FreezeObjects.Length; i++)
                {
                    if (m_FreezeObjects[i].GetComponent<BoxCollider>())
                    {
                        m_FreezeObjects[i].GetComponent<BoxCollider>().enabled = false;
                    }
                }
                if (PopUpManager.Instance.m_returnData >= 0)
                {
                    if (m_RightButtonObj != null)
                    {
                        m_RightButtonObj.GetComponent<BoxCollider>().enabled = true;
                    }
                    GameStateManager.g_tutorial++;
                }
            }
        }
    }

    /// <summary>
    /// Plays the preview for a song, downloading its audio file first if it is not cached. Only one
    /// download runs at a time: a request waits while another download runs, and a newer request
    /// replaces the waiting one, which then exits. After a download, the preview plays only if the
    /// song is still the selected one.
    /// </summary>
    public IEnumerator LoadSelectMusic(int setSongMusic)
    {
        if (!IsNeedDownload(setSongMusic))
        {
            m_standbySongMusic = 0;
            SoundManager.Instance.PlayMusicSelect(setSongMusic);
            yield break;
        }

        // Already waiting for this song from an earlier call.
        if (m_standbySongMusic == setSongMusic)
        {
            yield break;
        }
        
        // This song is downloading now; that call plays it when done, so this one clears any
        // waiting request and ends.
        if (m_downloadSongMusic == setSongMusic)
        {
            m_standbySongMusic = 0;
            yield break;
        }

        m_standbySongMusic = setSongMusic;

        // Waits for a running download; exits if another song has taken the waiting slot in the
        // meantime.
        while (m_sNonBundleDownload != null && !m_sNonBundleDownload.IsSuccess)
        {
            if (m_standbySongMusic != setSongMusic) yield break;
            yield return 0;
        }

        m_standbySongMusic = 0;

        // Checked again because the file may have been fetched while waiting.
        if (IsNeedDownload(setSongMusic))
        {
            m_downloadSongMusic = setSongMusic;

            // Builds a one-item download list for the preview file, with version 0.
            List<stFirstDownloadInfo> lDownloadInfoList = new List<stFirstDownloadInfo>();
            stFirstDownloadInfo sDownadInfo = new stFirstDownloadInfo();
            sDownadInfo.m_sPath = GetMusicSelectPath(setSongMusic);
            sDownadInfo.m_iVersion = 0;
            sDownadInfo.m_bDownload = true;
            lDownloadInfoList.Add(sDownadInfo);
            if (m_sNonBundleDownload == null)
            {
                m_sNonBundleDownload = gameObject.AddComponent<Download_NonAssetBundle>();
            }
            m_sNonBundleDownload.Reset();
            m_sNonBundleDownload.SetInfo(lDownloadInfoList);
            m_sNonBundleDownload.DownloadStart(1);

            do
            {
                yield return 0;
            } while (!m_sNonBundleDownload.IsSuccess);

            m_sNonBundleDownload.Finish();
            m_downloadSongMusic = 0;
        }

        // Skips playback if the player moved to another song during the download.
        if (setSongMusic == m_setSongMusic)
        {
            SoundManager.Instance.PlayMusicSelect(setSongMusic);
        }
    }

    /// <summary>
    /// Builds a four-digit, zero-padded path; for example, song 12 gives Music/MusicSel_0012.acb.
    /// </summary>
    public static string GetMusicSelectPath(int songNo)
    {
        return "Music/MusicSel_" + string.Format("{0:0000}", songNo) + ".acb";
    }

    /// <summary>
    /// True when the preview file for songNo is not in the caches directory.
    /// </summary>
    public static bool IsNeedDownload(int songNo)
    {
        string lPath = GetMusicSelectPath(songNo);
        string lDownloadPath = Util_Common.CachesDirectoryPath(lPath);
        return !Util_File.IsExist(lDownloadPath);
    }


    /// <summary>
    /// Finds the plate whose position within the scroll panel is within 2 units of the panel centre
    /// and copies its grouping id, member id and song id. If no plate is that close, the previous
    /// values stay.
    /// </summary>
    public void UpdateSongSelect()
    {
        float y = m_LeftScrollPanel.transform.localPosition.y;
        float mod = y % m_leftSelectSizeThreshold;
        y /= m_leftSelectSizeThreshold;

        for (int i = 0; i < m_songObj.Length; ++i)
        {
            if (Mathf.Abs(m_LeftScrollPanel.transform.localPosition.y + m_songObj[i].transform.localPosition.y) < 2f)
            {
                m_setSongNo = m_songObj[i].GetComponent<SelectGridItem>().GetSongData().grouping_id;
                m_setMemberId = m_songObj[i].GetComponent<SelectGridItem>().GetSongData().memberId;
                m_setSongMusic = m_songObj[i].GetComponent<SelectGridItem>().GetSongData().id;
                m_setSongObject = m_songObj[i];
                break;
            }
        }
    }
    /// <summary>
    /// Makes the plate list endless by moving plates that have gone too far out to the other end,
    /// but only for more than three plates. When the panel moves down (y falls), or with force,
    /// plates more than 660 below the centre move up by 110 times the plate count; when it moves
    /// up, plates more than 660 above move down by the same amount. With 20 plates, the forced pass
    /// after creation moves plate 7 from -770 to 1430 and plate 19 from -2090 to 110.
    /// </summary>
    public void UpdateSongPlateRepeat(bool force = false)
    {
        float y = m_LeftScrollPanel.transform.localPosition.y;
        float vecY = m_LeftScrollPanelBefore - y;
        m_LeftScrollPanelBefore = y;
        //伝播させる
        int max = m_songObj.Length;
        if (max > 3)
        {
            if (vecY > 0 || force)
            {
                for (int i = 0; i < max; ++i)
                {
                    if (m_LeftScrollPanel.transform.localPosition.y + m_songObj[i].transform.localPosition.y < -m_ScrollRepeatRange)
                    {
                        m_songObj[i].transform.localPosition = new Vector3(0, m_songObj[i].transform.localPosition.y + m_leftSelectSizeThreshold * max, 0);
                    }
                }
            }
            else if (vecY < 0)
            {
                for (int i = 0; i < max; ++i)
                {
                    if (m_LeftScrollPanel.transform.localPosition.y + m_songObj[i].transform.localPosition.y > m_ScrollRepeatRange)
                    {
                        m_songObj[i].transform.localPosition = new Vector3(0, m_songObj[i].transform.localPosition.y - m_leftSelectSizeThreshold * max, 0);
                    }
                }
            }
        }
    }
    //◄
    public void ReturnStep()
    {
        // Handles the back button for the current step; steps that are not listed, and those
        // waiting on the network, ignore it.
        switch (m_selectStep)
        {
            case SELECT_STEP.UnitSelect:
                Change2SongSelect();
                break;
            case SELECT_STEP.FriendLoad:
            case SELECT_STEP.FriendWait:
            case SELECT_STEP.FriendApiWait:
                break;
            case SELECT_STEP.FriendSelect:
                Return2UnitSelect();
                break;
            case SELECT_STEP.FriendView:
                // Profile windows can open further profiles, linked through m_next_profile; back
                // acts on the newest one.
                while(m_friendProfileObject.GetComponent<ProfileWindowVer2>().m_next_profile != null)
                {
                    m_friendProfileObject = m_friendProfileObject.GetComponent<ProfileWindowVer2>().m_next_profile;
                }
                m_comment_input = m_friendProfileObject.GetComponent<ProfileWindowVer2>().m_inputcommentObj;
                m_comment_list = m_friendProfileObject.GetComponent<ProfileWindowVer2>().m_commentListObj;
                // The first back press closes an open comment panel; only the next press closes
                // the window itself.
                if(m_comment_input.activeSelf || m_comment_list.activeSelf){
                    m_comment_input.SetActive(false);
                    m_comment_list.SetActive(false);
                }else{
                    GameObject before_obj = m_friendProfileObject.GetComponent<ProfileWindowVer2>().m_before_profile;
                    // Destroy takes effect at the end of the frame, so the window's component can
                    // still be read below.
                    GameObject.Destroy(m_friendProfileObject);
                    // The first window returns to the friend list; a later window hands control
                    // back to the window that opened it.
                    if (m_friendProfileObject.GetComponent<ProfileWindowVer2>().m_before_profile == null)
                    {
                        if (GameStateManager.g_tutorial == 66)
                        {
                            GameObject returnButton = m_commonObj.GetComponent<Common>().m_returnButtonObj;
                            returnButton.GetComponent<BoxCollider>().enabled = false;
                            returnButton.GetComponent<UIButtonMessage>().enabled = false;
                            returnButton.GetComponent<UIButton>().enabled = false;
                        }
                        m_selectStep = SELECT_STEP.FriendSelect;
                        m_friendSelectObj.SetActive(true);
                        this.ChangeGroupBg();
                        SoundManager.Instance.PlaySE(EnSE.Cancel);
                        m_comment_input.GetComponent<ProfileCommentManager>().m_aolid = 0;
                        m_friendProfileObject = null;
                    } else {
                        m_friendProfileObject.GetComponent<ProfileWindowVer2>().DestroyProfileComment();
                        m_friendProfileObject = before_obj;
                        m_friendProfileObject.SetActive(true);
                        m_comment_input = m_friendProfileObject.GetComponent<ProfileWindowVer2>().m_inputcommentObj;
                        m_comment_list = m_friendProfileObject.GetComponent<ProfileWindowVer2>().m_commentListObj;
                        m_friendProfileObject.GetComponent<ProfileWindowVer2>().m_next_profile = null;
                    }
                }
                break;
            case SELECT_STEP.FriendDetailView:
                // Detail opened from a profile: restores the profile window and returns to
                // FriendView.
                m_friendProfileObject.SetActive(true);
                GameObject.Destroy(m_detailObj);
                m_detailObj = null;
                m_selectStep = SELECT_STEP.FriendView;
                break;
            case SELECT_STEP.FriendDetailView2:
                // Detail opened straight from the friend list: returns to the list.
                if (GameStateManager.g_tutorial == 66)
                {
                    GameObject returnButton = m_commonObj.GetComponent<Common>().m_returnButtonObj;
                    returnButton.GetComponent<BoxCollider>().enabled = false;
                    returnButton.GetComponent<UIButtonMessage>().enabled = false;
                    returnButton.GetComponent<UIButton>().enabled = false;
                }
                m_selectStep = SELECT_STEP.FriendSelect;
                m_friendSelectObj.SetActive(true);
                this.ChangeGroupBg();
                GameObject.Destroy(m_detailObj);
                SoundManager.Instance.PlaySE(EnSE.Cancel);
                m_detailObj = null;
                break;
            case SELECT_STEP.SongSelect:
                // Plays the out-animation; the ReturnHome step leaves for home when it ends.
                m_selectStep = SELECT_STEP.ReturnHome;
                m_leftObjRoot.transform.GetChild(0).GetComponent<AnimationController>().PlayOutAnimation();
                break;
            case SELECT_STEP.StageWait:
                break;
            case SELECT_STEP.GroupSelect:
                this.CloseGroupChange();
                break;
        }
    }
    //►
    public void NextStep()
    {
        // Advances the flow on the decide button; from FriendSelect it goes back to loading units,
        // which is how a chosen helper returns to unit select.
        switch (m_selectStep)
        {
            case SELECT_STEP.SongSelect:
            case SELECT_STEP.StageWait:
                m_selectStep = SELECT_STEP.StageOut;
                break;
            case SELECT_STEP.UnitSelect:
                Change2FriendSelect();
                break;
            case SELECT_STEP.FriendSelect:
                // Reloads the units rather than reusing them; m_prevUnitNo is unchanged, so the
                // helper set by PressFriendButton is kept while the same unit stays centred.
                m_selectStep = SELECT_STEP.UnitLoad;
                m_songSelectObj.SetActive(false);
                m_unitSelectObj.SetActive(true);
                m_friendSelectObj.SetActive(false);
                this.ChangeGroupBg();
                break;
            case SELECT_STEP.FriendLoad:
            case SELECT_STEP.FriendWait:
                break;
        }
    }
    //3→2
    public void Change2SongSelect()
    {
        // Back from unit select: shows the song panel again and hides the stage selection effect
        // that OutStageList showed.
        m_selectStep = SELECT_STEP.SongSelect;
        SoundManager.Instance.PlaySE(EnSE.Cancel);
        m_songSelectObj.SetActive(true);
        m_unitSelectObj.SetActive(false);
        m_friendSelectObj.SetActive(false);
        this.ChangeGroupBg();
        m_stageEffAnimObj.SetActive(false);
    }
    //2→3
    public void Change2UnitSelect()
    {
        // Entered from StageOut; UnitLoad then requests the unit list.
        m_selectStep = SELECT_STEP.UnitLoad;
        SoundManager.Instance.PlaySE(EnSE.Select);
    }
    public void Return2UnitSelect()
    {
        m_selectStep = SELECT_STEP.UnitLoad;
        SoundManager.Instance.PlaySE(EnSE.Cancel);
    }
    public void Change2FriendSelect()
    {
        m_selectStep = SELECT_STEP.FriendLoad;
        SoundManager.Instance.PlaySE(EnSE.Select);
    }
    //push decide btn
    public void Change2Live()
    {
        // Copies the picked stage, member, unit and helper into GameStateManager.g_LiveData,
        // overwrites slot 5 of the unit's row with the helper's centre parameters, then loads the
        // scene chosen by RequestLive. Bonus icons are recomputed first, so m_bonusCountData and
        // m_lastBonusKeisu match the final unit and helper.
        SoundManager.Instance.PlaySE(EnSE.Select);

        GameStateManager.g_LiveData.SongNo = m_setStageObject.GetComponent<SelectGridItem>().GetStageData().songNo;
        GameStateManager.g_LiveData.Difficulty = m_setStageObject.GetComponent<SelectGridItem>().GetStageData().rank;
        GameStateManager.g_LiveData.StageNo = m_setStageObject.GetComponent<SelectGridItem>().GetStageData().bgId;
		GameStateManager.g_LiveData.StageLv = m_setStageObject.GetComponent<SelectGridItem>().GetStageData().lv;

        GameStateManager.g_LiveData.surpriseInfo = m_setStageObject.GetComponent<SelectGridItem>().GetStageData().surpriseInfo;
        GameStateManager.g_LiveData.motionType = m_setStageObject.GetComponent<SelectGridItem>().GetStageData().motionType;
        GameStateManager.g_LiveData.motionSpeed = m_setStageObject.GetComponent<SelectGridItem>().GetStageData().motionSpeed;
        GameStateManager.g_LiveData.MemberId = m_setMemberId;
        GameStateManager.g_LiveData.UnitNo = m_unitNo;
        GameStateManager.g_UnitData[m_unitNo, 5] = m_helperData.info.m_centerMemberParam; // センターパラメータに上書き
        // Keeps the selection-change logic from starting another preview before the scene changes.
        m_updateSong = false;
        
        SoundManager.Instance.StopBGM();
        GameStateManager.g_LiveData.isFriend = m_helperData.isFriend;
        GameStateManager.g_LiveData.HelperAOLId = m_helperData.aolId;
        GameStateManager.g_LiveData.HelperData = m_helperData.info;

        GameStateManager.g_prevLiveSongGroup = m_setStageObject.GetComponent<SelectGridItem>().GetStageData().grouping_id;
        BonusIconCheck();
        EventBonusIconCheck();
        // With no bonus entries, a fresh LiveBonusData holding zeroes replaces any old one;
        // otherwise only keisu is written into the existing object.
        if (m_bonusCountData.Length <= 0)
        {
            GameStateManager.g_liveBonusData = new LiveBonusData();
            GameStateManager.g_liveBonusData.keisu = 0.0f;
            GameStateManager.g_liveBonusData.memberNum = 0;
            GameStateManager.g_liveBonusData.time = 0.0f;
        }
        else 
        {
            GameStateManager.g_liveBonusData.keisu = m_lastBonusKeisu;
        }
        GameStateManager.LoadLevel(m_nextSceneName);
    }

    /// <summary>
    /// Shows the download OK/Cancel popup; the DownloadConfirm step reads the answer.
    /// </summary>
    public void DispDownloadConfirm()
    {
        PopUpManager.Instance.Create(PopUpManager.calledId.SONGSELECT, -1, false);
        PopUpManager.Instance.ChangeLabel("始める前に楽曲をダウンロードします\n通信環境により時間がかかる場合があります\nよろしいですか？\n" + SystemGlobalText.Instance.GetText(0, 469) );
        PopUpManager.Instance.ChangeButtonType((int)PopUpManager.buttonType.OKCANCEL);
    }

    public void Change2HomeMenu()
    {
        SoundManager.Instance.PlaySE(EnSE.Select);
        SoundManager.Instance.PlayHomeBGM();
        GameStateManager.LoadLevel("HomeMenu");
    }

    /// <summary>
    /// Scroll position counted in plates, found by object name on each call; for example, y 330
    /// gives 3.
    /// </summary>
    public float GetLeftSelectNum()
    {
        float num = 0f;
        num = GameObject.Find("LeftScrollView").transform.localPosition.y / m_leftGridSizeY;
        return num;
    }

    public void ShopCreate()
    {
        m_shopObjectInstance = (GameObject)Instantiate(m_shopObject);
    }

    //2→3(buttonstyle)
    public void PressDecide()
    {
        NextStep();
    }
    //3→2(buttonstyle)
    public void PressReturn()
    {
        ReturnStep();
    }

    /// <summary>
    /// Springs the song panel to y = posy with strength 13.
    /// </summary>
    public void ScrollLeftScrollView(float posy)
    {
        float lYpos = m_m_baseLeftScrollViewPosition.y - posy;
        SpringPanel.Begin(m_LeftScrollPanel.gameObject, new Vector3(0f, posy, 0f), 13);
    }

    /// <summary>
    /// Freezes every plate except the one whose m_placeId is i; repeated copies of the same song
    /// have different place ids, so only the given copy stays unfrozen.
    /// </summary>
    public void FreezeSongObj(int i)
    {
        GameObject[] songObj = m_songObj;
        GameObject[] array = songObj;
        foreach (GameObject gameObject in array)
        {
            if (gameObject.GetComponent<SelectGridItem>().m_placeId != i)
            {
                gameObject.GetComponent<SelectGridItem>().FreezeObj();
            }
        }
    }

    public void DeFreezeSongObj()
    {
        GameObject[] songObj = m_songObj;
        GameObject[] array = songObj;
        foreach (GameObject gameObject in array)
        {
            gameObject.GetComponent<SelectGridItem>().DeFreezeObj();
        }
    }

    /// <summary>
    /// Places plate n 110 below plate n-1 under the left panel and links it to this manager. If
    /// several plates carry the group of the previous live, the last one created sets the re-centre
    /// position.
    /// </summary>
    private GameObject CreateSongPlate(int n, SONG_DATA data)
    {
        var obj = GameObject.Instantiate(m_songPrefabs) as GameObject;
        obj.transform.parent = m_leftParentPanel.transform;
        obj.transform.localScale = Vector3.one;

        obj.transform.localPosition = new Vector3(0, -m_leftSelectSizeThreshold * n, 0);
        obj.GetComponent<SelectGridItem>().SetParentObject(m_LeftScrollPanel);
        obj.GetComponent<SelectGridItem>().m_placeId = n;
        obj.GetComponent<SelectGridItem>().SetSongData(data);
        obj.GetComponent<SelectGridItem>().SetManagerObj(base.gameObject);

        if(data.grouping_id == GameStateManager.g_prevLiveSongGroup)
        {
            m_firstPosY = -obj.transform.position.y;
            m_firstLocalPosY = -obj.transform.localPosition.y;
        }

        obj.SetActive(true);
        return obj;
    }
    
    /// <summary>
    /// Builds the plates from the server song list. A list of more than three songs is repeated
    /// whole until there are at least 16 plates: 5 songs give 20 plates, and 4 give 16. Shorter
    /// lists are used once and do not wrap. A forced wrap pass then spreads the plates above and
    /// below the centre.
    /// </summary>
    private void CreateSongList()
    {
        var songList = Select_NW_Manager.GetInst().GetSongDataList();

        var songMax = songList.Length;
        var songSceneMax = songMax;
        if(songMax > 3)
        {
            while (true)
            {
                if(songSceneMax >= m_ScrollRepeatMinimum)
                {
                    break;
                }
                songSceneMax += songMax;
            }
        }
        var songObj = new GameObject[songSceneMax];

        for (int i = 0; i < songSceneMax; ++i)
        {
            var obj = CreateSongPlate(i, songList[i % songMax]);
            songObj[i] = obj;
        }

        m_songObj = songObj;

        UpdateSongPlateRepeat(true);
    }

    /// <summary>
    /// Fills one stage plate set for a song: m_stageObjects when m_stageSwitch is set,
    /// m_subStageObjects otherwise. Plates past stageCount are hidden, and all are hidden when the
    /// first stage is locked (isRank above 0). Each plate's LP uses the stored boost magnification
    /// for boost types 1 and 2, and 1 otherwise.
    /// </summary>
    public void UpdateStageData(SONG_DATA data)
    {
        GameObject[] loadData;

        if (m_stageSwitch)
        {
            loadData = m_stageObjects;
        }

        else
        {
            loadData = m_subStageObjects;
        }

        int isBoostStageDisp = CheckBoostMusic(data);

        for (int i = 0; i < MAX_STAGE_NUM; ++i)
        {
            if (i >= data.stageCount || data.stageDataList[0].isRank > 0)
            {
                loadData[i].SetActive(false);
            }
            else
            {
                loadData[i].SetActive(true);
                loadData[i].GetComponent<SelectGridItem>().SetManagerObj(base.gameObject);
                loadData[i].GetComponent<SelectGridItem>().SetStageData(data.stageDataList[i]);
                if (isBoostStageDisp == 1 || isBoostStageDisp == 2) {
                    loadData[i].GetComponent<SelectGridItem>().LPMagnificationUpdete(GameStateManager.g_boostMagnification);
                } else {
                    loadData[i].GetComponent<SelectGridItem>().LPMagnificationUpdete(1);
                }
            }
        }

        //触ってる楽曲の情報を表示する
        switch (isBoostStageDisp) {
            // Boost types 1 and 2 slide the boost window in and show their type marker; any other
            // value slides it out.
            case 1:
                StartCoroutine(BoostBtnStatusChange(BoostWindowAnimStatus.eInWindow));
                m_boostTypeGroupOn.SetActive(true);
                m_boostTypePointOn.SetActive(false);
                break;
            case 2:
                StartCoroutine(BoostBtnStatusChange(BoostWindowAnimStatus.eInWindow));
                m_boostTypeGroupOn.SetActive(false);
                m_boostTypePointOn.SetActive(true);
                break;
            default:
                StartCoroutine(BoostBtnStatusChange(BoostWindowAnimStatus.eOutWindow));
                break;
        }

        // A locked song writes its unlock rank into both lock overlays; StageWait shows them once
        // the change animation ends.
        if (data.stageDataList[0].isRank > 0)
        {
            m_isMusicLock = true;
            SetUnlockRank(data.stageDataList[0].unlockRank, data.stageDataList[0].grouping_id, m_musicLock);
            SetUnlockRank(data.stageDataList[0].unlockRank, data.stageDataList[0].grouping_id, m_musicLockSub);
        }
        else
        {
            m_isMusicLock = false;
        }
    }

    /// <summary>
    /// Handles a stage plate tapped during song select: records it, moves the selection effect to
    /// its row, stores the game id, skip availability and boost flag, then NextStep moves on to
    /// StageOut.
    /// </summary>
    public void OutStageList(GameObject obj)
    {
        if (m_selectStep == SELECT_STEP.SongSelect)
        {
            m_setStageObject = obj;
            m_stageEffAnimObj.SetActive(true);
            m_stageEffAnimObj.transform.localPosition = new Vector3(0, obj.transform.parent.transform.localPosition.y, 0);
            GameStateManager.g_LiveData.GameId = obj.GetComponent<SelectGridItem>().GetStageData().gameId;	// 8.19対応
            STAGE_DATA tmpData = obj.GetComponent<SelectGridItem>().GetStageData();
            GameStateManager.g_skipBtnActive = (tmpData.isSkipAble == 1);

            int tmp = CheckBoostMusicByGroupingID(obj.GetComponent<SelectGridItem>().GetStageData().grouping_id);
            GameStateManager.g_LiveData.g_isBoost = ((tmp == 1 || tmp == 2) ? true : false);
            NextStep();

            TutorialProcess.Instance.step = TutorialProcess.LiveSelect.eSELECT_MUSIC;	// stage -> music !
        }
    }

    /// <summary>
    /// Rebuilds the helper list: old items are destroyed, and one item is placed every 250 along x.
    /// Each item gets the live bonus icon when its centre member's kind is in the live bonus list,
    /// and the event icon under the same event rules as EventBonusIconCheck.
    /// </summary>
    public void CreateHelperItem(HELPER_DATA[] info , int pageNum)
    {
        m_LiveEventData = Select_NW_Manager.GetInst().GetLiveEventData();

        foreach (var go in m_helperObj) { GameObject.Destroy(go); }

        m_helperObj = new GameObject[info.Length];
        bool flg = false;
        // Event icons apply when the theater is enabled; if the event has a music list, they apply
        // instead only when the current game id is in it, whatever the theater status.
        if (GameStateManager.GetTheaterStatus(E_THEATER_STATUS.e_ENABLE) == true)
        {
            flg = true;
        }
        if (m_LiveEventData.m_EventMusic != null)
        {
            flg = false;
            for (int i = 0; i < m_LiveEventData.m_EventMusic.Length; i++)
            {
                if (m_LiveEventData.m_EventMusic[i] == GameStateManager.g_LiveData.GameId)
                {
                    flg = true;
                    break;
                }
            }
        }

        for (int i = 0; i < info.Length; i++)
        {
            m_helperObj[i] = GameObject.Instantiate(m_helperPrefabs, Vector3.zero, Quaternion.identity) as GameObject;
            m_helperObj[i].transform.parent = m_helperPanel.transform;
            m_helperObj[i].transform.localScale = Vector3.one;
            m_helperObj[i].transform.localPosition = new Vector3(FRIEND_SPACE_SIZE_X * i, 0, 0);
            m_helperObj[i].GetComponent<FriendItem>().SetMyPageInfo(info[i].info, false, true, info[i].aolId,true);
            m_helperObj[i].GetComponent<FriendItem>().SetHelperData(info[i]);
            m_helperObj[i].SetActive(true);
            m_helperObj[i].GetComponent<FriendItem>().SetSongManager(base.gameObject);
            m_helperObj[i].GetComponent<FriendItem>().m_bonusIconObject.SetActive(false);
            if(0 < m_liveBonusInfo.liveBonusData.Length)
            {
                for(int j = 0; j < m_liveBonusInfo.liveBonusData.Length; j++)
                {
                    if(info[i].info.m_centerMemberParam.kind == m_liveBonusInfo.liveBonusData[j].variationId)
                    {
                        m_helperObj[i].GetComponent<FriendItem>().m_bonusIconObject.SetActive(true);
                        break;
                    }
                }
            }
            if (m_helperObj[i].GetComponent<FriendItem>().m_EventBonusIconObject != null)
            {
                m_helperObj[i].GetComponent<FriendItem>().m_EventBonusIconObject.SetActive(false);
            }
            if (flg)
            {
                if (m_LiveEventData.m_BonusData != null && 0 < m_LiveEventData.m_BonusData.Length)
                {
                    for (int j = 0; j < m_LiveEventData.m_BonusData.Length; j++)
                    {
                        if (info[i].info.m_centerMemberParam.kind == m_LiveEventData.m_BonusData[j].variationId)
                        {
                            // An accessoryId of 0 matches any accessory. The two sprites show the
                            // ones and tens digits of the multiplier; for example, 12 gives icons
                            // 2 and 1.
                            if (m_LiveEventData.m_BonusData[j].accessoryId == 0 || info[i].info.m_centerMemberParam.accessory == m_LiveEventData.m_BonusData[j].accessoryId)
                            {
                                m_helperObj[i].GetComponent<FriendItem>().m_EventBonusIconObject.SetActive(true);
                                m_helperObj[i].GetComponent<FriendItem>().m_EventBonusIconSprite_a.spriteName = "isyou_event_icon_" + ((int)(m_LiveEventData.m_BonusData[j].keisu % 10)).ToString();
                                m_helperObj[i].GetComponent<FriendItem>().m_EventBonusIconSprite_b.spriteName = "isyou_event_icon_" + ((int)(m_LiveEventData.m_BonusData[j].keisu / 10)).ToString();
                                break;
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Called by a helper item; stores the helper and returns to unit loading through NextStep from
    /// FriendSelect.
    /// </summary>
    public void PressFriendButton(HELPER_DATA param)
    {
        m_helperData = param;
        NextStep();
    }

    /// <summary>
    /// Fills the face icons of all five units, the helper panel and the header for the picked
    /// stage. The loop runs over the first unit's icon array, so every other array must be at least
    /// that long.
    /// </summary>
    public void CreateUnitData()
    {
        for (int i = 0; i < m_unitFaceObjects_1.Length; i++)
        {
            m_unitFaceObjects_1[i].GetComponent<CharacterFaceSelectIcon>().SetParam(null, GameStateManager.g_UnitData[0, i]);
            m_unitFaceObjects_2[i].GetComponent<CharacterFaceSelectIcon>().SetParam(null, GameStateManager.g_UnitData[1, i]);
            m_unitFaceObjects_3[i].GetComponent<CharacterFaceSelectIcon>().SetParam(null, GameStateManager.g_UnitData[2, i]);
            m_unitFaceObjects_4[i].GetComponent<CharacterFaceSelectIcon>().SetParam(null, GameStateManager.g_UnitData[3, i]);
            m_unitFaceObjects_5[i].GetComponent<CharacterFaceSelectIcon>().SetParam(null, GameStateManager.g_UnitData[4, i]);
            m_unitFaceObjects_1[i].GetComponent<CharacterFaceSelectIcon>().SetSelectParameter(GameStateManager.g_UnitData[0, i], true);
            m_unitFaceObjects_2[i].GetComponent<CharacterFaceSelectIcon>().SetSelectParameter(GameStateManager.g_UnitData[1, i], true);
            m_unitFaceObjects_3[i].GetComponent<CharacterFaceSelectIcon>().SetSelectParameter(GameStateManager.g_UnitData[2, i], true);
            m_unitFaceObjects_4[i].GetComponent<CharacterFaceSelectIcon>().SetSelectParameter(GameStateManager.g_UnitData[3, i], true);
            m_unitFaceObjects_5[i].GetComponent<CharacterFaceSelectIcon>().SetSelectParameter(GameStateManager.g_UnitData[4, i], true);
        }
        CreateHelperData();
        m_playStageTitleObj.GetComponent<UILabel>().text = SystemGlobalText.Instance.GetText(8, m_setStageObject.GetComponent<SelectGridItem>().GetStageData().bgId);
        // Adds a new texture loader component on each call to show the song banner.
        gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo(m_playSongTitleObj.GetComponent<UITexture>(), DataBase.GetMusicTitleBanner(m_setStageObject.GetComponent<SelectGridItem>().GetStageData().grouping_id, m_setStageObject.GetComponent<SelectGridItem>().GetSongData().memberId), true);
        m_playStageRankObj.GetComponent<UILabel>().text = SystemGlobalText.Instance.GetText(19, m_setStageObject.GetComponent<SelectGridItem>().GetStageData().rank);
        // For boost types 1 and 2 the LP cost is shown multiplied; for example, 25 at
        // magnification 3 shows 75.
        int isBoostStage = CheckBoostMusicByGroupingID(m_setStageObject.GetComponent<SelectGridItem>().GetStageData().grouping_id);
        if (isBoostStage == 1 || isBoostStage == 2) {
            m_playStageLpObj.GetComponent<UILabel>().text = (m_setStageObject.GetComponent<SelectGridItem>().GetStageData().livePoint * GameStateManager.g_boostMagnification).ToString();
        } else {
            m_playStageLpObj.GetComponent<UILabel>().text = m_setStageObject.GetComponent<SelectGridItem>().GetStageData().livePoint.ToString();
        }
		m_playStageLvObj.GetComponent<UILabel>().text = "Lv" + m_setStageObject.GetComponent<SelectGridItem>().GetStageData().lv.ToString();
        m_playStageBgObj.GetComponent<UISprite>().spriteName = "material_live_BG_" + DataBase.GetAttrLongFileName(m_setStageObject.GetComponent<SelectGridItem>().GetStageData().attr);
    }

    public void CreateHelperData()
    {
        // Shows the helper's face, perf, ment and name only when aolId is positive; 0 and the -1
        // none marker both hide them.
        if (m_helperData.aolId > 0)
        {
            m_helperFaceObj[0].SetActive(true);
            m_helperPerfObj[0].SetActive(true);
            m_helperMentObj[0].SetActive(true);
            m_helperNameObj[0].SetActive(true);
            m_helperFaceObj[0].GetComponent<CharacterFaceSelectIcon>().SetParam(null, m_helperData.info.m_centerMemberParam);
            m_helperPerfObj[0].GetComponent<UILabel>().text = m_helperData.info.m_centerMemberParam.perf.ToString();
            m_helperMentObj[0].GetComponent<UILabel>().text = m_helperData.info.m_centerMemberParam.ment.ToString();
            m_helperNameObj[0].GetComponent<UILabel>().text = SystemGlobalText.Instance.GetText(4, m_helperData.info.m_centerMemberParam.id);
        }
        else
        {
            m_helperFaceObj[0].SetActive(false);
            m_helperPerfObj[0].SetActive(false);
            m_helperMentObj[0].SetActive(false);
            m_helperNameObj[0].SetActive(false);
        }
    }

    public void RequestLive()
    {
        // Start button on unit select. It requires a helper, then picks the next scene by whether
        // the live music still has to be downloaded, asking first through DownloadConfirm. The
        // live start itself is sent later, from SongStartLoad.
        if (m_selectStep == SELECT_STEP.UnitSelect)
        {
            if (GameStateManager.g_tutorial == 66)    //チュートリアル
            {
                GameStateManager.g_tutorial = 18;
            }
            if (m_helperData.aolId < 0)
            {
                PopUpManager.Instance.Create(PopUpManager.calledId.SONGSELECT ,-1 , false );
                PopUpManager.Instance.ChangeLabel(SystemGlobalText.Instance.GetText(0, 89));
                PopUpManager.Instance.ChangeButtonType((int)PopUpManager.buttonType.RETURN);
                m_selectStep = SELECT_STEP.UnitSelect;
            }else if(LiveMusicAssetDownload.IsNeedDownload(m_setStageObject.GetComponent<SelectGridItem>().GetStageData().songNo)){
            
                DispDownloadConfirm();
                m_selectStep = SELECT_STEP.DownloadConfirm;
                m_nextSceneName = "LoadLiveAsset_Full";

            }else
            {
                m_selectStep = SELECT_STEP.ShinmituTutorialInit;
                m_nextSceneName = "TestModelAsset";
            }
        }
    }

    public void FriendSelect()
    {
        // Opens the friend list from unit select; FriendLoad then requests helpers for the current
        // unit.
        if (m_selectStep == SELECT_STEP.UnitSelect)
        {
            TutorialProcess.Instance.step = TutorialProcess.LiveSelect.eSELECT_FRIEND;
            m_songSelectObj.SetActive(false);
            m_unitSelectObj.SetActive(false);
            SoundManager.Instance.PlaySE(EnSE.Select);
            GameStateManager.SetBottomMessage(SystemGlobalText.Instance.GetText(0, 288));
            m_selectStep = SELECT_STEP.FriendLoad;
        }
    }

    public void ChangeStagePanel()
    {
        // Called when the centred song changes; only SongSelect moves on to StageLoad, and every
        // other step ignores the call.
        if (m_selectStep == SELECT_STEP.SongSelect)
        {
            m_selectStep = SELECT_STEP.StageLoad;
        }
    }

    public void DisplayCharaDetail(UnitParameter param, int friendID)
    {
        // Opens a friend's profile from the list: requests the profile and its comments and hides
        // the list; FriendApiWait opens the window when both finish.
        if (m_selectStep == SELECT_STEP.FriendSelect)
        {
            MyPage_NW_Manager.GetInst().GetProfileCommentAPI(friendID);
            Friend_NW_Manager.GetInst().RequestFriendProfile(friendID);
            m_selectStep = SELECT_STEP.FriendApiWait;
            m_friendSelectObj.SetActive(false);
            SoundManager.Instance.PlaySE(EnSE.Decide);
        }    


    }

    private void CreateProfileWindow(MyPageInfo info)
    {
        // Replaces any profile window with a new one built from the fetched profile and comments,
        // hands it this manager's comment objects, and enters FriendView.
        GameObject.Destroy(m_friendProfileObject);
        m_friendProfileObject = GameObject.Instantiate(m_friendProfilePrefab) as GameObject;
        m_friendProfileObject.transform.localPosition = Vector3.zero;
        m_friendProfileObject.transform.localScale = Vector3.one;
        ProfileComment profile_comment = MyPage_NW_Manager.GetInst().GetProfileComment();
        m_friendProfileObject.GetComponent<ProfileWindowVer2>().CreateFriendProfile(info, profile_comment, gameObject);
        m_friendProfileObject.SetActive(true);
        m_friendProfileObject.GetComponent<ProfileWindowVer2>().Open();
        m_friendProfileObject.GetComponent<ProfileWindowVer2>().m_aol_id = Friend_NW_Manager.GetInst().GetProfileData().m_aolId;
        m_friendProfileObject.GetComponent<ProfileWindowVer2>().m_commentListObj = m_comment_list;
        m_friendProfileObject.GetComponent<ProfileWindowVer2>().m_inputcommentObj = m_comment_input;
        m_selectStep = SELECT_STEP.FriendView;
    }

    public override void ChangeScene(string sceneName)
    {
         // Scene changes requested from the common UI are ignored once the step's numeric value
         // reaches 28, which depends on the declaration order of SELECT_STEP. Leaving for any
         // scene other than Select switches to the home BGM.
         if ((int)m_selectStep < 28)
        {
            if (sceneName != "Select")
            {
                SoundManager.Instance.PlayHomeBGM();
            }
            SoundManager.Instance.PlaySE(EnSE.Select);
            GameStateManager.LoadLevel(sceneName);
        }
    }

    public void CreateRewardPopUp(STAGE_DATA data)
    {
        // Opens the reward detail for a stage during song select, with the boost magnification for
        // boost types 1 and 2 and 1 otherwise.
        if (m_selectStep == SELECT_STEP.SongSelect)
        {
            int isBoostStage = CheckBoostMusicByGroupingID(data.grouping_id);
            if (isBoostStage == 1 || isBoostStage == 2) {
                m_rewardDetailPanel.GetComponent<StageDetail>().Init(data, GameStateManager.g_boostMagnification);
            } else {
                m_rewardDetailPanel.GetComponent<StageDetail>().Init(data, 1);
            }
            m_rewardDetailPanel.SetActive(true);
        }
    }

    public void PressNextPage()
    {
        // Next page re-enters FriendWait, which rebuilds the list from the helper info already
        // fetched, using the new page number. The page buttons are enabled for a page above 1 and
        // a page below m_maxPageNum.
        if (m_selectStep == SELECT_STEP.FriendSelect)
        {
            m_selectStep = SELECT_STEP.FriendWait;
            m_pageNum++;
            SoundManager.Instance.PlaySE(EnSE.Select);
            m_friendDraggablePanel.SetDragAmount(0f, 0f, false);
            m_prevPageButton.GetComponent<BoxCollider>().enabled = ((m_pageNum > 1) ? true : false);
            m_nextPageButton.GetComponent<BoxCollider>().enabled = ((m_maxPageNum > m_pageNum) ? true : false);
            m_prevPageButton.GetComponent<UIButton>().enabled = ((m_pageNum > 1) ? true : false);
            m_nextPageButton.GetComponent<UIButton>().enabled = ((m_maxPageNum > m_pageNum) ? true : false);

        }
    }

    public void PressPrevPage()
    {
        // Works like PressNextPage for the previous page; for example, going from page 2 to 1
        // disables the previous button.
        if (m_selectStep == SELECT_STEP.FriendSelect)
        {
            m_selectStep = SELECT_STEP.FriendWait;
            m_pageNum--;
            SoundManager.Instance.PlaySE(EnSE.Select);
            m_friendDraggablePanel.SetDragAmount(0f, 0f, false);
            m_prevPageButton.GetComponent<BoxCollider>().enabled = ((m_pageNum > 1) ? true : false);
            m_nextPageButton.GetComponent<BoxCollider>().enabled = ((m_maxPageNum > m_pageNum) ? true : false);
            m_prevPageButton.GetComponent<UIButton>().enabled = ((m_pageNum > 1) ? true : false);
            m_nextPageButton.GetComponent<UIButton>().enabled = ((m_maxPageNum > m_pageNum) ? true : false);
        }
    }

    public void PressRefleshHelper()
    {
        // Clears the list and re-enters FriendLoad, which sends a new helper request.
        if (m_selectStep == SELECT_STEP.FriendSelect)
        {
            m_selectStep = SELECT_STEP.FriendLoad;
            foreach (GameObject go in m_helperObj)
            {
                GameObject.Destroy(go);
            }
            SoundManager.Instance.PlaySE(EnSE.Select);
        }
    }

    public void PressCharacterFaceSelectIconProfile(GameObject obj)
    {
        // Face icon tapped inside a profile window: opens the character detail over it and hides
        // the profile until ReturnStep restores it.
        switch (m_selectStep)
        {
            case SELECT_STEP.FriendView:	// friend member profile !
                m_detailObj = GameObject.Instantiate(m_detailPrefab) as GameObject;
                m_detailObj.transform.localPosition = Vector3.zero;
                m_detailObj.transform.localScale = Vector3.one;
                m_detailObj.SetActive(true);
                SoundManager.Instance.PlaySE(EnSE.Decide);
                m_detailObj.GetComponent<CharacterDeteilWindow>().CreateCharaDeteil(obj.GetComponent<CharacterFaceSelectIcon>().GetParam());
                m_selectStep = SELECT_STEP.FriendDetailView;
                m_friendProfileObject.SetActive(false);
                break;
        }
    }

    public void PressCharacterFaceSelectIconProfile(UnitParameter param)
    {
        // Face icon tapped in the friend list: opens the detail and hides the list; the
        // FriendDetailView2 case of ReturnStep returns to the list.
        switch (m_selectStep)
        {
            case SELECT_STEP.FriendSelect:	// friend member profile ! in FriendSelect !
                m_friendSelectObj.SetActive(false);
                m_detailObj = GameObject.Instantiate(m_detailPrefab) as GameObject;
                m_detailObj.transform.localPosition = Vector3.zero;
                m_detailObj.transform.localScale = Vector3.one;
                m_detailObj.SetActive(true);
                SoundManager.Instance.PlaySE(EnSE.Decide);
                m_detailObj.GetComponent<CharacterDeteilWindow>().CreateCharaDeteil(param);
                m_selectStep = SELECT_STEP.FriendDetailView2;
                break;
        }
    }

    /// <summary>
    /// Counts, for each live bonus entry, how many of the current unit's five members plus the
    /// helper share its kind, then builds the multiplier and labels and sets the icons on every
    /// unit. The multiplier is 1 plus (keisu - 1) times the count, summed over all entries: an
    /// entry of 1.2 with two members and one of 1.5 with one member give 1 + 0.4 + 0.5 = 1.9.
    /// </summary>
    private void BonusIconCheck()
    {
        float kkkaku = 1.0f;
        m_bonusCountData = new BONUS_COUNT_DATA[m_liveBonusInfo.liveBonusData.Length];
        m_bonusIsyoLabel.text = string.Empty;
        m_bonusScoreLabel.text = string.Empty;
        if (0 < m_bonusCountData.Length)
        {
            for (int i = 0; i < m_liveBonusInfo.liveBonusData.Length; i++)
            {
                m_bonusCountData[i].variationId = m_liveBonusInfo.liveBonusData[i].variationId;
                m_bonusCountData[i].keisu = m_liveBonusInfo.liveBonusData[i].keisu;
                m_bonusCountData[i].count = 0;
                // j from 0 to 4 are unit slots, and j 5 is the helper's centre member.
                for (int j = 0; j < 6; j++)
                {
                    if (j == 5)
                    {
                        if (m_bonusCountData[i].variationId == m_helperData.info.m_centerMemberParam.kind)
                            m_bonusCountData[i].count++;
                    }
                    else if (m_bonusCountData[i].variationId == GameStateManager.g_UnitData[m_unitNo, j].kind)
                    {
                        m_bonusCountData[i].count++;
                    }
                }
            }
            for (int i = 0; i < m_bonusCountData.Length; i++)
            {
                if (0 < m_bonusCountData[i].count)
                {
                    kkkaku += (m_bonusCountData[i].keisu - 1.0f) * (float)m_bonusCountData[i].count;
                }
            }

            m_lastBonusKeisu = kkkaku;
            // One label line per bonus entry, highlighted when at least one member matches.
            for (int i = 0; i < m_bonusCountData.Length; i++)
            {
                if (i != 0) m_bonusIsyoLabel.text += "\n";
                if (0 < m_bonusCountData[i].count)
                {
                    m_bonusIsyoLabel.text += string.Format("[43F8FF]" + SystemGlobalText.Instance.GetText(9, m_bonusCountData[i].variationId) + "({0}人)", m_bonusCountData[i].count);
                }
                else
                {
                    m_bonusIsyoLabel.text += string.Format("[BEBEBE]" + SystemGlobalText.Instance.GetText(9, m_bonusCountData[i].variationId) + "({0}人)", m_bonusCountData[i].count);
                }
            }

            if (1.0f < m_lastBonusKeisu)
            {
                m_bonusScoreLabel.text = string.Format("[43F8FF]スコア x {0}", m_lastBonusKeisu);
            }
            else
            {
                m_bonusScoreLabel.text = string.Format("[BEBEBE]スコア x {0}", m_lastBonusKeisu);
            }

            m_bonusIconHelperObject.SetActive(false);
            // Updates the icons of every unit, not only the current one. A slot's icon ends up on
            // when any entry matches, because a match breaks out after switching it on. The helper
            // icon is only changed while inactive, so it stays on after any match.
            for (int i = 0; i < 5; i++)
            {
                for (int j = 0; j < 6; j++)
                {
                    for (int k = 0; k < m_bonusCountData.Length; k++)
                    {
                        if (j == 5)
                        {
                            if(!m_bonusIconHelperObject.activeSelf)
                            {
                                if(m_bonusCountData[k].variationId == m_helperData.info.m_centerMemberParam.kind)
                                    m_bonusIconHelperObject.SetActive(true);
                                else
                                    m_bonusIconHelperObject.SetActive(false);
                            }
                        }
                        else if (m_bonusCountData[k].variationId == GameStateManager.g_UnitData[i, j].kind)
                        {
                            bool flg = false;
                            switch (i)
                            {
                                case 0:
                                    m_bonusIconObjects_01[j].SetActive(true);
                                    flg = true;
                                    break;
                                case 1:
                                    m_bonusIconObjects_02[j].SetActive(true);
                                    flg = true;
                                    break;
                                case 2:
                                    m_bonusIconObjects_03[j].SetActive(true);
                                    flg = true;
                                    break;
                                case 3:
                                    m_bonusIconObjects_04[j].SetActive(true);
                                    flg = true;
                                    break;
                                case 4:
                                    m_bonusIconObjects_05[j].SetActive(true);
                                    flg = true;
                                    break;
                            }
                            if (flg)
                            {
                                break;
                            }
                        }
                        else
                        {
                            switch (i)
                            {
                                case 0:
                                    m_bonusIconObjects_01[j].SetActive(false);
                                    break;
                                case 1:
                                    m_bonusIconObjects_02[j].SetActive(false);
                                    break;
                                case 2:
                                    m_bonusIconObjects_03[j].SetActive(false);
                                    break;
                                case 3:
                                    m_bonusIconObjects_04[j].SetActive(false);
                                    break;
                                case 4:
                                    m_bonusIconObjects_05[j].SetActive(false);
                                    break;
                            }
                        }
                    }
                }
            }
        }
        else
        {
            for (int i = 0; i < 5; i++)
            {
                m_bonusIconObjects_01[i].SetActive(false);
                m_bonusIconObjects_02[i].SetActive(false);
                m_bonusIconObjects_03[i].SetActive(false);
                m_bonusIconObjects_04[i].SetActive(false);
                m_bonusIconObjects_05[i].SetActive(false);
                m_bonusIconHelperObject.SetActive(false);
            }
            m_bonusIsyoLabel.text = SystemGlobalText.Instance.GetText(0, 399);
            m_bonusScoreLabel.text = string.Empty;
        }
        // A group event bonus value above 1 shows two digit sprites; for example, 15 gives icons 5
        // and 1.
        if(Select_NW_Manager.GetInst().GetGroupEventVariationBonusValue() > 1)
        {
            m_groupEventMusicBonusIconObject.SetActive(true);
            m_groupEventMusicBonusIconSprite_a.spriteName = "isyou_event_icon_" + (Select_NW_Manager.GetInst().GetGroupEventVariationBonusValue() % 10).ToString();
            m_groupEventMusicBonusIconSprite_b.spriteName = "isyou_event_icon_" + (Select_NW_Manager.GetInst().GetGroupEventVariationBonusValue() / 10).ToString();
        }
        else
        {
            m_groupEventMusicBonusIconObject.SetActive(false);
        }
    }

    private void EventBonusIconCheck()
    {
        // Resets all event icons, then shows them for the helper and each unit slot whose kind
        // matches an event bonus entry and whose accessory matches too, where accessoryId 0
        // matches any. Nothing is shown when there is no event music list and the theater is off,
        // or when the list exists but lacks the current game id.
        m_LiveEventData = Select_NW_Manager.GetInst().GetLiveEventData();
        for (int i = 0; i < 5; i++)
        {
            m_eventBonusIconObjects_01[i].SetActive(false);
            m_eventBonusIconObjects_02[i].SetActive(false);
            m_eventBonusIconObjects_03[i].SetActive(false);
            m_eventBonusIconObjects_04[i].SetActive(false);
            m_eventBonusIconObjects_05[i].SetActive(false);
            m_eventBonusIconHelperObject.SetActive(false);
        }
        if (m_LiveEventData.m_EventMusic == null && GameStateManager.GetTheaterStatus(E_THEATER_STATUS.e_ENABLE) == false)
        {
            return;
        }
        else 
        {
            if (m_LiveEventData.m_EventMusic != null)
            {
                bool flg = false;
                for (int i = 0; i < m_LiveEventData.m_EventMusic.Length; i++)
                {
                    if (m_LiveEventData.m_EventMusic[i] == GameStateManager.g_LiveData.GameId)
                    {
                        flg = true;
                    }
                }
                if (flg == false)
                {
                    return;
                }
            }
            if (m_LiveEventData.m_BonusData != null && 0 < m_LiveEventData.m_BonusData.Length)
            {
                // For the helper, a later matching entry overwrites the sprites set by an earlier
                // one.
                for (int i = 0; i < m_LiveEventData.m_BonusData.Length; i++)
                {
                    if (m_LiveEventData.m_BonusData[i].variationId == m_helperData.info.m_centerMemberParam.kind)
                    {
                        if (m_LiveEventData.m_BonusData[i].accessoryId == 0 || m_LiveEventData.m_BonusData[i].accessoryId == m_helperData.info.m_centerMemberParam.accessory)
                        {
                            m_eventBonusIconHelperObject.SetActive(true);
                            m_eventBonusIconHelperSprite_a.spriteName = "isyou_event_icon_" + ((int)(m_LiveEventData.m_BonusData[i].keisu % 10)).ToString();
                            m_eventBonusIconHelperSprite_b.spriteName = "isyou_event_icon_" + ((int)(m_LiveEventData.m_BonusData[i].keisu / 10)).ToString();
                        }
                    }
                }
                // For unit slots, the first fully matching entry wins; a non-matching entry
                // switches the icon off, and a later match switches it back on.
                for (int i = 0; i < 5; i++)
                {
                    for (int j = 0; j < 5; j++)
                    {
                        for (int k = 0; k < m_LiveEventData.m_BonusData.Length; k++)
                        {
                            if (m_LiveEventData.m_BonusData[k].variationId == GameStateManager.g_UnitData[i, j].kind)
                            {
                                if (m_LiveEventData.m_BonusData[k].accessoryId == 0 || m_LiveEventData.m_BonusData[k].accessoryId == GameStateManager.g_UnitData[i, j].accessory)
                                {
                                    bool flg = false;
                                    switch (i)
                                    {
                                        case 0:
                                            m_eventBonusIconObjects_01[j].SetActive(true);
                                            m_eventBonusIconSprite_01a[j].spriteName = "isyou_event_icon_" + ((int)(m_LiveEventData.m_BonusData[k].keisu % 10)).ToString();
                                            m_eventBonusIconSprite_01b[j].spriteName = "isyou_event_icon_" + ((int)(m_LiveEventData.m_BonusData[k].keisu / 10)).ToString();
                                            flg = true;
                                            break;
                                        case 1:
                                            m_eventBonusIconObjects_02[j].SetActive(true);
                                            m_eventBonusIconSprite_02a[j].spriteName = "isyou_event_icon_" + ((int)(m_LiveEventData.m_BonusData[k].keisu % 10)).ToString();
                                            m_eventBonusIconSprite_02b[j].spriteName = "isyou_event_icon_" + ((int)(m_LiveEventData.m_BonusData[k].keisu / 10)).ToString();
                                            flg = true;
                                            break;
                                        case 2:
                                            m_eventBonusIconObjects_03[j].SetActive(true);
                                            m_eventBonusIconSprite_03a[j].spriteName = "isyou_event_icon_" + ((int)(m_LiveEventData.m_BonusData[k].keisu % 10)).ToString();
                                            m_eventBonusIconSprite_03b[j].spriteName = "isyou_event_icon_" + ((int)(m_LiveEventData.m_BonusData[k].keisu / 10)).ToString();
                                            flg = true;
                                            break;
                                        case 3:
                                            m_eventBonusIconObjects_04[j].SetActive(true);
                                            m_eventBonusIconSprite_04a[j].spriteName = "isyou_event_icon_" + ((int)(m_LiveEventData.m_BonusData[k].keisu % 10)).ToString();
                                            m_eventBonusIconSprite_04b[j].spriteName = "isyou_event_icon_" + ((int)(m_LiveEventData.m_BonusData[k].keisu / 10)).ToString();
                                            flg = true;
                                            break;
                                        case 4:
                                            m_eventBonusIconObjects_05[j].SetActive(true);
                                            m_eventBonusIconSprite_05a[j].spriteName = "isyou_event_icon_" + ((int)(m_LiveEventData.m_BonusData[k].keisu % 10)).ToString();
                                            m_eventBonusIconSprite_05b[j].spriteName = "isyou_event_icon_" + ((int)(m_LiveEventData.m_BonusData[k].keisu / 10)).ToString();
                                            flg = true;
                                            break;
                                    }
                                    if (flg)
                                    {
                                        break;
                                    }
                                    continue;
                                }
                            }
                            switch (i)
                            {
                                case 0:
                                    m_eventBonusIconObjects_01[j].SetActive(false);
                                    break;
                                case 1:
                                    m_eventBonusIconObjects_02[j].SetActive(false);
                                    break;
                                case 2:
                                    m_eventBonusIconObjects_03[j].SetActive(false);
                                    break;
                                case 3:
                                    m_eventBonusIconObjects_04[j].SetActive(false);
                                    break;
                                case 4:
                                    m_eventBonusIconObjects_05[j].SetActive(false);
                                    break;
                            }
                        }
                    }
                }
            }
        }
    }
  
    public void OnGroupEvent()
    {
        // Theater entry or end opens the group event scene. Otherwise this sets which variant the
        // next scene shows, by whether g_oshimenId is 999, and opens GotoOshihen.
        if (GameStateManager.GetTheaterStatus(E_THEATER_STATUS.e_ENTRY) == true || GameStateManager.GetTheaterStatus(E_THEATER_STATUS.e_END) == true)
        {
            //お知らせ
            ChangeScene("group_event");
        }
        else
        {
            //推し変
            if (GameStateManager.g_oshimenId == 999)
            {
                GameStateManager.g_nextGroupEventScene = E_HOME_GROUPEVENT_TYPE.e_NOTSET_OSHIMEN;
            }
            else
            {
                GameStateManager.g_nextGroupEventScene =E_HOME_GROUPEVENT_TYPE.e_SET_OSHIMEN;
            }
            ChangeScene("GotoOshihen");
        }
    }

    private void SetGruupEventInfo()
    {
        // Picks the event plate sprite from the selected group and team id, fills the theater
        // panel, and decides the step after loading. No theater, or a set pre-theater flag, hides
        // the panel and fetches banners first; tutorial 66 then sends the flow to
        // StageTutolialInit even if a banner request was sent.
        GroupEventInfo info = Select_NW_Manager.GetInst().GetGroupEventInfo();
        string lLoadPath = "geve_miniplate_team";
        switch ((int)GameStateManager.g_selectedGroup)
        {
            case (int)SELECTED_GROUP.SELECTED_GROUP_PRIDELOR:
                // Team ids not listed fall back to the 0_01 suffix; for example, PRIDELOR team 2
                // gives geve_miniplate_teamK_01.
                switch (info.m_teamId)
                {
                    case 1:
                        lLoadPath += "A_01";
                        break;
                    case 2:
                        lLoadPath += "K_01";
                        break;
                    case 3:
                        lLoadPath += "B_01";
                        break;
                    case 4:
                        lLoadPath += "4_01";
                        break;
                    case 5:
                        lLoadPath += "8_01";
                        break;
                    default:
                        lLoadPath += "0_01";
                        break;
                }
                break;
            case (int)SELECTED_GROUP.SELECTED_GROUP_ALBETOR:
                switch (info.m_teamId)
                {
                    case 1:
                        lLoadPath += "S_01";
                        break;
                    case 2:
                        lLoadPath += "K2_01";
                        break;
                    case 3:
                        lLoadPath += "E_01";
                        break;
                    default:
                        lLoadPath += "0_01";
                        break;
                }
                break;
            case (int)SELECTED_GROUP.SELECTED_GROUP_TELREVIO:
                switch (info.m_teamId)
                {
                    case 1:
                        lLoadPath += "N_01";
                        break;
                    case 2:
                        lLoadPath += "M_01";
                        break;
                    case 3:
                        lLoadPath += "B2_01";
                        break;
                    default:
                        lLoadPath += "0_01";
                        break;
                }
                break;
            case (int)SELECTED_GROUP.SELECTED_GROUP_TELNORA:
                switch (info.m_teamId)
                {
                    case 1:
                        lLoadPath += "H_01";
                        break;
                    case 2:
                        lLoadPath += "K4_01";
                        break;
                    case 3:
                        lLoadPath += "T2_01";
                        break;
                    default:
                        lLoadPath += "0_01";
                        break;
                }
                break;
            default:
                switch (info.m_teamId)
                {
                    case 1:
                        lLoadPath += "A_01";
                        break;
                    case 2:
                        lLoadPath += "K_01";
                        break;
                    case 3:
                        lLoadPath += "B_01";
                        break;
                    case 4:
                        lLoadPath += "4_01";
                        break;
                    default:
                        lLoadPath += "0_01";
                        break;
                }
                break;
        }

        m_groupEventBg.spriteName = lLoadPath;

        m_selectStep = SELECT_STEP.StageTutolialInit;

        if (GameStateManager.g_theaterStatus == 0 || GameStateManager.g_PreTheaterFlag == true )
        {
            m_groupEventInfo.SetActive(false);
            m_selectStep = SELECT_STEP.Banner_NW_Wait;
            Select_NW_Manager.GetInst().RequestGetSelectBanner();
        }
        else if (info.m_memberId > 0 && GameStateManager.GetTheaterStatus(E_THEATER_STATUS.e_IN_THEATER))
        {
            // Audience count with group separators; for example, 12345 shows as 12,345 in a
            // culture that uses commas.
            m_groupEventAudienceNum.text = info.m_audienceNum.ToString("N0");
            m_groupEventTheaterInfoText.text = SystemGlobalText.Instance.GetText(0, 549) + info.m_theaterId;
        }
        else
        {
            m_groupEventAudienceNum.text = "------";
            m_groupEventTheaterInfoText.text = SystemGlobalText.Instance.GetText(0, 550);
        }

        if (GameStateManager.g_tutorial == 66)//guide
        {
            m_selectStep = SELECT_STEP.StageTutolialInit;
        }
    }

    private void ChangeGroupBg()
    {
        // Sets the top and bottom bar sprites for the selected group; PRIDELOR and any unlisted
        // group use no prefix, while ALBETOR gives albetor_res_bg_bar_up.
        string[] lLoadPath = new string[5];
        lLoadPath[0] = "";
        lLoadPath[1] = "albetor_";
        lLoadPath[2] = "telrevio_";
        lLoadPath[3] = "telnora_";
        lLoadPath[4] = "";

        int lIndex = 0;
        switch (GameStateManager.g_selectedGroup)
        {
            case SELECTED_GROUP.SELECTED_GROUP_PRIDELOR:
                lIndex = 0;
                break;
            case SELECTED_GROUP.SELECTED_GROUP_ALBETOR:
                lIndex = 1;
                break;
            case SELECTED_GROUP.SELECTED_GROUP_TELREVIO:
                lIndex = 2;
                break;
            case SELECTED_GROUP.SELECTED_GROUP_TELNORA:
                lIndex = 3;
                break;
        }

        GameObject.Find("top_line").GetComponent<UISprite>().spriteName = lLoadPath[lIndex] + "res_bg_bar_up";
        GameObject.Find("bottom_line").GetComponent<UISprite>().spriteName = lLoadPath[lIndex] + "res_bg_bar_down";
    }

    public void OnGroupChange()
    {
        // Opens the group picker from song select; the GroupSelect step in Update then follows the
        // picker.
        if (m_selectStep == SELECT_STEP.SongSelect)
        {
            m_groupChangeUI.SetActive(true);
            m_groupChangeManager.SetActive(true);
            m_Switchng_Wipe.SetActive(true);
            m_groupChangeManager.GetComponent<GroupChangeManager>().DispCursor();
            m_selectStep = SELECT_STEP.GroupSelect;
        }
    }

    public void CloseGroupChange()
    {
        // Closes the picker and returns to song select without reloading.
        m_groupChangeManager.SetActive(false);
        m_groupChangeUI.SetActive(false);
        m_selectStep = SELECT_STEP.SongSelect;
    }

    public void ReloadSongList()
    {
        // Clears the song list for a new group: destroys every child except the one named
        // select_song_pink, resets the scroll and selection, starts the wipe-out animation, and
        // restarts the state machine at GROUPCHANGE. Setting m_prevSetSongNo and m_prevSetmemberid
        // to -1 forces a selection change once a plate is centred again.
        SoundManager.Instance.StopMusicSelect();
        foreach (Transform child in m_leftParentPanel.transform)
        {
            //表示している曲を削除する
            if (child.gameObject.name == "select_song_pink")
            {
                
            }
            else  
            {
                GameObject.Destroy(child.gameObject);
            }
        }
        m_LeftScrollPanel.GetComponent<ScrollReseter>().ResetScroll();
        m_songSelectObj.SetActive(false);
        ScrollLeftScrollView(0f);
        m_prevSetSongNo = -1;
        m_firstPosY = 0;
        m_prevSetmemberid = -1;
        m_setMemberId = 0;
        m_setSongNo = 0;
        m_groupChangeManager.GetComponent<GroupChangeManager>().OutWipeAnim(GameStateManager.g_selectedGroup, false);
        m_selectStep = SELECT_STEP.GROUPCHANGE;
    }

    private IEnumerator LoadingBgNWErrorPopup()
    {
        // Shows the loading background error and waits until PopUpManager's return value leaves
        // -1. It then loads the resume scene if the server gave one, and otherwise stays on the
        // Error step.
        PopUpManager.Instance.Create(PopUpManager.calledId.SONGSELECT, -1, false);
        PopUpManager.Instance.ChangeLabel(Select_NW_Manager.GetInst().GetLoadingBgErrorMsg());
        PopUpManager.Instance.ChangeButtonType((int)PopUpManager.buttonType.RETURN);
        while (PopUpManager.Instance.m_returnData == -1)
        {
            yield return null;
        }
        if (Select_NW_Manager.GetInst().GetLoadingBgErrorResume() != null && Select_NW_Manager.GetInst().GetLoadingBgErrorResume() != string.Empty)
        {
            GameStateManager.LoadLevel(Select_NW_Manager.GetInst().GetLoadingBgErrorResume());
        }
    }

    public void OnReleaseMusicListBtn()
    {
        // Creates the release list window once and reuses it; the step is set to ReleaseMusicList
        // only when the window is created, and the close callback returns to SongSelect.
        if (m_releaseMusicListObj == null)
        {
            m_selectStep = SELECT_STEP.ReleaseMusicList;
            m_releaseMusicListObj = GameObject.Instantiate(m_releaseMusicListPrefab, Vector3.zero, Quaternion.identity) as GameObject;
            m_releaseMusicListObj.transform.localScale = Vector3.one;
            m_releaseMusicListObj.transform.localPosition = Vector3.zero;
        }

        m_releaseMusicListObj.GetComponent<ReleaseMusicListWindow>().OpenReleaseMusicList(
        new Action(()=>
        {
            m_selectStep = SELECT_STEP.SongSelect;
        }));
    }

    /// <summary>
    /// ロックの際の情報を代入する
    /// </summary>
    /// <param name="rank">リリースされますランク</param>
    public void SetUnlockRank(int rank, int groupingID, GameObject musicLockObj)
    {
        // Loads the song banner and writes rank into the lock overlay's digits. A child of
        // namber_set named N_digit is shown only when N <= rank < 10N; inside it, a child named
        // sprite_K shows the K-th digit from the right. For rank 45, 10_digit is shown, sprite_1
        // gets music_lock_num_5 and sprite_2 gets music_lock_num_4.
        gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo(
            musicLockObj.transform.FindChild("song_00_title").GetComponent<UITexture>(),
            DataBase.GetMusicTitleBanner(groupingID), true);
        GameObject namber = musicLockObj.transform.FindChild("namber_set").gameObject;
        foreach (GameObject go in namber.GetChildren())
        {
            if (go.name.IndexOf("_digit") != -1)
            {
                string lKey = go.name;
                int lKeta = int.Parse(lKey.Replace("_digit", string.Empty));
                if (rank >= lKeta && rank < lKeta * 10)
                {
                    go.SetActive(true);
                    string lRank = rank.ToString();
                    foreach (GameObject go2 in go.GetChildren())
                    {
                        if (go2.name.IndexOf("sprite_") != -1)
                        {
                            int lKeta2 = int.Parse(go2.name.Replace("sprite_", string.Empty));
                            string lSpriteName = "music_lock_num_" + lRank[lRank.Length - lKeta2];
                            go2.GetComponent<UISprite>().spriteName = lSpriteName;
                        }
                    }
                }
                else
                {
                    go.SetActive(false);
                }
            }
        }

        // Tints the overlay background for each listed group; any other group keeps the current
        // colour.
        UISprite setColor = musicLockObj.transform.FindChild("sprite_BG").GetComponent<UISprite>();
        switch (GameStateManager.g_selectedGroup)
        {
            case SELECTED_GROUP.SELECTED_GROUP_PRIDELOR:
                setColor.color = new Color(0.99607843f, 0.32156864f, 0.58431375f, 1f);
                break;
            case SELECTED_GROUP.SELECTED_GROUP_ALBETOR:
                setColor.color = new Color(0.9764706f, 0.7058824f, 0f, 1f);
                break;
            case SELECTED_GROUP.SELECTED_GROUP_TELNORA:
                setColor.color = new Color(0.26666668f, 0.74509805f, 0.99607843f, 1f);
                break;
            case SELECTED_GROUP.SELECTED_GROUP_TELREVIO:
                setColor.color = new Color(0.69411767f, 0.10980392f, 0.23529412f, 1f);
                break;
        }
    }

    public int CheckBoostMusicByGroupingID(int groupingId) {
        // Returns the boost type of the first song in the server list with this grouping id, or 0
        // if there is none.
        foreach (var song in Select_NW_Manager.GetInst().GetSongDataList()) {
            if (song.grouping_id == groupingId) {
                return CheckBoostMusic(song);
            }
        }
        return 0;
    }

    public int CheckBoostMusic(SONG_DATA song) {
        // ブーストタイプ : 1=グルブ, 2=LPブースト, 0=通常
        if (song.stageDataList[0].isRank != 0) return 0;
        if (song.boostType == 1) {
            if ((GameStateManager.GetTheaterStatus(E_THEATER_STATUS.e_ENABLE) == true && GameStateManager.GetTheaterStatus(E_THEATER_STATUS.e_IN_THEATER) == false) 
                || GameStateManager.g_PreTheaterFlag == true) {
                return 0;
            }
        }
        return song.boostType;
    }

    void UpdateBoostMagnification(int num) {
        // Applies a boost button choice to the shown stage plates. It picks m_stageObjects when
        // m_stageSwitch is clear, the reverse of UpdateStageData, because StageWait flips the flag
        // after a set is filled: a set filled while the flag was clear is reached here once it is
        // set. m_setSongObject must hold a plate.
        GameStateManager.g_boostMagnification = num;
        
        GameObject[] loadData;
        if (!m_stageSwitch) {
            loadData = m_stageObjects;
        } else {
            loadData = m_subStageObjects;
        }
        int isBoostStageDisp = CheckBoostMusic(m_setSongObject.GetComponent<SelectGridItem>().GetSongData());
        for (int i = 0; i < MAX_STAGE_NUM; ++i) {
            if (isBoostStageDisp == 1 || isBoostStageDisp == 2) {
                loadData[i].GetComponent<SelectGridItem>().LPMagnificationUpdete(GameStateManager.g_boostMagnification);
            } else {
                loadData[i].GetComponent<SelectGridItem>().LPMagnificationUpdete(1);
            }
        }
    }

    private IEnumerator BoostBtnStatusChange(BoostWindowAnimStatus status) {
        // Slides the boost window in or out only on a real state change. After starting the out
        // animation, it waits for it to end and hides the window only if no in request arrived in
        // the meantime; such a request sets the status to eInWindow and keeps the window shown.
        if (m_boostBtnWindowAnim == null) yield break;
        switch (status) {
            case BoostWindowAnimStatus.eInWindow:
                switch (m_boostStatus) {
                    case BoostWindowAnimStatus.eInWindow:
                        break;
                    case BoostWindowAnimStatus.eNone:
                    case BoostWindowAnimStatus.eOutWindow:
                        m_boostStatus = BoostWindowAnimStatus.eInWindow;
                        m_boostBtnWindow.SetActive(true);
                        m_boostBtnWindowAnim.Play("music_boost_window_in");
                        break;
                }
                break;
            case BoostWindowAnimStatus.eOutWindow:
                switch (m_boostStatus) {
                    case BoostWindowAnimStatus.eNone:
                        m_boostStatus = BoostWindowAnimStatus.eOutWindow;
                        m_boostBtnWindow.SetActive(false);
                        break;
                    case BoostWindowAnimStatus.eOutWindow:
                        break;
                    case BoostWindowAnimStatus.eInWindow:
                        m_boostStatus = BoostWindowAnimStatus.eOutWindow;
                        m_boostBtnWindowAnim.Play("music_boost_window_out");
                        while (m_boostBtnWindowAnim.isPlaying) yield return null;   // 途中で再生されてたらフラグ的に消さない
                        if (m_boostStatus == BoostWindowAnimStatus.eOutWindow) m_boostBtnWindow.SetActive(false);
                        break;
                }
                break;
            default:
                break;
        }
    }

    public void KeyOperation()
    {
    }
}
