/*
 * Represents one row of the result score ranking list and builds its visible content only while
 * the row sits near the scroll panel's view. CreateScoreRankItem stores the row data, the manager
 * object and the draggable panel. After that, each Update checks the row's offset against the
 * panel and calls SetItem when visibility changes. SetItem instantiates the inner prefab on first
 * show, fills its digits, labels and icons, and starts the face texture load. Clicks arrive from
 * the inner object and are passed to the manager window with the member's id.
 */
using UnityEngine;

public class ResultScoreRankingItem : MonoBehaviour
{
    GameObject m_manager;
    public GameObject m_prehab;
    ResultScoreRankingItemInner m_children;
    stResultScoreRankingData m_info;
    UIDraggablePanel dragpanael;
    bool m_bloaded = false;
    bool m_prevEnable = false;
    bool m_bInit = false;
    void Start()
    {

    }

    void Update()
    {
        UpdateInner();
    }

    void UpdateInner()
    {
        // Nothing happens until CreateScoreRankItem has set m_bInit, so dragpanael is assigned
        // before use; SetItem runs only when visibility flips relative to m_prevEnable, so the
        // inner object is not toggled every frame.
        if (m_bInit)
        {
            Vector3 pos = this.transform.localPosition;
            // The combined offset of row and panel, shifted by 160, must stay within 560 of zero;
            // a row at y -800 with the panel at 100 gives -540 and shows, while the panel at 0
            // gives -640 and hides it.
            if (Mathf.Abs(pos.y + dragpanael.transform.localPosition.y + 160.0f) > 560)
            {
                if (m_prevEnable)
                {
                    SetItem(false);
                }
            }
            else
            {
                if (!m_prevEnable)
                {
                    SetItem(true);
                }
            }
        }
    }
    void SetItem(bool value)
    {
        // Recorded first so UpdateInner sees the new state; hiding before the inner prefab exists
        // creates nothing, and the inner object is reused on later shows rather than created
        // again.
        m_prevEnable = value;
        if (m_children == null && value)
        {           
            GameObject obj;
            obj = (GameObject)GameObject.Instantiate(m_prehab, Vector3.zero, Quaternion.identity);
            obj.transform.parent = this.gameObject.transform;
            obj.transform.localScale = Vector3.one;
            obj.transform.localPosition = Vector3.zero;
            m_children = obj.GetComponent<ResultScoreRankingItemInner>();
            // Gives the inner object a way back to this row for its click forwarding.
            m_children.m_parent = this;            
        }
        if (m_children)
        {
            m_children.m_colider.enabled = value;
            m_children.gameObject.SetActive(value);
            // Digits, labels and the texture loader are set up only on the first show after
            // CreateScoreRankItem clears m_bloaded; later shows only toggle the existing content.
            if (!m_bloaded)
            {
                if (value)
                {
                    Setting();
                    // The loader component is added to this row and targets the inner face
                    // texture, using the member and photo ids from the row data.
                    this.gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo(m_children.m_FaceIconTextureCMP, DataBase.GetMemberFace(m_info.m_MemberID, m_info.m_photoID), true);
                    m_bloaded = true;
                }
            }
            //表示のオン・オフ
            m_children.m_FaceIconTexture.SetActive(value);
        }
    }

    public void Click()
    {
        // Looks up ResultScoreRankingWindow on the manager object at each click and hands it the
        // row's member id.
        m_manager.GetComponent<ResultScoreRankingWindow>().PushMember(m_info.m_aolid);
    }

    public stResultScoreRankingData GetInfo()
    {
        return m_info;
    }

    void Setting()
    {
        // Hides every digit group, then shows the one matching the rank's length: below 10 uses
        // group 0, below 100 group 1, up to group 7 below 100000000, and larger ranks leave all
        // groups hidden. Within a group, slot i gets the i-th digit from the right, and slots past
        // the digit count are hidden.
        int i = 0;
        for (i = 0; i < m_children.m_JuniObject.Length; i++)
        {
            m_children.m_JuniObject[i].SetActive(false);
        }
        int size = m_info.m_scoreRank.ToString().Length;
        if (m_info.m_scoreRank < 10)
        {
            m_children.m_JuniObject[0].SetActive(true);
            for (i = 0; i < m_children.m_1JuniNums.Length; i++)
            {
                if (size > i)
                {
                    m_children.m_1JuniNums[i].SetActive(true);
                    // Digit i is rank / 10^i % 10 appended to the sprite name prefix; for rank 42,
                    // slot 0 gets 2 and slot 1 gets 4, so slot 0 holds the ones digit.
                    m_children.m_1JuniNums[i].GetComponent<UISprite>().spriteName = "event_ranking_font_big_num0" + ((int)(m_info.m_scoreRank / (int)Mathf.Pow(10, i) % 10)).ToString();
                }
                else
                {
                    m_children.m_1JuniNums[i].SetActive(false);
                }
            }
        }
        else if (m_info.m_scoreRank < 100)
        {
            m_children.m_JuniObject[1].SetActive(true);
            for (i = 0; i < m_children.m_2JuniNums.Length; i++)
            {
                if (size > i)
                {
                    m_children.m_2JuniNums[i].SetActive(true);
                    m_children.m_2JuniNums[i].GetComponent<UISprite>().spriteName = "event_ranking_font_big_num0" + ((int)(m_info.m_scoreRank / (int)Mathf.Pow(10, i) % 10)).ToString(); ;
                }
                else
                {
                    m_children.m_2JuniNums[i].SetActive(false);
                }
            }
        }
        else if (m_info.m_scoreRank < 1000)
        {
            m_children.m_JuniObject[2].SetActive(true);
            for (i = 0; i < m_children.m_3JuniNums.Length; i++)
            {
                if (size > i)
                {
                    m_children.m_3JuniNums[i].SetActive(true);
                    m_children.m_3JuniNums[i].GetComponent<UISprite>().spriteName = "event_ranking_font_big_num0" + ((int)(m_info.m_scoreRank / (int)Mathf.Pow(10, i) % 10)).ToString(); ;
                }
                else
                {
                    m_children.m_3JuniNums[i].SetActive(false);
                }
            }
        }
        else if (m_info.m_scoreRank < 10000)
        {
            m_children.m_JuniObject[3].SetActive(true);
            for (i = 0; i < m_children.m_4JuniNums.Length; i++)
            {
                if (size > i)
                {
                    m_children.m_4JuniNums[i].SetActive(true);
                    m_children.m_4JuniNums[i].GetComponent<UISprite>().spriteName = "event_ranking_font_big_num0" + ((int)(m_info.m_scoreRank / (int)Mathf.Pow(10, i) % 10)).ToString(); ;
                }
                else
                {
                    m_children.m_4JuniNums[i].SetActive(false);
                }
            }
        }
        else if (m_info.m_scoreRank < 100000)
        {
            m_children.m_JuniObject[4].SetActive(true);
            for (i = 0; i < m_children.m_5JuniNums.Length; i++)
            {
                if (size > i)
                {
                    m_children.m_5JuniNums[i].SetActive(true);
                    m_children.m_5JuniNums[i].GetComponent<UISprite>().spriteName = "event_ranking_font_big_num0" + ((int)(m_info.m_scoreRank / (int)Mathf.Pow(10, i) % 10)).ToString(); ;
                }
                else
                {
                    m_children.m_5JuniNums[i].SetActive(false);
                }
            }
        }
        else if (m_info.m_scoreRank < 1000000)
        {
            m_children.m_JuniObject[5].SetActive(true);
            for (i = 0; i < m_children.m_6JuniNums.Length; i++)
            {
                if (size > i)
                {
                    m_children.m_6JuniNums[i].SetActive(true);
                    m_children.m_6JuniNums[i].GetComponent<UISprite>().spriteName = "event_ranking_font_big_num0" + ((int)(m_info.m_scoreRank / (int)Mathf.Pow(10, i) % 10)).ToString(); ;
                }
                else
                {
                    m_children.m_6JuniNums[i].SetActive(false);
                }
            }
        }
        else if (m_info.m_scoreRank < 10000000)
        {
            m_children.m_JuniObject[6].SetActive(true);
            for (i = 0; i < m_children.m_7JuniNums.Length; i++)
            {
                if (size > i)
                {
                    m_children.m_7JuniNums[i].SetActive(true);
                    m_children.m_7JuniNums[i].GetComponent<UISprite>().spriteName = "event_ranking_font_big_num0" + ((int)(m_info.m_scoreRank / (int)Mathf.Pow(10, i) % 10)).ToString(); ;
                }
                else
                {
                    m_children.m_7JuniNums[i].SetActive(false);
                }
            }
        }
        else if (m_info.m_scoreRank < 100000000)
        {
            m_children.m_JuniObject[7].SetActive(true);
            for (i = 0; i < m_children.m_8JuniNums.Length; i++)
            {
                if (size > i)
                {
                    m_children.m_8JuniNums[i].SetActive(true);
                    m_children.m_8JuniNums[i].GetComponent<UISprite>().spriteName = "event_ranking_font_big_num0" + ((int)(m_info.m_scoreRank / (int)Mathf.Pow(10, i) % 10)).ToString(); ;
                }
                else
                {
                    m_children.m_8JuniNums[i].SetActive(false);
                }
            }
        }
        // These labels show the user rank, high score and name, separate from the digit sprites,
        // which show m_scoreRank.
        m_children.m_userRank.GetComponent<UILabel>().text = m_info.m_userrank.ToString();
        m_children.m_scoreNumLabel.GetComponent<UILabel>().text = m_info.m_highScore.ToString();
        m_children.m_UserNameLabel.GetComponent<UILabel>().text = m_info.m_userName;

        //順位によって、アイコンを変える
        if (m_info.m_scoreRank >= 1 && m_info.m_scoreRank <= 3)
        {
            // Ranks 1 to 3 get their own icon sprite, for example rank 2 uses ranking_2rank; every
            // other rank, including 0, shares ranking_0rank.
            m_children.m_juniIcon.GetComponent<UISprite>().spriteName = ("ranking_" + m_info.m_scoreRank + ("rank"));
        }
        else
        {
            m_children.m_juniIcon.GetComponent<UISprite>().spriteName = ("ranking_0rank");
        }
        //他の人たちと違うんです。プレイヤーですよ。
        if (m_info.m_aolid == GameStateManager.GetAolId())
        {
            // Shown only when the row's id matches the local player's id from GameStateManager.
            m_children.m_playerTagObject.SetActive(true);
        }
        else
        {
            m_children.m_playerTagObject.SetActive(false);
        }

    }

    public void CreateScoreRankItem(GameObject obj, stResultScoreRankingData info, UIDraggablePanel dp)
    {
        // Must run before Update does anything; it stores the row data and references, clears
        // m_bloaded so the next show rebuilds the content, and evaluates visibility at once
        // instead of waiting for the next frame.
        m_bInit = true;
        m_info = info;
        m_manager = obj;
        m_bloaded = false;
        dragpanael = dp;
        UpdateInner();
    }
}
