/*
 * Shows promotion login bonus cards one at a time. SetLoginInfo supplies the array and resets the
 * index, then NextViewSet skips entries that do not match m_viewType, fills in the next match and
 * plays its in-animation. Once that animation stops, Update shows the completion mark and advances
 * the index. OnClose plays the out-animation, and Update calls NextViewSet again when it stops.
 * Cards chain this way until none match, then the object deactivates.
 */
using UnityEngine;

public class PromotionLoginBonusPopup : MonoBehaviour
{
    private PromotionLoginBonusInfo[] m_loginBonusInfo;
    private int m_viewNumber;
    enum LoginBonusStep
    {
        eNone,
        eOpen,
        eMain,
        eClose,
        eEnd,
    }

    private LoginBonusStep m_step = LoginBonusStep.eNone;

    public GameObject[] m_checkMark;
    public GameObject m_compObj;
    public UITexture m_bgImage;

    public AnimationController m_anim;

    /// <summary>
    /// 0 shows every entry, -1 only entries with m_viewFlg set, and any other value only entries
    /// whose m_type equals it.
    /// </summary>
    public int m_viewType;

    void Update()
    {
        switch (m_step)
        {
            case LoginBonusStep.eOpen:
                // The completion mark stays hidden while the card opens and reappears afterwards
                // if the count has reached the maximum.
                m_compObj.SetActive(false);
                if (gameObject.activeSelf)
                {
                    if (!m_anim.GetComponent<Animation>().isPlaying)
                    {
                        if (m_loginBonusInfo[m_viewNumber].m_LoginCount == m_loginBonusInfo[m_viewNumber].m_maxLogin)
                        {
                            m_compObj.SetActive(true);
                        }
                        // The index moves forward here, so the next NextViewSet starts searching
                        // from the following entry.
                        m_viewNumber++;
                        m_step = LoginBonusStep.eMain;
                    }
                }
                break;
            case LoginBonusStep.eClose:
                if (!m_anim.GetComponent<Animation>().isPlaying)
                {
                    NextViewSet();
                }
                break;
            default:
                break;
        }
    }

    public void OnClose()
    {
        m_anim.PlayOutAnimation();
        m_step = LoginBonusStep.eClose;
    }

    public void SetLoginInfo(PromotionLoginBonusInfo[] info)
    {
        m_loginBonusInfo = info;
        m_viewNumber = 0;
    }

    public void NextViewSet()
    {
        // The current background is removed first; a new one is created only if another entry gets
        // shown.
        PopUpManager.Instance.DestroyPopUpBG();
        if (m_loginBonusInfo != null)
        {
            while (m_viewNumber < m_loginBonusInfo.Length)
            {
                if (m_viewType == 0 || m_loginBonusInfo[m_viewNumber].m_type == m_viewType || (m_viewType == -1 && m_loginBonusInfo[m_viewNumber].m_viewFlg))
                {
                    m_step = LoginBonusStep.eOpen;
                    SetView();
                    m_anim.PlayInAnimation();
                    PopUpManager.Instance.CreatePopUpBG();
                    return;
                }
                m_viewNumber++;
            }
        }
        // No matching entry is left, so the sequence ends and the index resets.
        m_step = LoginBonusStep.eEnd;
        m_viewNumber = 0;
        this.gameObject.SetActive(false);
    }

    private void SetView()
    {
        if (m_loginBonusInfo.Length == 0 || m_loginBonusInfo.Length <= m_viewNumber)
        {
            return;
        }
        // Marks shown = count modulo the number of marks, with a full row instead of zero. With 7
        // marks, count 9 gives 2, count 14 gives 7, and count 0 gives 0 through the next check.
        int point = m_loginBonusInfo[m_viewNumber].m_LoginCount % m_checkMark.Length == 0 ? m_checkMark.Length : m_loginBonusInfo[m_viewNumber].m_LoginCount % m_checkMark.Length;
        if (m_loginBonusInfo[m_viewNumber].m_LoginCount == 0)
        {
            point = 0;
        }
        for (int i = 0; i < m_checkMark.Length; i++)
        {
            if (i < point)
            {
                m_checkMark[i].SetActive(true);
            }
            else
            {
                m_checkMark[i].SetActive(false);
            }
        }
        if (m_loginBonusInfo[m_viewNumber].m_LoginCount == m_loginBonusInfo[m_viewNumber].m_maxLogin)
        {
            m_compObj.SetActive(true);
        }
        else
        {
            m_compObj.SetActive(false);
        }
        // Each call adds another AttachAssetBundleTexture component to load this entry's
        // background image.
        this.gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo(m_bgImage, m_loginBonusInfo[m_viewNumber].m_imagePath, true);
    }
}
