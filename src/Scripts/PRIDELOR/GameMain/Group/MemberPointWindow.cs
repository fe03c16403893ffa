/*
 * Shows the member point result for the current unit. CreatePopUp fills the earned total and five
 * member rows from GameStateManager.g_memberPointData and the unit chosen by g_LiveData.UnitNo,
 * then starts the in-animation. Update advances the step each frame. The point buttons only record
 * a URL and request e_ANNOUNCE_INIT, and Update opens the Webview on the next frame. All input is
 * ignored except in e_MEMBER_WINDOW, and callers poll IsEnd after PressDecide's out-animation
 * finishes.
 */
using UnityEngine;

public class MemberPointWindow : MonoBehaviour {
    private enum ESTEP
    {
        e_NONE,
        e_OPEN_ANIMATION,
        e_MEMBER_WINDOW,
        e_ANNOUNCE_INIT,
        e_ANNOUNCE_WAIT,
        e_END_ANIMATION,
        e_END,
    }

    public AnimationController m_windowAnimControl;
    public UILabel m_unitName;
    public UILabel m_getPointLabel;
    public GameObject[] m_charaFaceObjects;
    public UILabel[] m_nameLabels;
    public UILabel[] m_pointLabels;
    public UILabel[] m_bonusLabels;
    public GameObject m_announce;
    private string m_url;

    private ESTEP m_step;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
        switch (m_step)
        {
            case ESTEP.e_OPEN_ANIMATION:
                if (m_windowAnimControl.IsAnimationEnd())
                {
                    m_step = ESTEP.e_MEMBER_WINDOW;
                }
                break;
            case ESTEP.e_MEMBER_WINDOW:
                break;
            // If the announce view is already active, the request is dropped rather than changing
            // its URL.
            case ESTEP.e_ANNOUNCE_INIT:
                if (m_announce.activeSelf == false)
                {
                    m_announce.SetActive(true);
                    m_announce.GetComponent<Webview>().m_Url = m_url;
                    m_step = ESTEP.e_ANNOUNCE_WAIT;
                }
                else
                {
                    m_step = ESTEP.e_MEMBER_WINDOW;
                }
                break;
            case ESTEP.e_ANNOUNCE_WAIT:
                if ( m_announce.activeSelf == false )
                {
                    m_step = ESTEP.e_MEMBER_WINDOW;
                }
                break;
            case ESTEP.e_END_ANIMATION:
                if (m_windowAnimControl.IsAnimationEnd())
                {
                    m_step = ESTEP.e_END;
                }
                break;
            case ESTEP.e_END:
                break;
        }
	}

    public void CreatePopUp()
    {
        gameObject.SetActive(true);
        m_windowAnimControl.PlayInAnimation();

        m_getPointLabel.text = GameStateManager.g_memberPointData.point.ToString();

        m_unitName.text = GameStateManager.g_unitName[GameStateManager.g_LiveData.UnitNo];

        // Exactly five rows are filled, so every face, label and unitPointList array needs at
        // least five entries. Row i uses the unit's i-th member from g_UnitData.
        for (int i = 0; i < 5; ++i)
        {
            m_charaFaceObjects[i].GetComponent<CharacterFaceSelectIcon>().SetParam(gameObject, GameStateManager.g_UnitData[GameStateManager.g_LiveData.UnitNo, i]);
            m_nameLabels[i].text = SystemGlobalText.Instance.GetText(4, GameStateManager.g_UnitData[GameStateManager.g_LiveData.UnitNo, i].id);
            m_pointLabels[i].text = GameStateManager.g_memberPointData.unitPointList[i].myScore.ToString();
            m_bonusLabels[i].text = string.Empty;
            // Bonuses are stored as percentages, so a centerBounus of 150 shows as '× 1.5'. The
            // chance line is appended after it, and each line ends with a newline.
            if (0 < GameStateManager.g_memberPointData.unitPointList[i].centerBounus)
            {
                float backAttributeRate = (float)GameStateManager.g_memberPointData.unitPointList[i].centerBounus / 100.0f;
                m_bonusLabels[i].text = "センターボーナス　×　" + backAttributeRate.ToString() + "\n";
            }
            if (0 < GameStateManager.g_memberPointData.unitPointList[i].chanceBounus)
            {
                float backAttributeRate = (float)GameStateManager.g_memberPointData.unitPointList[i].chanceBounus / 100.0f;
                m_bonusLabels[i].text += "チャンスボーナス　×　" + backAttributeRate.ToString() + "\n";
            }
            //レイドイベント専用処理(イベントに対応していないメンバーを０ポに)
            if (GameStateManager.g_memberPointData.unitPointList[i].myScore <= 0 )
            {
                // A score of zero or less replaces any bonus text built above with this label.
                m_bonusLabels[i].text = "ポイント非対応";
            }
        }
        m_step = ESTEP.e_OPEN_ANIMATION;
    }
    public bool IsEnd()
    {
        return m_step == ESTEP.e_END;
    }
    // メンバーお知らせ展開
    void PointButton01()
    {
        // Each PointButton handler picks the matching member's memberUrl by row index 0 to 4.
        // PointMemberAllButton uses the list-wide url instead.
        if (m_step == ESTEP.e_MEMBER_WINDOW)
        {
            m_url = GameStateManager.g_memberPointData.unitPointList[0].memberUrl;
            m_step = ESTEP.e_ANNOUNCE_INIT;
        }
    }
    void PointButton02()
    {
        if (m_step == ESTEP.e_MEMBER_WINDOW)
        {
            m_url = GameStateManager.g_memberPointData.unitPointList[1].memberUrl;
            m_step = ESTEP.e_ANNOUNCE_INIT;
        }
    }
    void PointButton03()
    {
        if (m_step == ESTEP.e_MEMBER_WINDOW)
        {
            m_url = GameStateManager.g_memberPointData.unitPointList[2].memberUrl;
            m_step = ESTEP.e_ANNOUNCE_INIT;
        }
    }
    void PointButton04()
    {
        if (m_step == ESTEP.e_MEMBER_WINDOW)
        {
            m_url = GameStateManager.g_memberPointData.unitPointList[3].memberUrl;
            m_step = ESTEP.e_ANNOUNCE_INIT;
        }
    }
    void PointButton05()
    {
        if (m_step == ESTEP.e_MEMBER_WINDOW)
        {
            m_url = GameStateManager.g_memberPointData.unitPointList[4].memberUrl;
            m_step = ESTEP.e_ANNOUNCE_INIT;
        }
    }
    void PointMemberAllButton()
    {
        if (m_step == ESTEP.e_MEMBER_WINDOW)
        {
            m_url = GameStateManager.g_memberPointData.url;
            m_step = ESTEP.e_ANNOUNCE_INIT;
        }
    }

    /// <summary>
    /// Closing works only from e_MEMBER_WINDOW. Update reports e_END once the out-animation ends.
    /// </summary>
    void PressDecide()
    {
        if (m_step == ESTEP.e_MEMBER_WINDOW)
        {
            m_windowAnimControl.PlayOutAnimation();
            m_step = ESTEP.e_END_ANIMATION;
        }
    }
}
