/*
 * Runs the lesson page as a per-frame state machine with two enums. m_mainStep moves each phase
 * through group sync, load request, load wait, the interactive main phase and an end phase. m_step
 * names the screen: menu, base list, parameter screen, partner list, performance, skill slot,
 * sort, detail view or shop. Button handlers such as PressDecide, PressReturn and the three lesson
 * selectors change both enums and toggle the matching m_stepUIRootObjects entry. Server results
 * from Lesson_NW_Manager are read only once IsAccessEnd reports completion. Picks in m_selectInfo
 * are mirrored into the DoubleSortWindow's m_unitIndex so the icon lists show them.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// レッスンページをコントロールするクラス
/// </summary>
public class LessonManager : MonoBehaviour {
    /// <summary>
    /// 進化レッスン選択中かどうか
    /// </summary>
    public bool m_isSpecialLesson = false;
    /// <summary>
    /// スキルレッスンの場合のflag
    /// </summary>
    public bool m_isSkillLesson = false;

    /// <summary>
    /// 現在のレッスンの状態
    /// </summary>
    public eLESSON_STEP m_step;
    /// <summary>
    /// 管理の状態
    /// </summary>
    public eGAME_STEP m_mainStep = eGAME_STEP.eSTEP_GROUPCHANGE;
    /// <summary>
    /// レッスンで使うオブジェクト群
    /// </summary>
    public GameObject[] m_stepUIRootObjects = null;
    /// <summary>
    /// パラメータ（進化時オブジェクトと通常オブジェクトの切り替え用）
    /// </summary>
    public GameObject[] m_plusParameterObejcts = null;

    /// <summary>
    /// フェイスアイコンプレハブ
    /// </summary>
    public GameObject m_unitFaceItemPrefab = null;
    /// <summary>
    /// フェイスアイコン配置するオブジェクト
    /// </summary>
    public GameObject m_unitFaceItemPanel = null;
    /// <summary>
    /// Parent of the base character's face icons. Its children are destroyed before the rebuild
    /// after a lesson and in ReloadLesson. IconActiveSet searches it in every step except
    /// eSTEP_PARTNER.
    /// </summary>
    public GameObject m_baseFaceItemPanel = null;
    /// <summary>
    /// 表示する必要があるレッスン対象者のパラメータ
    /// </summary>
    private UnitParameter m_baseDispParameter = new UnitParameter();
    /// <summary>
    /// Backing list for the base icons. CreateMemberItem allocates it once with
    /// GameStateManager.MAX_CHARA_NUM entries. It is passed by ref to the sort window's SortStart
    /// and PageChange, so those calls may reorder or replace it. LongTapFaceItem clears isNew flags
    /// in it.
    /// </summary>
    private SortUnitParameter[] m_baseFaceInfo = null;

    /// <summary>
    /// パートナー選択所にアイコンキャラオブジェクト
    /// </summary>
    public GameObject[] m_partnerDispObjects = new GameObject[5];
    /// <summary>
    /// パートナーのパラメータ（パートナー選択画面のだけ）
    /// </summary>
    private UnitParameter[] m_partnerParameters = new UnitParameter[5];
    /// <summary>
    /// Backing list for the partner icons, built by CreatePartnerItem in the same way as
    /// m_baseFaceInfo and handed by ref to the sort window with the partner pager.
    /// </summary>
    private SortUnitParameter[] m_partnerFaceInfo = null;
    /// <summary>
    /// パートナーの現在のパラメータ
    /// </summary>
    public SortUnitParameter[] m_partnerInfo = new SortUnitParameter[5];
    /// <summary>
    /// パートナー選択画面の名前やパラメータのオブジェクト
    /// </summary>
    public GameObject m_parameterTextObject = null;
    /// <summary>
    /// 詳細画面のステータスオブジェクト
    /// </summary>
    public GameObject[] m_detailTextObjects = null;
    /// <summary>
    /// 詳細画面のハート表示のオブジェクト
    /// </summary>
    public GameObject[] m_UseHeartNum = null;
    /// <summary>
    /// 詳細画面
    /// </summary>
    public GameObject m_detailObject = null;
    /// <summary>
    /// 黒丸
    /// </summary>
    public GameObject m_modelObject = null;
    /// <summary>
    /// 特定の場面でのみ表示するモデル
    /// </summary>
    public GameObject m_modelRoot = null;

    /// <summary>
    /// 選んだキャラ情報
    /// </summary>
    public SortUnitParameter[] m_selectInfo = new SortUnitParameter[5];

    /// <summary>
    /// 選択中のキャラのインデックス
    /// </summary>
    public int m_changeNum = 0;
    /// <summary>
    /// 上昇予定の素質
    /// </summary>
    public int m_upPerformanceNum = 0;
    /// <summary>
    /// 上昇予定のメンタル
    /// </summary>
    public int m_upMentalNum = 0;
    /// <summary>
    /// 消費するハート
    /// </summary>
    public float m_useHeartNum = 0;
    /// <summary>
    /// 詳細用変数　モデル位置を直接入れたいだけなのです
    /// </summary>
    private Vector3 m_modelPosition = new Vector3(-0.85f, -1.25f, 1.0f);
    /// <summary>
    /// 詳細用変数　モデル位置を直接入れたいだけなのです
    /// </summary>
    private Vector3 m_modelDirectionPosition = new Vector3(0.15f, -1.15f, 1.0f);

    /// <summary>
    /// パートナー選択で複数選択かどうか
    /// </summary>
    public bool m_isMultiSelect = false;

    /// <summary>
    /// ボタンエフェクト用3Dカメラ
    /// </summary>
    public Camera m_MainCamera = null;
    /// <summary>
    /// ボタンエフェクト用2Dカメラ
    /// </summary>
    public Camera m_2DCamera = null;

    /// <summary>
    /// マルチピック用ボタンのオブジェクト
    /// </summary>
    public GameObject m_multiSelectButton = null;
    /// <summary>
    /// アニメーション時のタイム保存用
    /// </summary>
    public float m_time = 0;

    /// <summary>
    /// 左のソート用ウィンドゥ
    /// </summary>
    public GameObject m_sortWindow = null;
    /// <summary>
    /// 基準にするキャラのスクロール
    /// </summary>
    public GameObject m_baseScroll = null;
    /// <summary>
    /// パートナーのスクロール
    /// </summary>
    public GameObject m_partnerScroll = null;
    /// <summary>
    /// 右下の決定ボタン
    /// </summary>
    public GameObject m_decideButton = null;
    /// <summary>
    /// 右下の戻るボタン
    /// </summary>
    public GameObject m_returnButton = null;
    /// <summary>
    /// 上の横長ボタンのオブジェクト群（共通修正による修正）
    /// </summary>
    public GameObject m_commonTopR = null;
    //上の横長ボタンでもTOPボタンがある方
    public GameObject m_commonTop = null;
    /// <summary>
    /// 下の横長ボタン
    /// </summary>
    public GameObject m_commonBottom = null;
    /// <summary>
    /// 下の横長ボタンで右
    /// </summary>
    public GameObject m_commonBottomR = null;
    /// <summary>
    /// Real start button. ParameterUpdate activates this one or the dummy below, according to
    /// CanLesson, and never both.
    /// </summary>
    public GameObject m_LessonStartButton = null;
    public GameObject m_LessonStartDummyButton = null;
    /// <summary>
    /// ソートボタンの表示用
    /// </summary>
    public GameObject[] m_SortButtonLabel = null;
    /// <summary>
    /// 詳細画面で上昇する時に表示される赤い矢印
    /// </summary>
    public GameObject[] m_DeteilArrow = null;
    /// <summary>
    /// 最大5まであるスターの表示
    /// </summary>
    public GameObject[] m_starts = null;
    /// <summary>
    /// Background stars. ParameterUpdate activates element i only when evoNum is greater than i, so
    /// evoNum 3 shows elements 0 to 2.
    /// </summary>
    public GameObject[] m_startsBG = null;
    /// <summary>
    /// パートナー選択の成長ゲージ
    /// </summary>
    public GameObject m_baseGrowthGauge = null;
    /// <summary>
    /// レッスンするキャラの立ち絵
    /// </summary>
    public GameObject m_baseStand = null;
    /// <summary>
    /// レッスンキャラのカラー表示
    /// </summary>
    public GameObject m_baseAttr = null;
    /// <summary>
    /// メンバーのイメージ選択前(SKEとHKTで表示は同じだが、SKEかHKT選択中かどうかを判定しなければならないので、内部では分けておく)
    /// </summary>
    public GameObject[] m_menuMemberImage = null;
    /// <summary>
    /// Menu variants. m_menuUI[m_menu_id] is placed in the eSTEP_VAL slot of m_stepUIRootObjects by
    /// Start and again by the menu load.
    /// </summary>
    public GameObject[] m_menuUI = null;
    /// <summary>
    /// Index into m_menuUI and m_menuMemberImage. The menu load sets it to 1 when the server
    /// returns at least one skill lesson entry, and to 0 when the list is null or empty.
    /// </summary>
    public int m_menu_id = 0;
    /// <summary>
    /// 進化レッスン用
    /// </summary>
    public GameObject m_isSpecialLessonObj = null;
    /// <summary>
    /// レッスン可能レッスン用
    /// </summary>
    public GameObject m_CanLessonObj = null;
    /// <summary>
    /// スキルスロット用キャラステンド
    /// </summary>
    public GameObject m_standObj = null;
    /// <summary>
    /// Start reads its local position once into m_modelDirectionPosition, the model spot used while
    /// a lesson performance plays.
    /// </summary>
    public GameObject m_effStandObj = null;
    /// <summary>
    /// Holds the UIAnchor whose side is switched to Left on the parameter screen and to Center
    /// during performances.
    /// </summary>
    public GameObject m_modelAnchorObj = null;
    /// <summary>
    /// キャラクターがいない時用の表示
    /// </summary>
    public GameObject m_noMemberObj = null;
    //ハートサポートキャラがいる時オブジェクト
    public GameObject m_heartSupoprtObj = null;
    /// <summary>
    /// Set by CanLesson and PushUseItemLesson when the hearts needed exceed
    /// GameStateManager.g_heartNum. ParameterUpdate shows m_heartSupoprtObj from it right after
    /// calling CanLesson.
    /// </summary>
    public bool m_isLessHeart = false;
    /// <summary>
    /// 表示してる数値
    /// </summary>
    public int m_animationGrowth = 0;
    /// <summary>
    /// たまに数値バグる対策用
    /// </summary>
    public bool m_bAnimationInit = false;

    /// <summary>
    /// エフェクト管理用のCRI動画を再生する
    /// </summary>
    CriMovie m_movie = null;
    /// <summary>
    /// エフェクト管理用のCRI動画を入れる
    /// </summary>
    GameObject m_movieObj = null;
    /// <summary>
    /// エフェクト管理用のCRI動画を入れた時のインスタンス
    /// </summary>
    GameObject m_movieInsObj = null;
    /// <summary>
    /// 点滅カウント
    /// </summary>
    int m_blinkCount = 0;
    /// <summary>
    /// 上に変化させる
    /// </summary>
    bool m_bUpBlink = false;
    /// <summary>
    /// 次ページへ
    /// </summary>
    bool m_pushNext = false;
    /// <summary>
    /// 前ページへ
    /// </summary>
    bool m_pushPrev = false;
    /// <summary>
    /// ベースの前ページボタン
    /// </summary>
    public GameObject m_prevButton = null;
    /// <summary>
    /// ベースの次ページボタン
    /// </summary>
    public GameObject m_nextButton = null;
    /// <summary>
    /// ベースのページ数ラベル
    /// </summary>
    public GameObject m_pageLabel = null;
    /// <summary>
    /// パートナーの前ページボタン
    /// </summary>
    public GameObject m_prevButtonPtn = null;
    /// <summary>
    /// パートナーの次ページボタン
    /// </summary>
    public GameObject m_nextButtonPtn = null;
    /// <summary>
    /// パートナーのページ数ラベル
    /// </summary>
    public GameObject m_pageLabelPtn = null;

    /// <summary>
    /// Detail window opened by a long tap on a face icon. PressReturn hides it again from the
    /// eSTEP_DETEIL_* steps.
    /// </summary>
    public GameObject m_longtapCharaDeteil = null;

    /// <summary>
    /// 通常レッスン画面のBG
    /// </summary>
    public GameObject m_normalLessonBG = null;
    /// <summary>
    /// 進化レッスン画面のBG
    /// </summary>
    public GameObject m_specialLessonBG = null;
    /// <summary>
    /// 交換レッスン画面のBG
    /// </summary>
    public GameObject m_skillLessonBG = null;
    /// <summary>
    /// レッスンの背景のアトラスファイル配列(今のところベースはSKE
    /// </summary>
    public UIAtlas[] m_lessonBgAtlasList = null;

    /// <summary>
    /// グループ変更ボタン
    /// </summary>
    public GameObject m_groupChangeManager = null;
    /// <summary>
    /// Root of the group-change screen. OnGroupChange shows it, and CloseGroupChange hides it
    /// together with m_groupChangeManager.
    /// </summary>
    public GameObject m_groupChangeUI = null;
    /// <summary>
    /// Button that opens the group change. While g_DispChangeGroupBtn is true, Update shows it in
    /// every phase except eSTEP_GROUPSELECT.
    /// </summary>
    public GameObject m_groupChangeButton = null;
    // フラグ管理
    private bool m_PermitDispGroupBtn = false;

    // レッスンするキャラのID一時保存用
    private int m_modelMemberId = 0;                    // メンバーのID

    /// <summary>
    /// Stored together with the member id above and the accessory id below, then passed as one
    /// triple to CharacterDeteilWindow.LoadMemberModel.
    /// </summary>
    private int m_modelVariationId = 0;                 // メンバーのバリエーションID

    /// <summary>
    /// Accessory id for that model load. It comes from the base parameters or from the post-lesson
    /// parameters, depending on the lesson kind.
    /// </summary>
    private int m_modelAccessoryId = 0;

    /// <summary>
    /// Stone price of the skill lesson as picked by CurrentyCheak. It stays 0 when only a ticket
    /// price applies.
    /// </summary>
    public int m_SkillChangeStoneNum = 0;
    /// <summary>
    /// Tickets held for the skill lesson, copied from the server entry by CurrentyCheak and reset
    /// to 0 at the start of each check.
    /// </summary>
    public int m_skillticketnum = 0;
    /// <summary>
    /// Ticket name, inserted into the confirmation popup text by PressDecide.
    /// </summary>
    public string m_skillticketname = "";
    /// <summary>
    /// Tickets consumed per skill lesson. It starts at 1 and is overwritten only when CurrentyCheak
    /// takes a ticket branch.
    /// </summary>
    public int m_skillticketprice = 1;
    /// <summary>
    /// Currency picked by CurrentyCheak. It is eNone until a branch there matches, and it keeps its
    /// previous value when no branch matches on a later check.
    /// </summary>
    private currencyType m_currencyType = currencyType.eNone;
    /// <summary>
    /// Shop prefab, instantiated from eSTEP_KAKIN_YESNO_WAIT when the popup answer is 1.
    /// </summary>
    public GameObject m_shopPref;
    /// <summary>
    /// Live shop instance. eSTEP_SHOPING_WAIT destroys it once it has deactivated itself, then
    /// clears this reference.
    /// </summary>
    private GameObject m_shopObjectInstance;

    /// <summary>
    /// Skill list panel opened by LessonSkillListBtnClick. While it is active, return on the
    /// parameter screen only closes it, and a confirmed skill lesson closes it before the slot.
    /// </summary>
    public GameObject m_skillList = null;
    /// <summary>
    /// Objects shown for normal and evolve lessons. The three lesson selectors set each one to the
    /// inverse of m_isSkillLesson.
    /// </summary>
    public GameObject[] m_LessonSelectObj = null;
    /// <summary>
    /// Objects shown only for the skill lesson. The selectors set each one to m_isSkillLesson.
    /// </summary>
    public GameObject[] m_skillLessonSelectObj = null;
    /// <summary>
    /// Currency panels: element 0 for the stone cases, element 1 for the charge-stone cases. The
    /// parameter screen shows one and hides the other.
    /// </summary>
    public GameObject[] m_skillLessonCurrencyObj = null;
    /// <summary>
    /// Single-sprite prices: element 0 for stones, element 1 for charge-stone prices below 10.
    /// </summary>
    public UISprite[] m_skillLessonStoneNumSprite = null;
    /// <summary>
    /// Digit sprites for charge-stone prices of 10 or more, filled from the last digit: element 0
    /// takes the ones digit.
    /// </summary>
    public UISprite[] m_skillStoneNumDoubleDigit = null;
    /// <summary>
    /// Container of the multi-digit sprites. It is active only while the charge-stone price is 10
    /// or more.
    /// </summary>
    public GameObject m_skillStoneNumDoubleDigitObj = null;
    /// <summary>
    /// Current balance labels, with element 0 for stones and element 1 for charge stones.
    /// </summary>
    public UILabel[] m_lesson_otoisi_now = null;
    /// <summary>
    /// Balance-after-payment labels, indexed the same way. They show the plain difference, which is
    /// negative when the balance is short.
    /// </summary>
    public UILabel[] m_lesson_otoisi_aftor = null;
    /// <summary>
    /// Current skill text of the base character on the parameter screen.
    /// </summary>
    public UILabel m_skill_info = null;
    /// <summary>
    /// Description of the first skill lesson entry, filled during the menu load.
    /// </summary>
    public UILabel m_skillLesson_info = null;
    /// <summary>
    /// Skill lesson entries from the server. Only element 0 is read, for the menu text and by
    /// CurrentyCheak.
    /// </summary>
    public stSkillLessonPageInfo[] m_skillLessonList = null;

    /// <summary>
    /// Panel that asks whether to keep or replace the skill. The end of the skill performance shows
    /// it; ChangeNewSkillYes and ChangeNewSkillNo hide it.
    /// </summary>
    public GameObject m_skill_view = null;
    /// <summary>
    /// Name of the skill rolled by the slot, taken from the post-lesson parameters.
    /// </summary>
    public UILabel m_nextSkill_name = null;
    /// <summary>
    /// Detail text of that rolled skill.
    /// </summary>
    public UILabel m_nextSkill_info = null;
    /// <summary>
    /// Set when a skill lesson result is left. It makes eSTEP_SKILL_LESSON_CHEAK wait for the
    /// pending request, and then route back into the lesson instead of to the menu.
    /// </summary>
    public bool m_skilllesson_end = false;
    /// <summary>
    /// Slot performance. eSTEP_SLOT waits until its m_step reaches eSTEP_END, then sets it to
    /// eSTEP_DELETE.
    /// </summary>
    public SkillSlot m_slot = null;
    /// <summary>
    /// Skill candidates for the base character, filled when the RequestSkillList sent from
    /// PressDecide completes. CanLesson treats null as not ready.
    /// </summary>
    public stSkillDataInfo[] m_skillListInfo = null;

    /// <summary>
    /// Indicators shown when the balance covers the price, indexed like m_skillLessonCurrencyObj.
    /// </summary>
    public GameObject[] m_slot_otoisi_info = null;
    /// <summary>
    /// Indicators shown when the balance is short. Each is always set to the inverse of the
    /// matching element above.
    /// </summary>
    public GameObject[] m_slot_lack_otoisi_info = null;

    /// <summary>
    /// Disabled skill lesson button, shown when CanLesson fails after the partner list loads.
    /// </summary>
    public GameObject m_skill_btn_off = null;

    /// <summary>
    /// スキルチェンジ選択した時？
    /// </summary>
    private bool m_skillchangeYesFlag = false;

    /// <summary>
    /// First evolve item from the server. When the server lists none, the evolve load sets m_itemId
    /// to 0, which hides every item control.
    /// </summary>
    private EvolveItem m_item;
    /// <summary>
    /// True after the item popup is raised. The evolve start then sends m_item.m_itemId; a popup
    /// answer of 0 on the parameter screen clears it.
    /// </summary>
    private bool m_useItemFlg = false;
    /// <summary>
    /// Item button. The evolve load enables its collider and swaps its sprite according to item
    /// count, growth and hearts.
    /// </summary>
    public GameObject m_UseItemBtnObj = null;
    public UISprite m_UseItemBtnSprite = null;
    /// <summary>
    /// Owned item count label, written as the count followed by a counter suffix.
    /// </summary>
    public UILabel m_CanUseItemNumLabel = null;
    public UILabel m_CanUseItemNameLabel = null;
    public UILabel m_NeedItemLabel = null;
    public UILabel m_NeedItemNumLabel = null;
    /// <summary>
    /// Item information window, shown and hidden together with the item labels.
    /// </summary>
    public GameObject m_CanUseItemWindow = null;

    /// <summary>
    /// Menu buttons. Outside the tutorial the menu load enables all of them; the tutorial stages
    /// enable only the one found by name.
    /// </summary>
    public BoxCollider[] m_otherMenuButtonCollider = null;

    /// <summary>
    /// マークのプレハブ
    /// </summary>
    public GameObject m_markPrefab;
    /// <summary>
    /// チュートリアルアイコン群
    /// </summary>
    public GameObject[] m_tutorialIcom = null;
    /// <summary>
    /// Partner slot buttons. In tutorial stage 35 every slot from index 1 on loses its collider.
    /// </summary>
    public GameObject[] m_charaFaseSelect = null;
    /// <summary>
    /// Backgrounds of those slot buttons, turned gray together with the colliders.
    /// </summary>
    public UISprite[] m_charaFaseSelectBgSprite = null;

    /// <summary>
    /// Sort and paging buttons, whose colliders Start disables in tutorial stages 35 and 38.
    /// </summary>
    public GameObject[] m_sortbtn = null;
    /// <summary>
    /// Common header component. It is used to disable the header menu button in the tutorial and to
    /// send CloseButtonMessage before the slot starts.
    /// </summary>
    public Common m_common = null;

    /// <summary>
    /// Point bonus icon prefab. It is instantiated at most once, under m_pointIconPlace, when
    /// GetPointBonusSkillLesson returns a non-zero bonus.
    /// </summary>
    public GameObject m_pointIconPrefab = null;
    /// <summary>
    /// Parent that receives the bonus icon at zero local position and unit scale.
    /// </summary>
    public GameObject m_pointIconPlace = null;
    /// <summary>
    /// Current bonus icon. It is destroyed when the bonus becomes 0 or when a normal or evolve base
    /// list loads.
    /// </summary>
    private GameObject m_pointIcon = null;

    //グループ変更後の再読込の種別
    enum EReloadType
    {
        /// <summary>
        /// Return to the lesson-kind menu.
        /// </summary>
        eTypeSelect,    //何を選ぶか
        /// <summary>
        /// Return to the normal lesson base list.
        /// </summary>
        eNormal,        //通常
        /// <summary>
        /// Return to the evolve lesson base list.
        /// </summary>
        eSpecial,       //進化
        /// <summary>
        /// Return to the skill lesson base list.
        /// </summary>
        eSkillChange    //スキルチェンジ
    }
    /// <summary>
    /// Target screen after a group change, recorded by OnGroupChange and read by CloseGroupChange
    /// and ReloadLesson. It keeps its previous value when the panel opens from any other screen.
    /// </summary>
    LessonManager.EReloadType m_type;

    //スキルレッスンで消費する通貨の種別
    enum currencyType
    {
        /// <summary>
        /// Initial value. None of the switches that build the currency panels or popups has a case
        /// for it, so nothing currency-related is shown.
        /// </summary>
        eNone = -1,
        /// <summary>
        /// Set when the primary or secondary currency code is 1.
        /// </summary>
        eStone = 0,                 //石
        /// <summary>
        /// Set when the primary or secondary currency code is 60.
        /// </summary>
        eChargeStone = 1,           //有償石
        /// <summary>
        /// Ticket only. The parameter screen's currency switches skip it, so no stone panel is
        /// shown.
        /// </summary>
        eTicket = 2,                //チケット
        /// <summary>
        /// Tickets when enough are held, otherwise the stone price from the secondary entry.
        /// </summary>
        eTicketNextStone = 3,       //チケットの次に石
        /// <summary>
        /// Tickets when enough are held, otherwise the charge-stone price from the secondary entry.
        /// </summary>
        eTicketNextChargeStone = 4  //チケットの次に有償石
    }

    /// <summary>
    /// 初期化
    /// </summary>
	void Start()
    {
        // Sets the header and the default bottom text. The base list load writes the same bottom
        // text again each time it runs.
        GameStateManager.SetPageTitle("レッスン");
        GameStateManager.SetBottomMessage(SystemGlobalText.Instance.GetText(0, 219));

        // Puts the menu variant for the current m_menu_id into the eSTEP_VAL slot, so every later
        // SetActive on that index reaches the right menu.
        m_stepUIRootObjects[(int)(eLESSON_STEP.eSTEP_VAL)] = m_menuUI[m_menu_id];

        // Single-pick mode is the default. Only MultiSelect turns multi-pick mode on.
        m_isMultiSelect = false;
        // The first load checks the skill lesson list, so the menu variant is known before the
        // menu is shown.
        m_step = eLESSON_STEP.eSTEP_SKILL_LESSON_CHEAK;
        m_decideButton.SetActive(false);
        // The user name is filled only when an object named "name" exists in the scene.
        if (GameObject.Find("name"))
        {
            GameObject.Find("name").GetComponent<UILabel>().text = GameStateManager.g_userName;
        }

        // Update starts with a group sync request. No lesson data is requested until that sync
        // ends.
        m_mainStep = eGAME_STEP.eSTEP_GROUPCHANGE;

        // Builds the character sort items once, before any list is created.
        m_sortWindow.GetComponent<DoubleSortWindow>().CreateCharaSortItems();      // #CHARA_SORT

        // Starts the sort window in normal lesson mode and hands it both label pairs and both
        // pagers, base first and partner second. Later SortStart and PageChange calls pass the
        // matching set explicitly.
        m_sortWindow.GetComponent<DoubleSortWindow>().InitSetting(SortSceneType.eLesson);
        m_sortWindow.GetComponent<DoubleSortWindow>().SetSortText(m_SortButtonLabel[0].GetComponent<UILabel>());
        m_sortWindow.GetComponent<DoubleSortWindow>().SetFilterText(m_SortButtonLabel[1].GetComponent<UILabel>());
        m_sortWindow.GetComponent<DoubleSortWindow>().SetSortText(m_SortButtonLabel[2].GetComponent<UILabel>());
        m_sortWindow.GetComponent<DoubleSortWindow>().SetFilterText(m_SortButtonLabel[3].GetComponent<UILabel>());
        m_sortWindow.GetComponent<DoubleSortWindow>().PageObjInit(m_prevButton, m_nextButton, m_pageLabel);
        m_sortWindow.GetComponent<DoubleSortWindow>().PageObjInit(m_prevButtonPtn, m_nextButtonPtn, m_pageLabelPtn);
        // The icon prefab targets the base scroll first. CreatePartnerItem later points it at the
        // partner scroll.
        m_sortWindow.GetComponent<DoubleSortWindow>().SetIconPrefab(m_unitFaceItemPrefab, this.gameObject, m_baseScroll.GetComponent<UIDraggablePanel>());
        // Spot for the parameter screen: the stand object's local position raised by 10 on y,
        // replacing the field initializer. Example: a stand at (x, 20, z) gives (x, 30, z).
        m_modelPosition = m_standObj.transform.localPosition;
        m_modelPosition.y += 10;
        // The performance spot is taken from m_effStandObj without change.
        m_modelDirectionPosition = m_effStandObj.transform.localPosition;

        //レッスン画像を入れておく
        gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo(m_CanLessonObj.GetComponent<UITexture>(), DataBase.GetLessonImage(), true);
        //接尾辞入りのレッスンパートナー画像を貼っておく
        string[] narabi1 = { "", "_albetor", "_telrevio", "_telnora", "" };
        // Index into the suffix array above. Index 0 selects the unsuffixed sprite names.
        int narabi1Index = 0;
        int MemberImgnum = 0;
        // Maps the selected group to a suffix index and an atlas index: PRIDELOR (0, 0), ALBETOR
        // (1, 0), TELREVIO (2, 1), TELNORA (3, 1). Any other value keeps (0, 0). ReloadLesson
        // repeats this mapping.
        switch (GameStateManager.g_selectedGroup)
        {
            case SELECTED_GROUP.SELECTED_GROUP_PRIDELOR:
                narabi1Index = 0;
                MemberImgnum = 0;
                break;
            case SELECTED_GROUP.SELECTED_GROUP_ALBETOR:
                narabi1Index = 1;
                MemberImgnum = 0;
                break;
            case SELECTED_GROUP.SELECTED_GROUP_TELREVIO:
                narabi1Index = 2;
                MemberImgnum = 1;
                break;
            case SELECTED_GROUP.SELECTED_GROUP_TELNORA:
                narabi1Index = 3;
                MemberImgnum = 1;
                break;
            default:
                break;
        }

        // Normal and evolve backgrounds change both atlas and sprite name; the skill background
        // changes only its sprite name. Example: TELREVIO gives atlas 1 and the sprite
        // "lesson_bg_03_telrevio".
        m_normalLessonBG.GetComponent<UISprite>().atlas = m_lessonBgAtlasList[MemberImgnum];
        m_specialLessonBG.GetComponent<UISprite>().atlas = m_lessonBgAtlasList[MemberImgnum];
        m_normalLessonBG.GetComponent<UISprite>().spriteName = "lesson_bg_03" + narabi1[narabi1Index];
        m_specialLessonBG.GetComponent<UISprite>().spriteName = "lesson_bg_05" + narabi1[narabi1Index];
        m_skillLessonBG.GetComponent<UISprite>().spriteName = "lesson_bg_06" + narabi1[narabi1Index];

        // Snapshot of whether the group button may be shown. Update toggles g_DispChangeGroupBtn
        // only when this snapshot was true.
        m_PermitDispGroupBtn = GameStateManager.g_DispChangeGroupBtn;
        // The item button keeps its normal color when disabled, so its state shows only through
        // the sprite swap done in the evolve load.
        m_UseItemBtnObj.GetComponent<UIButton>().disabledColor = m_UseItemBtnObj.GetComponent<UIButton>().defaultColor;

        // Hides every step UI. Each load phase activates the root of its own step.
        foreach (GameObject go in m_stepUIRootObjects)
        {
            go.SetActive(false);
        }

        // ここで選択しているメンバーを初期化
        m_sortWindow.GetComponent<DoubleSortWindow>().m_unitIndex = new int[m_selectInfo.Length];
        // Marks every pick slot empty and sets each matching sort-window id to -1, the same
        // convention SetSelectMember uses.
        for ( int i = 0 ; i < m_selectInfo.Length ; i++ )
        {
            m_selectInfo[i].Reset();
            m_sortWindow.GetComponent<DoubleSortWindow>().m_unitIndex[i] = -1;
        }
        //チュートリアル
        if (GameStateManager.g_tutorial == 35 ||
            GameStateManager.g_tutorial == 38)
        {
            //チュートリアルの1つ目と2つ目の時のみ、ページ切り替え等のコリジョンを切る
            foreach (GameObject go in m_sortbtn)
            {
                // Only the sort and paging buttons are touched here. Each must carry a
                // BoxCollider.
                go.GetComponent<BoxCollider>().enabled = false;
            }
            // Also blocks the header menu button and the collider named LP_Button_02 found among
            // the common object's colliders.
            m_common.m_menuButtonOBject.GetComponent<BoxCollider>().enabled = false;

            var objs = m_common.gameObject.GetAllCommponent<BoxCollider>();
            var objsT = objs.Find(x => x.name == "LP_Button_02").GetComponent<BoxCollider>();
            if (objsT != null)
            {
                objsT.enabled = false;
            }
            //common.prefab内の下ボタンを切る
            m_returnButton.GetComponent<BoxCollider>().enabled = false;
            // Return and multi-select stay blocked until LongTapFaceItem re-enables the return
            // collider.
            m_multiSelectButton.GetComponent<BoxCollider>().enabled = false;
        }

    }
    /// <summary>
    /// リリース処理
    /// </summary>
    void OnDestroy()
    {
        // Releases model assets loaded for this page. The same call also runs after each page
        // change and after each sort.
        AssetBundleCtrl.sInstance.UnloadModelData();
    }

	/// <summary>
	/// Runs one step of the state machine per frame. Group button visibility is handled first, then
	/// a switch on m_mainStep with a nested switch on m_step. Most branches only advance
	/// m_mainStep, so one screen load spans several frames.
	/// </summary>
	void Update () {
        // In the main phase, hides the group button on the parameter screen and shows it again on
        // the base list. This runs only when the snapshot from Start allowed the button.
        if (m_PermitDispGroupBtn == true && m_mainStep == eGAME_STEP.eSTEP_MAIN && m_step == eLESSON_STEP.eSTEP_PARAM)
        {
            GameStateManager.g_DispChangeGroupBtn = false;
        }
        else if (m_PermitDispGroupBtn == true && m_mainStep == eGAME_STEP.eSTEP_MAIN && m_step == eLESSON_STEP.eSTEP_BASE)
        {
            GameStateManager.g_DispChangeGroupBtn = true;
        }
        // While the flag is false, the button's active state is left as it was.
        if (GameStateManager.g_DispChangeGroupBtn == true)
        {
            if (m_mainStep == eGAME_STEP.eSTEP_GROUPSELECT)
            {
                m_groupChangeButton.SetActive(false);
            }
            else
            {
                m_groupChangeButton.SetActive(true);
            }
        }
        switch (m_mainStep)
        {
            case eGAME_STEP.eSTEP_GROUPCHANGE:
                {
                    // Sends the group sync and moves to the wait phase in the same frame.
                    GroupChange_NW_Manager.GetInst().RequestAccsessChangeGroupFirst();
                    m_mainStep = eGAME_STEP.eSTEP_GROUPCHANGEWAIT;
                }
                break;
            case eGAME_STEP.eSTEP_GROUPCHANGEWAIT:
                {
                    if (GroupChange_NW_Manager.GetInst().IsAccessEnd() == true)
                    {
                        // Goes to LOAD with whatever m_step is current: the skill lesson check
                        // after Start, or the menu or base list after ReloadLesson.
                        m_mainStep = eGAME_STEP.eSTEP_LOAD;
                    }
                }
                break;
            case eGAME_STEP.eSTEP_LOAD:
                {
                    switch (m_step)
                    {
                        // ベース起飛選択中
                        case eLESSON_STEP.eSTEP_VAL:
                            {
                                GameStateManager.SetBottomMessage(SystemGlobalText.Instance.GetText(0, 219));
                                // Picks the menu variant from the server's skill lesson list. A
                                // non-empty list selects variant 1, shows the first entry's
                                // description and fixes the currency through CurrentyCheak. A null
                                // or empty list selects variant 0.
                                m_skillLessonList = Lesson_NW_Manager.GetInst().GetSkillLessonList();
                                if (m_skillLessonList != null )
                                {
                                    if (m_skillLessonList.Length > 0)
                                    {
                                        m_menu_id = 1;
                                        m_skillLesson_info.text = m_skillLessonList[0].m_description;
                                        CurrentyCheak();
                                    }
                                    else
                                    {
                                        m_menu_id = 0;
                                    }
                                }
                                else
                                {
                                    m_menu_id = 0;
                                }

                                // Each image load adds a new AttachAssetBundleTexture component to
                                // this object and hands it the target texture. Here that is the
                                // member image of the chosen variant.
                                gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo(m_menuMemberImage[m_menu_id].GetComponent<UITexture>(), DataBase.GetMemberCont(GameStateManager.g_oshimenId, GameStateManager.g_oshimenPictureId), true);



                                // Re-slots the eSTEP_VAL root, because m_menu_id may have just
                                // changed.
                                m_stepUIRootObjects[(int)(eLESSON_STEP.eSTEP_VAL)] = m_menuUI[m_menu_id];
                                m_modelRoot.SetActive(false);

                                //チュートリアルを進めさせる
                                if (GameStateManager.g_tutorial != 35 && GameStateManager.g_tutorial != 38)
                                {
                                    m_mainStep = eGAME_STEP.eSTEP_MAIN;
                                    foreach (BoxCollider bc in m_otherMenuButtonCollider)
                                    {
                                        bc.enabled = true;
                                    }
                                }
                                else
                                {
                                    // Stage 35 enables only the button named other_menu_btn01 and
                                    // drops a mark under its tutorial_mark_in children. It then
                                    // goes to LOADWAIT, which waits for a popup answer of 0 or
                                    // more.
                                    if (GameStateManager.g_tutorial == 35)
                                    {
                                        //チュートリアル、通常レッスン開始
                                        TutorialManager.Instance.StartTutorial(eTUTORIAL_STEP.N_LESSON);
                                        //通常レッスンのボタンのみタッチ可能
                                        foreach (BoxCollider bc in m_otherMenuButtonCollider)
                                        {
                                            if (bc.name == "other_menu_btn01")
                                            {
                                                bc.enabled = true;
                                                //チュートリアルのマーク作成
                                                List<GameObject> objs = new List<GameObject>(bc.gameObject.GetChildren());
                                                foreach (GameObject go in objs)
                                                {
                                                    if (go.name == "tutorial_mark_in")
                                                    {
                                                        // The mark is parented with zero local position and
                                                        // unit scale, so it sits exactly on its anchor.
                                                        GameObject tmk = Instantiate(m_markPrefab, Vector3.zero, Quaternion.identity) as GameObject;
                                                        tmk.transform.parent = go.transform;
                                                        tmk.transform.localPosition = Vector3.zero;
                                                        tmk.transform.localScale = Vector3.one;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                bc.enabled = false;
                                            }
                                        }
                                        m_stepUIRootObjects[(int)(m_step)].SetActive(true);
                                        // Moves to the phase after LOAD. The break leaves the step
                                        // switch and skips the generic activation below, which
                                        // already happened here.
                                        m_mainStep = (eGAME_STEP)(((int)m_mainStep) + 1);
                                        break;
                                    }
                                    else
                                    {
                                        //チュートリアル、スキルレッスン開始
                                        TutorialManager.Instance.StartTutorial(eTUTORIAL_STEP.S_LESSON_FRONT);
                                        // Stage 38 enables only other_menu_btn02 and adds its
                                        // mark. It destroys the marks under the other buttons'
                                        // tutorial_mark_in children.
                                        foreach (BoxCollider bc in m_otherMenuButtonCollider)
                                        {
                                            if (bc.name == "other_menu_btn02")
                                            {
                                                bc.enabled = true;
                                                List<GameObject> objs = new List<GameObject>(bc.gameObject.GetChildren());
                                                foreach (GameObject go in objs)
                                                {
                                                    if (go.name == "tutorial_mark_in")
                                                    {
                                                        GameObject tmk = Instantiate(m_markPrefab, Vector3.zero, Quaternion.identity) as GameObject;
                                                        tmk.transform.parent = go.transform;
                                                        tmk.transform.localPosition = Vector3.zero;
                                                        tmk.transform.localScale = Vector3.one;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                bc.enabled = false;
                                                //スキルレッスン以外のマークを外す
                                                List<GameObject> objs = new List<GameObject>(bc.gameObject.GetChildren());
                                                foreach (GameObject go in objs)
                                                {
                                                    if (go.name == "tutorial_mark_in")
                                                    {
                                                        foreach (GameObject ch in go.GetChildren())
                                                        {
                                                            Destroy(ch);
                                                        }
                                                    }
                                                }
                                            }
                                        }

                                        m_stepUIRootObjects[(int)(m_step)].SetActive(true);
                                        // Stays in LOAD with the description step, which returns
                                        // to the menu in LOADWAIT once the popup answers 1.
                                        m_step = eLESSON_STEP.eSTEP_TUTORIAL_LESSON_DESCRIPTION;
                                        break;
                                    }
                                }
                                // Non-tutorial path: shows the chosen menu.
                                m_stepUIRootObjects[(int)(m_step)].SetActive(true);
                                break;
                            }
                        // ベース選択待機中
                        case eLESSON_STEP.eSTEP_BASE:
                            {
                                // Base list load. Each lesson kind requests its own member list;
                                // only the skill lesson keeps the point bonus icon and may start
                                // its first-time tutorial.
                                GameStateManager.SetBottomMessage(SystemGlobalText.Instance.GetText(0, 219));
                                if (m_isSpecialLesson == true)
                                {
                                    if (m_pointIcon != null)
                                    {
                                        Destroy(m_pointIcon);
                                    }
                                    // Evolve lessons use a separate member list, read back in
                                    // LOADWAIT through GetMemberInfoList.
                                    Lesson_NW_Manager.GetInst().RequestEvolveMemberList();
                                }
                                else if (m_isSkillLesson == true)
                                {
                                    GameStateManager.SetBottomMessage(SystemGlobalText.Instance.GetText(0, 293));
                                    // The PlayerPrefs key SKILL_LESSON records that the skill
                                    // lesson tutorial was seen. LOADWAIT writes it once a popup
                                    // answer of 0 or more arrives.
                                    if (!PlayerPrefs.HasKey("SKILL_LESSON"))
                                    {
                                        //スキルレッスンのチュートリアル開始
                                        TutorialManager.Instance.StartTutorial(eTUTORIAL_STEP.SKILL_LESSON);
                                    }
                                    if ((m_pointIconPrefab != null) || (m_pointIconPlace != null))
                                    {
                                        // A bonus of 0 removes any existing icon. A non-zero bonus
                                        // creates the icon once and re-initializes it on every
                                        // load. Example: bonus 3 with no icon yet instantiates it
                                        // and calls Init(3, false).
                                        int bonusPoint = Lesson_NW_Manager.GetInst().GetPointBonusSkillLesson();
                                        if (bonusPoint == 0)
                                        {
                                            if (m_pointIcon != null)
                                            {
                                                Destroy(m_pointIcon);
                                            }
                                        }
                                        else
                                        {
                                            if (m_pointIcon == null)
                                            {
                                                m_pointIcon = Instantiate(m_pointIconPrefab) as GameObject;
                                                m_pointIcon.transform.parent = m_pointIconPlace.transform;
                                                m_pointIcon.transform.localPosition = Vector3.zero;
                                                m_pointIcon.transform.localScale = Vector3.one;
                                            }
                                            m_pointIcon.GetComponent<PointBonusIcon>().Init(bonusPoint, false);
                                        }
                                    }
                                    Lesson_NW_Manager.GetInst().RequestMemberList();
                                }
                                else
                                {
                                    if (m_pointIcon != null)
                                    {
                                        Destroy(m_pointIcon);
                                    }
                                    Lesson_NW_Manager.GetInst().RequestMemberList();
                                }
                                // Every lesson kind advances to LOADWAIT in the same frame as its
                                // request.
                                m_mainStep = (eGAME_STEP)(((int)m_mainStep) + 1);
                            }
                            break;
                        //スキルチェンジ
                        case eLESSON_STEP.eSTEP_PARAM:
                            {
                                // For a skill lesson, stays in LOAD until the skill list requested
                                // by PressDecide has arrived. It then caches the list for
                                // CanLesson and the skill list panel.
                                if (m_isSkillLesson == true)
                                {
                                    if (Lesson_NW_Manager.GetInst().IsAccessEnd())
                                    {
                                        m_skillListInfo = Lesson_NW_Manager.GetInst().GetSkillList();
                                    }
                                    else
                                    {
                                        break;
                                    }
                                }
                                // Shows the base character's model, left-anchored at
                                // m_modelPosition with size 1000, together with its skill text.
                                m_modelObject.GetComponent<ModelObjectManager>().SetModelNum(m_baseDispParameter.id, m_baseDispParameter.kind, m_baseDispParameter.accessory, 1.0f);
                                m_skill_info.text = DataBase.GetSkillDeteil(m_baseDispParameter);
                                m_modelAnchorObj.GetComponent<UIAnchor>().side = UIAnchor.Side.Left;
                                float m_size = 1000f;
                                m_modelObject.GetComponent<HomeModelItem>().SetSize(m_size);
                                m_modelObject.GetComponent<HomeModelItem>().Set1stPos(m_modelPosition);
                                // Clears all five partner slots and their display objects, so the
                                // screen opens with no partners.
                                for (int i = 0; i < 5; ++i)
                                {
                                    m_partnerDispObjects[i].GetComponent<LessonPartnerData>().Reset();
                                    m_partnerInfo[i].Reset();
                                }

                                if (m_isSpecialLesson == true)
                                {
                                    Lesson_NW_Manager.GetInst().RequestEvolvePartnerList(m_baseDispParameter.originalId);
                                }
                                else if (m_isSkillLesson == true)
                                {
                                    // slotflg records whether the balance covers the price and
                                    // drives the enough/short indicators. Example: 50 stones at
                                    // price 30 shows 50 and 20 with the enough indicator; at price
                                    // 60 it shows 50 and -10 with the short indicator.
                                    bool slotflg = true;
                                    // eTicket and eNone match no case here, so neither currency
                                    // panel changes for a ticket-only lesson.
                                    switch (m_currencyType)
                                    {
                                        case currencyType.eStone:
                                        case currencyType.eTicketNextStone:
                                            m_skillLessonCurrencyObj[0].SetActive(true);
                                            m_skillLessonCurrencyObj[1].SetActive(false);
                                            m_lesson_otoisi_now[0].text = GameStateManager.g_stoneNum.ToString();
                                            m_lesson_otoisi_aftor[0].text = (GameStateManager.g_stoneNum - m_SkillChangeStoneNum).ToString();
                                            if ((GameStateManager.g_stoneNum - m_SkillChangeStoneNum) < 0)
                                            {
                                                slotflg = false;
                                            }
                                            // The sprite name is built straight from the price:
                                            // price 5 gives "lesson_top_num05".
                                            m_skillLessonStoneNumSprite[0].spriteName = ("lesson_top_num0" + m_SkillChangeStoneNum);
                                            m_slot_otoisi_info[0].SetActive(slotflg);
                                            m_slot_lack_otoisi_info[0].SetActive(!slotflg);

                                            break;
                                        case currencyType.eChargeStone:
                                        case currencyType.eTicketNextChargeStone:
                                            m_skillLessonCurrencyObj[0].SetActive(false);
                                            m_skillLessonCurrencyObj[1].SetActive(true);
                                            m_lesson_otoisi_now[1].text = GameStateManager.g_PayStoneNum.ToString();
                                            m_lesson_otoisi_aftor[1].text = (GameStateManager.g_PayStoneNum - m_SkillChangeStoneNum).ToString();
                                            if ((GameStateManager.g_PayStoneNum - m_SkillChangeStoneNum) < 0)
                                            {
                                                slotflg = false;
                                            }
                                            // Charge-stone prices below 10 use one sprite; larger
                                            // prices use the multi-digit container, written from
                                            // the last digit. Example: 12 puts "lesson_top_num02"
                                            // in element 0 and "lesson_top_num01" in element 1.
                                            // Digits beyond the array length are skipped.
                                            if (m_SkillChangeStoneNum < 10)
                                            {
                                                m_skillStoneNumDoubleDigitObj.SetActive(false);
                                                m_skillLessonStoneNumSprite[1].gameObject.SetActive(true);
                                                m_skillLessonStoneNumSprite[1].spriteName = ("lesson_top_num0" + m_SkillChangeStoneNum);
                                            }
                                            else
                                            {
                                                m_skillStoneNumDoubleDigitObj.SetActive(true);
                                                m_skillLessonStoneNumSprite[1].gameObject.SetActive(false);
                                                string numstr = m_SkillChangeStoneNum.ToString();
                                                for (int i = 0; i <= numstr.Length - 1; i++)
                                                {
                                                    char n = numstr[numstr.Length - 1 - i];
                                                    if (m_skillStoneNumDoubleDigit.Length > i)
                                                    {
                                                        m_skillStoneNumDoubleDigit[i].spriteName = ("lesson_top_num0" + n);
                                                    }

                                                }
                                            }
                                            m_slot_otoisi_info[1].SetActive(slotflg);
                                            m_slot_lack_otoisi_info[1].SetActive(!slotflg);
                                            break;
                                    }
                                    // Skill and normal lessons request the same partner list.
                                    // Evolve lessons request the evolve partner list above.
                                    Lesson_NW_Manager.GetInst().RequestPartnerList(m_baseDispParameter.originalId);
                                }
                                else
                                {
                                    Lesson_NW_Manager.GetInst().RequestPartnerList(m_baseDispParameter.originalId);
                                }
                                m_mainStep = (eGAME_STEP)(((int)m_mainStep) + 1);
                            }
                            break;
                        case eLESSON_STEP.eSTEP_PARTNER:
                            {
                                // The partner list screen has nothing of its own to load, so this
                                // step passes straight through.
                                m_mainStep = (eGAME_STEP)(((int)m_mainStep) + 1);
                            }
                            break;
                        case eLESSON_STEP.eSTEP_MULTI:
                            {
                                // The multi-select screen also passes straight through.
                                m_mainStep = (eGAME_STEP)(((int)m_mainStep) + 1);
                            }
                            break;
                        // 通常レッスン演出中
                        case eLESSON_STEP.eSTEP_NORMAL_DIRECTION:
                            {
                                // Normal lesson start: turns the model, copies each filled partner
                                // slot into m_partnerParameters, sends the lesson request with the
                                // base originalId, plays the lesson sound and moves to LOADWAIT.
                                m_modelObject.GetComponent<ModelObjectManager>().SetAnimation(ModelObjectManager.MODELANIMATIONTYPE.e_TURN);
                                for (int i = 0; i < m_partnerParameters.Length; ++i)
                                {
                                    if (m_partnerInfo[i].isNoData == false)
                                    {
                                        m_partnerParameters[i] = m_partnerInfo[i].Parameter;
                                    }
                                }
                                Lesson_NW_Manager.GetInst().RequestStartLesson(m_baseDispParameter.originalId, m_partnerParameters);
                                SoundManager.Instance.PlaySE(EnSE.SE_LESSON);
                                m_mainStep = (eGAME_STEP)(((int)m_mainStep) + 1);
                            }
                            break;
                        // 進化レッスン演出中
                        case eLESSON_STEP.eSTEP_SPECIAL_DIRECTION:
                            {
                                // Evolve lesson start. Partner parameters come from each display
                                // object's LessonPartnerData, since CreateEvolveItem filled those
                                // instead of m_partnerInfo.
                                m_modelObject.GetComponent<ModelObjectManager>().SetAnimation(ModelObjectManager.MODELANIMATIONTYPE.e_TURN);
                                for (int i = 0; i < m_partnerDispObjects.Length; ++i)
                                {
                                    if (m_partnerDispObjects[i] != null )
                                    {
                                        m_partnerParameters[i] = m_partnerDispObjects[i].GetComponent<LessonPartnerData>().m_param;
                                    }
                                }
                                // Sends item id 0 unless PushUseItemLesson raised the item popup
                                // and the flag is still set.
                                int itemId = m_useItemFlg ? m_item.m_itemId : 0;
                                Lesson_NW_Manager.GetInst().RequestStartSpecialLesson(m_baseDispParameter.originalId, m_partnerParameters, itemId);
                                m_mainStep = (eGAME_STEP)(((int)m_mainStep) + 1);
                            }
                            break;
                        case eLESSON_STEP.eSTEP_SLOT:
                            {
                                // Skill change start: sends only the base originalId. The lot id
                                // was already registered by CurrentyCheak.
                                Lesson_NW_Manager.GetInst().RequestStartSkillChangeLesson(m_baseDispParameter.originalId);
                                m_mainStep = (eGAME_STEP)(((int)m_mainStep) + 1);
                            }
                            break;
                        case eLESSON_STEP.eSTEP_SKILLCHANGE_DIRECTION:
                            {
                                // Skill change performance: turns the model, moves it to the
                                // centered performance spot and hides the detail window.
                                m_modelObject.GetComponent<ModelObjectManager>().SetAnimation(ModelObjectManager.MODELANIMATIONTYPE.e_TURN);
                                m_stepUIRootObjects[(int)(m_step)].SetActive(true);
                                m_modelObject.GetComponent<HomeModelItem>().Set1stPos(m_modelDirectionPosition);
                                m_detailObject.SetActive(false);
                                m_modelAnchorObj.GetComponent<UIAnchor>().side = UIAnchor.Side.Center;

                                m_mainStep = (eGAME_STEP)(((int)m_mainStep) + 1);
                            }
                            break;

                        // After a lesson the member list is requested again. Skill and normal
                        // lessons share the ordinary list.
                        case eLESSON_STEP.eSTEP_END_LIST_UPDATE:
                            {
                                if (m_isSpecialLesson == true)
                                {
                                    Lesson_NW_Manager.GetInst().RequestEvolveMemberList();
                                }
                                else if (m_isSkillLesson == true)
                                {
                                    Lesson_NW_Manager.GetInst().RequestMemberList();
                                }
                                else
                                {
                                    Lesson_NW_Manager.GetInst().RequestMemberList();
                                }
                                m_mainStep = (eGAME_STEP)(((int)m_mainStep) + 1);
                            }
                            break;
                        //スキルレッスンのチェック
                        case eLESSON_STEP.eSTEP_SKILL_LESSON_CHEAK:
                            {
                                // On first entry the skill lesson list is requested at once. After
                                // a finished skill lesson it waits until the pending
                                // keep-or-replace request has ended.
                                if ((m_skilllesson_end == true && Lesson_NW_Manager.GetInst().IsAccessEnd() == true) || m_skilllesson_end == false)
                                {
                                    Lesson_NW_Manager.GetInst().RequestSkillLessonList();
                                    m_mainStep = (eGAME_STEP)(((int)m_mainStep) + 1);
                                }
                            }
                            break;

                        //skilllチュートリアルテキスト
                        case eLESSON_STEP.eSTEP_TUTORIAL_LESSON_DESCRIPTION:
                            {
                                // Waits for the tutorial popup to report 1, starts the S_LESSON
                                // tutorial in stage 38, then returns to the menu in LOADWAIT.
                                if (PopUpManager.Instance.IsPopUpData() == 1)
                                {
                                    if (GameStateManager.g_tutorial == 38)
                                    {
                                        TutorialManager.Instance.StartTutorial(eTUTORIAL_STEP.S_LESSON);
                                    }
                                    m_step = eLESSON_STEP.eSTEP_VAL;
                                    m_mainStep = (eGAME_STEP)(((int)m_mainStep) + 1);
                                }
                                break;
                            }

                        // These steps have no load work; they act only in the main phase.
                        case eLESSON_STEP.eSTEP_END_PARAM_UPDATE:
                            {
                            }
                            break;
                        case eLESSON_STEP.eSTEP_KAKIN_YESNO_WAIT:
                            {
                                break;
                            }
                        case eLESSON_STEP.eSTEP_SHOPING_WAIT:
                            {
                                break;
                            }
                    }
                }
                break;
            case eGAME_STEP.eSTEP_LOADWAIT:
                {
                    switch (m_step)
                    {
                        // ベース起飛選択中
                        case eLESSON_STEP.eSTEP_VAL:
                            {
                                // The menu waits here for a popup answer of 0 or more. This phase
                                // is reached only on the tutorial paths, since the other path goes
                                // straight to MAIN.
                                if ( PopUpManager.Instance.m_returnData >= 0)
                                {
                                    m_mainStep = (eGAME_STEP)(((int)m_mainStep) + 1);
                                }
                            }
                            break;
                        // ベース選択中
                        case eLESSON_STEP.eSTEP_BASE:
                            {
                                // Once the list request ends, shows the base screen and builds its
                                // icons. A skill lesson also waits until its tutorial has been
                                // seen.
                                if (Lesson_NW_Manager.GetInst().IsAccessEnd())
                                {
                                    m_stepUIRootObjects[(int)(m_step)].SetActive(true);
                                    if (m_isSpecialLesson == true)
                                    {
                                        CreateMemberItem(Lesson_NW_Manager.GetInst().GetMemberInfoList());
                                    }
                                    else if (m_isSkillLesson == true)
                                    {
                                        // An answer of 0 or more stores the SKILL_LESSON key. With
                                        // no answer and no key yet, the break keeps this step
                                        // waiting while the root stays visible.
                                        if ( PopUpManager.Instance.m_returnData >= 0 )
                                        {
                                            PlayerPrefs.SetInt("SKILL_LESSON", 1);
                                        }
                                        //スキルレッスンのチュートリアルを見てなければ止める
                                        else if (!PlayerPrefs.HasKey("SKILL_LESSON"))
                                        {
                                            break;
                                        }
                                        // Skill and normal lessons build the list from the
                                        // player's own character data rather than a server list.
                                        CreateMemberItem(GameStateManager.g_MyCharaData);
                                    }
                                    else
                                    {
                                        CreateMemberItem(GameStateManager.g_MyCharaData);
                                    }
                                    m_mainStep = (eGAME_STEP)(((int)m_mainStep) + 1);
                                }
                            }
                            break;
                        // パラメータ表示中
                        case eLESSON_STEP.eSTEP_PARAM:
                            {
                                // Once partner data has arrived, shows the parameter screen and
                                // builds either the evolve partner slots or the partner icon list.
                                if (Lesson_NW_Manager.GetInst().IsAccessEnd())
                                {
                                    m_stepUIRootObjects[(int)(m_step)].SetActive(true);
                                    if (m_isSpecialLesson == true)
                                    {
                                        // Evolve partner slots are filled from the server list,
                                        // each with the count at the same index.
                                        CreateEvolveItem(Lesson_NW_Manager.GetInst().GetPartnerInfoList(), Lesson_NW_Manager.GetInst().GetEvolvePartnerCountList());
                                        m_useItemFlg = false;
                                        // Uses the first evolve item. When there is none, it
                                        // clears m_item so that m_itemId 0 hides the item controls
                                        // below.
                                        if (Lesson_NW_Manager.GetInst().GetEvolveItem().Length > 0)
                                        {
                                            m_item = Lesson_NW_Manager.GetInst().GetEvolveItem()[0];
                                        }
                                        else
                                        {
                                            m_item.m_itemId = 0;
                                            m_item.m_itemName = string.Empty;
                                            m_item.m_itemCount = 0;
                                            m_item.m_consumeItemCount = 0;
                                        }
                                        if (m_item.m_itemId == 0)
                                        {
                                            m_UseItemBtnObj.SetActive(false);
                                            m_CanUseItemWindow.SetActive(false);
                                            m_CanUseItemNumLabel.gameObject.SetActive(false);
                                            m_CanUseItemNameLabel.gameObject.SetActive(false);
                                            m_NeedItemNumLabel.gameObject.SetActive(false);
                                            m_NeedItemLabel.gameObject.SetActive(false);
                                        }
                                        else
                                        {
                                            m_CanUseItemNameLabel.text = m_item.m_itemName;
                                            m_CanUseItemNumLabel.text = m_item.m_itemCount.ToString() + "個";
                                            m_NeedItemNumLabel.text = m_item.m_consumeItemCount.ToString() + "個";

                                            // The item button is enabled only when the owned count
                                            // covers the required count, base growth is at least
                                            // 100 and the base lessonHeart does not exceed the
                                            // player's hearts. Example: 2 owned and 3 required
                                            // shows the off sprite without a collider.
                                            if (m_item.m_itemCount >= m_item.m_consumeItemCount
                                                && m_baseDispParameter.growth_average >= 100
                                                && m_baseDispParameter.lessonHeart <= GameStateManager.g_heartNum)
                                            {
                                                m_UseItemBtnSprite.spriteName = "lesson_btn_item";
                                                m_UseItemBtnObj.GetComponent<BoxCollider>().enabled = true;
                                            }
                                            else
                                            {
                                                m_UseItemBtnSprite.spriteName = "lesson_btn_item_off";
                                                m_UseItemBtnObj.GetComponent<BoxCollider>().enabled = false;
                                            }
                                            m_UseItemBtnObj.SetActive(true);
                                            m_CanUseItemWindow.SetActive(true);
                                            m_CanUseItemNumLabel.gameObject.SetActive(true);
                                            m_CanUseItemNameLabel.gameObject.SetActive(true);
                                            m_NeedItemNumLabel.gameObject.SetActive(true);
                                            m_NeedItemLabel.gameObject.SetActive(true);
                                        }
                                    }
                                    else
                                    {
                                        // Normal and skill lessons never show the item controls.
                                        m_UseItemBtnObj.SetActive(false);
                                        m_CanUseItemWindow.SetActive(false);
                                        m_CanUseItemNumLabel.gameObject.SetActive(false);
                                        m_CanUseItemNameLabel.gameObject.SetActive(false);
                                        m_NeedItemNumLabel.gameObject.SetActive(false);
                                        m_NeedItemLabel.gameObject.SetActive(false);
                                        if (m_isSkillLesson == true)
                                        {
                                            // Shows the disabled skill button when CanLesson
                                            // fails, which for a skill lesson means the skill list
                                            // is still null.
                                            bool skilllessonflag = CanLesson();
                                            m_skill_btn_off.SetActive(!skilllessonflag);
                                        }
                                        CreatePartnerItem(Lesson_NW_Manager.GetInst().GetPartnerInfoList());
                                    }
                                    // Refreshes the numbers and shows the model. It clears any
                                    // stale popup answer so the main phase does not treat it as a
                                    // confirmation, then enters MAIN.
                                    ParameterUpdate();
                                    m_modelRoot.SetActive(true);
                                    PopUpManager.Instance.m_returnData = -1;
                                    m_mainStep = (eGAME_STEP)(((int)m_mainStep) + 1);
                                }
                            }
                            break;
                        case eLESSON_STEP.eSTEP_PARTNER:
                            {
                                // Partner list screens only wait for any outstanding request
                                // before entering MAIN.
                                if (Lesson_NW_Manager.GetInst().IsAccessEnd())
                                {
                                    m_mainStep = (eGAME_STEP)(((int)m_mainStep) + 1);
                                }
                            }
                            break;
                        case eLESSON_STEP.eSTEP_MULTI:
                            {
                                if (Lesson_NW_Manager.GetInst().IsAccessEnd())
                                {
                                    m_mainStep = (eGAME_STEP)(((int)m_mainStep) + 1);
                                }
                            }
                            break;
                        // 通常レッスン演出中
                        case eLESSON_STEP.eSTEP_NORMAL_DIRECTION:
                            {
                                // When the lesson request ends, sends a tracking event and enters
                                // MAIN. It fills the detail window with pre-lesson values for the
                                // count-up and restarts the 4-second timer.
                                if (Lesson_NW_Manager.GetInst().IsAccessEnd())
                                {
                                    Tracking.Send(ETrackActionType.eLESSON);
                                    m_mainStep = (eGAME_STEP)(((int)m_mainStep) + 1);
                                    AnimateDetailInit();
                                    m_time = 0;
                                }
                            }
                            break;
                        // 進化レッスン演出中
                        case eLESSON_STEP.eSTEP_SPECIAL_DIRECTION:
                            {
                                if (Lesson_NW_Manager.GetInst().IsAccessEnd())
                                {
                                    // Evolve results go straight into the detail window from the
                                    // post-lesson parameters, without the count-up animation.
                                    Tracking.Send(ETrackActionType.eLESSON);
                                    m_mainStep = (eGAME_STEP)(((int)m_mainStep) + 1);
                                    DetailUpdate();
                                    m_time = 0;
                                }
                            }
                            break;
                        case eLESSON_STEP.eSTEP_SLOT:
                            {
                                if (Lesson_NW_Manager.GetInst().IsAccessEnd())
                                {
                                    // Slot setup: the post-lesson parameters carry the rolled
                                    // skill, which is handed to the slot with the cached candidate
                                    // list and shown in the next-skill labels.
                                    UnitParameter after_u_p = Lesson_NW_Manager.GetInst().GetAfterParam();
                                    m_slot.gameObject.SetActive(true);
                                    m_slot.SetData(after_u_p, m_baseDispParameter.originalId, m_skillListInfo);
                                    m_nextSkill_info.text = DataBase.GetSkillDeteil(after_u_p);
                                    m_nextSkill_name.text = DataBase.GetSkillName(after_u_p);
                                    m_mainStep = (eGAME_STEP)(((int)m_mainStep) + 1);
                                }
                            }
                            break;
                        case eLESSON_STEP.eSTEP_SKILLCHANGE_DIRECTION:
                            {
                                // No request is pending here, so this step tracks and advances in
                                // a single frame.
                                Tracking.Send(ETrackActionType.eLESSON);
                                m_mainStep = (eGAME_STEP)(((int)m_mainStep) + 1);
                            }
                            break;

                        case eLESSON_STEP.eSTEP_END_LIST_UPDATE:
                            {
                                if (Lesson_NW_Manager.GetInst().IsAccessEnd())
                                {
                                    // Destroys the old base icons and rebuilds them from the
                                    // refreshed list.
                                    foreach (GameObject go in m_baseFaceItemPanel.GetChildren())
                                    {
                                        Destroy(go);
                                    }

                                    if (m_isSpecialLesson == true)
                                    {
                                        CreateMemberItem(Lesson_NW_Manager.GetInst().GetMemberInfoList());
                                    }
                                    else
                                    {
                                        CreateMemberItem(GameStateManager.g_MyCharaData);
                                    }

                                    // Copies the results into the base parameters so the parameter
                                    // screen shows new values. Skill lessons skip the stat fields,
                                    // and skill fields are overwritten only when the server
                                    // returned non-zero values.
                                    UnitParameter after_u_p = Lesson_NW_Manager.GetInst().GetAfterParam();
                                    if (m_isSkillLesson == false )
                                    {
                                        m_baseDispParameter.perf = after_u_p.perf;
                                        m_baseDispParameter.ment = after_u_p.ment;
                                        m_baseDispParameter.growth_average = after_u_p.growth_average;
                                        m_baseDispParameter.lessonHeart = after_u_p.lessonHeart;
                                    }

                                    if (after_u_p.skillEffect != 0 && after_u_p.skillTrigger != 0)
                                    {
                                        m_baseDispParameter.skillEffect = after_u_p.skillEffect;
                                        m_baseDispParameter.skillTrigger = after_u_p.skillTrigger;
                                    }
                                    if (after_u_p.uniqSkilID != 0)
                                    {
                                        m_baseDispParameter.uniqSkilID = after_u_p.uniqSkilID;
                                    }

                                    //チュートリアル処理
                                    if (GameStateManager.g_tutorial == 35)
                                    {
                                        //チュートリアルの最後ならしゅりょうへ
                                        TutorialData tutorial = default(TutorialData);
                                        // In tutorial stage 35 it records the end of the normal
                                        // lesson and waits in LESSON_END_TUTORIAL instead of
                                        // returning to the parameter screen.
                                        tutorial.simpliyStep = ETutorialSimpliyStep.eEndNormalLesson;
                                        tutorial.type = ETutorialType.eSkip; 
                                        Title_NW_Manager.GetInst().SetTutorialStepAPI(tutorial);
                                        m_step = eLESSON_STEP.eSTEP_LESSON_END_TUTORIAL;
                                        m_mainStep = eGAME_STEP.eSTEP_MAIN;
                                        break;
                                    }

                                    // Otherwise it returns to the parameter screen for the same
                                    // base character, whose load fetches partners again.
                                    m_step = eLESSON_STEP.eSTEP_PARAM;
                                    m_mainStep = eGAME_STEP.eSTEP_LOAD;

                                }
                            }
                            break;
                        case eLESSON_STEP.eSTEP_SKILL_LESSON_CHEAK:
                            {
                                // When a finished skill lesson is being checked, it reloads the
                                // list, picks the currency again and refreshes the bonus icon. It
                                // then goes to the member-list refresh if the new skill was
                                // accepted, or to the parameter screen if not. The first check
                                // after Start goes to the menu.
                                if (Lesson_NW_Manager.GetInst().IsAccessEnd())
                                {
                                if (m_skilllesson_end == true)
                                {

                                        m_skillLessonList = Lesson_NW_Manager.GetInst().GetSkillLessonList();
                                        m_skilllesson_end = false;

                                        CurrentyCheak();
                                        if ((m_pointIconPrefab != null) || (m_pointIconPlace != null))
                                        {
                                            int bonusPoint = Lesson_NW_Manager.GetInst().GetPointBonusSkillLesson();
                                            if (bonusPoint == 0)
                                            {
                                                if (m_pointIcon != null)
                                                {
                                                    Destroy(m_pointIcon);
                                                }
                                            }
                                            else
                                            {
                                                if (m_pointIcon == null)
                                                {
                                                    m_pointIcon = Instantiate(m_pointIconPrefab) as GameObject;
                                                    m_pointIcon.transform.parent = m_pointIconPlace.transform;
                                                    m_pointIcon.transform.localPosition = Vector3.zero;
                                                    m_pointIcon.transform.localScale = Vector3.one;
                                                }
                                                m_pointIcon.GetComponent<PointBonusIcon>().Init(bonusPoint, false);
                                            }
                                        }

                                        // Consumes the yes flag so the next skill lesson begins
                                        // without it.
                                        if (m_skillchangeYesFlag == true)
                                        {
                                            m_skillchangeYesFlag = false;
                                            m_step = eLESSON_STEP.eSTEP_END_LIST_UPDATE;
                                        }
                                        else
                                        {
                                            m_step = eLESSON_STEP.eSTEP_PARAM;
                                        }
                                    }
                                    else
                                    {
                                        m_step = eLESSON_STEP.eSTEP_VAL;
                                    }

                                    // Every branch re-enters LOAD, so the chosen step runs its
                                    // load work next frame.
                                    m_mainStep = eGAME_STEP.eSTEP_LOAD;

                                }
                            }
                            break;
                        case eLESSON_STEP.eSTEP_END_PARAM_UPDATE:
                            {
                            }
                            break;
                        case eLESSON_STEP.eSTEP_KAKIN_YESNO_WAIT:
                            {
                                break;
                            }
                        case eLESSON_STEP.eSTEP_SHOPING_WAIT:
                            {
                                break;
                            }
                    }
                }
                break;
            case eGAME_STEP.eSTEP_MAIN:
                {
                    switch (m_step)
                    {
                        // ベース起飛選択中
                        case eLESSON_STEP.eSTEP_VAL:
                            {

                            }
                            break;
                        // ベース選択中
                        case eLESSON_STEP.eSTEP_BASE:
                            {
                                // Applies page buttons pressed since the last frame; if both were
                                // pressed, next wins. The flags are cleared every frame, so each
                                // press moves only one page.
                                if (m_pushNext == true)
                                {
                                    m_sortWindow.GetComponent<DoubleSortWindow>().PageChange(1, ref m_baseFaceInfo, m_baseScroll, m_baseFaceItemPanel, m_prevButton, m_nextButton, m_pageLabel);
                                    // Remembers the base page; PressReturn restores it with
                                    // GetPrevpageNum.
                                    m_sortWindow.GetComponent<DoubleSortWindow>().SetPrevpageNum();
                                }
                                else if (m_pushPrev == true)
                                {
                                    m_sortWindow.GetComponent<DoubleSortWindow>().PageChange(-1, ref m_baseFaceInfo, m_baseScroll, m_baseFaceItemPanel, m_prevButton, m_nextButton, m_pageLabel);
                                    m_sortWindow.GetComponent<DoubleSortWindow>().SetPrevpageNum();
                                }
                                if (m_pushNext == true || m_pushPrev == true)
                                {
                                    // Model assets are unloaded after any page change.
                                    AssetBundleCtrl.sInstance.UnloadModelData();
                                }
                                // In tutorial stages the decide hint icon follows whether a base
                                // is picked.
                                if (GameStateManager.g_tutorial == 35 || GameStateManager.g_tutorial == 38)
                                {
                                    m_tutorialIcom[3].SetActive(!m_selectInfo[0].isNoData);
                                }
                                m_pushNext = false;
                                m_pushPrev = false;
                            }
                            break;
                        // パラメータ表示中
                        case eLESSON_STEP.eSTEP_PARAM:
                            {
                                if (m_isSkillLesson == true)
                                {
                                    {
                                        // The skill currency panel is refreshed every frame with
                                        // the same rules as the load, so balances changed in the
                                        // shop show without a reload.
                                        bool slotflg = true;
                                        switch (m_currencyType)
                                        {
                                            case currencyType.eStone:
                                            case currencyType.eTicketNextStone:
                                                m_skillLessonCurrencyObj[0].SetActive(true);
                                                m_skillLessonCurrencyObj[1].SetActive(false);
                                                m_lesson_otoisi_now[0].text = GameStateManager.g_stoneNum.ToString();
                                                m_lesson_otoisi_aftor[0].text = (GameStateManager.g_stoneNum - m_SkillChangeStoneNum).ToString();
                                                if ((GameStateManager.g_stoneNum - m_SkillChangeStoneNum) < 0)
                                                {
                                                    slotflg = false;
                                                }
                                                m_skillLessonStoneNumSprite[0].spriteName = ("lesson_top_num0" + m_SkillChangeStoneNum);
                                                m_slot_otoisi_info[0].SetActive(slotflg);
                                                m_slot_lack_otoisi_info[0].SetActive(!slotflg);

                                                break;
                                            case currencyType.eChargeStone:
                                            case currencyType.eTicketNextChargeStone:
                                                m_skillLessonCurrencyObj[0].SetActive(false);
                                                m_skillLessonCurrencyObj[1].SetActive(true);
                                                m_lesson_otoisi_now[1].text = GameStateManager.g_PayStoneNum.ToString();
                                                m_lesson_otoisi_aftor[1].text = (GameStateManager.g_PayStoneNum - m_SkillChangeStoneNum).ToString();
                                                if ((GameStateManager.g_PayStoneNum - m_SkillChangeStoneNum) < 0)
                                                {
                                                    slotflg = false;
                                                }
                                                if (m_SkillChangeStoneNum < 10)
                                                {
                                                    m_skillStoneNumDoubleDigitObj.SetActive(false);
                                                    m_skillLessonStoneNumSprite[1].gameObject.SetActive(true);
                                                    m_skillLessonStoneNumSprite[1].spriteName = ("lesson_top_num0" + m_SkillChangeStoneNum);
                                                }
                                                else
                                                {
                                                    m_skillStoneNumDoubleDigitObj.SetActive(true);
                                                    m_skillLessonStoneNumSprite[1].gameObject.SetActive(false);
                                                    string numstr = m_SkillChangeStoneNum.ToString();
                                                    for (int i = 0; i <= numstr.Length - 1; i++)
                                                    {
                                                        char n = numstr[numstr.Length - 1 - i];
                                                        if (m_skillStoneNumDoubleDigit.Length > i)
                                                        {
                                                            m_skillStoneNumDoubleDigit[i].spriteName = ("lesson_top_num0" + n);
                                                        }

                                                    }
                                                }
                                                m_slot_otoisi_info[1].SetActive(slotflg);
                                                m_slot_lack_otoisi_info[1].SetActive(!slotflg);
                                                break;
                                        }
                                    }
                                }
                                // Tutorial stage 35 leaves only the first partner slot usable.
                                // Hint icon 2 shows while that slot is empty and icon 1 once it is
                                // filled.
                                if (GameStateManager.g_tutorial == 35)
                                {
                                    for (int d = 1; d < m_charaFaseSelect.Length; d++)
                                    {
                                        m_charaFaseSelect[d].GetComponent<BoxCollider>().enabled = false;
                                        m_charaFaseSelectBgSprite[d].color = Color.gray;
                                    }
                                    if (m_partnerInfo[0].isNoData)
                                    {
                                        m_tutorialIcom[0].SetActive(false);
                                        m_tutorialIcom[1].SetActive(false);
                                        m_tutorialIcom[2].SetActive(true);
                                    }
                                    else
                                    {
                                        m_tutorialIcom[0].SetActive(false);
                                        m_tutorialIcom[1].SetActive(true);
                                        m_tutorialIcom[2].SetActive(false);
                                    }
                                }
                                else if (GameStateManager.g_tutorial == 38)
                                {
                                    m_tutorialIcom[4].SetActive(true);
                                }
                                // Starts an idle animation whenever the previous animation has
                                // ended.
                                if (m_modelObject.GetComponent<ModelObjectManager>().m_modelIsPlaying == false &&
                                    m_modelObject.GetComponent<ModelObjectManager>().m_modelInfo.type == ModelObjectManager.NOWMODELTYPE.e_END)
                                {
                                    m_modelObject.GetComponent<ModelObjectManager>().SetAnimation(ModelObjectManager.MODELANIMATIONTYPE.e_HURAHURA);
                                }

                                // A positive popup answer confirms the lesson. Normal lessons go
                                // to the normal performance, skill lessons to the slot and evolve
                                // lessons to the evolve performance. Each branch resets the answer
                                // to -1 so it is read only once.
                                if (PopUpManager.Instance.m_returnData > 0)
                                {
                                    if (m_isSpecialLesson == false && m_isSkillLesson == false)
                                    {
                                        {
                                            // Hides the parameter screen and common bars, centers
                                            // the model at the performance spot and clears every
                                            // tutorial hint before the normal lesson request.
                                            PopUpManager.Instance.m_returnData = -1;
                                            m_stepUIRootObjects[(int)(m_step)].SetActive(false);
                                            m_mainStep = eGAME_STEP.eSTEP_LOAD;
                                            m_step = eLESSON_STEP.eSTEP_NORMAL_DIRECTION;
                                            m_commonTop.SetActive(false);
                                            m_commonTopR.SetActive(false);
                                            m_commonBottom.SetActive(false);
                                            m_commonBottomR.SetActive(false);
                                            m_returnButton.SetActive(false);
                                            m_stepUIRootObjects[(int)(m_step)].SetActive(true);
                                            m_modelObject.GetComponent<HomeModelItem>().Set1stPos(m_modelDirectionPosition);
                                            m_modelAnchorObj.GetComponent<UIAnchor>().side = UIAnchor.Side.Center;
                                            m_detailObject.SetActive(false);
                                            foreach (GameObject go in m_tutorialIcom)
                                            {
                                                go.SetActive(false);
                                            }
                                        }
                                    }

                                    else if (m_isSkillLesson == true)
                                    {
                                        PopUpManager.Instance.m_returnData = -1;
                                        // With stones short and no tickets held, a popup with text
                                        // 278 is shown and the step waits in KAKIN_YESNO_WAIT
                                        // instead of starting.
                                        if (m_currencyType == currencyType.eStone ||
                                           m_currencyType == currencyType.eTicketNextStone)
                                        {
                                            if (GameStateManager.g_stoneNum < m_SkillChangeStoneNum && m_skillticketnum == 0)
                                            {
                                                PopUpManager.Instance.Create(0, -1, false);
                                                PopUpManager.Instance.ChangeLabel(SystemGlobalText.Instance.GetText(0, 278));
                                                m_step = eLESSON_STEP.eSTEP_KAKIN_YESNO_WAIT;
                                                break;
                                            }
                                        }
                                        if (m_currencyType == currencyType.eChargeStone ||
                                            m_currencyType == currencyType.eTicketNextChargeStone)
                                        {
                                            if (GameStateManager.g_PayStoneNum < m_SkillChangeStoneNum && m_skillticketnum == 0)
                                            {
                                                PopUpManager.Instance.Create(0, -1, false);
                                                PopUpManager.Instance.ChangeLabel(SystemGlobalText.Instance.GetText(0, 278));
                                                m_step = eLESSON_STEP.eSTEP_KAKIN_YESNO_WAIT;
                                                break;
                                            }
                                        }
                                        // No slot starts when tickets do not cover the price, or
                                        // the ticket price is 0, while the stone price is also 0.
                                        // Example: 0 tickets, price 1 and stone price 0 stays on
                                        // the parameter screen.
                                        if ((m_skillticketnum < m_skillticketprice || m_skillticketprice == 0) && m_SkillChangeStoneNum == 0)
                                        {
                                            break;
                                        }
                                        m_stepUIRootObjects[(int)(m_step)].SetActive(false);
                                        // Closes the header menu and any open skill list, then
                                        // hides the model so only the slot is visible.
                                        m_common.SendMessage("CloseButtonMessage");
                                        if (m_skillList.activeSelf == true)
                                        {
                                            m_skillList.SetActive(false);
                                            m_modelRoot.SetActive(true);
                                        }
                                        m_mainStep = eGAME_STEP.eSTEP_LOAD;
                                        // The slot request is sent by the LOAD phase of eSTEP_SLOT
                                        // on the next frame.
                                        m_step = eLESSON_STEP.eSTEP_SLOT;
                                        m_commonTop.SetActive(false);
                                        m_commonTopR.SetActive(false);
                                        m_commonBottom.SetActive(false);
                                        m_commonBottomR.SetActive(false);
                                        m_returnButton.SetActive(false);
                                        m_modelObject.GetComponent<HomeModelItem>().Set1stPos(m_modelDirectionPosition);
                                        m_modelAnchorObj.GetComponent<UIAnchor>().side = UIAnchor.Side.Center;
                                        m_modelObject.gameObject.SetActive(false);
                                        m_slot.gameObject.SetActive(true);
                                    }
                                    else
                                    {
                                        // Evolve lessons take the remaining branch and start the
                                        // evolve performance with the same UI changes as the
                                        // normal one.
                                        PopUpManager.Instance.m_returnData = -1;
                                        m_stepUIRootObjects[(int)(m_step)].SetActive(false);
                                        m_mainStep = eGAME_STEP.eSTEP_LOAD;
                                        m_step = eLESSON_STEP.eSTEP_SPECIAL_DIRECTION;
                                        m_commonTop.SetActive(false);
                                        m_commonTopR.SetActive(false);
                                        m_commonBottom.SetActive(false);
                                        m_commonBottomR.SetActive(false);
                                        m_returnButton.SetActive(false);
                                        m_stepUIRootObjects[(int)(m_step)].SetActive(true);
                                        m_modelObject.GetComponent<HomeModelItem>().Set1stPos(m_modelDirectionPosition);
                                        m_detailObject.SetActive(false);
                                        m_modelAnchorObj.GetComponent<UIAnchor>().side = UIAnchor.Side.Center;
                                        m_tutorialIcom[4].SetActive(false);
                                    }
                                }
                                else if (PopUpManager.Instance.m_returnData == 0)
                                {
                                    m_useItemFlg = false;
                                }
                            }
                            break;
                        case eLESSON_STEP.eSTEP_PARTNER:
                            {
                                // Same paging as the base list, applied to the partner list
                                // without remembering the page.
                                if (m_pushNext == true)
                                {
                                    m_sortWindow.GetComponent<DoubleSortWindow>().PageChange(1, ref m_partnerFaceInfo, m_partnerScroll, m_unitFaceItemPanel, m_prevButtonPtn, m_nextButtonPtn, m_pageLabelPtn);
                                }
                                else if (m_pushPrev == true)
                                {
                                    m_sortWindow.GetComponent<DoubleSortWindow>().PageChange(-1, ref m_partnerFaceInfo, m_partnerScroll, m_unitFaceItemPanel, m_prevButtonPtn, m_nextButtonPtn, m_pageLabelPtn);
                                }
                                if (m_pushNext == true || m_pushPrev == true)
                                {
                                    AssetBundleCtrl.sInstance.UnloadModelData();
                                }
                                if (GameStateManager.g_tutorial == 35 || GameStateManager.g_tutorial == 38)
                                {
                                    m_tutorialIcom[3].SetActive(!m_selectInfo[0].isNoData);
                                }
                                m_pushNext = false;
                                m_pushPrev = false;
                            }
                            break;
                        case eLESSON_STEP.eSTEP_MULTI:
                            {
                                // Multi-select pages through the same partner list and pager as
                                // the single partner screen.
                                if (m_pushNext == true)
                                {
                                    m_sortWindow.GetComponent<DoubleSortWindow>().PageChange(1, ref m_partnerFaceInfo, m_partnerScroll, m_unitFaceItemPanel, m_prevButtonPtn, m_nextButtonPtn, m_pageLabelPtn);
                                }
                                else if (m_pushPrev == true)
                                {
                                    m_sortWindow.GetComponent<DoubleSortWindow>().PageChange(-1, ref m_partnerFaceInfo, m_partnerScroll, m_unitFaceItemPanel, m_prevButtonPtn, m_nextButtonPtn, m_pageLabelPtn);
                                }
                                if (m_pushNext == true || m_pushPrev == true)
                                {
                                    AssetBundleCtrl.sInstance.UnloadModelData();
                                }
                                m_pushNext = false;
                                m_pushPrev = false;
                            }
                            break;
                        // 通常レッスン演出中
                        case eLESSON_STEP.eSTEP_NORMAL_DIRECTION:
                            {
                                // The normal performance lasts 4 seconds of frame time, and a tap
                                // jumps the timer to the end. Example: at 60 frames per second it
                                // lasts about 240 frames.
                                if (m_time < 4.0f)
                                {
                                    if ( Input.GetMouseButtonDown(0) == true )
                                    {
                                        m_time = 4.0f;
                                    }
                                    m_time += Time.deltaTime;
                                }
                                else
                                {
                                    // Moves to END and plays the success or failure reaction
                                    // according to GetSuccessData. Success also plays the effect
                                    // movie when Application.HasProLicense is true, and the
                                    // instance is kept until END destroys it.
                                    m_mainStep = (eGAME_STEP)(((int)m_mainStep) + 1);
                                    //成功か失敗かで処理分岐
                                    if (Lesson_NW_Manager.GetInst().GetSuccessData() > 0)
                                    {
                                        m_modelObject.GetComponent<ModelObjectManager>().SetAnimation(ModelObjectManager.MODELANIMATIONTYPE.e_JUMP);
                                        SoundManager.Instance.PlaySE(EnSE.NormalLessonSuccess);
                                        m_movieInsObj = null;
                                        if (Application.HasProLicense() == true)
                                        {
                                            if (m_movieObj == null)
                                            {
                                                m_movieObj = Resources.Load("CRI/Movie/EffectMovie") as GameObject;
                                            }
                                            m_movieInsObj = Instantiate(m_movieObj) as GameObject;

                                            m_movie = m_movieInsObj.GetComponent<CriMovie>();
                                            m_movie.SetEndAutoDestroy(false);
                                            m_movie.Play(CriMovie.EMovieType.eMOVIE_EXCELLENT);
                                        }
                                    }
                                    else
                                    {
                                        m_modelObject.GetComponent<ModelObjectManager>().SetAnimation(ModelObjectManager.MODELANIMATIONTYPE.e_KOBUSHI);
                                        SoundManager.Instance.PlaySE(EnSE.NormalLesson);
                                    }
                                }
                            }
                            break;
                        // 進化レッスン演出中
                        case eLESSON_STEP.eSTEP_SPECIAL_DIRECTION:
                            {
                                // The evolve performance uses the same 4-second timer but has no
                                // tap skip.
                                if (m_time < 4.0f)
                                {
                                    m_time += Time.deltaTime;
                                }
                                else
                                {
                                    m_mainStep = (eGAME_STEP)(((int)m_mainStep) + 1);
                                    m_modelObject.GetComponent<ModelObjectManager>().SetAnimation(ModelObjectManager.MODELANIMATIONTYPE.e_KOBUSHI);
                                    SoundManager.Instance.PlaySE(EnSE.SpecialLesson);
                                }
                            }
                            break;
                        case eLESSON_STEP.eSTEP_SLOT:
                            {
                                // When the slot reports eSTEP_END, marks it for deletion, shows
                                // the model again and starts the skill change performance from its
                                // LOAD phase.
                                if (m_slot.m_step == SkillSlot.e_STEP.eSTEP_END)
                                {
                                    m_slot.m_step = SkillSlot.e_STEP.eSTEP_DELETE;

                                    m_step = eLESSON_STEP.eSTEP_SKILLCHANGE_DIRECTION;
                                    m_mainStep = eGAME_STEP.eSTEP_LOAD;
                                    m_stepUIRootObjects[(int)(m_step)].SetActive(true);
                                    m_modelObject.gameObject.SetActive(true);
                                }
                            }
                            break;
                        // スキルチェンジ演出中
                        case eLESSON_STEP.eSTEP_SKILLCHANGE_DIRECTION:
                            {
                                // The skill change performance uses the same 4-second timer
                                // without a tap skip.
                                if (m_time < 4.0f)
                                {
                                    m_time += Time.deltaTime;
                                }
                                else
                                {
                                    m_mainStep = (eGAME_STEP)(((int)m_mainStep) + 1);
                                    m_modelObject.GetComponent<ModelObjectManager>().SetAnimation(ModelObjectManager.MODELANIMATIONTYPE.e_KOBUSHI);
                                    SoundManager.Instance.PlaySE(EnSE.SpecialLesson);
                                }
                            }
                            break;
                        case eLESSON_STEP.eSTEP_SORT_BASE:
                        case eLESSON_STEP.eSTEP_SORT_PARTNER:
                        case eLESSON_STEP.eSTEP_SORT_MULTI:
                            {
                                // Once the sort window has closed itself, returns to the list it
                                // came from and re-sorts that list with its own pager and labels.
                                // It then unloads model assets.
                                if (m_sortWindow.activeSelf == false)
                                {
                                    eLESSON_STEP tmpStep = m_step;
                                    if (m_step == eLESSON_STEP.eSTEP_SORT_PARTNER)
                                    {
                                        m_step = eLESSON_STEP.eSTEP_PARTNER;
                                    }
                                    else if (m_step == eLESSON_STEP.eSTEP_SORT_MULTI)
                                    {
                                        m_step = eLESSON_STEP.eSTEP_MULTI;
                                    }
                                    else
                                    {
                                        m_step = eLESSON_STEP.eSTEP_BASE;
                                    }
                                    m_pushNext = false;
                                    m_pushPrev = false;
                                    m_stepUIRootObjects[(int)(m_step)].SetActive(true);
                                    m_decideButton.SetActive(true);
                                    if (tmpStep == eLESSON_STEP.eSTEP_SORT_BASE)
                                    {
                                        m_sortWindow.GetComponent<DoubleSortWindow>().SortStart(ref m_baseFaceInfo, m_baseScroll, m_baseFaceItemPanel, m_prevButton, m_nextButton, m_pageLabel);
                                    }
                                    else
                                    {
                                        m_sortWindow.GetComponent<DoubleSortWindow>().SortStart(ref m_partnerFaceInfo, m_partnerScroll, m_unitFaceItemPanel, m_prevButtonPtn, m_nextButtonPtn, m_pageLabelPtn);
                                    }
                                    if (tmpStep == eLESSON_STEP.eSTEP_SORT_BASE)
                                    {
                                        m_sortWindow.GetComponent<DoubleSortWindow>().SetSortText(m_SortButtonLabel[0].GetComponent<UILabel>());
                                        m_sortWindow.GetComponent<DoubleSortWindow>().SetFilterText(m_SortButtonLabel[1].GetComponent<UILabel>());
                                    }
                                    else
                                    {
                                        m_sortWindow.GetComponent<DoubleSortWindow>().SetSortText(m_SortButtonLabel[2].GetComponent<UILabel>());
                                        m_sortWindow.GetComponent<DoubleSortWindow>().SetFilterText(m_SortButtonLabel[3].GetComponent<UILabel>());
                                    }
                                    AssetBundleCtrl.sInstance.UnloadModelData();
                                }
                            }
                            break;
                        case eLESSON_STEP.eSTEP_PARAMATER_UP:
                            {
                                // Runs the count-up each frame. When it reports completion, fills
                                // the final values, stops the sound and moves to END, where the
                                // gain text blinks.
                                if (AnimateDetailUpdate())
                                {
                                    DetailUpdate();
                                    SoundManager.Instance.StopSE();
                                    m_mainStep = (eGAME_STEP)(((int)m_mainStep) + 1);
                                }
                            }
                            break;
                        case eLESSON_STEP.eSTEP_DETEIL_BASE:
                        case eLESSON_STEP.eSTEP_DETEIL_PARTNER:
                        case eLESSON_STEP.eSTEP_DETEIL_MULTI:
                            {
                            }
                            break;
                        case eLESSON_STEP.eSTEP_NEWOFF_BASE:
                        case eLESSON_STEP.eSTEP_NEWOFF_PARTNER:
                        case eLESSON_STEP.eSTEP_NEWOFF_MULTI:
                            {
                                // Waits for the OffNewAPI request before showing the return button
                                // in the detail view.
                                if (ProtectChara_NW_Manager.GetInst().IsAccessEnd())
                                {
                                    if (m_step == eLESSON_STEP.eSTEP_NEWOFF_BASE)
                                    {
                                        m_step = eLESSON_STEP.eSTEP_DETEIL_BASE;
                                    }
                                    else if (m_step == eLESSON_STEP.eSTEP_NEWOFF_PARTNER)
                                    {
                                        m_step = eLESSON_STEP.eSTEP_DETEIL_PARTNER;
                                    }
                                    else
                                    {
                                        m_step = eLESSON_STEP.eSTEP_DETEIL_MULTI;
                                    }
                                    m_returnButton.SetActive(true);
                                }
                            }
                            break;
                        case eLESSON_STEP.eSTEP_KAKIN_YESNO_WAIT:
                            {
                                // Answer 1 opens the shop. Answer -1 means no answer yet. Any
                                // other answer returns to the parameter screen.
                                if (PopUpManager.Instance.m_returnData == 1)
                                {
                                    m_shopObjectInstance = (GameObject)Instantiate(m_shopPref);
                                    m_step = eLESSON_STEP.eSTEP_SHOPING_WAIT;
                                }
                                else if (PopUpManager.Instance.m_returnData == -1)
                                {

                                }
                                else
                                {
                                    m_step = eLESSON_STEP.eSTEP_PARAM;
                                }
                                break;
                            }
                        case eLESSON_STEP.eSTEP_SHOPING_WAIT:
                            {
                                // The shop signals that it is done by deactivating itself. It is
                                // then destroyed, and the confirmation popup is rebuilt with the
                                // new balances; a positive answer back on the parameter screen
                                // starts the lesson.
                                if ( (m_shopObjectInstance != null) && ( m_shopObjectInstance.activeSelf == false ))
                                { 
                                    Destroy(m_shopObjectInstance);
                                    m_shopObjectInstance = null;

                                    // ショップから戻ったら確認ポップアップを出し直す
                                    PopUpManager.Instance.Create(0, -1, false);
                                    string change_otoisiLabel = string.Empty;
                                    int tmp = 0;
                                    switch (m_currencyType)
                                    {
                                        case currencyType.eStone:
                                        case currencyType.eTicketNextStone:
                                            // Same text layout as the stone case in PressDecide.
                                            // The assumed bonus points come from
                                            // GetAssumptionPointSkillLesson with false for stones.
                                            tmp = Lesson_NW_Manager.GetInst().GetAssumptionPointSkillLesson(false, m_SkillChangeStoneNum);
                                            change_otoisiLabel = string.Format(SystemGlobalText.Instance.GetText(0, 677), tmp.ToString(), m_SkillChangeStoneNum);
                                            change_otoisiLabel += string.Format(SystemGlobalText.Instance.GetText(0, 668), GameStateManager.g_stoneNum);
                                            if (GameStateManager.g_stoneNum >= m_SkillChangeStoneNum)
                                            {
                                                // Splits the price over free stones first, then paid
                                                // stones. Example: 3 free, 10 paid and price 5 leave
                                                // 0 free and 8 paid; price 2 leaves 1 free and 10
                                                // paid; price 3 leaves 0 free and 10 paid.
                                                int freeStoneNum = (m_SkillChangeStoneNum < GameStateManager.g_freeStoneNum) ? GameStateManager.g_freeStoneNum - m_SkillChangeStoneNum : 0;
                                                int payStoneNum = (m_SkillChangeStoneNum > GameStateManager.g_freeStoneNum) ? GameStateManager.g_PayStoneNum - (m_SkillChangeStoneNum - GameStateManager.g_freeStoneNum) : GameStateManager.g_PayStoneNum;
                                                change_otoisiLabel += string.Format(SystemGlobalText.Instance.GetText(0, 670), GameStateManager.g_freeStoneNum, freeStoneNum);
                                                change_otoisiLabel += string.Format(SystemGlobalText.Instance.GetText(0, 671), GameStateManager.g_PayStoneNum, payStoneNum);
                                                change_otoisiLabel += string.Format(SystemGlobalText.Instance.GetText(0, 672), GameStateManager.g_stoneNum - m_SkillChangeStoneNum);
                                            }
                                            else
                                            {
                                                change_otoisiLabel += "\n" + SystemGlobalText.Instance.GetText(0, 277);
                                            }
                                            break;
                                        case currencyType.eChargeStone:
                                        case currencyType.eTicketNextChargeStone:
                                            // The charge-stone text uses only the paid balance,
                                            // and the assumption query passes true.
                                            tmp = Lesson_NW_Manager.GetInst().GetAssumptionPointSkillLesson(true, m_SkillChangeStoneNum);
                                            change_otoisiLabel = string.Format(SystemGlobalText.Instance.GetText(0, 678), tmp.ToString(), m_SkillChangeStoneNum);
                                            change_otoisiLabel += string.Format(SystemGlobalText.Instance.GetText(0, 669), GameStateManager.g_PayStoneNum);
                                            if (GameStateManager.g_PayStoneNum >= m_SkillChangeStoneNum)
                                            {
                                                change_otoisiLabel += string.Format(SystemGlobalText.Instance.GetText(0, 671), GameStateManager.g_PayStoneNum, GameStateManager.g_PayStoneNum - m_SkillChangeStoneNum);
                                            }
                                            else
                                            {
                                                change_otoisiLabel += "\n" + SystemGlobalText.Instance.GetText(0, 277);
                                            }
                                            break;
                                        default:
                                            break;
                                    }
                                    PopUpManager.Instance.ChangeLabel(change_otoisiLabel);
                                    // Returns to the parameter screen, whose main phase reads the
                                    // answer to the rebuilt popup.
                                    m_step = eLESSON_STEP.eSTEP_PARAM;
                                }
                            }
                            break;
                        case eLESSON_STEP.eSTEP_LESSON_END_TUTORIAL:
                            {
                                
                                // Waits for the tutorial popup to report 1 before checking the
                                // tutorial step request.
                                if (PopUpManager.Instance.IsPopUpData() == 1)
                                {
                                    m_step = eLESSON_STEP.eSTEP_TUTORIAL_STEP_SEND;
                                }
                                break;
                            }
                        case eLESSON_STEP.eSTEP_TUTORIAL_STEP_SEND:
                            {
                                // Once the tutorial step request ends, stage 35 returns to the
                                // menu and becomes stage 38. Stage 38 becomes stage 42 and leaves
                                // for HomeMenu.
                                if( Title_NW_Manager.GetInst().IsAccessEnd() == true )
                                {
                                    if(GameStateManager.g_tutorial == 35)
                                    {
                                        m_stepUIRootObjects[5].SetActive(false);
                                        m_step = eLESSON_STEP.eSTEP_VAL;
                                        m_mainStep = eGAME_STEP.eSTEP_LOAD;
                                        GameStateManager.g_tutorial = 38;
                                    }
                                    else if(GameStateManager.g_tutorial == 38)
                                    {
                                        GameStateManager.g_tutorial = 42;
                                        GameStateManager.LoadLevel("HomeMenu", false);
                                    }
                                }
                            }
                            break;
                    }
                }
                break;
            case eGAME_STEP.eSTEP_END:
                {

                    switch (m_step)
                    {
                        // ベース起飛選択中
                        case eLESSON_STEP.eSTEP_VAL:
                            {

                            }
                            break;
                        // ベース選択中
                        case eLESSON_STEP.eSTEP_BASE:
                            {

                            }
                            break;
                        // パラメータ表示中
                        case eLESSON_STEP.eSTEP_PARAM:
                            {

                            }
                            break;
                        case eLESSON_STEP.eSTEP_PARTNER:
                            {

                            }
                            break;
                        case eLESSON_STEP.eSTEP_MULTI:
                            {

                            }
                            break;
                        // 通常レッスン演出中
                        case eLESSON_STEP.eSTEP_NORMAL_DIRECTION:
                            {
                                // Leaves the normal performance on a tap, or once the model
                                // animation has stopped and any effect movie has ended. It then
                                // opens the detail window and starts the growth count-up in MAIN.
                                if (Input.GetMouseButtonDown(0) ||
                                    (m_modelObject.GetComponent<ModelObjectManager>().m_modelIsPlaying == false && 
                                    (m_movieInsObj == null || m_movie.IsEnd()))
                                   )
                                {
                                    if (m_movieInsObj != null)
                                    {
                                        Destroy(m_movieInsObj);
                                        m_movieInsObj = null;
                                    }
                                    if (Lesson_NW_Manager.GetInst().GetSuccessData() > 0)
                                    {
                                        m_modelObject.GetComponent<ModelObjectManager>().SetAnimation(ModelObjectManager.MODELANIMATIONTYPE.e_JUMP);
                                    }
                                    else
                                    {
                                        m_modelObject.GetComponent<ModelObjectManager>().SetAnimation(ModelObjectManager.MODELANIMATIONTYPE.e_KOBUSHI);
                                    }

                                    // The detail window takes the base character's attribute color
                                    // and loads its model with the light turned off.
                                    m_detailObject.SetActive(true);
                                    m_detailObject.GetComponent<CharacterDeteilWindow>().Open();
                                    m_detailObject.GetComponent<CharacterDeteilWindow>().m_AttrSprite.GetComponent<UISprite>().color = DataBase.GetAttrColor3D2D(m_baseDispParameter.attr);
                                    // 決定ボタンを押せるようにする
                                    m_decideButton.SetActive(true);


                                    //チュートリアルチェック
                                    if (GameStateManager.g_tutorial == 35)
                                    {
                                        m_tutorialIcom[3].SetActive(true);
                                    }

                                    m_modelRoot.SetActive(false);
                                    m_detailObject.GetComponent<CharacterDeteilWindow>().SetModelLightEnable(false);
                                    // Remembers the model triple that is passed to the detail
                                    // window's model load below.
                                    m_modelMemberId = m_baseDispParameter.id;
                                    m_modelVariationId = m_baseDispParameter.kind;
                                    m_modelAccessoryId = m_baseDispParameter.accessory;

                                    m_detailObject.GetComponent<CharacterDeteilWindow>().LoadMemberModel(m_modelMemberId, m_modelVariationId, m_modelAccessoryId);

                                    m_step = eLESSON_STEP.eSTEP_PARAMATER_UP;
                                    m_mainStep = eGAME_STEP.eSTEP_MAIN;
                                }
                            }
                            break;

                        // 進化レッスン演出中
                        case eLESSON_STEP.eSTEP_SPECIAL_DIRECTION:
                            {
                                // Opens the detail window once, when the model has stopped and the
                                // window is still closed.
                                if (m_modelObject.GetComponent<ModelObjectManager>().m_modelIsPlaying == false && m_detailObject.activeSelf == false)
                                {
                                    m_detailObject.SetActive(true);
                                    m_detailObject.GetComponent<CharacterDeteilWindow>().Open();
                                    m_detailObject.GetComponent<CharacterDeteilWindow>().m_AttrSprite.GetComponent<UISprite>().color = DataBase.GetAttrColor3D2D(m_baseDispParameter.attr);
                                    // 決定ボタンを押せるようにする
                                    m_decideButton.SetActive(true);

                                    //チュートリアルチェック
                                    if (GameStateManager.g_tutorial == 38)
                                    {
                                        m_tutorialIcom[3].SetActive(true);
                                    }

                                    m_modelRoot.SetActive(false);
                                    m_detailObject.GetComponent<CharacterDeteilWindow>().SetModelLightEnable(false);
                                }
                            }
                            break;
                        case eLESSON_STEP.eSTEP_SKILLCHANGE_DIRECTION:
                            {
                                // Shows the keep-or-replace panel once the model has stopped.
                                // After ChangeNewSkillYes opens the detail window, this check no
                                // longer passes.
                                if (m_modelObject.GetComponent<ModelObjectManager>().m_modelIsPlaying == false && m_detailObject.activeSelf == false)
                                {

                                    m_skill_view.SetActive(true);

                                }
                            }
                            break;
                        case eLESSON_STEP.eSTEP_PARAMATER_UP:
                            {
                                // Keeps the gain text blinking and replays the success or failure
                                // reaction each time the model's animation ends.
                                DetailUpdateNumberBlink();

                                if (m_modelObject.GetComponent<ModelObjectManager>().m_modelIsPlaying == false)
                                {
                                    if (Lesson_NW_Manager.GetInst().GetSuccessData() > 0)
                                    {
                                        m_modelObject.GetComponent<ModelObjectManager>().SetAnimation(ModelObjectManager.MODELANIMATIONTYPE.e_JUMP);
                                    }
                                    else
                                    {
                                        m_modelObject.GetComponent<ModelObjectManager>().SetAnimation(ModelObjectManager.MODELANIMATIONTYPE.e_KOBUSHI);
                                    }
                                }
                            }
                            break;
                    }
                }
                break;
            case eGAME_STEP.eSTEP_GROUPSELECT:
                {
                    // Group selection ends one of two ways: a scene-wait state starts the wipe and
                    // reload, and a finished state only closes the panel.
                    if (m_groupChangeManager.GetComponent<GroupChangeManager>().GetStep() == GROUP_CHANGE_STEP.eRES_SCENE_WAIT)
                    {
                        m_mainStep = eGAME_STEP.eSTEP_GROUPWIPEOUT;
                    }
                    else if (m_groupChangeManager.GetComponent<GroupChangeManager>().GetStep() == GROUP_CHANGE_STEP.eEND)
                    {
                        CloseGroupChange();
                    }
                }
                break;
            case eGAME_STEP.eSTEP_GROUPWIPEOUT:
                {
                    // ReloadLesson sets m_mainStep back to eSTEP_GROUPCHANGE, so this phase lasts
                    // a single frame.
                    ReloadLesson();
                }
                break;
            default:
                break;

        }
	}

    /// <summary>
    /// 決定ボタンを押した時の処理
    /// </summary>
    public void PressDecide()
    {
        SoundManager.Instance.PlaySE(EnSE.SE_BUTTON);
        switch (m_step)
        {
            // ベース起飛選択中
            case eLESSON_STEP.eSTEP_VAL:
                {
                }
                break;
            // ベース選択中
            case eLESSON_STEP.eSTEP_BASE:
                {
                    // Base confirm needs a pick. The pick becomes m_baseDispParameter, its icon is
                    // unchecked, the pick slot is cleared and the parameter screen loads. Without
                    // a pick the button does nothing.
                    if ( m_selectInfo[ 0 ].isNoData == false )
                    {
                        m_baseDispParameter = m_selectInfo[0].Parameter;
                        IconActiveSet( m_selectInfo[0].Parameter.originalId, false );
                        m_selectInfo[ 0 ].Reset();
                        SetSelectMember();
                    }
                    else
                    {
                        return;
                    }

                    m_stepUIRootObjects[(int)(m_step)].SetActive(false);
                    m_step = eLESSON_STEP.eSTEP_PARAM;
                    m_decideButton.SetActive(false);
                    m_tutorialIcom[3].SetActive(false);
                    // Multi-select is offered only for normal lessons.
                    m_multiSelectButton.SetActive(!m_isSpecialLesson && !m_isSkillLesson);

                    if (m_isSkillLesson == true)
                    {
                        // The skill list is requested here; the PARAM load waits for it to finish.
                        Lesson_NW_Manager.GetInst().RequestSkillList(m_baseDispParameter.originalId);
                    }
                    m_mainStep = eGAME_STEP.eSTEP_LOAD;
                }
                break;
            // パラメータ表示中
            case eLESSON_STEP.eSTEP_PARAM:
                {
                    //条件満たしていない場合return
                    if(CanLesson() == false)
                    {
                        // CanLesson also refreshes m_isLessHeart. When it fails, no popup appears.
                        break;
                    }
                    if (m_isSkillLesson == true)
                    {
                        // For a skill lesson, builds confirmation text for the active currency and
                        // adds the point bonus icon. The answer is read in the main phase of
                        // eSTEP_PARAM.
                        PopUpManager.Instance.Create(0, -1, false);
                        string change_otoisiLabel = string.Empty;
                        int tmp = 0;
                        switch (m_currencyType)
                        {
                            case currencyType.eStone:
                                tmp = Lesson_NW_Manager.GetInst().GetAssumptionPointSkillLesson(false, m_SkillChangeStoneNum);
                                change_otoisiLabel = string.Format(SystemGlobalText.Instance.GetText(0, 677), tmp.ToString(), m_SkillChangeStoneNum);
                                change_otoisiLabel += string.Format(SystemGlobalText.Instance.GetText(0, 668), GameStateManager.g_stoneNum);
                                if (GameStateManager.g_stoneNum >= m_SkillChangeStoneNum)
                                {
                                    // Same free-then-paid split as after the shop. When stones are
                                    // short, one extra text line is appended instead.
                                    int freeStoneNum = (m_SkillChangeStoneNum < GameStateManager.g_freeStoneNum) ? GameStateManager.g_freeStoneNum - m_SkillChangeStoneNum : 0;
                                    int payStoneNum = (m_SkillChangeStoneNum > GameStateManager.g_freeStoneNum) ? GameStateManager.g_PayStoneNum - (m_SkillChangeStoneNum - GameStateManager.g_freeStoneNum) : GameStateManager.g_PayStoneNum;
                                    change_otoisiLabel += string.Format(SystemGlobalText.Instance.GetText(0, 670), GameStateManager.g_freeStoneNum, freeStoneNum);
                                    change_otoisiLabel += string.Format(SystemGlobalText.Instance.GetText(0, 671), GameStateManager.g_PayStoneNum, payStoneNum);
                                    change_otoisiLabel += string.Format(SystemGlobalText.Instance.GetText(0, 672), GameStateManager.g_stoneNum - m_SkillChangeStoneNum);
                                }
                                else
                                {
                                    change_otoisiLabel += "\n" + SystemGlobalText.Instance.GetText(0, 277);
                                }
                                break;
                            case currencyType.eChargeStone:
                                tmp = Lesson_NW_Manager.GetInst().GetAssumptionPointSkillLesson(true, m_SkillChangeStoneNum);
                                change_otoisiLabel = string.Format(SystemGlobalText.Instance.GetText(0, 678), tmp.ToString(), m_SkillChangeStoneNum);
                                change_otoisiLabel += string.Format(SystemGlobalText.Instance.GetText(0, 669), GameStateManager.g_PayStoneNum);
                                if (GameStateManager.g_PayStoneNum >= m_SkillChangeStoneNum)
                                {
                                    change_otoisiLabel += string.Format(SystemGlobalText.Instance.GetText(0, 671), GameStateManager.g_PayStoneNum, GameStateManager.g_PayStoneNum - m_SkillChangeStoneNum);
                                }
                                else
                                {
                                    change_otoisiLabel += "\n" + SystemGlobalText.Instance.GetText(0, 277);
                                }
                                break;
                            // Ticket text: both branches share the first line, and a different
                            // second template is used when tickets are short. Example: 3 tickets
                            // at price 1 shows 3 and a remaining 2.
                            case currencyType.eTicket:
                                if (m_skillticketnum >= m_skillticketprice)
                                {
                                    change_otoisiLabel = string.Format(SystemGlobalText.Instance.GetText(0, 586), m_skillticketnum, m_skillticketprice, m_skillticketname);
                                    change_otoisiLabel += "\n";
                                    change_otoisiLabel += string.Format(SystemGlobalText.Instance.GetText(0, 587), m_skillticketnum, m_skillticketnum - m_skillticketprice, m_skillticketname);
                                }
                                else
                                {
                                    change_otoisiLabel = string.Format(SystemGlobalText.Instance.GetText(0, 586), m_skillticketnum, m_skillticketprice, m_skillticketname);
                                    change_otoisiLabel += "\n";
                                    change_otoisiLabel += string.Format(SystemGlobalText.Instance.GetText(0, 588), m_skillticketnum, m_skillticketnum - m_skillticketprice, m_skillticketname);
                                }
                                break;
                            // Uses the ticket text when enough tickets are held, otherwise falls
                            // back to the stone text.
                            case currencyType.eTicketNextStone:
                                if (m_skillticketnum >= m_skillticketprice)
                                {
                                    change_otoisiLabel = string.Format(SystemGlobalText.Instance.GetText(0, 586), m_skillticketnum, m_skillticketprice, m_skillticketname);
                                    change_otoisiLabel += "\n";
                                    change_otoisiLabel += string.Format(SystemGlobalText.Instance.GetText(0, 587), m_skillticketnum, m_skillticketnum - m_skillticketprice, m_skillticketname);
                                }
                                else
                                {
                                    tmp = Lesson_NW_Manager.GetInst().GetAssumptionPointSkillLesson(false, m_SkillChangeStoneNum);
                                    change_otoisiLabel = string.Format(SystemGlobalText.Instance.GetText(0, 677), tmp.ToString(), m_SkillChangeStoneNum);
                                    change_otoisiLabel += string.Format(SystemGlobalText.Instance.GetText(0, 668), GameStateManager.g_stoneNum);
                                    if (GameStateManager.g_stoneNum >= m_SkillChangeStoneNum)
                                    {
                                        int freeStoneNum = (m_SkillChangeStoneNum < GameStateManager.g_freeStoneNum) ? GameStateManager.g_freeStoneNum - m_SkillChangeStoneNum : 0;
                                        int payStoneNum = (m_SkillChangeStoneNum > GameStateManager.g_freeStoneNum) ? GameStateManager.g_PayStoneNum - (m_SkillChangeStoneNum - GameStateManager.g_freeStoneNum) : GameStateManager.g_PayStoneNum;
                                        change_otoisiLabel += string.Format(SystemGlobalText.Instance.GetText(0, 670), GameStateManager.g_freeStoneNum, freeStoneNum);
                                        change_otoisiLabel += string.Format(SystemGlobalText.Instance.GetText(0, 671), GameStateManager.g_PayStoneNum, payStoneNum);
                                        change_otoisiLabel += string.Format(SystemGlobalText.Instance.GetText(0, 672), GameStateManager.g_stoneNum - m_SkillChangeStoneNum);
                                    }
                                    else
                                    {
                                        change_otoisiLabel += "\n" + SystemGlobalText.Instance.GetText(0, 277);
                                    }
                                }
                                break;
                            // Uses the ticket text when enough tickets are held, otherwise falls
                            // back to the charge-stone text.
                            case currencyType.eTicketNextChargeStone:
                                if (m_skillticketnum >= m_skillticketprice)
                                {
                                    change_otoisiLabel = string.Format(SystemGlobalText.Instance.GetText(0, 586), m_skillticketnum, m_skillticketprice, m_skillticketname);
                                    change_otoisiLabel += "\n";
                                    change_otoisiLabel += string.Format(SystemGlobalText.Instance.GetText(0, 587), m_skillticketnum, m_skillticketnum - m_skillticketprice, m_skillticketname);
                                }
                                else
                                {
                                    tmp = Lesson_NW_Manager.GetInst().GetAssumptionPointSkillLesson(true, m_SkillChangeStoneNum);
                                    change_otoisiLabel = string.Format(SystemGlobalText.Instance.GetText(0, 678), tmp.ToString(), m_SkillChangeStoneNum);
                                    change_otoisiLabel += string.Format(SystemGlobalText.Instance.GetText(0, 669), GameStateManager.g_PayStoneNum);
                                    if (GameStateManager.g_PayStoneNum >= m_SkillChangeStoneNum)
                                    {
                                        change_otoisiLabel += string.Format(SystemGlobalText.Instance.GetText(0, 671), GameStateManager.g_PayStoneNum, GameStateManager.g_PayStoneNum - m_SkillChangeStoneNum);
                                    }
                                    else
                                    {
                                        change_otoisiLabel += "\n" + SystemGlobalText.Instance.GetText(0, 277);
                                    }
                                }
                                break;
                            default:
                                break;
                        }
                        PopUpManager.Instance.ChangeLabel(change_otoisiLabel);
                        PopUpManager.Instance.SetPointIcon( Lesson_NW_Manager.GetInst().GetPointBonusSkillLesson() );
                    }
                    else
                    {
                        // Other lessons show a plain select popup. A positive answer starts the
                        // performance in the main phase.
                        PopUpManager.Instance.Create(0, -1, false);
                        PopUpManager.Instance.ChangeLabel(SystemGlobalText.Instance.GetText(0, 81));
                        PopUpManager.Instance.ChangeButtonType(eBUTTON_TYPE.SELECT);
                    }
                }
                break;
            case eLESSON_STEP.eSTEP_PARTNER:
                {
                    // Partner confirm: returns to the parameter screen, whose root sits one index
                    // below the partner step's root.
                    m_stepUIRootObjects[(int)(m_step)].SetActive(false);
                    m_stepUIRootObjects[(int)(m_step) - 1].SetActive(true);
                    m_step = eLESSON_STEP.eSTEP_PARAM;
                    m_decideButton.SetActive(false);

                    // 現在選択されたエスのパートナーの子がいたらそこを破棄
                    if ( m_selectInfo[ 0 ].isNoData == false )
                    {
                        // If the pick already occupies another slot, that slot is cleared first so
                        // no character appears twice. The pick then goes into slot m_changeNum.
                        // Without a pick, slot m_changeNum is emptied.
                        for ( int i = 0 ; i < m_partnerInfo.Length ; i++ )
                        {
                            if ( m_partnerInfo[ i ].isNoData == false && m_partnerInfo[ i ].Parameter.originalId == m_selectInfo[ 0 ].Parameter.originalId )
                            {
                                m_partnerInfo[ i ].Reset();
                                m_partnerDispObjects[ i ].GetComponent<LessonPartnerData>().Reset();
                                m_sortWindow.GetComponent<DoubleSortWindow>().m_unitIndex[ i ] = m_partnerInfo[ i ].Parameter.originalId;
                            }
                        }
                        m_partnerInfo[ m_changeNum ] = m_selectInfo[ 0 ];
                        IconActiveSet( m_partnerInfo[ m_changeNum ].Parameter.originalId, false );
                        m_selectInfo[ 0 ].Reset();
                        m_partnerDispObjects[ m_changeNum ].GetComponent<LessonPartnerData>().SetPartnerData( m_partnerInfo[ m_changeNum ].Parameter );
                    }
                    else
                    {
                        m_partnerInfo[ m_changeNum ].Reset();
                        m_partnerDispObjects[ m_changeNum ].GetComponent<LessonPartnerData>().Reset();
                    }
                    m_tutorialIcom[3].SetActive(false);
                    m_modelRoot.SetActive(true);
                    ParameterUpdate();
                }
                break;
            case eLESSON_STEP.eSTEP_MULTI:
                {
                    // Multi confirm: hides the root one index below eSTEP_MULTI and shows the root
                    // two below, the same pair of roots the partner confirm uses.
                    m_stepUIRootObjects[(int)(m_step) - 1].SetActive(false);
                    m_stepUIRootObjects[(int)(m_step) - 2].SetActive(true);
                    m_step = eLESSON_STEP.eSTEP_PARAM;
                    m_decideButton.SetActive(false);
                    // Empties every slot, then fills slot i with the first remaining pick, using
                    // each pick once. Example: picks at positions 0 and 2 fill slots 0 and 1 and
                    // leave slots 2 to 4 empty.
                    for ( int i = 0 ; i < m_partnerInfo.Length ; i++ )
                    {
                        m_partnerInfo[ i ].Reset();
                        m_partnerDispObjects[ i ].GetComponent<LessonPartnerData>().Reset();
                    }
                    for ( int i = 0 ; i < m_partnerInfo.Length ; i++ )
                    {
                        for ( int j = 0 ; j < m_selectInfo.Length ; j++ )
                        {
                            if ( m_selectInfo[ j ].isNoData == false )
                            {
                                m_partnerInfo[ i ] = m_selectInfo[ j ];
                                IconActiveSet( m_partnerInfo[ i ].Parameter.originalId, false );
                                m_selectInfo[ j ].Reset();
                                SetSelectMember();

                                m_partnerDispObjects[ i ].GetComponent<LessonPartnerData>().SetPartnerData( m_partnerInfo[ i ].Parameter );
                                break;
                            }
                        }
                    }

                    // Leaves multi-pick mode and recomputes the preview with the new slots.
                    m_isMultiSelect = false;
                    m_modelRoot.SetActive(true);
                    ParameterUpdate();
                }
                break;
            // 通常レッスン演出中
            case eLESSON_STEP.eSTEP_NORMAL_DIRECTION:
                {

                }
                break;
            // 進化レッスン演出中
            case eLESSON_STEP.eSTEP_SPECIAL_DIRECTION:
                {


                    // Evolve result confirm: restores the headers, the return button and the left
                    // model spot, and closes the detail window.
                    m_decideButton.SetActive(false);
                    m_commonBottom.SetActive(true);
                    m_commonBottomR.SetActive(true);
                    m_commonTop.SetActive(true);
                    m_commonTopR.SetActive(true);
                    m_returnButton.SetActive(true);
                    m_modelObject.GetComponent<HomeModelItem>().Set1stPos(m_modelPosition);
                    m_modelAnchorObj.GetComponent<UIAnchor>().side = UIAnchor.Side.Left;
                    m_modelRoot.SetActive(false);
                    m_detailObject.SetActive(false);
                    m_tutorialIcom[3].SetActive(false);

                    // Tutorial stage 38 records the end of the evolve lesson and waits in
                    // LESSON_END_TUTORIAL. Otherwise it goes back to the menu through a fresh menu
                    // load.
                    if (GameStateManager.g_tutorial == 38)
                    {
                        TutorialData tutorial = default(TutorialData);
                        tutorial.simpliyStep = ETutorialSimpliyStep.eEndSpecialLesson;
                        tutorial.type = ETutorialType.eSkip;
                        Title_NW_Manager.GetInst().SetTutorialStepAPI(tutorial);
                        TutorialManager.Instance.StartTutorial(eTUTORIAL_STEP.S_LESSON_END);
                        m_step = eLESSON_STEP.eSTEP_LESSON_END_TUTORIAL;
                        m_mainStep = eGAME_STEP.eSTEP_MAIN;

                    }
                    else
                    {
                        m_stepUIRootObjects[(int)(m_step)].SetActive(false);
                        m_step = eLESSON_STEP.eSTEP_VAL;
                        m_mainStep = eGAME_STEP.eSTEP_LOAD;
                        m_stepUIRootObjects[(int)(m_step)].SetActive(true);
                        GameStateManager.g_themeFlag[0] = true;
                    }
                }
                break;
            case eLESSON_STEP.eSTEP_SKILLCHANGE_DIRECTION:
                {
                    // Skill result confirm: marks the skill lesson finished and reloads through
                    // eSTEP_SKILL_LESSON_CHEAK, which routes on m_skillchangeYesFlag.
                    m_stepUIRootObjects[(int)(m_step)].SetActive(false);
                    m_modelObject.GetComponent<HomeModelItem>().Set1stPos(m_modelPosition);
                    m_modelAnchorObj.GetComponent<UIAnchor>().side = UIAnchor.Side.Left;
                    m_modelRoot.SetActive(false);
                    m_mainStep = eGAME_STEP.eSTEP_LOAD;

                    m_skilllesson_end = true;
                    m_step = eLESSON_STEP.eSTEP_SKILL_LESSON_CHEAK;
                    m_detailObject.SetActive(false);
                    m_decideButton.SetActive(false);
                    m_commonBottom.SetActive(true);
                    m_commonBottomR.SetActive(true);
                    m_commonTop.SetActive(true);
                    m_commonTopR.SetActive(true);
                    m_returnButton.SetActive(true);
                    m_stepUIRootObjects[(int)(m_step)].SetActive(true);
                }
                break;

            case eLESSON_STEP.eSTEP_PARAMATER_UP:
                {
                    {
                        // A press during the count-up jumps to the final values. A press in END
                        // leaves the result and refreshes the member list.
                        if (m_mainStep == eGAME_STEP.eSTEP_MAIN)
                        {
                            DetailUpdate();
                            SoundManager.Instance.StopSE();
                            m_mainStep = eGAME_STEP.eSTEP_END;
                        }
                        else
                        {
                            m_step = eLESSON_STEP.eSTEP_END_LIST_UPDATE;
                            m_decideButton.SetActive(false);
                            m_commonBottom.SetActive(true);
                            m_commonBottomR.SetActive(true);
                            m_commonTop.SetActive(true);
                            m_commonTopR.SetActive(true);
                            m_returnButton.SetActive(true);
                            m_mainStep = eGAME_STEP.eSTEP_LOAD;
                            m_modelObject.GetComponent<HomeModelItem>().Set1stPos(m_modelPosition);
                            m_modelAnchorObj.GetComponent<UIAnchor>().side = UIAnchor.Side.Left;
                            m_modelRoot.SetActive(false);
                            m_detailObject.SetActive(false);
                            GameStateManager.g_themeFlag[0] = true;

                            //チュートリアルチェック
                            m_tutorialIcom[3].SetActive(false);
                            // In tutorial stage 35 it starts the end tutorial and leaves root 5 as
                            // it is.
                            if (GameStateManager.g_tutorial == 35)
                            {
                                TutorialManager.Instance.StartTutorial(eTUTORIAL_STEP.N_LESSON_END);
                                break;
                            }

                            m_stepUIRootObjects[5].SetActive(false);
                        }
                    }

                }
                break;

        }
    }

    /// <summary>
    /// 戻るボタンを押した時の処理
    /// </summary>
    public void PressReturn()
    {
        SoundManager.Instance.PlaySE(EnSE.SE_CANCEL);
        // During group selection, return only closes the group panel.
        if ( m_mainStep == eGAME_STEP.eSTEP_GROUPSELECT )
        {
            CloseGroupChange();
            return;
        }
        switch (m_step)
        {
            // ベース起飛選択中
            case eLESSON_STEP.eSTEP_VAL:
                {
                    // From the menu, return leaves for HomeMenu.
                    GameStateManager.LoadLevel("HomeMenu", false);     // ホーム画面へ
                }
                break;
            // ベース選択中
            case eLESSON_STEP.eSTEP_BASE:
                {
                    // Base list to menu: shows the root one index below, releases any pick and
                    // unchecks its icon.
                    m_stepUIRootObjects[(int)(m_step)].SetActive(false);
                    m_stepUIRootObjects[(int)(m_step) - 1].SetActive(true);

                    if ( m_selectInfo[ 0 ].isNoData == false )
                    {
                        IconActiveSet( m_selectInfo[ 0 ].Parameter.originalId, false );
                        m_selectInfo[ 0 ].Reset();
                        SetSelectMember();
                    }

                    m_tutorialIcom[3].SetActive(false);
                    m_step = eLESSON_STEP.eSTEP_VAL;
                    m_decideButton.SetActive(false);
                }
                break;
            // パラメータ表示中
            case eLESSON_STEP.eSTEP_PARAM:
                {
                    // While the skill list is open, return closes it and restores the parameter
                    // screen.
                    if (m_skillList.activeSelf == true)
                    {
                        m_skillList.SetActive(false);
                        m_stepUIRootObjects[(int)(m_step)].SetActive(true);
                        m_modelRoot.SetActive(true);
                    }
                    else
                    {
                        m_stepUIRootObjects[(int)(m_step)].SetActive(false);
                        m_stepUIRootObjects[(int)(m_step) - 1].SetActive(true);
                        // Normal lessons reset the sort mode (with the tutorial base id in stage
                        // 35), clear every pick and redisplay the current base page.
                        if (m_isSpecialLesson == false && m_isSkillLesson == false)
                        {
                            m_sortWindow.GetComponent<DoubleSortWindow>().InitSetting(SortSceneType.eLesson);
                            if (GameStateManager.g_tutorial == 35)
                            {
                                m_sortWindow.GetComponent<DoubleSortWindow>().m_tutorialBaseId = Lesson_NW_Manager.GetInst().GetTutorialBaseID();
                                m_sortWindow.GetComponent<DoubleSortWindow>().m_tutorialMode = DoubleSortWindow.TutorialSortMode.Base;
                            }
                            for ( int i = 0 ; i < m_selectInfo.Length ; i++ )
                            {
                                if ( m_selectInfo[ i ].isNoData == false )
                                {
                                    m_selectInfo[ i ].Reset();
                                }
                            }
                            SetSelectMember();
                            m_sortWindow.GetComponent<DoubleSortWindow>().PageChange(0, ref m_baseFaceInfo, m_baseScroll, m_baseFaceItemPanel, m_prevButton, m_nextButton, m_pageLabel);
                        }
                        m_modelRoot.SetActive(false);
                        m_step = eLESSON_STEP.eSTEP_BASE;
                        m_decideButton.SetActive(true);
                        m_pushNext = false;
                        m_pushPrev = false;
                        // Restores the base page remembered by SetPrevpageNum.
                        m_sortWindow.GetComponent<DoubleSortWindow>().GetPrevpageNum();

                        foreach (GameObject go in m_tutorialIcom)
                        {
                            go.SetActive(false);
                        }
                    }
                }
                break;
            case eLESSON_STEP.eSTEP_PARTNER:
                {
                    // Partner list to parameter screen: releases and unchecks every pick and
                    // recomputes the preview. The slots stay as they were.
                    m_stepUIRootObjects[(int)(m_step)].SetActive(false);
                    m_stepUIRootObjects[(int)(m_step) - 1].SetActive(true);
                    for ( int i = 0 ; i < m_selectInfo.Length ; i++ )
                    {
                        if ( m_selectInfo[ i ].isNoData == false )
                        {
                            IconActiveSet( m_selectInfo[ i ].Parameter.originalId, false );
                            m_selectInfo[ i ].Reset();
                        }
                    }
                    SetSelectMember();
                    m_modelRoot.SetActive(true);

                    m_tutorialIcom[3].SetActive(false);
                    m_step = eLESSON_STEP.eSTEP_PARAM;
                    m_decideButton.SetActive(false);
                    ParameterUpdate();
                }
                break;
            case eLESSON_STEP.eSTEP_MULTI:
                {
                    // Multi-select back: uses the same root offsets as its confirm, releases picks
                    // and leaves multi-pick mode.
                    m_stepUIRootObjects[(int)(m_step) - 1].SetActive(false);
                    m_stepUIRootObjects[(int)(m_step) - 2].SetActive(true);
                    for ( int i = 0 ; i < m_selectInfo.Length ; i++ )
                    {
                        if ( m_selectInfo[ i ].isNoData == false )
                        {
                            IconActiveSet( m_selectInfo[ i ].Parameter.originalId, false );
                            m_selectInfo[ i ].Reset();
                        }
                    }
                    SetSelectMember();
                    m_modelRoot.SetActive(true);
                    m_step = eLESSON_STEP.eSTEP_PARAM;
                    m_decideButton.SetActive(false);
                    m_isMultiSelect = false;
                    ParameterUpdate();
                }
                break;
            // 通常レッスン演出中
            case eLESSON_STEP.eSTEP_NORMAL_DIRECTION:
            // 進化レッスン演出中
            case eLESSON_STEP.eSTEP_SPECIAL_DIRECTION:
                {


                    // During a performance, restores the common UI and the left model spot and
                    // re-enters LOAD with m_step unchanged.
                    m_stepUIRootObjects[(int)(m_step)].SetActive(false);
                    m_decideButton.SetActive(false);
                    m_mainStep = eGAME_STEP.eSTEP_LOAD;
                    m_modelObject.GetComponent<HomeModelItem>().Set1stPos(m_modelPosition);
                    m_modelRoot.SetActive(false);
                    m_stepUIRootObjects[(int)(m_step)].SetActive(true);
                    m_detailObject.SetActive(false);
                    m_commonBottom.SetActive(true);
                    m_commonBottomR.SetActive(true);
                    m_commonTop.SetActive(true);
                    m_commonTopR.SetActive(true);
                    m_returnButton.SetActive(true);
                    GameStateManager.g_themeFlag[0] = true;
                    m_modelAnchorObj.GetComponent<UIAnchor>().side = UIAnchor.Side.Left;
                }
                break;
            case eLESSON_STEP.eSTEP_SKILLCHANGE_DIRECTION:
                {
                    // Same exit as confirming the skill result.
                    m_stepUIRootObjects[(int)(m_step)].SetActive(false);
                    m_mainStep = eGAME_STEP.eSTEP_LOAD;

                    m_skilllesson_end = true;
                    m_step = eLESSON_STEP.eSTEP_SKILL_LESSON_CHEAK;
                    m_detailObject.SetActive(false);
                    m_decideButton.SetActive(false);
                    m_commonBottom.SetActive(true);
                    m_commonBottomR.SetActive(true);
                    m_commonTop.SetActive(true);
                    m_commonTopR.SetActive(true);
                    m_returnButton.SetActive(true);
                    m_stepUIRootObjects[(int)(m_step)].SetActive(true);
                }
                break;

            // パラメータアップ中
            case eLESSON_STEP.eSTEP_PARAMATER_UP:
                {
                    // Leaves the count-up or result and refreshes the member list, as the second
                    // decide press does.
                    m_stepUIRootObjects[(int)(m_step)].SetActive(false);
                    m_step = eLESSON_STEP.eSTEP_END_LIST_UPDATE;
                    m_decideButton.SetActive(false);
                    m_mainStep = eGAME_STEP.eSTEP_LOAD;
                    m_modelObject.GetComponent<HomeModelItem>().Set1stPos(m_modelPosition);
                    m_modelRoot.SetActive(false);
                    m_detailObject.SetActive(false);
                    m_commonBottom.SetActive(true);
                    m_commonBottomR.SetActive(true);
                    m_commonTop.SetActive(true);
                    m_commonTopR.SetActive(true);
                    m_returnButton.SetActive(true);
                    GameStateManager.g_themeFlag[0] = true;
                    m_modelAnchorObj.GetComponent<UIAnchor>().side = UIAnchor.Side.Left;
                }
                break;
            // 詳細画面
            case eLESSON_STEP.eSTEP_DETEIL_BASE:
            case eLESSON_STEP.eSTEP_DETEIL_PARTNER:
            case eLESSON_STEP.eSTEP_DETEIL_MULTI:
                {
                    // Back from a detail view to the list it was opened from. The tutorial stages
                    // block the return collider again.
                    if (m_step == eLESSON_STEP.eSTEP_DETEIL_PARTNER)
                    {
                        m_step = eLESSON_STEP.eSTEP_PARTNER;
                    }
                    else if (m_step == eLESSON_STEP.eSTEP_DETEIL_MULTI)
                    {
                        m_step = eLESSON_STEP.eSTEP_MULTI;
                    }
                    else
                    {
                        m_step = eLESSON_STEP.eSTEP_BASE;
                    }
                    if (GameStateManager.g_tutorial == 35
                        || GameStateManager.g_tutorial == 38)
                    {
                        m_returnButton.GetComponent<BoxCollider>().enabled = false;
                    }
                    m_longtapCharaDeteil.SetActive(false);
                    m_stepUIRootObjects[(int)(m_step)].SetActive(true);
                    m_decideButton.SetActive(true);
                }
                break;

            default:
                break;

        }
    }

    /// <summary>
    /// フェイスアイコン作成
    /// </summary>
    public void CreateMemberItem( UnitParameter[] paraminfo )
    {
        // An empty input shows the no-member notice.
        if ( paraminfo.Length <= 0 ) { m_noMemberObj.SetActive(true); }
        else { m_noMemberObj.SetActive(false); }
        // Picks the sort scene for the lesson kind. Tutorial stages 35 and 38 also give the sort
        // window a tutorial base id and Base mode.
        if ( m_isSpecialLesson == false && m_isSkillLesson == false )
        {
            m_sortWindow.GetComponent<DoubleSortWindow>().InitSetting(SortSceneType.eLesson);
            if ( GameStateManager.g_tutorial == 35 )
            {
                m_sortWindow.GetComponent<DoubleSortWindow>().m_tutorialBaseId = Lesson_NW_Manager.GetInst().GetTutorialBaseID();
                m_sortWindow.GetComponent<DoubleSortWindow>().m_tutorialMode = DoubleSortWindow.TutorialSortMode.Base;
            }
        }
        else if ( m_isSpecialLesson == true )
        {
            m_sortWindow.GetComponent<DoubleSortWindow>().InitSetting(SortSceneType.eLessonSP);
            if ( GameStateManager.g_tutorial == 38 )
            {
                m_sortWindow.GetComponent<DoubleSortWindow>().m_tutorialBaseId = Lesson_NW_Manager.GetInst().GetTutorialEvolveBaseID();
                m_sortWindow.GetComponent<DoubleSortWindow>().m_tutorialMode = DoubleSortWindow.TutorialSortMode.Base;
            }
        }
        else
        {
            m_sortWindow.GetComponent<DoubleSortWindow>().InitSetting(SortSceneType.eLessonSkill);
        }
        m_sortWindow.GetComponent<DoubleSortWindow>().SetSortText(m_SortButtonLabel[0].GetComponent<UILabel>());
        m_sortWindow.GetComponent<DoubleSortWindow>().SetFilterText(m_SortButtonLabel[1].GetComponent<UILabel>());

        // Resets the sort window's page counter before the new list is shown.
        m_sortWindow.GetComponent<DoubleSortWindow>().ResetpageNum();

        m_sortWindow.GetComponent<DoubleSortWindow>().SetIconPrefab(m_unitFaceItemPrefab, gameObject, m_baseScroll.GetComponent<UIDraggablePanel>());
        // The array is allocated once and then reused. Entries up to the input length get
        // parameters and the rest are reset. Example: an input of 3 fills entries 0 to 2; entries
        // beyond the array length are dropped.
        if ( m_baseFaceInfo == null ) { m_baseFaceInfo = new SortUnitParameter[ GameStateManager.MAX_CHARA_NUM ]; }
        for (int i = 0; i < m_baseFaceInfo.Length; ++i)
        {
            if (paraminfo.Length > i)
            {
                m_baseFaceInfo[i].Reset();
                m_baseFaceInfo[i].Parameter = paraminfo[i];
                m_baseFaceInfo[i].isNoData = false;
            }
            else
            {
                m_baseFaceInfo[i].Reset();
            }
        }
        // SortStart builds the icons for the current page from the filled array.
        m_sortWindow.GetComponent<DoubleSortWindow>().SortStart(ref m_baseFaceInfo, m_baseScroll, m_baseFaceItemPanel, m_prevButton, m_nextButton, m_pageLabel);
    }

    /// <summary>
    /// パートナーのアイコン作成
    /// </summary>
    public void CreatePartnerItem( UnitParameter[] paraminfo )
    {
        // Switches the sort window to partner mode. In stage 35 it also passes the tutorial
        // partner id.
        m_sortWindow.GetComponent<DoubleSortWindow>().InitSetting(SortSceneType.eLessonPartner);  
        if (GameStateManager.g_tutorial == 35)
        {
            m_sortWindow.GetComponent<DoubleSortWindow>().m_tutorialPartnerId = Lesson_NW_Manager.GetInst().GetTutorialPartnerID();
            m_sortWindow.GetComponent<DoubleSortWindow>().m_tutorialMode = DoubleSortWindow.TutorialSortMode.Partner;
        }
        m_sortWindow.GetComponent<DoubleSortWindow>().SetSortText(m_SortButtonLabel[2].GetComponent<UILabel>());
        m_sortWindow.GetComponent<DoubleSortWindow>().SetFilterText(m_SortButtonLabel[3].GetComponent<UILabel>());
        m_sortWindow.GetComponent<DoubleSortWindow>().SetIconPrefab(m_unitFaceItemPrefab, this.gameObject, m_partnerScroll.GetComponent<UIDraggablePanel>());
        if( m_partnerFaceInfo == null ) { m_partnerFaceInfo = new SortUnitParameter[GameStateManager.MAX_CHARA_NUM]; }

        // Old partner icons are destroyed before the list is rebuilt.
        foreach (GameObject go in m_unitFaceItemPanel.GetChildren())
        {
            Destroy(go);
        }
        
        for (int i = 0; i < m_partnerFaceInfo.Length; ++i)
        {
            if (paraminfo.Length > i)
            {
                m_partnerFaceInfo[i].Reset();
                m_partnerFaceInfo[i].Parameter = paraminfo[i];
                m_partnerFaceInfo[i].isNoData = false;
            }
            else
            {
                m_partnerFaceInfo[i].Reset();
            }
        }
        // Sorts and shows the partner list in the partner scroll with its own pager.
        m_sortWindow.GetComponent<DoubleSortWindow>().SortStart(ref m_partnerFaceInfo, m_partnerScroll, m_unitFaceItemPanel, m_prevButtonPtn, m_nextButtonPtn, m_pageLabelPtn);
    }

    /// <summary>
    /// 進化用進化パートナーアイコン作成
    /// </summary>
    public void CreateEvolveItem( UnitParameter[] paraminfo, int[] countinfo )
    {
        // Resets each display slot that is assigned, then fills slots from index 0 with the
        // partner and the count at the same index. paraminfo must not be longer than
        // m_partnerDispObjects, and countinfo must be at least as long as paraminfo.
        for (int i = 0; i < m_partnerDispObjects.Length; ++i)
        {
            if ( m_partnerDispObjects[i] != null )
            {
                m_partnerDispObjects[i].GetComponent<LessonPartnerData>().Reset();
            }
        }
        for (int i = 0; i < paraminfo.Length; ++i)
        {
            m_partnerDispObjects[i].GetComponent<LessonPartnerData>().SetEvolvePartnerData( paraminfo[i], countinfo[i] );
        }
    }

    /// <summary>
    /// 通常レッスン選択
    /// </summary>
    public void NormalLesson()
    {
        // Acts only in the main phase with m_step equal to enum value 0, the menu. It sets the
        // lesson kind flags, swaps the kind-specific objects and loads the base list.
        if ( m_mainStep == eGAME_STEP.eSTEP_MAIN && ( int )m_step == 0 )
        {
            m_stepUIRootObjects[(int)(m_step)].SetActive(false);
            SoundManager.Instance.PlaySE(EnSE.SE_BUTTON);
            m_isSpecialLesson = false;
            m_isSkillLesson = false;
            for (int i = 0; i < m_skillLessonSelectObj.Length; i++ )
            {
                m_skillLessonSelectObj[i].SetActive(m_isSkillLesson);
            }
            
            for (int i = 0; i < m_LessonSelectObj.Length; i++)
            {
                m_LessonSelectObj[i].SetActive(!m_isSkillLesson);
            }
            m_mainStep = eGAME_STEP.eSTEP_LOAD;
            m_step = eLESSON_STEP.eSTEP_BASE;
            m_decideButton.SetActive(true);
            m_pushNext = false;
            m_pushPrev = false;
        }
    }

    /// <summary>
    /// 進化レッスン選択
    /// </summary>
    public void SpecialLesson()
    {
        // Same as NormalLesson, but with the evolve flag set, so the base load requests the evolve
        // member list.
        if ( m_mainStep == eGAME_STEP.eSTEP_MAIN && ( int )m_step == 0 )
        {
            m_stepUIRootObjects[(int)(m_step)].SetActive(false);
            SoundManager.Instance.PlaySE(EnSE.SE_BUTTON);
            m_isSpecialLesson = true;
            m_isSkillLesson = false;
            for (int i = 0; i < m_skillLessonSelectObj.Length; i++)
            {
                m_skillLessonSelectObj[i].SetActive(m_isSkillLesson);
            }

            for (int i = 0; i < m_LessonSelectObj.Length; i++)
            {
                m_LessonSelectObj[i].SetActive(!m_isSkillLesson);
            }
            m_mainStep = eGAME_STEP.eSTEP_LOAD;
            m_step = eLESSON_STEP.eSTEP_BASE;
            m_decideButton.SetActive(true);
            m_pushNext = false;
            m_pushPrev = false;
        }
    }

    /// <summary>
    /// スキルチェンジレッスン
    /// </summary>
    public void SkillChangeLesson()
    {
        // Same entry rule. When the server reports that no skill lesson is available, only an
        // information popup with button type 2 appears and the screen stays.
        if (m_mainStep == eGAME_STEP.eSTEP_MAIN && (int)m_step == 0)
        {
            if (Lesson_NW_Manager.GetInst().GetCanSkillLesson() == false)
            {
                PopUpManager.Instance.Create(0, -1, false);
                PopUpManager.Instance.ChangeLabel(SystemGlobalText.Instance.GetText(0, 476));
                PopUpManager.Instance.ChangeButtonType(2);
                return;
            }


            m_stepUIRootObjects[(int)(m_step)].SetActive(false);
            SoundManager.Instance.PlaySE(EnSE.SE_BUTTON);
            m_isSpecialLesson = false;
            m_isSkillLesson = true;
            for (int i = 0; i < m_skillLessonSelectObj.Length; i++)
            {
                m_skillLessonSelectObj[i].SetActive(m_isSkillLesson);
            }
            for (int i = 0; i < m_LessonSelectObj.Length; i++)
            {
                m_LessonSelectObj[i].SetActive(!m_isSkillLesson);
            }
            m_mainStep = eGAME_STEP.eSTEP_LOAD;
            m_step = eLESSON_STEP.eSTEP_BASE;
            m_decideButton.SetActive(true);
            m_pushNext = false;
            m_pushPrev = false;
        }

    }

    /// <summary>
    /// パラメータ更新
    /// </summary>
    public void ParameterUpdate()
    {
        // 上昇予定値の初期化
        m_upPerformanceNum = 0;
        // Planned gains and heart cost are rebuilt from zero on every call.
        m_upMentalNum = 0;

        // 消費ハート
        m_useHeartNum = 0;
        float fSaveGrow = 0;

        // Evolve lessons pay the base lessonHeart once, or 5 when it is 0 outside tutorial stage
        // 38, plus one lessonHeart for each filled partner slot below.
        if ( IsSpecialLesson() == true )
        {
            m_useHeartNum += m_baseDispParameter.lessonHeart;
            if ( m_useHeartNum == 0 && GameStateManager.g_tutorial != 38 )
            {
                m_useHeartNum = 5;
            }
        }

        // Each filled slot adds its perf and ment to the planned gain and one base lessonHeart to
        // the cost. Example: lessonHeart 30 with three partners costs 90 in a normal lesson.
        for (int i = 0; i < m_partnerInfo.Length; ++i)
        {
            if (m_partnerInfo[i].isNoData == false)
            {
                m_upPerformanceNum += m_partnerInfo[i].Parameter.perf;
                m_upMentalNum += m_partnerInfo[i].Parameter.ment;
                m_useHeartNum += m_baseDispParameter.lessonHeart;
            }
        }
        bool bPerfMaxOver = false;
        bool bMentMaxOver = false;
        // Gains are capped at the maximum. Example: perf 80, perfMax 100 and partners adding 35
        // give a gain of 20 and mark perf as capped.
        if ( m_baseDispParameter.perf + m_upPerformanceNum > m_baseDispParameter.perfMax )
        {
            m_upPerformanceNum = m_baseDispParameter.perfMax - m_baseDispParameter.perf;
            bPerfMaxOver = true;
        }
        if (m_baseDispParameter.ment + m_upMentalNum > m_baseDispParameter.mentMax)
        {
            m_upMentalNum = m_baseDispParameter.mentMax - m_baseDispParameter.ment;
            bMentMaxOver = true;
        }
        SBaseInfo infoBase = Lesson_NW_Manager.GetInst().GetBaseInfo();
        // Predicted growth: each stat gain divided by its increment from GetBaseInfo, averaged and
        // turned into a percentage. Example: perf +20 over 100 and ment +10 over 50 give (0.2 +
        // 0.2) × 0.5 × 100 = 20.
        fSaveGrow = ( m_upPerformanceNum / ( float )infoBase.m_perform_inc +
                                                          m_upMentalNum / ( float )infoBase.m_ment_inc ) * 0.5f;
        fSaveGrow *= 100;
        // Evolve lessons base the gauge on the character's own growth_average instead of the base
        // info value.
        if (m_isSpecialLesson == true)
        {
            infoBase.m_baseGrowthF = m_baseDispParameter.growth_average;
        }

        // With both stats capped, the gain is the distance to 100: base 45.6 gives 55. Otherwise
        // it is the predicted gain plus the fractional part of the base: 45.6 and 20 give 20.6.
        if ( bPerfMaxOver == true && bMentMaxOver == true )
        {
            fSaveGrow = 100-(int)(infoBase.m_baseGrowthF);
        }
        else
        {
            fSaveGrow = infoBase.m_baseGrowthF + fSaveGrow - (int)infoBase.m_baseGrowthF;
        }


        // 星表示
        for (int i = 0; i < m_starts.Length; ++i)
        {
            // Stars up to the rarity are shown: rarity 4 activates elements 0 to 3.
            m_starts[i].SetActive(m_baseDispParameter.rarity > i);
        }


        for (int i = 0; i < m_startsBG.Length; ++i)
        {
            m_startsBG[i].SetActive(m_baseDispParameter.evoNum > i);
        }

        // 成長ゲージ
        m_baseGrowthGauge.GetComponent<UISprite>().fillAmount = (infoBase.m_baseGrowthF) / 100.0f;

        // 名前等のパラメータテキスト
        m_parameterTextObject.transform.Find("lesson_character_name").GetComponent<UILabel>().text = SystemGlobalText.Instance.GetText( 4, m_baseDispParameter.id );
        // Costume name, with the accessory text appended in parentheses only when that text is
        // non-empty.
        m_parameterTextObject.transform.Find("lesson_data_costume").GetComponent<UILabel>().text = SystemGlobalText.Instance.GetText( 9, m_baseDispParameter.kind );
        if ( SystemGlobalText.Instance.GetText(10, m_baseDispParameter.accessory).Length != 0 ) 
        { 
            m_parameterTextObject.transform.Find("lesson_data_costume").GetComponent<UILabel>().text += "(" + SystemGlobalText.Instance.GetText( 10, m_baseDispParameter.accessory ) + ")"; 
        }
        m_parameterTextObject.transform.Find("lesson_data_performance_n01").GetComponent<UILabel>().text = m_baseDispParameter.perf.ToString();
        m_parameterTextObject.transform.Find("lesson_data_mental_n01").GetComponent<UILabel>().text = m_baseDispParameter.ment.ToString();
        m_parameterTextObject.transform.Find("lesson_data_skill_n").GetComponent<UILabel>().text = DataBase.GetSkillName( m_baseDispParameter );

        // Three growth digits from the integer part. Example: 87.4 gives hundreds 0, tens 8 and
        // ones 7. The gauge fill beside it is 87.4 / 100.
        int gauge_value2 = (int)infoBase.m_baseGrowthF / 10 % 10;
        int gauge_value3 = (int)infoBase.m_baseGrowthF / 100 % 10;
        m_parameterTextObject.transform.Find("lesson_data_maturity_n01_L_3").GetComponent<UISprite>().spriteName = "lesson_maturity_num_" + gauge_value3.ToString();
        m_parameterTextObject.transform.Find("lesson_data_maturity_n01_L_2").GetComponent<UISprite>().spriteName = "lesson_maturity_num_" + gauge_value2.ToString();
        m_parameterTextObject.transform.Find("lesson_data_maturity_n01_L_1").GetComponent<UISprite>().spriteName = "lesson_maturity_num_" + ((int)infoBase.m_baseGrowthF % 10).ToString();
        // At growth 100 or more, the evolve marker appears only when evoNum differs from rarity,
        // and the normal lesson image is hidden.
        if (infoBase.m_baseGrowthF >= 100)
        {
            if ( m_isSpecialLessonObj != null && m_baseDispParameter.evoNum != m_baseDispParameter.rarity )
            {
                m_isSpecialLessonObj.SetActive(true);
            }
            else
            {
                m_isSpecialLessonObj.SetActive(false);
            }
            if ( m_CanLessonObj != null )
            {
                m_CanLessonObj.SetActive(false);
            }
        }
        else
        {
            if ( m_isSpecialLessonObj != null )
            {
                m_isSpecialLessonObj.SetActive(false);
            }
            if ( m_CanLessonObj != null )
            {
                m_CanLessonObj.SetActive(true);
            }
        }

        // Below 100, each gain is appended in parentheses and the predicted gain goes into the
        // right-hand digits. Example: 20.6 truncates to 20 and gives sprites 0, 2 and 0.
        if (infoBase.m_baseGrowthF < 100)
        {
            if (m_upPerformanceNum > 0 || m_upMentalNum > 0)
            {
                int gauge = (int)fSaveGrow;
                int gauge2 = gauge / 10 % 10;
                int gauge3 = gauge / 100 % 10;
                if (m_upPerformanceNum > 0)
                {
                    m_parameterTextObject.transform.Find("lesson_data_performance_n01").GetComponent<UILabel>().text += "(+" + m_upPerformanceNum.ToString() + ")";
                }
                if (m_upMentalNum > 0)
                {
                    m_parameterTextObject.transform.Find("lesson_data_mental_n01").GetComponent<UILabel>().text += "(+" + m_upMentalNum.ToString() + ")";
                }
                m_parameterTextObject.transform.Find("lesson_data_maturity_n02_R_3").GetComponent<UISprite>().spriteName = "lesson_maturity_num_s_" + gauge3.ToString();
                m_parameterTextObject.transform.Find("lesson_data_maturity_n02_R_2").GetComponent<UISprite>().spriteName = "lesson_maturity_num_s_" + gauge2.ToString();
                m_parameterTextObject.transform.Find("lesson_data_maturity_n02_R_1").GetComponent<UISprite>().spriteName = "lesson_maturity_num_s_" + (gauge % 10).ToString();
            }
        }

        // Below 100 with any gain, every plus object is shown, except element 1 without a perf
        // gain and element 2 without a ment gain. At 100 or more they are all hidden.
        if (infoBase.m_baseGrowthF < 100)
        {
            if (m_upPerformanceNum != 0 || m_upMentalNum != 0)
            {
                foreach (GameObject k in m_plusParameterObejcts)
                {
                    k.SetActive(true);
                }
                if (m_upPerformanceNum <= 0)
                {
                    m_plusParameterObejcts[1].SetActive(false);
                }
                if (m_upMentalNum <= 0)
                {
                    m_plusParameterObejcts[2].SetActive(false);
                }
            }
            else
            {
                foreach (GameObject k in m_plusParameterObejcts)
                {
                    k.SetActive(false);
                }
            }
        }
        else
        {
            foreach (GameObject k in m_plusParameterObejcts)
            {
                k.SetActive(false);
            }
        }

        // 消費ハートの表示
        int useheartcount = ((int)m_useHeartNum).ToString().Length;
        // Heart cost digits, lowest digit first, for up to eight digits. Example: 1250 puts 0, 5,
        // 2 and 1 in elements 0 to 3 and hides 4 to 7.
        for ( int i = 0 ; i < 8 ; i++ )
        {
            if ( useheartcount > i ) { m_UseHeartNum[ i ].GetComponent<UISprite>().spriteName = "lesson_guage_numR_" + ( ( int )( m_useHeartNum / Mathf.Pow( 10, ( float )i ) % 10 ) ).ToString(); m_UseHeartNum[ i ].SetActive( true ); }
            else { m_UseHeartNum[ i ].SetActive( false ); }
        }
        // Elements 8 and 9 appear only when the cost has more than three or more than six digits,
        // so 1250 shows element 8 only.
        m_UseHeartNum[ 8 ].SetActive( useheartcount > 3 );
        m_UseHeartNum[ 9 ].SetActive( useheartcount > 6 );
        // CanLesson runs after m_useHeartNum is final, and it refreshes m_isLessHeart for the
        // heart support object below.
        bool canLesson = CanLesson();
        m_LessonStartButton.SetActive(canLesson);
        m_LessonStartDummyButton.SetActive(!canLesson);
        m_heartSupoprtObj.SetActive(m_isLessHeart);

        // 立ち絵
        gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo(m_baseStand.GetComponent<UITexture>(), DataBase.GetCharacterStand(m_baseDispParameter.rarity), true);

        // 属性のカラー
        m_baseAttr.GetComponent<UISprite>().color = DataBase.GetAttrColor3D2D(m_baseDispParameter.attr);
    }

    /// <summary>
    /// レッスンできるかどうか
    /// </summary>
    bool CanLesson()
    {
        // A skill lesson needs only the skill list. The currency checks happen after confirmation,
        // in the main phase.
        if ( m_isSkillLesson == true )
        {
            if ( m_skillListInfo == null ) { return false; }
            return true;
        }
        // An evolve lesson needs enough hearts, every partner display object to report IsEvolve,
        // and base growth of at least 100. Every element of m_partnerDispObjects is read, so all
        // of them must be assigned.
        if ( IsSpecialLesson() == true )
        {
            m_isLessHeart = false;
            if ( m_useHeartNum > GameStateManager.g_heartNum )
            {
                m_isLessHeart = true;
                return false;
            }
            
            foreach ( GameObject go in m_partnerDispObjects )
            {
                if ( go.GetComponent<LessonPartnerData>().IsEvolve() == false )
                {
                    return false;
                }
            }
            if ( m_baseDispParameter.growth_average < 100 ) { return false; }
            return true;
        }
        // A normal lesson needs some gain and enough hearts. A zero gain clears m_isLessHeart
        // before returning false.
        if ( m_upPerformanceNum == 0 && m_upMentalNum == 0 )
        {
            m_isLessHeart = false;
            return false;
        }
        if ( m_useHeartNum > GameStateManager.g_heartNum )
        {
            m_isLessHeart = true;
            return false;
        }
        m_isLessHeart = false;
        return true;
    }

    /// <summary>
    /// 詳細画面のアップデート
    /// </summary>
    public void DetailUpdate()
    {
        // The blink starts fully visible and fading.
        m_blinkCount = 100;
        m_bUpBlink = false;
        //これでONにすると一息ついた時に戻るので強制オン
        m_detailTextObjects[16].SetActive(true);
        // Reads the post-lesson parameters. A non-zero id replaces the base id.
        UnitParameter tmpU_P = Lesson_NW_Manager.GetInst().GetAfterParam();
        if (tmpU_P.id != 0)
        {
            m_baseDispParameter.id = tmpU_P.id;
        }
        // Gains are measured against m_baseDispParameter, which still holds the pre-lesson stats
        // until the member-list refresh copies the results in.
        int get_perf = tmpU_P.perf - m_baseDispParameter.perf;
        int get_ment = tmpU_P.ment - m_baseDispParameter.ment;
        // Normal and skill lessons show the gain in an NGUI color tag with the up arrow. Evolve
        // lessons show only the new value.
        if (get_perf > 0 && IsSpecialLesson() == false )
        {
            m_detailTextObjects[2].GetComponent<UILabel>().text = tmpU_P.perf.ToString() + " [E83E44](+" + get_perf.ToString() + ")[-]";
            m_DeteilArrow[0].SetActive(true);
        }
        else
        {
            m_detailTextObjects[2].GetComponent<UILabel>().text = tmpU_P.perf.ToString();
            m_DeteilArrow[0].SetActive(false);
        }
        if (get_ment > 0 && IsSpecialLesson() == false )
        {
            m_detailTextObjects[3].GetComponent<UILabel>().text = tmpU_P.ment.ToString() + " [E83E44](+" + get_ment.ToString() + ")[-]";
            m_DeteilArrow[1].SetActive(true);
        }
        else
        {
            m_detailTextObjects[3].GetComponent<UILabel>().text = tmpU_P.ment.ToString();
            m_DeteilArrow[1].SetActive(false);
        }




        // キャラクター名
        if (IsSpecialLesson() == true)
        {
            // 進化レッスンは進化後のキャラで表示する
            m_detailTextObjects[0].GetComponent<UILabel>().text = SystemGlobalText.Instance.GetText(4, tmpU_P.id);
            // Costume and accessory come from the result character.
            m_detailTextObjects[1].GetComponent<UILabel>().text = SystemGlobalText.Instance.GetText(9, tmpU_P.kind);
            if (SystemGlobalText.Instance.GetText(10, tmpU_P.accessory).Length != 0)
            {
                m_detailTextObjects[1].GetComponent<UILabel>().text += "(" + SystemGlobalText.Instance.GetText(10, tmpU_P.accessory) + ")";
            }
            // Rarity is taken from the result while evoNum stays the base's. The model triple
            // switches to the result character.
            m_detailObject.GetComponent<CharacterDeteilWindow>().SetRare(tmpU_P.rarity, m_baseDispParameter.evoNum);
            m_detailTextObjects[4].GetComponent<UILabel>().text = DataBase.GetSkillName(tmpU_P);
            m_detailTextObjects[5].SetActive(false);
            m_modelMemberId = tmpU_P.id;
            m_modelVariationId = tmpU_P.kind;
            m_modelAccessoryId = tmpU_P.accessory;
            m_detailObject.GetComponent<CharacterDeteilWindow>().LoadMemberModel(m_modelMemberId, m_modelVariationId, m_modelAccessoryId);

            gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo(m_detailTextObjects[6].GetComponent<UITexture>(), DataBase.GetMemberCont(tmpU_P.id, 1), true);
            m_detailTextObjects[7].GetComponent<UILabel>().text = DataBase.GetSkillDeteil(tmpU_P);
            gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo(m_detailTextObjects[14].GetComponent<UITexture>(), DataBase.GetCharacterStand(tmpU_P.rarity), true);
            m_detailObject.GetComponent<CharacterDeteilWindow>().SetGroupLabel(m_baseDispParameter.pridelorFlag, m_baseDispParameter.albetorFlag, m_baseDispParameter.telrevioFlag, m_baseDispParameter.telnoraFlag);


        }
        else if (m_isSkillLesson == true)
        {
            // スキルレッスンは名前表示と立ち絵を変更する。
            m_detailTextObjects[0].GetComponent<UILabel>().text = SystemGlobalText.Instance.GetText(4, tmpU_P.id);
            // Same content as the evolve branch, but the gain digits are not hidden at the end.
            m_detailTextObjects[1].GetComponent<UILabel>().text = SystemGlobalText.Instance.GetText(9, tmpU_P.kind);
            if (SystemGlobalText.Instance.GetText(10, tmpU_P.accessory).Length != 0)
            {
                m_detailTextObjects[1].GetComponent<UILabel>().text += "(" + SystemGlobalText.Instance.GetText(10, tmpU_P.accessory) + ")";
            }

            m_detailObject.GetComponent<CharacterDeteilWindow>().SetRare(tmpU_P.rarity, m_baseDispParameter.evoNum);
            m_detailTextObjects[4].GetComponent<UILabel>().text = DataBase.GetSkillName(tmpU_P);
            m_detailTextObjects[5].SetActive(false);
            m_modelMemberId = tmpU_P.id;
            m_modelVariationId = tmpU_P.kind;
            m_modelAccessoryId = tmpU_P.accessory;
            m_detailObject.GetComponent<CharacterDeteilWindow>().LoadMemberModel(m_modelMemberId, m_modelVariationId, m_modelAccessoryId);

            gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo(m_detailTextObjects[6].GetComponent<UITexture>(), DataBase.GetMemberCont(tmpU_P.id, 1), true);
            m_detailTextObjects[7].GetComponent<UILabel>().text = DataBase.GetSkillDeteil(tmpU_P);
            gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo(m_detailTextObjects[14].GetComponent<UITexture>(), DataBase.GetCharacterStand(tmpU_P.rarity), true);
            m_detailObject.GetComponent<CharacterDeteilWindow>().SetGroupLabel(m_baseDispParameter.pridelorFlag, m_baseDispParameter.albetorFlag, m_baseDispParameter.telrevioFlag, m_baseDispParameter.telnoraFlag);
        }
        else
        {
            // Normal lessons keep the base character's identity and show the gain digits and
            // elements 16 and 17.
            m_detailTextObjects[0].GetComponent<UILabel>().text = SystemGlobalText.Instance.GetText( 4, m_baseDispParameter.id );
            m_detailTextObjects[1].GetComponent<UILabel>().text = SystemGlobalText.Instance.GetText( 9, m_baseDispParameter.kind );
            if ( SystemGlobalText.Instance.GetText(10, m_baseDispParameter.accessory).Length != 0 )
            {
                m_detailTextObjects[1].GetComponent<UILabel>().text += "(" + SystemGlobalText.Instance.GetText( 10, m_baseDispParameter.accessory ) + ")";
            }

            m_detailObject.GetComponent<CharacterDeteilWindow>().SetRare(m_baseDispParameter.rarity, m_baseDispParameter.evoNum);
            m_detailTextObjects[4].GetComponent<UILabel>().text = DataBase.GetSkillName(m_baseDispParameter);
            m_detailTextObjects[5].SetActive(false);
            gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo(m_detailTextObjects[6].GetComponent<UITexture>(), DataBase.GetMemberCont(m_baseDispParameter.id, 1), true);
            m_detailTextObjects[7].GetComponent<UILabel>().text = DataBase.GetSkillDeteil(m_baseDispParameter);
            gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo(m_detailTextObjects[14].GetComponent<UITexture>(), DataBase.GetCharacterStand(m_baseDispParameter.rarity), true);
            m_detailTextObjects[11].SetActive(true);
            m_detailTextObjects[12].SetActive(true);
            m_detailTextObjects[13].SetActive(true);
            m_detailTextObjects[16].SetActive(true);
            m_detailTextObjects[17].SetActive(true);
        }

        // Growth digits run from ones in element 8 to hundreds in element 10, and unused elements
        // are hidden. Example: 87 shows 7 and 8 and hides element 10.
        int literal = tmpU_P.growth_average.ToString().Length;
        for (int i = 0; i < 3; i++)
        {
            if (literal > i)
            {
                int literal2 = tmpU_P.growth_average / (int)Mathf.Pow(10, i) % 10;
                m_detailTextObjects[8 + i].SetActive(true);
                m_detailTextObjects[8 + i].GetComponent<UISprite>().spriteName = "chara_detail_maturity_num_" + literal2.ToString();
            }
            else
            {
                m_detailTextObjects[8 + i].SetActive(false);
            }
        }

        // Gain digits in elements 11 to 13 are drawn fully opaque here; the blink later lowers
        // their alpha.
        int literal3 = ( tmpU_P.growth_average - m_baseDispParameter.growth_average ).ToString().Length;
        for (int i = 0; i < 3; ++i)
        {
            if (literal3 > i)
            {
                int literal4 = (tmpU_P.growth_average - m_baseDispParameter.growth_average) / (int)Mathf.Pow(10, i) % 10;
                m_detailTextObjects[11 + i].SetActive(true);
                m_detailTextObjects[11 + i].GetComponent<UISprite>().spriteName = "chara_detail_maturity_num_s_" + literal4.ToString();
                Color tmp = m_detailTextObjects[11 + i].GetComponent<UISprite>().color;
                tmp.a = 1.0f;
                m_detailTextObjects[11 + i].GetComponent<UISprite>().color = tmp;
            }
            else
            {
                m_detailTextObjects[11 + i].SetActive(false);
            }
        }
        // The slider holds growth as a fraction: 87 gives 0.87.
        m_detailTextObjects[15].GetComponent<UISlider>().value = tmpU_P.growth_average / 100.0f;
        if (IsSpecialLesson() == true)
        {
            // Evolve results hide the gain digits and elements 16 and 17.
            m_detailTextObjects[11].SetActive(false);
            m_detailTextObjects[12].SetActive(false);
            m_detailTextObjects[13].SetActive(false);
            m_detailTextObjects[16].SetActive(false);
            m_detailTextObjects[17].SetActive(false);
        }

        // アイテム未使用用通常好感度計算
        m_detailObject.GetComponent<CharacterDeteilWindow>().SetFriendShip( m_baseDispParameter.friendshipRank, m_baseDispParameter.friendship, m_baseDispParameter.friendshipMax );

    }

    /// <summary>
    /// Called every frame in the END phase of the count-up. It pulses the gain text color and the
    /// alpha of the gain digits and element 16.
    /// </summary>
    public void DetailUpdateNumberBlink()
    {
        UnitParameter tmpU_P = Lesson_NW_Manager.GetInst().GetAfterParam();
        if (tmpU_P.id != 0)
        {
            m_baseDispParameter.id = tmpU_P.id;
        }
        int get_perf = tmpU_P.perf - m_baseDispParameter.perf;
        int get_ment = tmpU_P.ment - m_baseDispParameter.ment;

        // The color follows m_blinkCount linearly: 100 gives E8 3E 44, the same as DetailUpdate's
        // tag, and 0 gives F5 F1 EB. Each part stays between 0x3E and 0xF5, so ToString("X")
        // always yields two digits.
        int rTmp = 0xF5 - (int)(0x0D * ( m_blinkCount / 100.0f) );
        int gTmp = 0xF1 - (int)(0xB3 * (m_blinkCount / 100.0f));
        int bTmp = 0xEB - (int)(0xA7 * (m_blinkCount / 100.0f));
        string color = rTmp.ToString( "X" ) + gTmp.ToString( "X" ) + bTmp.ToString( "X" );

        if ( get_perf > 0 )
        {
            m_detailTextObjects[ 2 ].GetComponent<UILabel>().text = tmpU_P.perf.ToString() + " [" + color + "](+" + get_perf.ToString() + ")[-]";
            m_DeteilArrow[ 0 ].SetActive( true );
        }
        if ( get_ment > 0 )
        {
            m_detailTextObjects[ 3 ].GetComponent<UILabel>().text = tmpU_P.ment.ToString() + " [" + color + "](+" + get_ment.ToString() + ")[-]";
            m_DeteilArrow[ 1 ].SetActive( true );
        }

        int literal = ( tmpU_P.growth_average - m_baseDispParameter.growth_average ).ToString().Length;
        for (int i = 0; i < 3; i++)
        {
            if (literal > i)
            {
                // Only the gain digits currently in use fade. With a gain of 15, elements 11 and
                // 12 fade.
                Color tmp = m_detailTextObjects[11 + i].GetComponent<UISprite>().color;
                tmp.a = (float)m_blinkCount / 100.0f;
                m_detailTextObjects[11 + i].GetComponent<UISprite>().color = tmp;
            }
        }

        Color tmpur = m_detailTextObjects[16].GetComponent<UISprite>().color;
        tmpur.a = (float)m_blinkCount / 100.0f;
        m_detailTextObjects[16].GetComponent<UISprite>().color = tmpur;


        // Bounces between 0 and 100 in steps of 3. From 100 it goes 97, 94 … 1, then -2 clamps to
        // 0 and turns upward; from 0 it goes 3 … 99, then 102 clamps to 100.
        if (m_bUpBlink == true)
        {
            m_blinkCount += 3;
            if (m_blinkCount > 100)
            {
                m_blinkCount = 100;
                m_bUpBlink = false;
            }
        }
        else
        {
            m_blinkCount -= 3;
            if (m_blinkCount <= 0)
            {
                m_blinkCount = 0;
                m_bUpBlink = true;
            }
        }
    }
    /// <summary>
    /// Fills the detail window with pre-lesson values and hides the gain digits, so
    /// AnimateDetailUpdate can count up from them. It also clears the sound flag.
    /// </summary>
    public void AnimateDetailInit()
    {
        if (Lesson_NW_Manager.GetInst().GetAfterParam().id != 0)
        {
            m_baseDispParameter.id = Lesson_NW_Manager.GetInst().GetAfterParam().id;
        }
        m_detailTextObjects[0].GetComponent<UILabel>().text = SystemGlobalText.Instance.GetText( 4, m_baseDispParameter.id );
        m_detailTextObjects[1].GetComponent<UILabel>().text = SystemGlobalText.Instance.GetText( 9, m_baseDispParameter.kind );
        if ( SystemGlobalText.Instance.GetText(10, m_baseDispParameter.accessory).Length != 0 )
        {
            m_detailTextObjects[1].GetComponent<UILabel>().text += "(" + SystemGlobalText.Instance.GetText( 10, m_baseDispParameter.accessory ) + ")";
        }
        m_detailTextObjects[2].GetComponent<UILabel>().text = m_baseDispParameter.perf.ToString();
        m_detailTextObjects[3].GetComponent<UILabel>().text = m_baseDispParameter.ment.ToString();
        m_detailTextObjects[4].GetComponent<UILabel>().text = DataBase.GetSkillName(m_baseDispParameter);
        m_detailTextObjects[5].SetActive(false);
        gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo(m_detailTextObjects[6].GetComponent<UITexture>(), DataBase.GetMemberCont(m_baseDispParameter.id, 1), true);
        m_detailTextObjects[7].GetComponent<UILabel>().text = DataBase.GetSkillDeteil(m_baseDispParameter);
        m_detailObject.GetComponent<CharacterDeteilWindow>().SetRare(m_baseDispParameter.rarity, m_baseDispParameter.evoNum);
        m_detailObject.GetComponent<CharacterDeteilWindow>().SetGroupLabel(m_baseDispParameter.pridelorFlag, m_baseDispParameter.albetorFlag, m_baseDispParameter.telrevioFlag, m_baseDispParameter.telnoraFlag);
        int literal = m_baseDispParameter.growth_average.ToString().Length;
        for (int i = 0; i < 3; i++)
        {
            if (literal > i)
            {
                int literal2 = m_baseDispParameter.growth_average / (int)Mathf.Pow(10, i) % 10;
                m_detailTextObjects[8 + i].SetActive(true);
                m_detailTextObjects[8 + i].GetComponent<UISprite>().spriteName = "chara_detail_maturity_num_" + literal2.ToString();
            }
            else
            {
                m_detailTextObjects[8 + i].SetActive(false);
            }
        }
        for (int i = 0; i < 3; ++i)
        {
            m_detailTextObjects[11 + i].SetActive(false);
        }
        gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo(m_detailTextObjects[14].GetComponent<UITexture>(), DataBase.GetCharacterStand(m_baseDispParameter.rarity), true);
        m_detailTextObjects[15].GetComponent<UISlider>().value = m_baseDispParameter.growth_average / 100.0f;
        // Count-up value in tenths of a growth point: growth 45 becomes 450, which is slider 0.45.
        m_animationGrowth = m_baseDispParameter.growth_average * 10;
        m_detailTextObjects[16].SetActive(false);

        // アイテム未使用用通常好感度計算
        m_detailObject.GetComponent<CharacterDeteilWindow>().SetFriendShip( m_baseDispParameter.friendshipRank, m_baseDispParameter.friendship, m_baseDispParameter.friendshipMax );
        m_bAnimationInit = false;
    }
    /// <summary>
    /// レッスン演出中の詳細画面の動きをここで
    /// </summary>
    /// <returns></returns>
    public bool AnimateDetailUpdate()
    {
        // Waits for the window's opening animation, plays the count-up sound once, then advances 5
        // units, half a growth point, per frame.
        if (m_detailObject.GetComponent<CharacterDeteilWindow>().IsAnimationEnd() == false)
        {
            return false;
        }
        if (m_bAnimationInit == false)
        {
            SoundManager.Instance.PlaySE(EnSE.SE_506);
            m_bAnimationInit = true;
        }
        m_animationGrowth += 5;
        float nowgrowth = (float)m_animationGrowth / 1000.0f;
        m_detailTextObjects[15].GetComponent<UISlider>().value = nowgrowth;
        UnitParameter tmp = Lesson_NW_Manager.GetInst().GetAfterParam();
        // A gain below 1 finishes at once.
        int all = Lesson_NW_Manager.GetInst().GetAfterParam().growth_average - m_baseDispParameter.growth_average;
        if (all < 1)
        {
            return true;
        }
        // Stats follow growth linearly. Example: base perf 100, result 130, growth 45 to 60. At
        // 500 units the growth is 50, so now = 5 and perf shows 100 + 30 × 5 / 15 = 110.
        int now = (int)(nowgrowth * 100.0f) - m_baseDispParameter.growth_average;

        int per = tmp.perf - m_baseDispParameter.perf;
        int men = tmp.ment - m_baseDispParameter.ment;
        int tmpv2 = m_baseDispParameter.perf + per * now / all;
        int tmpm = m_baseDispParameter.ment + men * now / all;
        m_detailTextObjects[2].GetComponent<UILabel>().text = tmpv2.ToString();
        m_detailTextObjects[3].GetComponent<UILabel>().text = tmpm.ToString();



        // The growth digits show the current count, ones in element 8 upward.
        int up = (int)(nowgrowth * 100.0f);
        int literal = up.ToString().Length;
        for (int i = 0; i < 3; i++)
        {
            if (literal > i)
            {
                int literal2 = up / (int)Mathf.Pow(10, i) % 10;
                m_detailTextObjects[8 + i].SetActive(true);
                m_detailTextObjects[8 + i].GetComponent<UISprite>().spriteName = "chara_detail_maturity_num_" + literal2.ToString();
            }
            else
            {
                m_detailTextObjects[8 + i].SetActive(false);
            }
        }
        // Done when the slider reaches the result growth. From 45 to 60 that takes 30 frames.
        if ( nowgrowth >= Lesson_NW_Manager.GetInst().GetAfterParam().growth_average / 100.0f)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    ///進化レッスンかどうかを返す関数
    /// </summary>
    public bool IsSpecialLesson() { return m_isSpecialLesson; }

    /// <summary>
    /// 1BUTTON
    /// </summary>
    public void PushSortBase()
    {
        // Opens the sort window from the base list with the sort scene for the current lesson
        // kind. The main phase restores the list once the window closes.
        if ( m_step == eLESSON_STEP.eSTEP_BASE )
        {
            SoundManager.Instance.PlaySE(EnSE.SE_BUTTON);
            m_stepUIRootObjects[(int)(m_step)].SetActive(false);
            m_decideButton.SetActive(false);
            if ( m_isSpecialLesson == false && m_isSkillLesson == false )
            {
                m_sortWindow.GetComponent<DoubleSortWindow>().InitSetting(SortSceneType.eLesson);
                if ( GameStateManager.g_tutorial == 35 )
                {
                    m_sortWindow.GetComponent<DoubleSortWindow>().m_tutorialBaseId = Lesson_NW_Manager.GetInst().GetTutorialBaseID();
                    m_sortWindow.GetComponent<DoubleSortWindow>().m_tutorialMode = DoubleSortWindow.TutorialSortMode.Base;
                }
            }
            else if ( m_isSpecialLesson == true )
            {
                m_sortWindow.GetComponent<DoubleSortWindow>().InitSetting(SortSceneType.eLessonSP);
                if ( GameStateManager.g_tutorial == 38 )
                {
                    m_sortWindow.GetComponent<DoubleSortWindow>().m_tutorialBaseId = Lesson_NW_Manager.GetInst().GetTutorialEvolveBaseID();
                    m_sortWindow.GetComponent<DoubleSortWindow>().m_tutorialMode = DoubleSortWindow.TutorialSortMode.Base;
                }
            }
            else
            {
                m_sortWindow.GetComponent<DoubleSortWindow>().InitSetting(SortSceneType.eLessonSkill);
            }
            m_sortWindow.GetComponent<DoubleSortWindow>().OpenSortWindow();
            m_sortWindow.SetActive(true);
            m_step = eLESSON_STEP.eSTEP_SORT_BASE;
        }
    }

    /// <summary>
    /// 2BUTTON
    /// </summary>
    public void PushSortPartner()
    {
        // Opens the sort window from the partner or multi list in partner mode, and remembers
        // which of the two to return to.
        if ( m_step == eLESSON_STEP.eSTEP_PARTNER || m_step == eLESSON_STEP.eSTEP_MULTI )
        {
            SoundManager.Instance.PlaySE(EnSE.SE_BUTTON);
            m_stepUIRootObjects[(int)(m_step)].SetActive(false);
            m_decideButton.SetActive(false);
            m_sortWindow.GetComponent<DoubleSortWindow>().InitSetting(SortSceneType.eLessonPartner);
            if (GameStateManager.g_tutorial == 35)
            {
                m_sortWindow.GetComponent<DoubleSortWindow>().m_tutorialPartnerId = Lesson_NW_Manager.GetInst().GetTutorialPartnerID();
                m_sortWindow.GetComponent<DoubleSortWindow>().m_tutorialMode = DoubleSortWindow.TutorialSortMode.Partner;
            }
            m_sortWindow.GetComponent<DoubleSortWindow>().OpenSortWindow();
            m_sortWindow.SetActive( true );


            if ( m_step == eLESSON_STEP.eSTEP_PARTNER )
            {
                m_step = eLESSON_STEP.eSTEP_SORT_PARTNER;
            }
            else
            {
                m_step = eLESSON_STEP.eSTEP_SORT_MULTI;
            }
        }
    }

    /// <summary>
    /// 次ボタン
    /// </summary>
    public void PressNext()
    {
        // Only sets a flag. The main phase of the base, partner or multi step changes the page on
        // the next frame.
        SoundManager.Instance.PlaySE(EnSE.SE_BUTTON);
        m_pushNext = true;
    }

    /// <summary>
    /// Counterpart of PressNext. When both are set in one frame, next wins.
    /// </summary>
    public void PressPrev()
    {
        SoundManager.Instance.PlaySE(EnSE.SE_BUTTON);
        m_pushPrev = true;
    }
    /// <summary>
    /// フェイスアイコンを長押しした時
    /// </summary>
    public void LongTapFaceItem(GameObject obj)
    {
        // In the tutorial, a long tap re-enables the return collider and hides every hint icon.
        if (GameStateManager.g_tutorial == 35 || GameStateManager.g_tutorial == 38)
        {
            m_returnButton.GetComponent<BoxCollider>().enabled = true;
            foreach (GameObject go in m_tutorialIcom)
            {
                go.SetActive(false);
            }
        }
        if ( m_step == eLESSON_STEP.eSTEP_BASE )
        {
            SoundManager.Instance.PlaySE(EnSE.SE_BUTTON);
            m_stepUIRootObjects[(int)(m_step)].SetActive(false);
            m_decideButton.SetActive(false);
            UnitParameter tmpU_P = obj.GetComponent<LessonFaceItem>().GetParam();
            m_longtapCharaDeteil.SetActive(true);
            m_longtapCharaDeteil.GetComponent<CharacterDeteilWindow>().CreateCharaDeteil(tmpU_P);
            // Unseen characters are reported with OffNewAPI. The return button stays hidden until
            // eSTEP_NEWOFF_BASE sees that request end.
            if ( tmpU_P.isNew == true )
            {
                ProtectChara_NW_Manager.GetInst().OffNewAPI( tmpU_P.originalId );
                for ( int i = 0 ; i < m_baseFaceInfo.Length ; i++ )
                {
                    if ( tmpU_P.originalId == m_baseFaceInfo[ i ].Parameter.originalId )
                    {
                        m_baseFaceInfo[ i ].Parameter.isNew = false;
                    }
                }
                obj.GetComponent<LessonFaceItem>().OffNew();
                m_returnButton.SetActive( false );
                m_step = eLESSON_STEP.eSTEP_NEWOFF_BASE;
            }
            else
            {
                m_step = eLESSON_STEP.eSTEP_DETEIL_BASE;
                m_returnButton.SetActive( true );
            }
        }
        else if ( m_step == eLESSON_STEP.eSTEP_PARTNER || m_step == eLESSON_STEP.eSTEP_MULTI )
        {
            SoundManager.Instance.PlaySE(EnSE.SE_BUTTON);
            m_stepUIRootObjects[(int)(m_step)].SetActive(false);
            m_decideButton.SetActive(false);
            // On partner lists, the base list's entry with the same originalId is shown when one
            // exists, and isNew is cleared for it in both lists.
            UnitParameter ltapU_p = new UnitParameter();
            ltapU_p = obj.GetComponent<LessonFaceItem>().GetParam();
            for ( int i = 0 ; i < m_baseFaceInfo.Length ; i++ )
            {
                if ( ltapU_p.originalId == m_baseFaceInfo[ i ].Parameter.originalId )
                {
                    ltapU_p = m_baseFaceInfo[ i ].Parameter;
                    m_baseFaceInfo[ i ].Parameter.isNew = false;
                    break;
                }
            }
            for (int i = 0; i < m_partnerFaceInfo.Length; ++i )
            {
                if ( ltapU_p.originalId == m_partnerFaceInfo[ i ].Parameter.originalId )
                {
                    m_partnerFaceInfo[ i ].Parameter.isNew = false;
                    break;
                }
            }
            m_longtapCharaDeteil.SetActive(true);
            m_longtapCharaDeteil.GetComponent<CharacterDeteilWindow>().CreateCharaDeteil(ltapU_p);
            // When isNew is still set, the same OffNewAPI wait applies, using the partner or multi
            // variant of the step.
            if ( ltapU_p.isNew == true )
            {
                ProtectChara_NW_Manager.GetInst().OffNewAPI( ltapU_p.originalId );
                obj.GetComponent<LessonFaceItem>().OffNew();
                m_returnButton.SetActive( false );
                if ( m_step == eLESSON_STEP.eSTEP_PARTNER ) { m_step = eLESSON_STEP.eSTEP_NEWOFF_PARTNER; }
                else { m_step = eLESSON_STEP.eSTEP_NEWOFF_MULTI; }
            }
            else
            {
                if ( m_step == eLESSON_STEP.eSTEP_PARTNER )
                {
                    m_step = eLESSON_STEP.eSTEP_DETEIL_PARTNER;
                }
                else
                {
                    m_step = eLESSON_STEP.eSTEP_DETEIL_MULTI;
                }
                m_returnButton.SetActive(true);
            }
        }
    }

    /// <summary>
    /// 複数選択してよいとき
    /// </summary>
    public void MultiSelect()
    {
        // Opens multi-select from the parameter screen. It shows the root one index above the
        // current step, preloads the current partners as picks at the same positions and shows the
        // first partner page.
        m_stepUIRootObjects[(int)(m_step)].SetActive(false);
        m_stepUIRootObjects[(int)(m_step) + 1].SetActive(true);
        SoundManager.Instance.PlaySE(EnSE.SE_BUTTON);
        m_modelRoot.SetActive(false);
        m_step = eLESSON_STEP.eSTEP_MULTI;
        m_decideButton.SetActive(true);
        m_isMultiSelect = true;
        for ( int i = 0 ; i < m_partnerInfo.Length ; i++ )
        {
            if ( m_partnerInfo[ i ].isNoData == false )
            {
                IconActiveSet( m_partnerInfo[ i ].Parameter.originalId, true ); 
                m_selectInfo[ i ] = m_partnerInfo[ i ];
            }
        }
        SetSelectMember();
        m_sortWindow.GetComponent<DoubleSortWindow>().PageChange(0, ref m_partnerFaceInfo, m_partnerScroll, m_unitFaceItemPanel, m_prevButtonPtn, m_nextButtonPtn, m_pageLabelPtn);
        m_partnerScroll.GetComponent<ScrollReseter>().ResetScroll();
        // Refreshes the pager button colors from their enabled state.
        m_nextButtonPtn.GetComponent<UIButton>().UpdateColor(m_nextButtonPtn.GetComponent<UIButton>().isEnabled, false);
        m_prevButtonPtn.GetComponent<UIButton>().UpdateColor(m_prevButtonPtn.GetComponent<UIButton>().isEnabled, false);
        m_pushNext = false;
        m_pushPrev = false;
        foreach (GameObject go in m_tutorialIcom)
        {
            go.SetActive(false);
        }
    }

    /// <summary>
    /// 選択する時の処理
    /// </summary>
    public void SelectFaceItem( GameObject obj )
    {
        // Multi mode toggles a pick. Locked or unit characters can be picked only on the base
        // list, and base characters at growth 100 or more are ignored.
        if ( m_isMultiSelect ) // 複数選択してよいとき
        {
            UnitParameter tmpU_p = obj.GetComponent<LessonFaceItem>().GetParam();
            if ( tmpU_p.isLock == true || tmpU_p.isUnit ) { if ( m_step != eLESSON_STEP.eSTEP_BASE ) { return; } }  // ロック中ならベース以外では処理しない
            UnitParameter tmpU_P = obj.GetComponent<LessonFaceItem>().GetParam();
            if ( tmpU_P.growth_average >= 100 && m_step == eLESSON_STEP.eSTEP_BASE ) { return; }
            if ( obj.GetComponent<LessonFaceItem>().check == true )  // チェックしていたらチェック外し
            {
                obj.GetComponent<LessonFaceItem>().ChangeState( false );
                SoundManager.Instance.PlaySE(EnSE.SE_BUTTON);
                for ( int i = 0 ; i < m_selectInfo.Length ; i++ )
                {
                    if ( m_selectInfo[ i ].Parameter.originalId == obj.GetComponent<LessonFaceItem>().GetParam().originalId )
                    {
                        m_selectInfo[ i ].Reset();
                    }
                }
                SetSelectMember();
            }
            else  // チェックしていなかったらチェック
            {
                // Checks the icon into the first free pick slot. When every slot is taken, nothing
                // changes and no sound plays.
                for ( int i = 0 ; i < m_selectInfo.Length ; i++ )
                {
                    if ( m_selectInfo[ i ].isNoData == true )
                    {
                        m_selectInfo[ i ].Parameter = obj.GetComponent<LessonFaceItem>().GetParam();
                        m_selectInfo[ i ].isNoData = false;
                        obj.GetComponent<LessonFaceItem>().ChangeState( true );
                        SoundManager.Instance.PlaySE(EnSE.SE_BUTTON);
                        break;
                    }
                }
                SetSelectMember();
            }
        }
        else // 複数選択しないとき
        {
            // Single mode keeps one pick in m_selectInfo[0]. It unchecks the previous icon when
            // another is chosen and records the id at m_changeNum in the sort window.
            UnitParameter tmpU_p = obj.GetComponent<LessonFaceItem>().GetParam();
            if ( tmpU_p.isLock == true || tmpU_p.isUnit ) { if ( m_step != eLESSON_STEP.eSTEP_BASE ) { return; } }  // ロック中ならベース以外では処理しない
            // Growth of 100 or more blocks a pick only on the normal lesson base list; evolve and
            // skill lessons accept it.
            if ( obj.GetComponent<LessonFaceItem>().GetParam().growth_average >= 100 && m_step == eLESSON_STEP.eSTEP_BASE && m_isSpecialLesson == false && m_isSkillLesson == false ) { return; }
            if ( obj.GetComponent<LessonFaceItem>().check == true )  // チェックしていたらチェック外し
            {
                IconActiveSet( m_selectInfo[ 0 ].Parameter.originalId, false );
                m_selectInfo[ 0 ].Reset();
                SoundManager.Instance.PlaySE(EnSE.SE_BUTTON);
                m_sortWindow.GetComponent<DoubleSortWindow>().m_unitIndex[m_changeNum] = -1;
            }
            else// チェックしていなかったらここでチェック
            {
                if ( m_selectInfo[ 0 ].isNoData == false )
                {
                    IconActiveSet( m_selectInfo[ 0 ].Parameter.originalId, false );
                }
                m_selectInfo[ 0 ].Parameter = obj.GetComponent<LessonFaceItem>().GetParam();
                m_selectInfo[ 0 ].isNoData = false;
                obj.GetComponent<LessonFaceItem>().ChangeState( true );
                SoundManager.Instance.PlaySE(EnSE.SE_BUTTON);
                m_sortWindow.GetComponent<DoubleSortWindow>().m_unitIndex[m_changeNum] = m_selectInfo[0].Parameter.originalId;
            }
        }
    }

    /// <summary>
    /// パートナーに設定する時の処理
    /// </summary>
    public void SetPartner(int num, GameObject obj)
    {
        // Stores the icon's parameters for slot num directly. num must be a valid slot index.
        m_partnerParameters[num] = obj.GetComponent<LessonFaceItem>().GetParam();
    }

    /// <summary>
    /// アイコン選択して変更中
    /// </summary>
    public void ChangePartnerStep(int num)
    {
        // Opens the partner list for slot num. It marks the current partners' icons, passes their
        // ids (-1 for empty) to the sort window, shows page 0 and preselects the slot's current
        // partner.
        m_stepUIRootObjects[(int)(m_step)].SetActive(false);
        m_step = eLESSON_STEP.eSTEP_PARTNER;
        m_stepUIRootObjects[(int)(m_step)].SetActive(true);
        m_decideButton.SetActive(true);
        m_nextButtonPtn.GetComponent<UIButton>().UpdateColor(m_nextButtonPtn.GetComponent<UIButton>().isEnabled, false);
        m_prevButtonPtn.GetComponent<UIButton>().UpdateColor(m_prevButtonPtn.GetComponent<UIButton>().isEnabled, false);
        m_partnerScroll.GetComponent<ScrollReseter>().ResetScroll();
        m_changeNum = num;
        m_isMultiSelect = false;
        // Sized by m_selectInfo but filled from m_partnerInfo. Both hold five entries from their
        // initializers.
        int[] langeIndex = new int[ m_selectInfo.Length ];
        for ( int i = 0 ; i < m_partnerInfo.Length ; i++ )
        {
            if ( m_partnerInfo[ i ].isNoData == false )
            {
                IconActiveSet( m_partnerInfo[ i ].Parameter.originalId, true );
                langeIndex[ i ] = m_partnerInfo[ i ].Parameter.originalId;
            }
            else
            {
                langeIndex[ i ] = -1;
            }
        }
        m_sortWindow.GetComponent<DoubleSortWindow>().m_unitIndex = langeIndex;
        m_sortWindow.GetComponent<DoubleSortWindow>().PageChange(0, ref m_partnerFaceInfo, m_partnerScroll, m_unitFaceItemPanel, m_prevButtonPtn, m_nextButtonPtn, m_pageLabelPtn);
        if ( m_partnerInfo[ num ].isNoData == false )
        {
            m_selectInfo[ 0 ] = m_partnerInfo[ num ];
        }
        m_modelRoot.SetActive(false);
        foreach (GameObject go in m_tutorialIcom)
        {
            go.SetActive(false);
        }
    }

    /// <summary>
    /// グループ変更を開く
    /// </summary>
    public void OnGroupChange()
    {
        // Opens the group panel and records the screen to return to: the menu, or the base list of
        // the current lesson kind.
        m_groupChangeUI.SetActive(true);
        m_groupChangeManager.SetActive(true);
        m_groupChangeManager.GetComponent<GroupChangeManager>().DispCursor();
        if (m_mainStep == eGAME_STEP.eSTEP_MAIN && (int)m_step == 0)
        {
            m_type = LessonManager.EReloadType.eTypeSelect;
        }
        else if (m_mainStep == eGAME_STEP.eSTEP_MAIN && m_step == eLESSON_STEP.eSTEP_BASE)
        {
            if (m_isSpecialLesson == false && m_isSkillLesson == false)
            {
                m_type = LessonManager.EReloadType.eNormal;
            }
            else if (m_isSpecialLesson == true)
            {
                m_type = LessonManager.EReloadType.eSpecial;
            }
            else if (m_isSkillLesson == true)
            {
                m_type = LessonManager.EReloadType.eSkillChange;
            }
        }
        m_mainStep = eGAME_STEP.eSTEP_GROUPSELECT;
    }

    /// <summary>
    /// グループ変更を閉じる
    /// </summary>
    public void CloseGroupChange()
    {
        // Restores the screen recorded in m_type without reloading. The base list cases also show
        // the decide button again.
        m_groupChangeManager.SetActive(false);
        m_groupChangeUI.SetActive(false);
        switch (m_type)
        {
            case LessonManager.EReloadType.eTypeSelect:
                m_mainStep = eGAME_STEP.eSTEP_MAIN;
                m_step = eLESSON_STEP.eSTEP_VAL;
                break;
            case LessonManager.EReloadType.eNormal:
                m_decideButton.SetActive(true);
                m_mainStep = eGAME_STEP.eSTEP_MAIN;
                m_step = eLESSON_STEP.eSTEP_BASE;
                break;
            case LessonManager.EReloadType.eSpecial:
                m_decideButton.SetActive(true);
                m_mainStep = eGAME_STEP.eSTEP_MAIN;
                m_step = eLESSON_STEP.eSTEP_BASE;
                break;
            case LessonManager.EReloadType.eSkillChange:
                m_decideButton.SetActive(true);
                m_mainStep = eGAME_STEP.eSTEP_MAIN;
                m_step = eLESSON_STEP.eSTEP_BASE;
                break;
        }
    }

    /// <summary>
    /// グループ変更後にレッスン画面を読み直す
    /// </summary>
    public void ReloadLesson()
    {
        // After a group is picked, refreshes the member image and backgrounds for the new group,
        // clears the base icons, starts the wipe-out and restarts Update from the group sync at
        // the recorded screen.
        gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo(m_menuMemberImage[m_menu_id].GetComponent<UITexture>(), DataBase.GetMemberCont(GameStateManager.g_oshimenId, GameStateManager.g_oshimenPictureId), true);
        string[] narabi1 = { "", "_albetor", "_telrevio", "_telnora", "" };
        int narabi1Index = 0;
        switch (GameStateManager.g_selectedGroup)
        {
            case SELECTED_GROUP.SELECTED_GROUP_PRIDELOR:
                narabi1Index = 0;
                break;
            case SELECTED_GROUP.SELECTED_GROUP_ALBETOR:
                narabi1Index = 1;
                break;
            case SELECTED_GROUP.SELECTED_GROUP_TELREVIO:
                narabi1Index = 2;
                break;
            case SELECTED_GROUP.SELECTED_GROUP_TELNORA:
                narabi1Index = 3;
                break;
            default:
                break;
        }
        // Same atlas choice as Start: suffix indices 2 and 3 use atlas 1.
        int MemberImgnum = (narabi1Index >= 2) ? 1 : 0;
        m_normalLessonBG.GetComponent<UISprite>().atlas = m_lessonBgAtlasList[MemberImgnum];
        m_specialLessonBG.GetComponent<UISprite>().atlas = m_lessonBgAtlasList[MemberImgnum];
        m_normalLessonBG.GetComponent<UISprite>().spriteName = "lesson_bg_03" + narabi1[narabi1Index];
        m_specialLessonBG.GetComponent<UISprite>().spriteName = "lesson_bg_05" + narabi1[narabi1Index];
        m_skillLessonBG.GetComponent<UISprite>().spriteName = "lesson_bg_06" + narabi1[narabi1Index];
        foreach (Transform child in m_baseFaceItemPanel.transform)
        {
            Destroy(child.gameObject);
        }
        m_groupChangeManager.GetComponent<GroupChangeManager>().OutWipeAnim(GameStateManager.g_selectedGroup, false);
        switch (m_type)
        {
            case LessonManager.EReloadType.eTypeSelect:
                m_step = eLESSON_STEP.eSTEP_VAL;
                m_mainStep = eGAME_STEP.eSTEP_GROUPCHANGE;
                // The menu root is hidden here, and the menu load shows it again after the sync.
                m_stepUIRootObjects[(int)(m_step)].SetActive(false);
                break;
            case LessonManager.EReloadType.eNormal:
                m_decideButton.SetActive(true);
                m_step = eLESSON_STEP.eSTEP_BASE;
                m_mainStep = eGAME_STEP.eSTEP_GROUPCHANGE;
                break;
            case LessonManager.EReloadType.eSpecial:
                m_decideButton.SetActive(true);
                m_step = eLESSON_STEP.eSTEP_BASE;
                m_mainStep = eGAME_STEP.eSTEP_GROUPCHANGE;
                break;
            case LessonManager.EReloadType.eSkillChange:
                m_decideButton.SetActive(true);
                m_step = eLESSON_STEP.eSTEP_BASE;
                m_mainStep = eGAME_STEP.eSTEP_GROUPCHANGE;
                break;
        }
    }

    /// <summary>
    /// 新しいスキルに変更する
    /// </summary>
    public void ChangeNewSkillYes()
    {
        // Accepting sets the flag that routes the later list check to the member refresh. It
        // copies the skill fields into the base, sends the accept request and opens the detail
        // window with the new model.
        m_skillchangeYesFlag = true;
        UnitParameter after_u_p = Lesson_NW_Manager.GetInst().GetAfterParam();
        m_baseDispParameter.skillEffect = after_u_p.skillEffect;
        m_baseDispParameter.skillTrigger = after_u_p.skillTrigger;
        m_baseDispParameter.uniqSkilID = after_u_p.uniqSkilID;
        AnimateDetailInit();
        Lesson_NW_Manager.GetInst().RequestSkillChangeYes();
        m_skill_view.SetActive(false);
        m_detailObject.SetActive(true);
        m_detailObject.GetComponent<CharacterDeteilWindow>().Open();
        m_detailObject.GetComponent<CharacterDeteilWindow>().m_AttrSprite.GetComponent<UISprite>().color = DataBase.GetAttrColor3D2D(m_baseDispParameter.attr);
        m_decideButton.SetActive(true);
        // Hides the gain arrows and element 17, since only the skill changed.
        m_DeteilArrow[0].SetActive(false);
        m_DeteilArrow[1].SetActive(false);
        m_detailTextObjects[17].SetActive(false);
        m_modelMemberId = after_u_p.id;
        m_modelVariationId = after_u_p.kind;
        m_modelAccessoryId = after_u_p.accessory;
        m_detailObject.GetComponent<CharacterDeteilWindow>().LoadMemberModel(m_modelMemberId, m_modelVariationId, m_modelAccessoryId);
        m_modelRoot.SetActive(false);
        m_detailObject.GetComponent<CharacterDeteilWindow>().SetModelLightEnable(false);
    }

    /// <summary>
    /// スキルを変更しない
    /// </summary>
    public void ChangeNewSkillNo()
    {
        // Declining sends its request, restores the common UI and re-enters the skill lesson
        // check. That check waits for this request, then returns to the parameter screen.
        Lesson_NW_Manager.GetInst().RequestSkillChangeNo();
        m_skill_view.SetActive(false);
        m_stepUIRootObjects[(int)(m_step)].SetActive(false);
        m_skilllesson_end = true;
        m_decideButton.SetActive(false);
        m_modelObject.GetComponent<HomeModelItem>().Set1stPos(m_modelPosition);
        m_modelRoot.SetActive(false);
        m_detailObject.SetActive(false);
        m_commonBottom.SetActive(true);
        m_commonBottomR.SetActive(true);
        m_commonTop.SetActive(true);
        m_commonTopR.SetActive(true);
        m_returnButton.SetActive(true);
        GameStateManager.g_themeFlag[0] = true;
        m_modelAnchorObj.GetComponent<UIAnchor>().side = UIAnchor.Side.Left;
        m_mainStep = eGAME_STEP.eSTEP_LOAD;
        m_step = eLESSON_STEP.eSTEP_SKILL_LESSON_CHEAK;
        m_stepUIRootObjects[(int)(m_step)].SetActive(true);
    }

    /// <summary>
    /// スキル一覧ボタン
    /// </summary>
    public void LessonSkillListBtnClick()
    {
        // Passes the base id and the cached skill list to the panel and starts its load step.
        m_skillList.SetActive(true);
        m_skillList.GetComponent<SkillList>().m_base_id = m_baseDispParameter.originalId;
        m_skillList.GetComponent<SkillList>().m_skillList = m_skillListInfo;
        m_stepUIRootObjects[(int)(m_step)].SetActive(false);
        m_modelRoot.SetActive(false);
        m_skillList.GetComponent<SkillList>().m_step = SkillList.e_STEP.eSTEP_LOAD;
    }

    /// <summary>
    /// スキルレッスンで消費する通貨の確認
    /// </summary>
    public void CurrentyCheak()
    {
        // Picks the currency from entry 0. Primary code 1 or 60 means stones or charge stones. Any
        // other non-zero primary with p_money at least p_price means tickets, optionally followed
        // by a secondary stone price. Otherwise the secondary currency alone decides. Example: a
        // non-matching primary code, 3 held, price 1, secondary code 1 at price 5 gives
        // eTicketNextStone.
        m_skillticketnum = 0;
        m_SkillChangeStoneNum = 0;
        if (m_skillLessonList[0].p_currency == 1)
        {
            m_SkillChangeStoneNum = m_skillLessonList[0].p_price;
            m_currencyType = currencyType.eStone;
        }
        else if (m_skillLessonList[0].p_currency == 60)
        {
            m_SkillChangeStoneNum = m_skillLessonList[0].p_price;
            m_currencyType = currencyType.eChargeStone;
        }
        else if (m_skillLessonList[0].p_currency != 0 && m_skillLessonList[0].p_money >= m_skillLessonList[0].p_price)
        {
            m_skillticketnum = m_skillLessonList[0].p_money;
            m_skillticketprice = m_skillLessonList[0].p_price;
            m_skillticketname = m_skillLessonList[0].p_currency_name;
            m_currencyType = currencyType.eTicket;
            if (m_skillLessonList[0].n_currency == 1)
            {
                m_SkillChangeStoneNum = m_skillLessonList[0].n_price;
                m_currencyType = currencyType.eTicketNextStone;
            }
            else if (m_skillLessonList[0].n_currency == 60)
            {
                m_SkillChangeStoneNum = m_skillLessonList[0].n_price;
                m_currencyType = currencyType.eTicketNextChargeStone;
            }
        }
        else if (m_skillLessonList[0].n_currency == 1)
        {
            m_SkillChangeStoneNum = m_skillLessonList[0].n_price;
            m_currencyType = currencyType.eStone;
        }
        else if (m_skillLessonList[0].n_currency == 60)
        {
            m_SkillChangeStoneNum = m_skillLessonList[0].n_price;
            m_currencyType = currencyType.eChargeStone;
        }
        else if (m_skillLessonList[0].n_currency != 0)
        {
            m_skillticketnum = m_skillLessonList[0].n_money;
            m_skillticketprice = m_skillLessonList[0].n_price;
            m_skillticketname = m_skillLessonList[0].n_currency_name;
            m_currencyType = currencyType.eTicket;
        }
        // Registers entry 0's id with Lesson_NW_Manager for the skill change request. The list
        // must have at least one entry.
        Lesson_NW_Manager.GetInst().SetSkillLotId(m_skillLessonList[0].id);
    }

    /// <summary>
    /// アイテムを使って進化レッスン
    /// </summary>
    public void PushUseItemLesson()
    {
        // Does nothing below growth 100. When hearts are short it only sets m_isLessHeart.
        if (m_baseDispParameter.growth_average < 100)
        {
            return;
        }
        if (m_useHeartNum > GameStateManager.g_heartNum)
        {
            m_isLessHeart = true;
            return;
        }
        // Requires a real item with enough count. The popup's positive answer is read in the main
        // phase of eSTEP_PARAM, which starts the evolve lesson with this item.
        if (m_item.m_itemId > 0 && m_item.m_itemCount >= m_item.m_consumeItemCount)
        {
            PopUpManager.Instance.Create(0, -1, false);
            PopUpManager.Instance.ChangeLabel(string.Format(SystemGlobalText.Instance.GetText(0, 83), m_item.m_itemName, m_item.m_consumeItemCount.ToString()));
            PopUpManager.Instance.ChangeButtonType(eBUTTON_TYPE.SELECT);
            m_useItemFlg = true;
        }
    }

    /// <summary>
    /// 選択中のメンバーをソートウィンドウに渡す
    /// </summary>
    void SetSelectMember()
    {
        // Mirrors the picks into the sort window as originalIds, with -1 for empty positions,
        // keeping positions aligned with m_selectInfo.
        int[] selectIndex = new int[m_selectInfo.Length];
        for (int i = 0; i < selectIndex.Length; i++)
        {
            if (m_selectInfo[i].isNoData == false)
            {
                selectIndex[i] = m_selectInfo[i].Parameter.originalId;
            }
            else
            {
                selectIndex[i] = -1;
            }
        }
        m_sortWindow.GetComponent<DoubleSortWindow>().m_unitIndex = selectIndex;
    }

    /// <summary>
    /// アイコンの選択状態を切り替える
    /// </summary>
    void IconActiveSet(int Index, bool isActive)
    {
        // Toggles the first icon with that originalId. The partner panel is searched only in
        // eSTEP_PARTNER; every other step searches the base panel.
        if (m_step == eLESSON_STEP.eSTEP_PARTNER)
        {
            foreach (LessonFaceItem item in m_unitFaceItemPanel.GetComponentsInChildren<LessonFaceItem>())
            {
                if (item.GetParam().originalId == Index)
                {
                    item.ChangeState(isActive);
                    break;
                }
            }
        }
        else
        {
            foreach (LessonFaceItem item in m_baseFaceItemPanel.GetComponentsInChildren<LessonFaceItem>())
            {
                if (item.GetParam().originalId == Index)
                {
                    item.ChangeState(isActive);
                    break;
                }
            }
        }
    }
}
