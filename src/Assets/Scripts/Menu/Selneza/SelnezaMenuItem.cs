/*
 * Drives one page of a draw menu. A SetParam variant fills the labels, buttons, bonus panel and
 * remaining-time text from a stGachaPageInfo, and Update then refreshes the currency counts every
 * frame from the global counters in GameStateManager. Per-page state lives in fields that the
 * button handlers read later: the costs, the id, the banner link, the box status in
 * m_boxSelnezaCheak and the end-time flags. So a SetParam variant and SetParentManager must both
 * run before any handler. Network work goes through GachaMenu_NW_Manager and is polled in
 * coroutines until IsAccessEnd, while questions and messages go through PopUpManager.
 */
using UnityEngine;
using System.Collections;
using System;
using DralaTec;

public class SelnezaMenuItem : MonoBehaviour
{
    /// <summary>
    /// Seconds per day, hour and minute, used to pick the unit of the remaining-time label.
    /// </summary>
    private const int DAY_SEC = 86400;
    private const int HOUR_SEC = 3600;
    private const int MIN_SEC = 60;

    public GameObject m_husokuLabel1;  //1連不足ラベル
    public GameObject m_husokuLabel10; //10連不足ラベル
    public GameObject m_syohibeforelabel1; //1連消費前所持数ラベル
    public GameObject m_syohiafterlabel1; //1連消費後所持数ラベル
    public GameObject m_syouhiObj1; //1連消費情報オブジェクト（消費後、消費前）
    public GameObject m_syohibeforelabel10; //10連消費前所持数ラベル
    public GameObject m_syohiafterlabel10; //10連消費後所持数ラベル
    public GameObject m_syouhiObj10; //10連消費情報オブジェクト（消費後、消費前）
    /// <summary>
    /// Cost of a single and of a ten-times draw. A negative value marks that draw as unavailable
    /// and hides its buttons. Both start at 0 and keep their old values when a page has no matching
    /// cost entry.
    /// </summary>
    public int m_useStone1 = 0;
    public int m_useStone10 = 0;
    public GameObject m_syouhiStoneNumSprite1;
    public GameObject m_syouhiStoneNumSprite10_L;
    public GameObject m_syouhiStoneNumSprite10_R;
    public GameObject m_onlySingleStoneNumSprite1;

    public GameObject m_onlyTenSelnezaStoneNumSprite10_L;
    public GameObject m_onlyTenSelnezaStoneNumSprite10_R;

    public int m_selnezaId = 0;
    private String m_bannerUrl;
    public UITexture m_bannerObject = null;
    private GachaPageManager m_parentManager = null;

    public GameObject[] m_selnezaButtonObjects = null;

    public GameObject[] m_selneza10ButtonObjects = null;

    /// <summary>
    /// Button sets used only by SetSelnezaBtn: these are shown when the page offers the single draw
    /// alone, and the next set when it offers the ten draw alone.
    /// </summary>
    public GameObject[] m_onlySingleSelnezaButtonObjects = null;

    public GameObject[] m_onlyTenSelnezaButtonObjects = null;


    public GameObject m_BoxSelnezaRemove = null;     //使用外す画像
    public GameObject m_BoxSelnezaSet = null;
    public GameObject m_BoxSelnezaConfirmation = null;
    public GameObject m_BoxSelnezaSetWard = null;
    public GameObject m_BoxSelnezaBouns = null;
    public UILabel m_BoxSelnezaNoBouns = null;       //報酬なし文字
    public UILabel m_BoxSelnezaNextBounsName = null; //ボーナス名
    public UILabel m_BoxSelnezaRemainderCount = null;    //次ランク報酬までの残り回数
    public GameObject m_BoxSelnezaRemainderCountObj = null;    //次ランク報酬までの残り回数
    public UILabel m_BoxSelnezaRemainingTimeCount = null;
    public GameObject m_BoxSelnezaRemainingTimeObj = null;
    public UITexture[] m_BoxSelnezaTexture = null;       //画像
         

    /// <summary>
    /// Box page state read by the push handlers. eNotSet blocks both draws with a message, and
    /// eLackVariation10 allows only the single draw. eRemoveWait matches no case in either handler,
    /// so presses do nothing while a removal runs. eNoProblem, the field default, allows both
    /// draws.
    /// </summary>
    private enum BoxSelnezaCheak
    {
        eNoProblem = 0,
        eNotSet,
        eLackVariation10,
        eRemoveWait,
    }

    private BoxSelnezaCheak m_boxSelnezaCheak;

    public GameObject m_BoxSelnezaRewardListBtn = null;
    public GameObject m_BoxSelnezaRewardList = null;

    /// <summary>
    /// Index 0 shows the regular stone count and index 1 the paid stone count; m_consumeFlg picks
    /// which one is shown and refreshed.
    /// </summary>
    public UILabel[] m_nowMoney = null;
    public GameObject[] m_nowMoneyObj = null;
    /// <summary>
    /// True when the matching cost uses the blue stone as primary currency and has secondary
    /// currency id 0.
    /// </summary>
    public bool m_consumeFlg = false;

	public GameObject m_title;

    /// <summary>
    /// Two alternative time headers: index 0 is shown by the box page, index 1 by the normal and
    /// time-limited pages.
    /// </summary>
    public GameObject[] m_timeLabel;
    /// <summary>
    /// Absolute end time for time-limited pages. m_useEndTime turns on the per-frame countdown, and
    /// once m_isEndTime is set both push handlers return at once.
    /// </summary>
    public DateTime m_endTime;
    public bool m_useEndTime = false;
    public bool m_isEndTime = false;


    //----アイコン表示----
    public GameObject m_pointIconPrefab;
    /// <summary>
    /// Parents for point icons, one icon instantiated per entry by PointIconSet; all of them are
    /// hidden when the time limit runs out.
    /// </summary>
    public GameObject[] m_pointIconPlace;

    // Use this for initialization
    void Start()
    {
        // Starts each page at 0; within this class only the ticket popup callback in
        // Push10RenSelneza sets it to a nonzero cost.
        GameStateManager.g_nJurenUseTicketCost = 0;
    }

    // Update is called once per frame
    void Update()
    {
        // Shows the before and after stone counts when the current stones cover the single cost,
        // otherwise the shortage label. For example, 1,200 stones and a cost of 50 show "1,200"
        // and "1,150". The block runs only when both its label and its info object are assigned.
        if (m_husokuLabel1 != null && m_syouhiObj1 != null)
        {
            if (GameStateManager.g_stoneNum >= m_useStone1)
            {
                //1連可能
                m_husokuLabel1.SetActive(false);
                m_syouhiObj1.SetActive(true);
                // "#,0" groups digits, so 12345 is shown as 12,345 with the current culture's
                // separator.
                m_syohibeforelabel1.GetComponent<UILabel>().text = GameStateManager.g_stoneNum.ToString("#,0");
                m_syohiafterlabel1.GetComponent<UILabel>().text = (GameStateManager.g_stoneNum-m_useStone1).ToString("#,0");
            }
            else
            {
                //1連不可能
                m_husokuLabel1.SetActive(true);
                m_syouhiObj1.SetActive(false);
            }
        }

        if (m_husokuLabel10 != null && m_syouhiObj10 != null)
        {
            if (GameStateManager.g_stoneNum >= m_useStone10)
            {
                //10連可能
                m_husokuLabel10.SetActive(false);
                m_syouhiObj10.SetActive(true);
                m_syohibeforelabel10.GetComponent<UILabel>().text = GameStateManager.g_stoneNum.ToString("#,0");
                m_syohiafterlabel10.GetComponent<UILabel>().text = (GameStateManager.g_stoneNum - m_useStone10).ToString("#,0");
            }
            else
            {
                //10連不可能
                m_husokuLabel10.SetActive(true);
                m_syouhiObj10.SetActive(false);
            }
        }

        // Only the counter chosen by m_consumeFlg is refreshed each frame; the other keeps its
        // last text.
        if (m_nowMoney.Length > 0 && m_nowMoney[0] != null && !m_consumeFlg)
        {
            m_nowMoney[0].text = GameStateManager.g_stoneNum.ToString("#,0");
        }

        if (m_nowMoney.Length > 0 && m_nowMoney[1] != null && m_consumeFlg)
        {
            m_nowMoney[1].text = GameStateManager.g_PayStoneNum.ToString("#,0");
        }

        // Set only by SetTimeLimitSelnezaParam; from then on the countdown and the expiry check
        // run every frame.
        if (m_useEndTime)
        {
            SelnezaTimeRemaining();
        }
    }

    /// <summary>
    /// 最初のParamセットはここを使う
    /// </summary>
    /// <param name="pageInfo"></param>
    public void SetParam(stGachaPageInfo pageInfo)
    {
        // Reset first because it is only ever set inside the loop below.
        m_consumeFlg = false;
        // Only costs paid in the expendable currency or the blue stone are used. If several
        // entries match, the last one wins, since each match overwrites both costs.
        foreach(var cost in pageInfo.m_selnezaCost)
        {
            if (cost.m_primaryCurrencyId == (int)enGameCurrencyType.eGameCurrencyType_EXPENDABLE_CURRENCY
                || cost.m_primaryCurrencyId == (int)enGameCurrencyType.etGameCurrencyType_BLUE_STONE)
            {
                m_useStone1 = cost.m_useStone;
                m_useStone10 = cost.m_continueUseStone;
                if (cost.m_primaryCurrencyId == (int)enGameCurrencyType.etGameCurrencyType_BLUE_STONE &&
                    cost.m_secondaryCurrencyId == 0)
                {
                    m_consumeFlg = true;
                }
            }
        }

        // A negative cost hides that draw's buttons; nothing here shows them again for a
        // non-negative cost.
        if (m_useStone1 < 0)
        {
            for (int i = 0; i < m_selnezaButtonObjects.Length; ++i)
            {
                m_selnezaButtonObjects[i].SetActive(false);
            }
        }

        if (m_useStone10 < 0)
        {
            for (int i = 0; i < m_selneza10ButtonObjects.Length; ++i)
            {
                m_selneza10ButtonObjects[i].SetActive(false);
            }
        }

        // Each child of m_title is shown only if its name appears in the page's m_clientObject
        // list; an empty list hides every child.
        foreach (var title in m_title.GetChildren())
        {
            title.SetActive(false);
            foreach (var cling in pageInfo.m_clientObject)
            {
                if (title.name == cling)
                {
                    title.SetActive(true);
                    break;
                }
            }
        }

        // The cost becomes sprite names. A single cost of 5 gives "selneza_top_num05". A ten cost
        // of 50 splits into 50/10 = 5 and 50%10 = 0, giving "selneza_top_num05" and
        // "selneza_top_num00".
        m_syouhiStoneNumSprite1.GetComponent<UISprite>().spriteName = "selneza_top_num0" + m_useStone1.ToString();
        m_syouhiStoneNumSprite10_L.GetComponent<UISprite>().spriteName = "selneza_top_num0" + (m_useStone10 / 10).ToString();
        m_syouhiStoneNumSprite10_R.GetComponent<UISprite>().spriteName = "selneza_top_num0" + (m_useStone10 % 10).ToString();
        m_selnezaId = pageInfo.m_selnezaId;
        m_bannerUrl = pageInfo.m_webUrl;
        // The reward list button is shown exactly when the page's bonus info reports a bonus list.
        m_BoxSelnezaRewardListBtn.SetActive(pageInfo.m_bonusInfo.m_BounsListNoData);
        if (m_consumeFlg)
        {
            m_nowMoney[1].text = GameStateManager.g_PayStoneNum.ToString("#,0");
            m_nowMoneyObj[0].SetActive(false);
            m_nowMoneyObj[1].SetActive(true);
        }
        else
        {
            m_nowMoney[0].text = GameStateManager.g_stoneNum.ToString("#,0");
            m_nowMoneyObj[0].SetActive(true);
            m_nowMoneyObj[1].SetActive(false);
        }
        // Without a bonus list, a fixed text replaces the bonus count. With one, the bonus name
        // and the draws left to the next bonus are shown, and the count line is hidden once that
        // count reaches 0.
        if (!pageInfo.m_bonusInfo.m_BounsListNoData)
        {
            m_BoxSelnezaNoBouns.gameObject.SetActive(true);
            m_BoxSelnezaRemainderCountObj.SetActive(false);
            m_BoxSelnezaNoBouns.text = SystemGlobalText.Instance.GetText(0, 644);

        }
        else
        {
            m_BoxSelnezaNoBouns.gameObject.SetActive(false);
            m_BoxSelnezaBouns.SetActive(true);
            m_BoxSelnezaNextBounsName.text = pageInfo.m_bonusInfo.m_BounsName;
            m_BoxSelnezaRemainderCount.text = string.Format(SystemGlobalText.Instance.GetText(0, 638), pageInfo.m_bonusInfo.m_NextBounsCount.ToString("#,0"));
            m_BoxSelnezaRemainderCountObj.SetActive((pageInfo.m_bonusInfo.m_NextBounsCount > 0));
            // m_BounsImageType is 1-based: type 1 loads the image into texture slot 0 and hides
            // the others, while 0 or a type past the array hides every slot. Each match adds
            // another AttachAssetBundleTexture component to this GameObject.
            for (int i = 0; i < m_BoxSelnezaTexture.Length; i++)
            {
                if (i == pageInfo.m_bonusInfo.m_BounsImageType - 1)
                {
                    gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo(m_BoxSelnezaTexture[i], pageInfo.m_bonusInfo.m_BounsImagePath, true);
                    m_BoxSelnezaTexture[i].gameObject.SetActive(true);
                }
                else
                {
                    m_BoxSelnezaTexture[i].gameObject.SetActive(false);
                }
            }
        }
        m_timeLabel[0].SetActive(false);
        m_timeLabel[1].SetActive(true);
        m_BoxSelnezaRemainingTimeObj.SetActive(true);
        // The label uses the largest unit that fits, rounded down. 90000 s gives 1 day, 5400 s
        // gives 1 hour, 300 s gives 5 minutes and 30 s gives 0 minutes. A value of 0 or less hides
        // the time object.
        if (pageInfo.m_remainingTime >= (DAY_SEC / 1))
        {
            int timeCount = pageInfo.m_remainingTime / DAY_SEC;
            m_BoxSelnezaRemainingTimeCount.text = string.Format(SystemGlobalText.Instance.GetText(0, 635), timeCount.ToString("#,0"));
        }
        else if (pageInfo.m_remainingTime >= (HOUR_SEC / 1))
        {
            int timeCount = pageInfo.m_remainingTime / HOUR_SEC;
            m_BoxSelnezaRemainingTimeCount.text = string.Format(SystemGlobalText.Instance.GetText(0, 636), timeCount.ToString("#,0"));
        }
        else if (pageInfo.m_remainingTime > 0)
        {
            int timeCount = pageInfo.m_remainingTime / MIN_SEC;
            m_BoxSelnezaRemainingTimeCount.text = string.Format(SystemGlobalText.Instance.GetText(0, 637), timeCount.ToString("#,0"));
        }
        else
        {
            m_BoxSelnezaRemainingTimeObj.SetActive(false);
        }

        //----アイコン
        PointIconSet();
    }

    /// <summary>
    /// Stores only the id, the banner link and zero costs; no labels or buttons are touched. With
    /// zero costs, Update shows both draws as affordable whenever the stone count is not negative.
    /// </summary>
    public void SetBeginnerParam(stGachaPageInfo pageInfo)
    {
        m_useStone1 = 0;
        m_useStone10 = 0;
        m_selnezaId = pageInfo.m_selnezaId;
        m_bannerUrl = pageInfo.m_webUrl;
    }

    /// <summary>
    /// Box-page variant. It does the same cost, button and title setup as SetParam, then lays out
    /// the panel from m_BoxSelnezaStatus and uses time header index 0.
    /// </summary>
    public void SetBoxSelnezaParam(stGachaPageInfo pageInfo)
    {
        m_consumeFlg = false;
        foreach (var cost in pageInfo.m_selnezaCost)
        {
            if (cost.m_primaryCurrencyId == (int)enGameCurrencyType.eGameCurrencyType_EXPENDABLE_CURRENCY
                || cost.m_primaryCurrencyId == (int)enGameCurrencyType.etGameCurrencyType_BLUE_STONE)
            {
                m_useStone1 = cost.m_useStone;
                m_useStone10 = cost.m_continueUseStone;
                if (cost.m_primaryCurrencyId == (int)enGameCurrencyType.etGameCurrencyType_BLUE_STONE &&
                    cost.m_secondaryCurrencyId == 0)
                {
                    m_consumeFlg = true;
                }
            }
        }

        if (m_useStone1 < 0)
        {
            for (int i = 0; i < m_selnezaButtonObjects.Length; ++i)
            {
                m_selnezaButtonObjects[i].SetActive(false);
            }
        }

        if (m_useStone10 < 0)
        {
            for (int i = 0; i < m_selneza10ButtonObjects.Length; ++i)
            {
                m_selneza10ButtonObjects[i].SetActive(false);
            }
        }

        foreach (var title in m_title.GetChildren())
        {
            title.SetActive(false);
            foreach (var cling in pageInfo.m_clientObject)
            {
                if (title.name == cling)
                {
                    title.SetActive(true);
                    break;
                }
            }
        }

        m_syouhiStoneNumSprite1.GetComponent<UISprite>().spriteName = "selneza_top_num0" + m_useStone1.ToString();
        m_syouhiStoneNumSprite10_L.GetComponent<UISprite>().spriteName = "selneza_top_num0" + (m_useStone10 / 10).ToString();
        m_syouhiStoneNumSprite10_R.GetComponent<UISprite>().spriteName = "selneza_top_num0" + (m_useStone10 % 10).ToString();
        m_selnezaId = pageInfo.m_selnezaId;
        m_bannerUrl = pageInfo.m_webUrl;
        m_BoxSelnezaNoBouns.gameObject.SetActive(false);
        // Status 0 shows the set prompt and hides every draw button, and status 1 sets
        // eLackVariation10. Any other status keeps the previous m_boxSelnezaCheak, which is
        // eNoProblem on a fresh item.
        if (pageInfo.m_BoxSelnezaStatus == 0)
        {
            //使用選択をしていない
            m_boxSelnezaCheak = BoxSelnezaCheak.eNotSet;
            m_BoxSelnezaSet.SetActive(true);
            m_BoxSelnezaSetWard.SetActive(true);
            m_BoxSelnezaBouns.SetActive(false);

            for (int i = 0; i < m_selnezaButtonObjects.Length; ++i)
            {
                m_selnezaButtonObjects[i].SetActive(false);
            }

            for (int i = 0; i < m_selneza10ButtonObjects.Length; ++i)
            {
                m_selneza10ButtonObjects[i].SetActive(false);
            }
        }
        else
        {
            if (pageInfo.m_BoxSelnezaStatus == 1)
            {
                //使用選択済み
                m_boxSelnezaCheak = BoxSelnezaCheak.eLackVariation10;
            }
            
            m_BoxSelnezaBouns.SetActive(true);
            if (m_consumeFlg)
            {
                m_nowMoney[1].text = GameStateManager.g_PayStoneNum.ToString("#,0");
                m_nowMoneyObj[0].SetActive(false);
                m_nowMoneyObj[1].SetActive(true);
            }
            else
            {
                m_nowMoney[0].text = GameStateManager.g_stoneNum.ToString("#,0");
                m_nowMoneyObj[0].SetActive(true);
                m_nowMoneyObj[1].SetActive(false);
            }
            m_BoxSelnezaNextBounsName.text = pageInfo.m_bonusInfo.m_BounsName;
            m_BoxSelnezaRemainderCount.text = string.Format(SystemGlobalText.Instance.GetText(0, 638), pageInfo.m_bonusInfo.m_NextBounsCount.ToString("#,0"));
            m_BoxSelnezaRemainderCountObj.SetActive((pageInfo.m_bonusInfo.m_NextBounsCount > 0));
            for (int i = 0; i < m_BoxSelnezaTexture.Length; i++)
            {
                if (i == pageInfo.m_bonusInfo.m_BounsImageType - 1)
                {
                    gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo(m_BoxSelnezaTexture[i], pageInfo.m_bonusInfo.m_BounsImagePath, true);
                    m_BoxSelnezaTexture[i].gameObject.SetActive(true);
                }
                else
                {
                    m_BoxSelnezaTexture[i].gameObject.SetActive(false);
                }
            }

            // With a selection made, both the remove and confirm controls are shown; the no-bonus
            // text appears only when there is no bonus list.
            m_BoxSelnezaRemove.SetActive(true);
            m_BoxSelnezaConfirmation.SetActive(true);
            if (!pageInfo.m_bonusInfo.m_BounsListNoData)
            {
                m_BoxSelnezaNoBouns.gameObject.SetActive(true);
                m_BoxSelnezaNoBouns.text = SystemGlobalText.Instance.GetText(0, 639);
            }
            
        }
        m_timeLabel[0].SetActive(true);
        m_timeLabel[1].SetActive(false);
        m_BoxSelnezaRemainingTimeObj.SetActive(true);
        if (pageInfo.m_remainingTime >= (DAY_SEC/1))
        {
            int timeCount = pageInfo.m_remainingTime / DAY_SEC;
            m_BoxSelnezaRemainingTimeCount.text = string.Format(SystemGlobalText.Instance.GetText(0, 635), timeCount.ToString("#,0"));
        }
        else if (pageInfo.m_remainingTime >= (HOUR_SEC/1))
        {
            int timeCount = pageInfo.m_remainingTime / HOUR_SEC;
            m_BoxSelnezaRemainingTimeCount.text = string.Format(SystemGlobalText.Instance.GetText(0, 636), timeCount.ToString("#,0"));
        }
        else if (pageInfo.m_remainingTime > 0)
        {
            int timeCount = pageInfo.m_remainingTime / MIN_SEC;
            m_BoxSelnezaRemainingTimeCount.text = string.Format(SystemGlobalText.Instance.GetText(0, 637), timeCount.ToString("#,0"));
        }
        else
        {
            m_BoxSelnezaRemainingTimeObj.SetActive(false);
        }
        m_BoxSelnezaRewardListBtn.SetActive(pageInfo.m_bonusInfo.m_BounsListNoData);

        //----アイコン
        PointIconSet();
    }

    /// <summary>
    /// Time-limited variant. Unlike the other two, it lets SetSelnezaBtn choose which button set to
    /// show, always hides the reward list button, and starts a countdown from the current clock.
    /// </summary>
    public void SetTimeLimitSelnezaParam(stGachaPageInfo pageInfo)
    {
        m_consumeFlg = false;
        foreach (var cost in pageInfo.m_selnezaCost)
        {
            if (cost.m_primaryCurrencyId == (int)enGameCurrencyType.eGameCurrencyType_EXPENDABLE_CURRENCY
                || cost.m_primaryCurrencyId == (int)enGameCurrencyType.etGameCurrencyType_BLUE_STONE)
            {
                m_useStone1 = cost.m_useStone;
                m_useStone10 = cost.m_continueUseStone;
                if (cost.m_primaryCurrencyId == (int)enGameCurrencyType.etGameCurrencyType_BLUE_STONE &&
                    cost.m_secondaryCurrencyId == 0)
                {
                    m_consumeFlg = true;
                }
            }
        }

        foreach (var title in m_title.GetChildren())
        {
            title.SetActive(false);
            foreach (var cling in pageInfo.m_clientObject)
            {
                if (title.name == cling)
                {
                    title.SetActive(true);
                    break;
                }
            }
        }

        m_selnezaId = pageInfo.m_selnezaId;
        m_bannerUrl = pageInfo.m_webUrl;

        // Replaces the inline negative-cost hiding and sprite setup that SetParam does.
        SetSelnezaBtn(m_useStone1, m_useStone10);

      
        m_BoxSelnezaRewardListBtn.SetActive(false);
        if (m_consumeFlg)
        {
            m_nowMoney[1].text = GameStateManager.g_PayStoneNum.ToString("#,0");
            m_nowMoneyObj[0].SetActive(false);
            m_nowMoneyObj[1].SetActive(true);
        }
        else
        {
            m_nowMoney[0].text = GameStateManager.g_stoneNum.ToString("#,0");
            m_nowMoneyObj[0].SetActive(true);
            m_nowMoneyObj[1].SetActive(false);
        }
        if (!pageInfo.m_bonusInfo.m_BounsListNoData)
        {
            m_BoxSelnezaNoBouns.gameObject.SetActive(true);
            m_BoxSelnezaRemainderCountObj.SetActive(false);
            m_BoxSelnezaNoBouns.text = SystemGlobalText.Instance.GetText(0, 645);

        }
        else
        {
            m_BoxSelnezaNoBouns.gameObject.SetActive(false);
            m_BoxSelnezaBouns.SetActive(true);
            m_BoxSelnezaNextBounsName.text = pageInfo.m_bonusInfo.m_BounsName;
            m_BoxSelnezaRemainderCount.text = string.Format(SystemGlobalText.Instance.GetText(0, 638), pageInfo.m_bonusInfo.m_NextBounsCount.ToString("#,0"));
            m_BoxSelnezaRemainderCountObj.SetActive((pageInfo.m_bonusInfo.m_NextBounsCount > 0));
            for (int i = 0; i < m_BoxSelnezaTexture.Length; i++)
            {
                if (i == pageInfo.m_bonusInfo.m_BounsImageType - 1)
                {
                    gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo(m_BoxSelnezaTexture[i], pageInfo.m_bonusInfo.m_BounsImagePath, true);
                    m_BoxSelnezaTexture[i].gameObject.SetActive(true);
                }
                else
                {
                    m_BoxSelnezaTexture[i].gameObject.SetActive(false);
                }
            }
        }
        m_timeLabel[0].SetActive(false);
        m_timeLabel[1].SetActive(true);
        m_BoxSelnezaRemainingTimeObj.SetActive(true);

        if (pageInfo.m_remainingTime <= 0)
        {
            m_BoxSelnezaRemainingTimeObj.SetActive(false);
        }

        // The end time is fixed now from the page's remaining seconds, so later changes to the
        // device clock shift the countdown.
        m_endTime = DateTime.Now.AddSeconds(pageInfo.m_remainingTime);
        // Runs once before m_useEndTime is set, so the label is filled at once. It also activates
        // the time object again, so with 0 or fewer seconds the object ends up shown with 0
        // minutes and the page is marked ended.
        SelnezaTimeRemaining();
        m_useEndTime = true;

        //----アイコン
        PointIconSet();
    }

    //ガチャ不足でガチャボタン制御
    private void SetSelnezaBtn(int useStone1, int useStone10)
    {
        // All four sets are hidden first so that only the set chosen below ends up active.
        for (int i = 0; i < m_selnezaButtonObjects.Length; ++i)
        {
            m_selnezaButtonObjects[i].SetActive(false);
        }

        for (int i = 0; i < m_selneza10ButtonObjects.Length; ++i)
        {
            m_selneza10ButtonObjects[i].SetActive(false);
        }

        for (int i = 0; i < m_onlySingleSelnezaButtonObjects.Length; ++i)
        {
            m_onlySingleSelnezaButtonObjects[i].SetActive(false);
        }

        for (int i = 0; i < m_onlyTenSelnezaButtonObjects.Length; ++i)
        {
            m_onlyTenSelnezaButtonObjects[i].SetActive(false);
        }

        // Shows only the single draw when the ten cost is negative, and only the ten draw when the
        // single cost is negative. The else branch covers both non-negative and both negative, and
        // shows the regular sets in either case.
        if (useStone1 >= 0 && useStone10 < 0)
        {
            for (int i = 0; i < m_onlySingleSelnezaButtonObjects.Length; ++i)
            {
                m_onlySingleSelnezaButtonObjects[i].SetActive(true);
            }
            m_onlySingleStoneNumSprite1.GetComponent<UISprite>().spriteName = "selneza_top_num0" + useStone1.ToString();

        }
        else if (useStone1 < 0 && useStone10 >= 0)
        {
            for (int i = 0; i < m_onlyTenSelnezaButtonObjects.Length; ++i)
            {
                m_onlyTenSelnezaButtonObjects[i].SetActive(true);
            }
            m_onlyTenSelnezaStoneNumSprite10_L.GetComponent<UISprite>().spriteName = "selneza_top_num0" + (useStone10 / 10).ToString();
            m_onlyTenSelnezaStoneNumSprite10_R.GetComponent<UISprite>().spriteName = "selneza_top_num0" + (useStone10 % 10).ToString();
        }
        else
        {
            for (int i = 0; i < m_selnezaButtonObjects.Length; ++i)
            {
                m_selnezaButtonObjects[i].SetActive(true);
            }

            for (int i = 0; i < m_selneza10ButtonObjects.Length; ++i)
            {
                m_selneza10ButtonObjects[i].SetActive(true);
            }
            m_syouhiStoneNumSprite1.GetComponent<UISprite>().spriteName = "selneza_top_num0" + useStone1.ToString();
            m_syouhiStoneNumSprite10_L.GetComponent<UISprite>().spriteName = "selneza_top_num0" + (useStone10 / 10).ToString();
            m_syouhiStoneNumSprite10_R.GetComponent<UISprite>().spriteName = "selneza_top_num0" + (useStone10 % 10).ToString();
        }
    }


    /// <summary>
    /// Must be called before any push or button handler, since they all call through
    /// m_parentManager.
    /// </summary>
    public void SetParentManager(GachaPageManager parent)
    { 
        m_parentManager = parent;
    }

    public int GetSelnezaId()
    {
        return m_selnezaId;
    }

    private void PushBanner()
    {
        m_parentManager.PushBanner(m_selnezaId, m_bannerUrl);
    }

    /// <summary>
    /// Returns at once after a time-limited page has expired; otherwise the result depends on
    /// m_boxSelnezaCheak, and eRemoveWait falls through every case.
    /// </summary>
    private void PushSelneza()
    {
        if (m_isEndTime)
        {
            return;
        }

        switch (m_boxSelnezaCheak)
        {
            case BoxSelnezaCheak.eNoProblem:
            case BoxSelnezaCheak.eLackVariation10:
                m_parentManager.PushSelneza(m_selnezaId, GachaPageManager.enGachaType.enSelneza);
                break;

            case BoxSelnezaCheak.eNotSet:
                {
                    PopUpManager.Instance.Create((int)PopUpManager.ePOPUP_TYPE.MESSAGE);
                    PopUpManager.Instance.ChangeLabel(SystemGlobalText.Instance.GetText(0, 623));
                    PopUpManager.Instance.ChangeButtonType(eBUTTON_TYPE.CONFIRM);
                }
                break;
        }
    }
    
    /// <summary>
    /// The ten draw is allowed only in eNoProblem; eLackVariation10 and eNotSet each show a message
    /// popup instead.
    /// </summary>
    private void Push10RenSelneza()
    {
        if (m_isEndTime)
        {
            return;
        }

        switch (m_boxSelnezaCheak)
        {
            case BoxSelnezaCheak.eNoProblem:
                {
                    var costInfo = GachaMenu_NW_Manager.GetInst().GetCostWithTicket(m_selnezaId);
                    int haveNum = GachaMenu_NW_Manager.GetInst().GetHaveCurrencyNum(costInfo.m_primaryCurrencyId);
                    // Counts as enough only when the player holds at least one unit and at least
                    // the ten cost, so holding 0 never counts, even for a cost of 0.
                    bool enoughPrice = (haveNum > 0 && haveNum >= costInfo.m_continueUseStone);
                    string url = GachaMenu_NW_Manager.GetInst().GetUpperInfoText(m_selnezaId);

                    // The ticket popup appears only when the price is covered and an upper info
                    // text exists. Otherwise the draw is pushed directly and g_nJurenUseTicketCost
                    // keeps whatever value it had.
                    if (enoughPrice && !string.IsNullOrEmpty(url))
                    {
                        View_PopupTicket10.Create(haveNum, (bUseTicket) =>
                        {
                            // Records the ten cost when the ticket is chosen and 0 when it is not,
                            // before pushing the draw.
                            GameStateManager.g_nJurenUseTicketCost = (bUseTicket) ? costInfo.m_continueUseStone : 0;
                            m_parentManager.PushSelneza(m_selnezaId, GachaPageManager.enGachaType.en10RenSelneza);
                        });
                    }
                    else
                    {
                        m_parentManager.PushSelneza(m_selnezaId, GachaPageManager.enGachaType.en10RenSelneza);
                    }
                }
                break;
            case BoxSelnezaCheak.eLackVariation10:
                {
                    //バリエーション数不足
                    PopUpManager.Instance.Create((int)PopUpManager.ePOPUP_TYPE.MESSAGE);
                    PopUpManager.Instance.ChangeLabel(SystemGlobalText.Instance.GetText(0, 624));
                    PopUpManager.Instance.ChangeButtonType(eBUTTON_TYPE.CONFIRM);
                }
                break;

            case BoxSelnezaCheak.eNotSet:
                {
                    //メンバー未設定
                    PopUpManager.Instance.Create((int)PopUpManager.ePOPUP_TYPE.MESSAGE);
                    PopUpManager.Instance.ChangeLabel(SystemGlobalText.Instance.GetText(0, 623));
                    PopUpManager.Instance.ChangeButtonType(eBUTTON_TYPE.CONFIRM);
                }
                break;
        }
    }

    /// <summary>
    /// Ignored while the parent refuses input; otherwise it plays the sound and starts the removal
    /// dialog.
    /// </summary>
    public void OnBoxSelnezaRemove()
    {
        if (!m_parentManager.IsCanPush())
        {
            return;
        }

        SoundManager.Instance.PlaySE((int)SEEnum.SYS07);
        StartCoroutine(BoxSelnezaRemove());
    }

    private IEnumerator BoxSelnezaRemove()
    {
        PopUpManager.Instance.Create((int)PopUpManager.ePOPUP_TYPE.MESSAGE);
        PopUpManager.Instance.ChangeLabel(SystemGlobalText.Instance.GetText(0, 628));
        PopUpManager.Instance.ChangeButtonType(eBUTTON_TYPE.SELECT);

        // Polls each frame until the popup writes an answer other than -1.
        while(PopUpManager.Instance.m_returnData == -1)
        {
            yield return null;
        }

        // Only a yes answer sends the removal; any other answer leaves the page unchanged.
        if (PopUpManager.Instance.m_returnData == (int)ButtonID.BUTTON_YES)
        {
            GachaMenu_NW_Manager.GetInst().RequestBoxSelnezaRemove(m_selnezaId);
            // Set right after the request so both push handlers ignore presses until the access
            // ends.
            m_boxSelnezaCheak = BoxSelnezaCheak.eRemoveWait;
            while (!GachaMenu_NW_Manager.GetInst().IsAccessEnd())
            {
                yield return null;
            }
            // Once the access ends, the page switches to the same not-set layout as status 0 in
            // SetBoxSelnezaParam.
            m_boxSelnezaCheak = BoxSelnezaCheak.eNotSet;
            m_BoxSelnezaRemove.SetActive(false);
            m_BoxSelnezaConfirmation.SetActive(false);
            m_BoxSelnezaSet.SetActive(true);
            m_BoxSelnezaSetWard.SetActive(true);
            m_BoxSelnezaBouns.SetActive(false);
            m_BoxSelnezaNoBouns.gameObject.SetActive(false);
            for (int i = 0; i < m_selnezaButtonObjects.Length; ++i)
            {
                m_selnezaButtonObjects[i].SetActive(false);
            }

            for (int i = 0; i < m_selneza10ButtonObjects.Length; ++i)
            {
                m_selneza10ButtonObjects[i].SetActive(false);
            }
        }
    }

    public void BoxSelnezaSet()
    {
        if (!m_parentManager.IsCanPush())
        {
            return;
        }

        SoundManager.Instance.PlaySE((int)SEEnum.SYS07);
        // The id and the return page are stored before the member choice scene is loaded.
        GameStateManager.g_sendSelnezaId = m_selnezaId;
        m_parentManager.SetReturnPageNumber(m_selnezaId);
        GameStateManager.LoadLevel("BoxSelneza_member_choice", false);
    }

    public void BoxSelnezaConfirmation()
    {
        if (!m_parentManager.IsCanPush())
        {
            return;
        }

        SoundManager.Instance.PlaySE((int)SEEnum.SYS07);
        GameStateManager.g_sendSelnezaId = m_selnezaId;
        // The only difference from BoxSelnezaSet is that this flag is set to true before the same
        // scene is loaded.
        GameStateManager.g_isBoxGachaConfirmation = true;
        m_parentManager.SetReturnPageNumber(m_selnezaId);
        GameStateManager.LoadLevel("BoxSelneza_member_choice", false);
    }

    public void BoxSelnezaBounsList()
    {
        if (!m_parentManager.IsCanPush())
        {
            return;
        }

        // The parent's wait state is turned on here and turned off only at the end of
        // OpenBoxSelnezaBounsList, after the list window is gone.
        m_parentManager.WaitManager(true);
        SoundManager.Instance.PlaySE((int)SEEnum.SYS07);
        StartCoroutine(OpenBoxSelnezaBounsList());
    }

    private IEnumerator OpenBoxSelnezaBounsList()
    {
        GachaMenu_NW_Manager.GetInst().RequestBoxSelnezaBonusList(m_selnezaId);

        // Waits one frame before the first IsAccessEnd poll.
        yield return null;
        while (!GachaMenu_NW_Manager.GetInst().IsAccessEnd())
        {
            yield return null;
        }
        GameObject obj = Instantiate(m_BoxSelnezaRewardList) as GameObject;
        // The new window is filled with the list that the finished request stored in
        // GachaMenu_NW_Manager.
        obj.GetComponent<BoxSelnezaBonusList>().Init(GachaMenu_NW_Manager.GetInst().GetBoxSelnezaBonusList());
        obj.SetActive(true);
        // Unity's null check turns true once the object is destroyed, so the loop ends when the
        // window is closed.
        while (obj != null)
        {
            yield return null;
        }
        m_parentManager.WaitManager(false);
    }

    private void SelnezaTimeRemaining()
    {
        m_BoxSelnezaRemainingTimeObj.SetActive(true);
        // Recomputed from m_endTime on every call, so the label tracks the real clock rather than
        // frame counts.
        int remainingTimeSec = (int)((m_endTime - DateTime.Now).TotalSeconds);

        // Days appear only above two days. 200000 s shows 2 days, while 100000 s falls to the hour
        // branch and shows 27 hours. Under an hour, whole minutes are shown, so 59 s shows 0.
        if (remainingTimeSec > DAY_SEC*2)
        {
            int timeCount = remainingTimeSec / DAY_SEC;
            m_BoxSelnezaRemainingTimeCount.text = string.Format(SystemGlobalText.Instance.GetText(0, 635), timeCount.ToString("#,0"));
        }
        else if (remainingTimeSec >= (HOUR_SEC))
        {
            int timeCount = remainingTimeSec / HOUR_SEC;
            m_BoxSelnezaRemainingTimeCount.text = string.Format(SystemGlobalText.Instance.GetText(0, 636), timeCount.ToString("#,0"));
        }
        else if (remainingTimeSec > 0)
        {
            int timeCount = remainingTimeSec / MIN_SEC;
            m_BoxSelnezaRemainingTimeCount.text = string.Format(SystemGlobalText.Instance.GetText(0, 637), timeCount.ToString("#,0"));
        }
        else
        {
            // On expiry the label reads 0 minutes.
            m_BoxSelnezaRemainingTimeCount.text = string.Format(SystemGlobalText.Instance.GetText(0, 637), 0.ToString("#,0"));

            // In each of the four button sets, active objects whose name contains
            // "selneza_top_btn" are switched off, have their BoxCollider disabled, and are
            // switched back on, so they stay visible with the collider off.
            foreach (var obj in m_selnezaButtonObjects)
            {
                if (obj.name.IndexOf("selneza_top_btn") != -1)
                {
                    if (obj.activeSelf)
                    {
                        obj.SetActive(false);
                        obj.GetComponent<BoxCollider>().enabled = false;
                        obj.SetActive(true);
                    }
                }
            }

            foreach (var obj in m_selneza10ButtonObjects)
            {
                if (obj.name.IndexOf("selneza_top_btn") != -1)
                {
                    if (obj.activeSelf)
                    {
                        obj.SetActive(false);
                        obj.GetComponent<BoxCollider>().enabled = false;
                        obj.SetActive(true);
                    }
                }
            }

            foreach (var obj in m_onlySingleSelnezaButtonObjects)
            {
                if (obj.name.IndexOf("selneza_top_btn") != -1)
                {
                    if (obj.activeSelf)
                    {
                        obj.SetActive(false);
                        obj.GetComponent<BoxCollider>().enabled = false;
                        obj.SetActive(true);
                    }
                }
            }
            foreach (var obj in m_onlyTenSelnezaButtonObjects)
            {
                if (obj.name.IndexOf("selneza_top_btn") != -1)
                {
                    if (obj.activeSelf)
                    {
                        obj.SetActive(false);
                        obj.GetComponent<BoxCollider>().enabled = false;
                        obj.SetActive(true);
                    }
                }
            }

            // The point icons are hidden together with the disabled buttons.
            foreach (var obj in m_pointIconPlace)
            {
                obj.SetActive(false);
            }

            // Blocks both push handlers from now on; this branch still runs again on every later
            // frame while m_useEndTime stays set.
            m_isEndTime = true;
        }
    }

    private void PointIconSet()
    {
        // Does nothing unless both the prefab and the place array are assigned.
        if(m_pointIconPrefab == null ||
           m_pointIconPlace == null)
        {
            return;
        }
        // One point-bonus value is read once and shared by every icon.
        int PointGacha = GachaMenu_NW_Manager.GetInst().GetPointBonusGacha();

        for (int n = 0; n < m_pointIconPlace.Length; ++n)
        {
            // The first place gets false and every other place gets true. Each call adds a new
            // icon under every place.
            bool m_bPointValid = (n != 0);
            GameObject icon = Instantiate(m_pointIconPrefab) as GameObject;
            icon.transform.parent = m_pointIconPlace[n].transform; //アイコンの設定場所決め
            icon.transform.localPosition = Vector3.zero;
            icon.transform.localScale = Vector3.one;
            icon.GetComponent<PointBonusIcon>().Init(PointGacha, m_bPointValid);// アイコンの挙動
        }
    }
}
