/*
 * Tracks a ranking popup through its open and close animations. CreatePopUp activates the object,
 * starts the in-animation and sets e_OPEN_ANIMATION, Update moves to e_MEMBER_WINDOW once it ends,
 * and callers poll IsEnd.
 */
using UnityEngine;

public class MemberRankingWindow : MonoBehaviour {

    private enum ESTEP
    {
        e_NONE,
        e_OPEN_ANIMATION,
        e_MEMBER_WINDOW,
        e_END_ANIMATION,
        e_END,
    }

    public AnimationController m_windowAnimControl;
    public UILabel m_memberNameLabel;
    public UILabel m_ruikeiPointLabel;
    public GameObject m_membarTexObject;
    public UILabel[] m_userNameLabels;
    public UILabel[] m_userPointLabels;

    public UILabel m_myUserNameLabel;
    public UILabel m_myUserPointLabel;

    private ESTEP m_step;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // e_END_ANIMATION waits for the controller's animation to finish before IsEnd reports
        // e_END.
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

        m_step = ESTEP.e_OPEN_ANIMATION;
    }
    public bool IsEnd()
    {
        return m_step == ESTEP.e_END;
    }

}
