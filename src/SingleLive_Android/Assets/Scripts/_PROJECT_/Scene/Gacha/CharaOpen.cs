/*
 * Controls a falling-character animation panel through calls a caller makes directly, keeping no
 * step of its own. StartWindow and OutWindow drive two AnimationControllers together, IsAnimEnd is
 * true only when both have finished, and the decide-button press is exposed through IsDeteilEnd.
 */
using UnityEngine;

public class CharaOpen : MonoBehaviour {

    public GameObject m_button;
    //ボタン押す判定
    public bool m_pushButton;

    //キャラ演出落ちてくる演出
    public AnimationController m_animCon;

    //キャラ演出地上波出す用
    public AnimationController m_animCon2;

    //地面に着いた時の大山エフェクトコントロール用
    public GameObject m_effectObj;

    //スキップオブジェクト　
    public GameObject m_skipObject;

	// Use this for initialization
	void Start ()
    {
	    
	}

	// Update is called once per frame
	void Update ()
    {
	
	}

    public void StartWindow()
    {
        gameObject.SetActive(true);
        m_skipObject.SetActive(GameStateManager.g_isSkipUse);
        m_animCon.PlayInAnimation();
        m_animCon2.PlayInAnimation();
    }

    public void OutWindow()
    {
        m_animCon.PlayOutAnimation();
        m_animCon2.PlayOutAnimation();
    }

    public void EndWindow()
    {
        gameObject.SetActive(false);
        // Also hides the landing effect, which StartWindow does not turn back on.
        m_effectObj.SetActive(false);
    }

    public bool IsAnimEnd()
    {
        return m_animCon.IsAnimationEnd() && m_animCon2.IsAnimationEnd();
    }

    public void PressDecide()
    {
        m_pushButton = true;
    }

    public void StartButton()
    {
        m_button.SetActive(true);
    }

    public void EndButton()
    {
        m_button.SetActive(false);
    }

    public bool IsDeteilEnd()
    {
        // Stays true after the first PressDecide, since nothing here clears m_pushButton.
        return m_pushButton;
    }

}
