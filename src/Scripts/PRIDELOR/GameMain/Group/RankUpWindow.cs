/*
 * Shows a rank-up popup comparing the previous and new rank, live points and hearts. StartWindow
 * activates it, writes all six numbers and plays the in-animation. Update then shows the button
 * once the animation ends, waits for PressDecide, plays the out-animation, and finally deactivates
 * the object and reports enEnd through IsEnd.
 */
using UnityEngine;

public class RankUpWindow : MonoBehaviour {

    private enum enRankStep
    {
        enInit,
        enPlay,
        enWait,
        enOut,
        enEnd,
    }

    public SpriteNumbers m_baserankNumber;
    public SpriteNumbers m_baselpNumber;
    public SpriteNumbers m_baseheartNumber;
    public SpriteNumbers m_rankNumber;//比較対象
    public SpriteNumbers m_lpNumber;
    public SpriteNumbers m_heartNumber;

    public AnimationController m_animCon;
    public GameObject m_button;
    /// <summary>
    /// PressDecide can set this at any time, but it is only read in enWait, so a press during the
    /// in-animation takes effect as soon as the animation ends.
    /// </summary>
    bool m_pushButton;
    enRankStep m_step;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        switch (m_step)
        {
            case enRankStep.enInit:
                break;
            case enRankStep.enPlay:
                if (m_animCon.IsAnimationEnd())
                {
                    m_step = enRankStep.enWait;
                    m_button.SetActive(true);
                }
                break;
            case enRankStep.enWait:
                if (m_pushButton)
                {
                    m_step = enRankStep.enOut;
                    m_animCon.PlayOutAnimation();
                    
                }
                break;
            case enRankStep.enOut:
                if (m_animCon.IsAnimationEnd())
                {
                    m_step = enRankStep.enEnd;
                    gameObject.SetActive(false);
                }
                break;
            case enRankStep.enEnd:
                break;
        }
	}

    public void StartWindow(int baserank, int baselivePoint, int baseheart,
                            int rank, int livePoint, int heart)
    {
        gameObject.SetActive(true);
        m_step = enRankStep.enPlay;
        // This clears a press left from an earlier showing so the window does not close as soon as
        // its animation ends.
        m_pushButton = false;
        m_animCon.PlayInAnimation();

        // All six values use the same 'res_score_num_' prefix and '_m' suffix for their digit
        // sprites.
        m_baserankNumber.SetNumber(baserank, "res_score_num_", "_m");
        m_baselpNumber.SetNumber(baselivePoint, "res_score_num_","_m");
        m_baseheartNumber.SetNumber(baseheart, "res_score_num_", "_m");

        m_rankNumber.SetNumber(rank, "res_score_num_", "_m");
        m_lpNumber.SetNumber(livePoint, "res_score_num_" , "_m");
        m_heartNumber.SetNumber(heart, "res_score_num_", "_m");
    }

    public bool IsEnd()
    {
        return m_step == enRankStep.enEnd;
    }

    public void PressDecide()
    {
        m_pushButton = true;
    }
}
