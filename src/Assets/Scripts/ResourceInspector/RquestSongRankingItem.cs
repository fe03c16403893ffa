/*
 * One row of the request-song ranking, which builds its visible content only while the row is near
 * the view. CreateRequestSongItem gives the row its data, the manager and the scroll panel. After
 * that, each Update measures the row against the panel and calls SetItem whenever the row changes
 * between near and far. The first show after new data creates the inner prefab if needed, starts
 * the banner load and fills the labels and icons through Setting. Taps on the inner prefab pass up
 * through this row to the manager.
 */
using UnityEngine;


public class RquestSongRankingItem : MonoBehaviour
{
    //--------------------------------------------------------------------------
    // メンバ変数
    //--------------------------------------------------------------------------



    /// <summary>
    /// マネージャのオブジェクト
    /// </summary>
    private GameObject m_ManagerObj;

    /// <summary>
    /// ランキング情報
    /// </summary>
    private stRequestSongRankingInfo m_info;

    /// <summary>
    /// 曲のロードフラグ
    /// </summary>
    private bool m_bloaded;

    /// <summary>
    /// Whether the inner content is shown now. UpdateInner calls SetItem only when this differs
    /// from the new state.
    /// </summary>
    private bool m_prevEnable;

    /// <summary>
    /// Stays false until CreateRequestSongItem runs, which keeps UpdateInner from using the unset
    /// scroll panel.
    /// </summary>
    private bool m_bInit;
    
	/// <summary>
	/// ランキング可能フラグ
	/// </summary>
	private bool m_vote;


    /// <summary>
    /// 子供
    /// </summary>
    public RquestSongRankingItemInner m_children;

    /// <summary>
    /// ドラッグ用スクロールパネル
    /// </summary>
    private GameObject dragpanael;

    /// <summary>
    /// 子供のプレハブ
    /// </summary>
    public GameObject m_prehab;

    private int m_songid;

    // Use this for initialization
    void Start () {
	}
	
	// Update is called once per frame
	void Update () {
        UpdateInner();

	}

    private void UpdateInner()
    {
        if(!m_bInit)
        {
            return;
        }
        Vector3 pos = transform.localPosition;
        // The row's y plus the panel's y gives its offset from the view, and beyond 420 units the
        // content is hidden. For example, the row at index 5 sits at y -825: with the panel at y 0
        // the offset is 825 and the row hides, and with the panel at y 600 the offset is 225 and
        // it shows.
        if(Mathf.Abs(pos.y+dragpanael.transform.localPosition.y)>420)
        {
            if(m_prevEnable)
            {
                SetItem(false);
            }
        }else{
            if(!m_prevEnable)
            SetItem(true);
        }
    }

    private void SetItem(bool value)
    {
        m_prevEnable = value;
        // The inner prefab is created only on the first show and then kept; hiding just
        // deactivates it.
        if(m_children==null)
        {
            if(value)
            {
                GameObject piece = Instantiate(m_prehab, Vector3.zero, Quaternion.identity) as GameObject;
                piece.transform.parent =gameObject.transform;
                piece.transform.localScale = Vector3.one;
                piece.transform.localPosition = Vector3.zero;
                m_children = piece.GetComponent<RquestSongRankingItemInner>();
                m_children.m_parent = this;
            }
        }
        if(m_children)
        {
            m_children.m_colider.enabled=value;
            m_children.gameObject.SetActive(value);
            
            // The banner load and Setting run once per data assignment, because
            // CreateRequestSongItem resets m_bloaded. Later show and hide calls only toggle
            // objects.
            if(!m_bloaded)
            {
                if(value)
                {
                    
                    gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo(
                    m_children.m_songImageCMP,
                    DataBase.GetMusicTitleBanner(m_songid),
                    true);
                    Setting();
                    m_bloaded = true;
                }
            }
            m_children.m_songImage.SetActive(value);
        }
    }

    private void Setting()
    {
        //順位アイコン設定
        if (m_info.m_rankNum >= 1 && m_info.m_rankNum <= 3)
        {
            m_children.m_juniIcon.GetComponent<UISprite>().spriteName = "ranking_" + m_info.m_rankNum.ToString() + "rank";
        }
        else
        {
            m_children.m_juniIcon.GetComponent<UISprite>().spriteName = "ranking_0rank";
        }

        //ハート数設定
        m_children.m_heartNumLabel.GetComponent<UILabel>().text = m_info.m_TodayheartNum.ToString();
        

        //順位数値表示
        if (m_info.m_rankNum < 10)
        {
            m_children.m_bigJuni.SetActive(true);
            m_children.m_middleJuni.SetActive(false);

            for (int i = 0; i < m_children.m_bigJuniNums.Length; i++)
            {
                m_children.m_bigJuniNums[i].GetComponent<UISprite>().spriteName = "event_ranking_font_big_num0" + ((m_info.m_rankNum / (int)Mathf.Pow(10, i))% 10);
            }
        }
        else
        {
            m_children.m_middleJuni.SetActive(true);
            m_children.m_bigJuni.SetActive(false);
            for (int i = 0; i < m_children.m_middleJuniNums.Length; i++)
            {
                m_children.m_middleJuniNums[i].GetComponent<UISprite>().spriteName = "event_ranking_font_big_num0" + ((m_info.m_rankNum / (int)Mathf.Pow(10, i)) % 10);
            }

        }


        //順位移動アイコン
        string moveIconName = "event_ranking_lankmark_4";
        // The checks run in order and the last match wins. A value that matches none keeps the
        // default icon, the same one eNoMove uses.
        if (m_info.eventRankMoveType == eRankingMoveIconType.eNew)
        {
            moveIconName = "event_ranking_new_icon";
        }
        if (m_info.eventRankMoveType == eRankingMoveIconType.eFall)
        {
            moveIconName = "event_ranking_down_icon";
        }
        if (m_info.eventRankMoveType == eRankingMoveIconType.eRise)
        {
            moveIconName = "event_ranking_up_icon";
        }
        if (m_info.eventRankMoveType == eRankingMoveIconType.eSuddenRise)
        {
            moveIconName = "event_ranking_Suddenrise_icon";
        }
        if (m_info.eventRankMoveType == eRankingMoveIconType.eNoMove)
        {
            moveIconName = "event_ranking_lankmark_4";
        }
        m_children.m_moveIcon.GetComponent<UISprite>().spriteName = moveIconName;


        m_children.m_heartButton.SetActive(m_vote);
    }

    public void CreateRequestSongItem(GameObject obj,stRequestSongRankingInfo info, bool canvote, GameObject dp)
    {
        m_bInit = true;
        m_bloaded = false;
        m_songid = info.m_songid;
        m_ManagerObj = obj;
		m_vote = canvote;
        m_info = info;
        dragpanael = dp;
        // UpdateInner acts only on changes, so a row that is already shown when reused would keep
        // its old content. Calling SetItem here reloads it with the new data.
        if (m_prevEnable)
        {
            SetItem(true);
        }
        UpdateInner();
    }

    public void PushUseHeart()
    {
        if (m_ManagerObj != null)
        {
            // SendMessage reaches the manager's private handler with this row as the argument, and
            // the manager stores that row as the tapped one.
            m_ManagerObj.SendMessage("PushUseHeart", this.gameObject);
        }
    }

    public void SyousaiButton()
    {
        if (m_ManagerObj != null)
        {
            m_ManagerObj.SendMessage("SyousaiButton", this.gameObject);
        }
    }
    public stRequestSongRankingInfo GetInfo()
    {
        return m_info;
    }

    public int GetSongId()
    {
        return m_songid;
    }


}//End of class RequestSongRankingItem
