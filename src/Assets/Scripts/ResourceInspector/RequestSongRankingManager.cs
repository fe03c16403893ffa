/*
 * Runs the request-song ranking screen as a state machine that Update steps once per frame. It
 * shows a one-time tutorial, fetches the ranking through Ranking_NW_Manager and fills a pool of
 * pre-built items. It then waits for a heart tap on an item, opens the vote window and sends the
 * vote. Afterwards it fetches again so the list and the heart count reflect the vote. Items reach
 * this object through SendMessage calls to PushUseHeart and SyousaiButton. m_PushedButton is the
 * shared state that marks a vote in progress, and it is cleared whenever the flow returns to
 * waiting for a tap.
 */
using UnityEngine;


public class RequestSongRankingManager : MonoBehaviour
{

    //--------------------------------------------------------------------------
    // 定数
    //--------------------------------------------------------------------------
    enum enPushSortType
    {
        enNone = 0,
        enSong,
        enStage,
    }

    /// <summary>
    /// The tutorial steps run once; after them come the fetch, the wait for the reply and the vote
    /// loop. enWaitNotEnoughPop serves both after an empty ranking and after a rejected vote.
    /// </summary>
    enum enSongRankingStep
    {
        enTutorialInit = 0,
        enTutorialWait,
        enInit,
        enWaitGetInfoAPI,
        enWaitPushHeart,
        enWaitVoteWindow,
        enWaitUseHeartAPI,
        enWaitNotEnoughPop,
    };

    //--------------------------------------------------------------------------
    // メンバ変数
    //--------------------------------------------------------------------------
    public GameObject[] m_CommonactiveOff;

    /// <summary>
    /// ランキングのルートオブジェクト
    /// </summary>
    public GameObject m_rankingUIRoot;

    /// <summary>
    /// ランキングをスクロールするパネル
    /// </summary>
    public GameObject m_rankingPanel;

    /// <summary>
    /// ランキングアイテムのグリッド
    /// </summary>
    public GameObject m_rankingGrid;

    /// <summary>
    /// ランキングアイテムのプレハブ
    /// </summary>
    public GameObject m_RankingItemPref;

    /// <summary>
    /// 現在の持ちハート数を表示するラベル
    /// </summary>
    public GameObject m_heartNumLabel;

    /// <summary>
    /// ランキングアイテムオブジェクトの配列
    /// </summary>
    public GameObject[] m_RankingItemObjs;

    /// <summary>
    /// 画面のstep
    /// </summary>
    private enSongRankingStep m_step;

    /// <summary>
    /// パネルの初期座標
    /// </summary>
    private Vector3 m_panelInitPos;

    /// <summary>
    /// パネルのクリップの初期値
    /// </summary>
    private Vector4 m_panelClipInit;

    /// <summary>
    /// ハート投票する曲のオブジェクト
    /// </summary>
    private GameObject m_PushedButton;

    /// <summary>
    /// The vote window. Update opens it, treats its object going inactive as closed, and then reads
    /// m_bOK and m_voteNum.
    /// </summary>
    public HeartVoteWindow m_VoteNumPop;

    /// <summary>
    /// SyousaiButton activates this object with the URL of a song's detail page.
    /// </summary>
    public GameObject m_webViewObject;

    /// <summary>
    /// Shows the ranking period, or the closed text when the list is empty.
    /// </summary>
    public UILabel m_openText;
    public UILabel m_ruikeiText;

//-----------------------------------------------------------------
// public メンバ関数
//-----------------------------------------------------------------
    void Awake()
    {
        // The first panel position and clip range are saved so CreateRankingItems can scroll the
        // list back to the top after each rebuild.
        m_panelInitPos = m_rankingPanel.transform.localPosition;
        m_panelClipInit = m_rankingPanel.GetComponent<UIPanel>().clipRange;
    }


	// Use this for initialization
	void Start () 
    {
        //ランキングアイテム１つずつインスタンスを生成しておく
        m_RankingItemObjs = new GameObject[100];
        // A fixed pool of 100 items is built once and reused on every fetch. Ranking entries past
        // the hundredth are not shown.
        for (int i = 0; i < 100; i++)
        {
            GameObject obj = Instantiate(m_RankingItemPref, Vector3.zero, Quaternion.identity) as GameObject;
            obj.transform.parent =m_rankingGrid.transform;
            m_RankingItemObjs[i] = obj;
        }
        GameStateManager.SetPageTitle(SystemGlobalText.Instance.GetText(0, 154));
        GameStateManager.SetBottomMessage(SystemGlobalText.Instance.GetText(0, 227));
        // These objects are switched off, and the ranking root stays hidden until
        // CreateRankingItems runs on the first reply.
        for (int i = 0; i < m_CommonactiveOff.Length; i++)
        {
            m_CommonactiveOff[i].SetActive(false);
        }
        m_rankingUIRoot.SetActive(false);
        m_ruikeiText.text = SystemGlobalText.Instance.GetText(0, 513);
	}

    // Update is called once per frame
    void Update()
    {
        switch (m_step)
        {
            case enSongRankingStep.enTutorialInit:
                // The PlayerPrefs key makes the tutorial run only the first time on a device. Once
                // the key is set, the screen goes straight to fetching.
                if (PlayerPrefs.HasKey("SONG_RANKING_TUTORIAL") == false)
                {
                    TutorialManager.Instance.StartTutorial(eTUTORIAL_STEP.EVENT_RANKING, null);
                    PlayerPrefs.SetInt("SONG_RANKING_TUTORIAL", 1);
                    m_step = enSongRankingStep.enTutorialWait;
                }
                else
                {
                    m_step = enSongRankingStep.enInit;
                }
                break;
            case enSongRankingStep.enTutorialWait:
                if(PopUpManager.Instance.IsPopUpData() != -1)
                {
                    m_step = enSongRankingStep.enInit;
                }
                break;
            case enSongRankingStep.enInit:
                //ランキング取得
                Ranking_NW_Manager.GetInst().GetRequestSongRankingAPI();
                m_step = enSongRankingStep.enWaitGetInfoAPI;

                break;
            case enSongRankingStep.enWaitGetInfoAPI:
                // This step is reached both from enInit and after an accepted vote, so each reply
                // rebuilds the items and the heart count.
                if (Ranking_NW_Manager.GetInst().IsAccessEnd())
                {
                    CreateRankingItems();
                    //ハート数の反映
                    UILabel heartLabel = m_heartNumLabel.GetComponent<UILabel>();
                    heartLabel.text = Ranking_NW_Manager.GetInst().GetRequestSongRankingInfo().m_totalHeartNum.ToString();

                    // An empty or missing list shows a popup instead of the period. The eBuild
                    // state picks one message and any other state picks another; both lead to
                    // enWaitNotEnoughPop.
                    if (Ranking_NW_Manager.GetInst().GetRequestSongRanking() == null || Ranking_NW_Manager.GetInst().GetRequestSongRanking().Length <= 0)
                    {
                        if (Ranking_NW_Manager.GetInst().GetSongRankingState() == ERankingState.eBuild)
                        {
                            PopUpManager.Instance.Create(0, -1, false);
                            PopUpManager.Instance.ChangeLabel(SystemGlobalText.Instance.GetText(0, 455));
                            PopUpManager.Instance.ChangeButtonType(2);
                        }
                        else
                        {
                            PopUpManager.Instance.Create(0, -1, false);
                            PopUpManager.Instance.ChangeLabel(SystemGlobalText.Instance.GetText(0, 456));
                            PopUpManager.Instance.ChangeButtonType(2);
                        }
                        m_openText.text = SystemGlobalText.Instance.GetText(0,508);
                        m_step = enSongRankingStep.enWaitNotEnoughPop;
                    }
                    else
                    {
                        string startTimeStr = Ranking_NW_Manager.GetInst().GetRequestSongRankingInfo().m_startTimeStr;
                        string endTimeStr = Ranking_NW_Manager.GetInst().GetRequestSongRankingInfo().m_endTimeStr;
                        // Null times become empty strings so string.Format still fills both slots
                        // of the period text.
                        if (startTimeStr == null) {
                            startTimeStr = string.Empty;
                        } 
                        if (endTimeStr == null) {
                            endTimeStr = string.Empty;
                        }
                        m_openText.text = string.Format(SystemGlobalText.Instance.GetText(0, 507), startTimeStr, endTimeStr);
                        m_step = enSongRankingStep.enWaitPushHeart;
                    }
                    // Clearing here drops any tap that arrived while the reply was pending, so the
                    // next step waits for a fresh tap.
                    m_PushedButton = null;
                }
                
                break;
            case enSongRankingStep.enWaitPushHeart:
                if (m_PushedButton != null)
                {
                    m_VoteNumPop.Open();
                    m_step = enSongRankingStep.enWaitVoteWindow;
                }
                break;
            case enSongRankingStep.enWaitVoteWindow:
                // The window counts as closed once its object becomes inactive. OK sends the vote
                // for the tapped item's song with the chosen count; any other answer cancels and
                // clears the tap.
                if (m_VoteNumPop.gameObject.activeSelf == false)
                {
                    if (m_VoteNumPop.m_bOK)
                    {
                        Ranking_NW_Manager.GetInst().UseHeartRequestSongAPI(m_PushedButton.GetComponent<RquestSongRankingItem>().GetInfo().m_songid, m_VoteNumPop.m_voteNum);
                        m_step = enSongRankingStep.enWaitUseHeartAPI;
                    }
                    else
                    {
                        m_step = enSongRankingStep.enWaitPushHeart;
                        m_PushedButton = null;
                    }
                }
                break;
            case enSongRankingStep.enWaitUseHeartAPI:
                if (Ranking_NW_Manager.GetInst().IsAccessEnd())
                {
                    // A rejected vote shows a popup and keeps the current list. An accepted vote
                    // fetches again so the ranks, the heart totals and the owned heart count
                    // update.
                    if (Ranking_NW_Manager.GetInst().IsUseHeartError() == true)
                    {
                        //ハートをこれ以上使わない
                        PopUpManager.Instance.Create(0, -1, false);
                        PopUpManager.Instance.ChangeLabel(SystemGlobalText.Instance.GetText(0, 485));
                        PopUpManager.Instance.ChangeButtonType(2);
                        m_step = enSongRankingStep.enWaitNotEnoughPop;
                    }
                    else
                    {
                        //ランキングを取り直す
                        Ranking_NW_Manager.GetInst().GetRequestSongRankingAPI();
                        m_step = enSongRankingStep.enWaitGetInfoAPI;
                    }
                }
                break;
            case enSongRankingStep.enWaitNotEnoughPop:
                // Any popup answer other than -1 returns to waiting for a tap, with nothing
                // pushed.
                if (PopUpManager.Instance.m_returnData != -1)
                {
                    m_step = enSongRankingStep.enWaitPushHeart;
                    m_PushedButton = null;
                }
                break;
        }
    }


//-----------------------------------------------------------------
// private メンバ関数
//-----------------------------------------------------------------

    /// <summary>
    /// ランキングアイテムを生成する
    /// </summary>
    private void CreateRankingItems()
    {
        m_rankingUIRoot.SetActive(true);
        //ランキングアイテムの生成
        stRequestSongRankingInfo[] rankingList = Ranking_NW_Manager.GetInst().GetRequestSongRanking();
        
        // The loop walks the whole pool, not the list, so items beyond the list length are
        // switched off; a null list switches them all off.
        for (int i = 0; i < m_RankingItemObjs.Length;i++ )
        {
            if (rankingList != null && rankingList.Length > i)
            {
                m_RankingItemObjs[i].SetActive(true);
                m_RankingItemObjs[i].transform.parent = m_rankingGrid.transform;
                m_RankingItemObjs[i].transform.localScale = Vector3.one;
                m_RankingItemObjs[i].transform.localPosition = Vector3.zero;                
                // Items are stacked 165 units apart going down: index 0 sits at y 0 and index 3 at
                // y -495.
                m_RankingItemObjs[i].transform.localPosition = new Vector3(0, -165f * i, 0);
                // The manager's own GameObject is passed so the item can send taps back here with
                // SendMessage. The panel is passed so the item can judge its distance from the
                // view.
                m_RankingItemObjs[i].GetComponent<RquestSongRankingItem>().CreateRequestSongItem(gameObject, rankingList[i], Ranking_NW_Manager.GetInst().IsRequestSongRankingVote(), m_rankingPanel);
            }
            else
            {
                m_RankingItemObjs[i].SetActive(false);
            }
            
        }

        //panelをもとの場所に戻す
        m_rankingPanel.transform.localPosition = m_panelInitPos;
        // Restoring the position and the clip range together returns the scroll view to the top of
        // the rebuilt list.
        m_rankingPanel.GetComponent<UIPanel>().clipRange = m_panelClipInit;
    }

//--------------------------
//ボタン
//--------------------------
    private void PressReturn()
    {
        SoundManager.Instance.PlaySE( SoundLoadIndex.SE_VOICE_CANCEL);
        GameStateManager.LoadLevel("HomeMenu", false);
    }

    /// <summary>
    /// ハート投票ボタンが押されたら
    /// </summary>
    /// <param name="obj"></param>
    private void PushUseHeart(GameObject obj)
    {
        // Only the first tap is kept. Later taps are ignored until a step clears m_PushedButton.
        if (m_PushedButton == null)
        {
            SoundManager.Instance.PlaySE(SoundLoadIndex.SE_HOME);
            m_PushedButton = obj;
        }
    }

    private void SyousaiButton(GameObject obj)
    {
        // The detail page opens only while the screen waits in enWaitPushHeart with no vote in
        // progress.
        if (m_step == enSongRankingStep.enWaitPushHeart && m_PushedButton == null)
        {
            SoundManager.Instance.PlaySE(SoundLoadIndex.SE_HOME);
            m_webViewObject.SetActive(true);
            // The song id is padded with zeros to four digits for the URL, so id 37 becomes 0037.
            string url = string.Format(DataBase.GetUrl(eTEXT_INFO.eSELNEZA_URL_2), obj.GetComponent<RquestSongRankingItem>().GetSongId().ToString("D4"));
            m_webViewObject.GetComponent<Webview>().m_Url = url;


        }
    }

}//End of class RequestSongRankingManager
