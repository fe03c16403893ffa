/*
 * Shows one unit's summary panel: its performance and mental totals, name, main-unit highlight and
 * change arrows. Start sums the baseline totals from GameStateManager.g_UnitData. UpdateParam sums
 * the manager's edited m_unitParam and shows the difference from that baseline with color and
 * arrows. UpdateTotalParam resets the baseline from the edited data. Update enables this panel's
 * buttons only when it is the manager's current unit, and SetMainUnit moves the main highlight
 * between panels through m_manager.m_mainUnit.
 */
using UnityEngine;

public class UnitInfo : MonoBehaviour {
    //矢印の種類
    enum EArrowType
    {
        /// <summary>
        /// These values index m_upArrow and m_downArrow, so element 0 is the mental arrow and
        /// element 1 the performance arrow.
        /// </summary>
        eARROW_TYPE_MENTAL = 0,
        eARROW_TYPE_PERF = 1
    }
    //パフォーマンスの点数の取得
    public UILabel m_performance;
    //追加パフォーマンス
    public UILabel m_addPerformance;
    //メンタルの点数の取得
    public UILabel m_mental;
    //追加メンタル
    public UILabel m_addMental;
    //ユニット編成初期に表示される全部のUIの取得
    public GameObject m_allButton;
    //新しくユニットを作る際に表示される全部のUIの取得
    public GameObject m_newButton;
    //ユニット番号の取得
    public int m_unitNo;
    
    //ユニット名の取得
    public UILabel m_unitName;
    //トータルパフォーマンスの値の取得
    public int m_totalPerformance;
    //トータルメンタルの取得
    public int m_totalMental;
    //ユニット編成のマネージャー
    public UnitChangeManager m_manager;
    //メインユニット表示の四角のウィンドウ
    public GameObject m_mainUnitWindow;
    //全部のUIのボタン
    private UIButton m_allButtonScr;
    //メインユニット変更可能なことを示す四角のボタン
    public UIButton m_mainUnitButtonScr;
    //上向き矢印の取得
    public GameObject[] m_upArrow;
    //下向き矢印の取得
    public GameObject[] m_downArrow;
    //ユニット編成のステージのユニット情報の取得
    public UnitStageItem[] m_unitStageItem;
    //ボーナスの取得
    public GameObject[] m_eventBonusData;
    //スプライト1の取得
    public UISprite[] m_eventBonusDataSprite_01;
    //スプライト2の取得
    public UISprite[] m_eventBonusDataSprite_10;
    
    void Start()
    {
        //トータルパフォーマンスの0設定
        m_totalPerformance = 0;
        //トータルメンタルの0の設定
        m_totalMental = 0;

        // Slots with originalId 0 add nothing, so a unit with three filled slots sums only those
        // three members' perf and ment.
        for (int i = 0; i < 5; ++i)
        {
            //ユニットごとのパフォーマンスの取得
            m_totalPerformance += GameStateManager.g_UnitData[m_unitNo, i].originalId == 0 ? 0 : GameStateManager.g_UnitData[m_unitNo, i].perf;
            //ユニットごとのメンタルの取得
            m_totalMental += GameStateManager.g_UnitData[m_unitNo, i].originalId == 0 ? 0 : GameStateManager.g_UnitData[m_unitNo, i].ment;
        }
        
        //ユニット名の取得
        m_unitName.text = GameStateManager.g_unitName[m_unitNo];

        //パフォーマンスの点数に表記
        m_performance.text = m_totalPerformance.ToString();
        //追加パフォーマンスの0表記
        m_addPerformance.text = "(0)";
       
        //メンタルの点数に表記
        m_mental.text = m_totalMental.ToString();
        //追加メンタルの0表記
        m_addMental.text = "(0)";

        //矢印の非表示
        for (int i = 0; i < 2; ++i)
        {
            // Both arrow arrays need at least two elements, one for each EArrowType.
            m_upArrow[i].SetActive(false);
            m_downArrow[i].SetActive(false);
        }

        //メインユニット表示の四角のウィンドウの設定
        if (GameStateManager.g_mainUnitNum == m_unitNo)
        {
            // The panel registers itself as the manager's main unit; SetMainUnit later calls
            // UnSelectMainUnit on whatever panel is stored there.
            m_mainUnitWindow.SetActive(true);
            m_manager.m_mainUnit = this;
        }

        //全部のUIに状態設定
        m_allButtonScr = m_allButton.GetComponent<UIButton>();
    }

    void Update()
    {
        //ユニット変更ごとUI表記表示切り替え(操作できるか出来ないか)
        if (m_manager.m_unitNo-1 == m_unitNo)
        {
            // The manager's m_unitNo is one higher than this panel's, so manager unit 1 enables
            // the panel with m_unitNo 0.
            m_allButtonScr.enabled = true;
            m_mainUnitButtonScr.enabled = true;
        }
        else
        {
            m_allButtonScr.enabled = false;
            m_mainUnitButtonScr.enabled = false;
        }
    }
    
    //メインユニットの設定
    public void SetMainUnit()
    {  
        // The previous main panel loses its window before this one is highlighted, so one window
        // stays visible; if this panel was already main, it is hidden and shown again, then the
        // manager's PostMainUnitData is called.
        m_manager.m_mainUnit.UnSelectMainUnit();
        m_mainUnitWindow.SetActive(true);
        m_manager.m_mainUnit = this;
        m_manager.PostMainUnitData();
    }

    //メインユニットの解除
    public void UnSelectMainUnit()
    {
        m_mainUnitWindow.SetActive(false);
    }

    //ユニットごとのパフォーマンスの更新
    public void UpdateTotalParam()
    {
        //パフォーマンスの貯蓄容量確保
        m_totalPerformance = 0;
        //メンタルの貯蓄容量確保
        m_totalMental = 0;

        //ユニットごとのメンバー編成パフォーマンスの取得
        for (int i = 0; i < 5; ++i)
        {   
            // Unlike Start and UpdateParam, this loop does not check originalId, so every slot's
            // perf and ment values are added as they stand.
            m_totalPerformance += m_manager.m_unitParam[m_unitNo, i].perf;
            m_totalMental += m_manager.m_unitParam[m_unitNo, i].ment;
        }
    }

    //ユニットごとの総合パフォーマンスの更新
    public void UpdateParam()
    {
        //総合パフォーマンスの貯蓄容量確保
        int manageTotalPerformance = 0;
        //総合メンタルの貯蓄容量確保
        int manageTotalMental = 0;

        for (int i = 0; i < 5; ++i)
        {
            //IDが0 = 入っていないの為、アイドル入っているのデータを処理
            manageTotalPerformance += m_manager.m_unitParam[m_unitNo, i].originalId == 0 ? 0 : m_manager.m_unitParam[m_unitNo, i].perf;
            // Empty slots are skipped here the same way as in Start, and the sums are compared
            // with the stored baseline below.
            manageTotalMental += m_manager.m_unitParam[m_unitNo, i].originalId == 0 ? 0 : m_manager.m_unitParam[m_unitNo, i].ment;
        }

        //パフォーマンスの点数増加
        int addPerformance = manageTotalPerformance - m_totalPerformance;
        //メンタルの点数増加
        int addMental = manageTotalMental - m_totalMental;

        //使っている表記が文字色(パフォーマンス)
        string strPerfColor;
        //スプライト(パフォーマンス)の正転処理
        if (addPerformance > 0)
        {
            // The bracketed hex is an NGUI color tag placed before the label text; a positive
            // change also gets a '+', so a baseline of 1200 and a new total of 1350 show red
            // (+150) with the up arrow.
            strPerfColor = "[FF5050]";
            m_upArrow[(int)EArrowType.eARROW_TYPE_PERF].SetActive(true);
            m_downArrow[(int)EArrowType.eARROW_TYPE_PERF].SetActive(false);
        }
        //使っている表記が文字色(パフォーマンス)、スプライト(パフォーマンス)の逆転処理
        else if (addPerformance < 0)
        {
            // A negative change shows blue with the down arrow; ToString already adds the minus
            // sign, so 1100 against 1200 shows (-100).
            strPerfColor = "[0084DC]";
            m_upArrow[(int)EArrowType.eARROW_TYPE_PERF].SetActive(false);
            m_downArrow[(int)EArrowType.eARROW_TYPE_PERF].SetActive(true);
        }
        //変化なしの場合、各スプライトの状態のイニシャライズ
        else
        {
            // No change shows black (0) with both performance arrows hidden.
            strPerfColor = "[000000]";
            m_upArrow[(int)EArrowType.eARROW_TYPE_PERF].SetActive(false);
            m_downArrow[(int)EArrowType.eARROW_TYPE_PERF].SetActive(false);
        }

        //使っている表記が文字色(メンタル)
        string strMentColor;
        //スプライト(メンタル)の正転処理
        if (addMental > 0)
        {
            strMentColor = "[FF5050]";
            m_upArrow[(int)EArrowType.eARROW_TYPE_MENTAL].SetActive(true);
            m_downArrow[(int)EArrowType.eARROW_TYPE_MENTAL].SetActive(false);
        }
        //使っている表記が文字色(メンタル)、スプライト(メンタル)の逆転処理
        else if (addMental < 0)
        {
            strMentColor = "[0084DC]";
            m_upArrow[(int)EArrowType.eARROW_TYPE_MENTAL].SetActive(false);
            m_downArrow[(int)EArrowType.eARROW_TYPE_MENTAL].SetActive(true);
        }
        //変化なしの場合、各スプライトの状態のイニシャライズ
        else
        {
            strMentColor = "[000000]";
            m_upArrow[(int)EArrowType.eARROW_TYPE_MENTAL].SetActive(false);
            m_downArrow[(int)EArrowType.eARROW_TYPE_MENTAL].SetActive(false);
        }

        //パフォーマンスの合計点数
        m_performance.text = manageTotalPerformance.ToString();
        //メンタルの合計点数
        m_mental.text = manageTotalMental.ToString();
        //パフォーマンスの貯蓄要領確保
        string prefMark = string.Empty;
        //メンタルの溜め容量の貯蓄容量確保
        string mentMark = string.Empty;
        //パフォーマンスの増加分が増えた場合は＋
        if (addPerformance > 0) prefMark = "+";
        //メンタルの増加分が増えた場合は＋
        if (addMental > 0) mentMark = "+";
        //上記の判定による文字色の変更
        m_addPerformance.text = strPerfColor + "(" + prefMark + "" + addPerformance.ToString() + ")";
        //上記の判定による文字色の変更
        m_addMental.text = strMentColor + "(" + mentMark + "" + addMental.ToString() + ")";
    }

    //チュートリアル中のセンター選択
    public void TutorialUnitSelectCenter()
    {
        // Scans every UnitStageItem in the scene, not only m_unitStageItem: only the center slot
        // keeps its collider enabled, and the other slots' empty backgrounds turn gray.
        UnitStageItem[] unitStageItemList = FindObjectsOfType<UnitStageItem>();
        foreach (UnitStageItem item in unitStageItemList)
        {
            item.GetComponent<BoxCollider>().enabled = item.m_placeId == (int)eUnitPlace.eUNIT_PLACE_CENTER;
            if (item.m_placeId != (int)eUnitPlace.eUNIT_PLACE_CENTER)
            {
                item.m_emptyBG.GetComponent<UISprite>().color = Color.gray;
            }
        }
    }

    /// <summary>
    /// Inverts the center-only step: every slot except the center becomes tappable with a white
    /// empty background, while the center's face, background and rarity textures turn gray.
    /// </summary>
    public void TutorialUnitSelectOther()
    {
        UnitStageItem[] unitStageItemList = FindObjectsOfType<UnitStageItem>();
        foreach (UnitStageItem item in unitStageItemList)
        {
            item.GetComponent<BoxCollider>().enabled = item.m_placeId != (int)eUnitPlace.eUNIT_PLACE_CENTER;
            if (item.m_placeId != (int)eUnitPlace.eUNIT_PLACE_CENTER)
            {
                item.m_emptyBG.GetComponent<UISprite>().color = Color.white;
            }
            else
            {
                item.GetComponent<UITexture>().color = Color.gray;
                item.m_charaBG.color = Color.gray;
                item.m_rare.color = Color.gray;
            }
        }
    }
}
