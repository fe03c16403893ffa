/*
 * Animated on/off switch. A click flips m_value, and Update then slides the knob between +x and -x
 * of its starting position over 0.2 seconds while fading the check mark in or out. m_prevValue
 * holds the value being shown, so a change is detected by comparing the two. Init sets a value at
 * once, without animating.
 */
using UnityEngine;

public class MyTggle : MonoBehaviour {

    public GameObject m_backgroundObj; // 背景オブジェクト(未使用)
    public GameObject m_checkMarkObj;  //チェックマークバックグラウンドのオブジェクト
    public GameObject m_buttonObj;  //ボタンのスプライトゲームオブジェクト
    public bool m_value; // チェックの有無

    private bool m_prevValue ; // 直前フレームのチェックの有無

    private float m_animationTime; // 動作残り時間
    const float ANIMATION_TIME_MAX = 1.0f/5.0f;
    float m_oneAlpha; //1秒で移動する量(表示/非表示)
    float m_onePosisiton; //1秒で移動する量(左/右)

    float m_startPosX;

    void Awake () {
        m_animationTime = 0f ;
        if (0f < m_buttonObj.transform.localPosition.x)
        {
            // The knob travels from x to -x, twice |x|, in ANIMATION_TIME_MAX (0.2 s), hence the
            // doubling: |x| = 30 gives 30/0.2*2 = 300 units per second, or 60 units over the run.
            m_onePosisiton = m_buttonObj.transform.localPosition.x / ANIMATION_TIME_MAX;
        }
        else
        {
            m_onePosisiton = -m_buttonObj.transform.localPosition.x / ANIMATION_TIME_MAX;
        }
        m_onePosisiton *= 2;
        // Alpha changes by 5 per second, so a full fade from 0 to 1 takes the same 0.2 seconds.
        m_oneAlpha = 1f/ANIMATION_TIME_MAX;
        m_prevValue = m_value ;
        //最初のx位置
        m_startPosX = m_buttonObj.transform.localPosition.x;
    }

    /// <summary>
    /// Places the knob on the positive side for true and the negative side for false, flipping the
    /// sign of x only when it is on the wrong side. m_prevValue is set to match, so Update starts
    /// no animation.
    /// </summary>
    public void Init(bool value)
    {
        m_value = value;
        if (m_value)
        {
            m_checkMarkObj.GetComponent<UISprite>().alpha = 1f;
            //右を向いている場合は左に動かす
            Vector3 pos = m_buttonObj.transform.localPosition;
            if (pos.x < 0) {
                m_buttonObj.transform.localPosition = new Vector3(-m_buttonObj.transform.localPosition.x
                                                               , m_buttonObj.transform.localPosition.y
                                                               , m_buttonObj.transform.localPosition.z);
            }
        }
        else
        {
            m_checkMarkObj.GetComponent<UISprite>().alpha = 0f;
            //左を向いている場合は右に動かす
            if (0 < m_buttonObj.transform.localPosition.x)
            {
                m_buttonObj.transform.localPosition = new Vector3(-m_buttonObj.transform.localPosition.x
                                                               , m_buttonObj.transform.localPosition.y
                                                               , m_buttonObj.transform.localPosition.z);
            }
        }
        m_animationTime = 0f;
        m_prevValue = m_value;
    }

	void Update () {

        if (m_animationTime <= 0)
        {

            // A change made by OnClick or by setting m_value directly starts the animation and
            // latches the new value.
            if (m_value != m_prevValue)
            {
                m_animationTime = ANIMATION_TIME_MAX;
                m_prevValue = m_value;
            }
            else
            {
                // At rest, the knob and alpha are snapped to their exact end state, which removes
                // any overshoot from the last frame's deltaTime; true rests at m_startPosX and
                // false at -m_startPosX.
                if (m_value)
                {
                    m_checkMarkObj.GetComponent<UISprite>().alpha = 1f;
                    m_buttonObj.transform.localPosition = new Vector3(
                                                                 m_startPosX
                                                               , m_buttonObj.transform.localPosition.y
                                                               , m_buttonObj.transform.localPosition.z);
                }
                else
                {
                    m_buttonObj.transform.localPosition = new Vector3(
                                                                 -m_startPosX
                                                               , m_buttonObj.transform.localPosition.y
                                                               , m_buttonObj.transform.localPosition.z);
                    m_checkMarkObj.GetComponent<UISprite>().alpha = 0f;
                }
            }
        }
        else
        {
            // Resetting m_value to the latched value discards clicks made while the animation
            // runs.
            m_value = m_prevValue;
            if (m_value)
            {
                m_buttonObj.transform.localPosition = new Vector3(
                                                        m_buttonObj.transform.localPosition.x + m_onePosisiton * Time.deltaTime
                                                       , m_buttonObj.transform.localPosition.y
                                                       , m_buttonObj.transform.localPosition.z);
                m_checkMarkObj.GetComponent<UISprite>().alpha += m_oneAlpha * Time.deltaTime;
            }
            else
            {
                m_buttonObj.transform.localPosition = new Vector3(
                                                        m_buttonObj.transform.localPosition.x - m_onePosisiton * Time.deltaTime
                                                       , m_buttonObj.transform.localPosition.y
                                                       , m_buttonObj.transform.localPosition.z);
                m_checkMarkObj.GetComponent<UISprite>().alpha -= m_oneAlpha * Time.deltaTime;
            }

            m_animationTime -= Time.deltaTime;
        }
	}

    void OnClick(){

        m_value = !m_value;
    }
}
