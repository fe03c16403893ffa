/*
 * Drives a popup background through an in-animation, an idle open state and an out-animation, then
 * hides its GameObject. Open and Close set the step and start the animation on the shared
 * AnimationController; Update polls IsAnimationEnd each frame to move from enPlay to enWait and
 * from enOut to enEnd. The step starts at enInit, the enum's default.
 */
using UnityEngine;

public class ResultPopBG : MonoBehaviour
{
    private enum enOpenStep
    {
        enInit,
        enPlay,
        enWait,
        enOut,
        enEnd,
    }
    public AnimationController m_animCon;
    private enOpenStep m_step;
    // Use this for initialization
    void Start()
    {


    }

    // Update is called once per frame
    void Update()
    {
        switch (m_step)
        {
            case enOpenStep.enInit:
                break;
            case enOpenStep.enPlay:
                if (m_animCon.IsAnimationEnd())
                {
                    m_step = enOpenStep.enWait;
                }
                break;
            case enOpenStep.enWait:
                break;
            case enOpenStep.enOut:
                if (m_animCon.IsAnimationEnd())
                {
                    m_step = enOpenStep.enEnd;
                    gameObject.SetActive(false);
                }
                break;
            case enOpenStep.enEnd:
                break;
        }
    }

    public void Open()
    {
        // Ignored while already playing in or waiting, so repeated calls do not restart the
        // animation; from enInit, enOut or enEnd it reactivates the object and starts over.
        if (m_step != enOpenStep.enPlay && m_step != enOpenStep.enWait)
        {
            this.gameObject.SetActive(true);
            m_animCon.PlayInAnimation();
            m_step = enOpenStep.enPlay;
        }
    }

    public void Close()
    {
        if (this.gameObject.activeSelf && (m_step != enOpenStep.enOut && m_step != enOpenStep.enEnd))
        {
            m_step = enOpenStep.enOut;
            m_animCon.PlayOutAnimation();
        }
    }

    public bool IsOpen()
    {
        return (m_step == enOpenStep.enWait);
    }

    public bool IsEnd()
    {
        return (m_step == enOpenStep.enEnd || m_step == enOpenStep.enInit || !this.gameObject.activeSelf);
    }
}
