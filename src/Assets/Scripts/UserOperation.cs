/*
 * Turns raw touches and keyboard keys into one-frame tap, flick and touch flags, plus long-press
 * flags, for two sides. The sides are index 0 for the left half and index 1 for the right half of
 * the screen's lower half. Other scripts read these flags through static bool arrays. Start reads
 * the screen DPI, finds the two rhythm listener objects by tag and pre-builds small pools of
 * effect objects. Update clears the flags and tracks touches in inches (pixels divided by dpi),
 * then sorts each release into a tap or a flick. Keys set the same flags, and effects are then
 * drawn unless the "Live" scene blocks them.
 */
using UnityEngine;
using System.Collections.Generic;


public class UserOperation : MonoBehaviour
{
    /// <summary>
    /// Prefab copied twice in Start to fill the tap pool; the flick prefab below fills the flick
    /// pool the same way.
    /// </summary>
    public GameObject m_tapEffectObject;
    public GameObject m_flickEffectObject;
    /// <summary>
    /// Pools reused in turn by GetTapEffectObject and GetFlickEffectObject; the two indices are
    /// their next slots.
    /// </summary>
    private List<GameObject> m_tapEffectList = new List<GameObject>();
    private List<GameObject> m_flickEffectList = new List<GameObject>();
    private int m_tapEffectIndex;
    private int m_flickEffectIndex;
    
    /// <summary>
    /// Seconds a press is tracked before Update forces its release, whether or not the finger has
    /// lifted.
    /// </summary>
    public float m_flickTime;
    // スワイプと判断する移動量
    public float m_flickLength;

    /// <summary>
    /// Per side: a press is being tracked and timed.
    /// </summary>
    private bool[]   m_pressAction = new bool[2];
    /// <summary>
    /// Per side: the press ended this frame and must be classified; cleared at the top of every
    /// Update.
    /// </summary>
    private bool[]   m_releaseAction = new bool[2];
    private float[]  m_tuchTime = new float[2];
    /// <summary>
    /// Last tracked finger position in inches; it only follows samples within 0.3 of the previous
    /// one.
    /// </summary>
    private Vector2[] m_tuchPosition = new Vector2[2];
    /// <summary>
    /// Long-press tracking position, with a looser 1.0 inch tolerance than the tap tracker.
    /// </summary>
    private Vector2[] m_longtapTuchPosition = new Vector2[2];
    /// <summary>
    /// Where the press began, compared with the final tracked position to measure the swipe.
    /// </summary>
    private Vector2[] m_startPosition = new Vector2[2];

    // タッチされたかどうか
    public static bool[]    g_tuchAction = new bool[2];
    /// <summary>
    /// One-frame flick and tap results per side, reset at the start of every Update.
    /// </summary>
    public static bool[]    g_upFlickAction = new bool[2];
    public static bool[]    g_leftFlickAction = new bool[2];
    public static bool[]    g_rightFlickAction = new bool[2];
    public static bool[]    g_tapAction = new bool[2];
    public static Vector2   p;
    public static string    debugStr;
    /// <summary>
    /// Touch long-press flag: set on Began and cleared on a nearby Ended; not reset per frame, so
    /// it stays true while the finger is down.
    /// </summary>
    public static bool[]    g_longtapPressAction = new bool[2];
    /// <summary>
    /// Keyboard long-press flag: reset every frame and set again while S or K is held.
    /// </summary>
    public static bool[]    g_longtapPressActionPc = new bool[2];

    
    private float save;

	// Use this for initialization
	void Start () {
        for(int i=0;i<2;++i)
        {
            m_tuchTime[i] = 0;

            g_upFlickAction[i] = false;
            g_rightFlickAction[i] = false;
            g_leftFlickAction[i] = false;
            g_tapAction[i] = false;
	        m_releaseAction[i] = false;
	        m_pressAction[i] = false;

            g_longtapPressAction[i] = false;
            g_longtapPressActionPc[i] = false;
	    }

        // Unity reports 0 when the DPI is unknown, so 96 is used instead; every touch position is
        // divided by this value.
        m_dpi = Screen.dpi;
        if (m_dpi <= 0)
        {
            m_dpi = 96;
        }
        
        // Both tagged listener objects must exist in the scene, otherwise reading .gameObject
        // throws.
        m_rhythmListenerL = GameObject.FindGameObjectWithTag("rhythm_listener_left").gameObject;
        m_rhythmListenerR = GameObject.FindGameObjectWithTag("rhythm_listener_right").gameObject;

        // The sound object is optional; a null m_soundData is guarded where the Live check reads
        // it.
        GameObject foundSound = GameObject.FindGameObjectWithTag("sound_parent");
        if (foundSound != null)
        {
            m_soundData = foundSound.GetComponent<SoundControl>();
        }
        // タップ、フリックエフェクトの生成
	    const int CREATE_MAX = 2;
        // Builds two tap and two flick effects, inactive until used; Update reparents each one
        // when it is shown.
        GameObject obj = null;
        for(int i = 0;i < CREATE_MAX;++i)
        {
            //タップエフェクト作成 
            obj = (GameObject)Instantiate(m_tapEffectObject);
            obj.transform.parent = m_rhythmListenerR.transform;
            obj.SetActive(false);
            m_tapEffectList.Add(obj);

            //フリックエフェクトの作成 
            obj = (GameObject)Instantiate(m_flickEffectObject);
            obj.transform.parent = m_rhythmListenerL.transform;
            obj.SetActive(false);
            m_flickEffectList.Add(obj);
        }
         // 複数タッチの有効化
        Input.multiTouchEnabled = true;
	}
	
	// Update is called once per frame
	void Update () {

        //フリックとタップの判定をリセット
        for (int i = 0; i < 2; ++i)
        {
            g_tuchAction[i]     = false;
            m_releaseAction[i]  = false;
            g_tapAction[i]      = false;
            g_leftFlickAction[i]    = false;
            g_rightFlickAction[i]   = false;
            g_upFlickAction[i]      = false;
            g_longtapPressActionPc[i] = false;
        }

        // Androidの押されているタッチカウントからタッチを判定
        for (int i = 0; i < Input.touchCount; ++i)
        {
            // Index of the side that the touch lands on.
            int listenerType = 0;

            // Only touches in the lower half count, since Unity touch y grows upward from the
            // bottom. Dividing both sides by dpi leaves the comparison unchanged: with a height of
            // 1920, y 800 is accepted.
            if (Input.GetTouch(i).phase == TouchPhase.Began)
            {
                Vector2 touchPos = Input.GetTouch(i).position;
                if (touchPos.y / m_dpi < Screen.height / m_dpi / 2f)
                {
                    if (Input.GetTouch(i).position.x / m_dpi < Screen.width / m_dpi / 2f)
                    {
                        listenerType = 0;
                    }
                    else
                    {
                        listenerType = 1;
                    }
                    // All three positions start at the same point, in inches.
                    m_tuchPosition[listenerType]        = Input.GetTouch(i).position/ m_dpi;
                    m_longtapTuchPosition[listenerType] = Input.GetTouch(i).position / m_dpi;
                    m_startPosition[listenerType]       = Input.GetTouch(i).position / m_dpi;


                    m_pressAction[listenerType] = true;

                    g_tuchAction[listenerType]  = true;

                    // Restarts the press timer that the timeout loop below adds to.
                    m_tuchTime[listenerType] = 0;
                }
            }
            // Same region test as above, but this pass raises the long-press flag for the side.
            if (Input.GetTouch(i).phase == TouchPhase.Began)
            {
                Vector2 touchPos = Input.GetTouch(i).position;
                if (touchPos.y / m_dpi < Screen.height / m_dpi / 2f)
                {
                    if (Input.GetTouch(i).position.x / m_dpi < Screen.width / m_dpi / 2f)
                    {
                        g_longtapPressAction[0] = true;
                    }
                    else
                    {
                        g_longtapPressAction[1] = true;
                    }

                }
            }

            // Touches are not matched by finger id. A side releases if its tracked point lies
            // within 0.3 inch of where a finger lifted: tracked (1.0, 0.5) and lift (1.2, 0.5)
            // give 0.2, so that side releases.
            if (Input.GetTouch(i).phase == TouchPhase.Ended)
            {
                for (int j = 0; j < 2; ++j)
                {
                    if (m_pressAction[j])
                    {
                        float tFinger = Vector2.Distance(m_tuchPosition[j], Input.GetTouch(i).position / m_dpi);
                        if (tFinger < 0.3f)
                        {
                            m_tuchPosition[j] = Input.GetTouch(i).position / m_dpi;

                            m_pressAction[j] = false;
                            m_releaseAction[j] = true;
                        }

                    }
                    // A long press ends when any finger lifts within 1 inch of its tracked point.
                    if (g_longtapPressAction[j])
                    {
                        float tFinger = Vector2.Distance(m_longtapTuchPosition[j], Input.GetTouch(i).position / m_dpi);
                        if (tFinger < 1.0f)
                        {
                            g_longtapPressAction[j] = false;
                        }
                    }

                }
            }
            // The tracker follows the finger only in steps under 0.3 inch. A faster move loses
            // tracking, and that press then ends by timeout at its last tracked point.
            if (Input.GetTouch(i).phase == TouchPhase.Moved)
            {
                for (int j = 0; j < 2; ++j)
                {
                    if (m_pressAction[j])
                    {
                        float tFinger = Vector2.Distance(m_tuchPosition[j], Input.GetTouch(i).position / m_dpi);
                        if (tFinger < 0.3f)
                        {
                            m_tuchPosition[j] = Input.GetTouch(i).position / m_dpi;
                        }

                    }
                    if (g_longtapPressAction[j])
                    {
                        float tFinger = Vector2.Distance(m_longtapTuchPosition[j], Input.GetTouch(i).position / m_dpi);
                        if (tFinger < 1.0f)
                        {
                            g_longtapPressAction[j] = true;
                            m_longtapTuchPosition[j] = Input.GetTouch(i).position / m_dpi;
                        }

                    }

                }
                
            }

        }

        // タッチ時間をはかる
        for (int i = 0; i < 2; ++i)
        {
            // After m_flickTime seconds a press is released where it was last tracked, so a held
            // finger still yields one tap or flick.
            if (m_pressAction[i])
            {
                m_tuchTime[i] += Time.deltaTime;

                if (m_flickTime < m_tuchTime[i])
                {
                    m_pressAction[i] = false;
                    m_releaseAction[i] = true;
                }
            }
        }
        // Declared outside the loop so that the check at the end of Update sees the last angle
        // computed.
        float angle = 0;

        for (int i = 0; i < 2; ++i)
        {
            if (m_releaseAction[i])
            {
                // Distance in inches; below m_flickLength the release counts as a tap.
                float distance = Vector2.Distance(m_tuchPosition[i], m_startPosition[i]);
                if (distance < m_flickLength)
                {
                    g_tapAction[i] = true;
                }
                else
                {  // スワイプ距離を上回っている場合は三方向のフリックを判定する。

                    float cathetusX = m_tuchPosition[i].x - m_startPosition[i].x;
                    float cathetusY = m_tuchPosition[i].y - m_startPosition[i].y;

                    // Atan2 gives -180 to 180 degrees; negative values map into 180 to 360. For dx
                    // 1 and dy -1, -45 becomes 315.
                    angle = Mathf.Atan2(cathetusY, cathetusX) * 180.0f / 3.14159265f;

                    if (angle < 0)
                    {
                        angle = 180 + (180 + angle);
                    }

                    // The right sector spans 270 to 360 and 0 to 45, so downward swipes such as
                    // 315 also count as right flicks.
                    if (0 <= angle && angle < 45 || 270 <= angle)
                    {
                        g_rightFlickAction[i] = true;
                    }
                    else if (45 <= angle && angle < 135)
                    {
                        g_upFlickAction[i] = true;
                    }
                    else if (135 <= angle && angle < 270)
                    {
                        g_leftFlickAction[i] = true;
                    }
                    else
                    {
                        g_tapAction[i] = true;
                    }
                }
            }
        }



        // Side 0 keys form an else-if chain, so at most one action fires per frame, with S taking
        // priority.
        int L = 0;
        if (Input.GetKeyDown(KeyCode.S))
        {
            g_tuchAction[L] = true;
            g_tapAction[L] = true;
            g_longtapPressActionPc[L] = true;
        }
        else if (Input.GetKeyDown(KeyCode.W))
        {
            g_tuchAction[L] = true;
            g_upFlickAction[L] = true;
        }
        else if (Input.GetKeyDown(KeyCode.A))
        {
            g_tuchAction[L] = true;
            g_leftFlickAction[L] = true;
        }
        else if (Input.GetKeyDown(KeyCode.D))
        {
            g_tuchAction[L] = true;
            g_rightFlickAction[L] = true;

        }

        int R = 1;
        if (Input.GetKeyDown(KeyCode.K))
        {
            g_tuchAction[R] = true;
            g_tapAction[R] = true;
        }
        else if (Input.GetKeyDown(KeyCode.I))
        {
            g_tuchAction[R] = true;
            g_upFlickAction[R] = true;
        }
        else if (Input.GetKeyDown(KeyCode.J))
        {
            g_tuchAction[R] = true;
            g_leftFlickAction[R] = true;
        }
        else if (Input.GetKeyDown(KeyCode.L))
        {
            g_tuchAction[R] = true;
            g_rightFlickAction[R] = true;
        }

        // GetKey stays true while the key is held, which keeps the per-frame PC long-press flag
        // raised.
        if (Input.GetKey(KeyCode.S))
        {
            g_longtapPressActionPc[L] = true;
        }
        if (Input.GetKey(KeyCode.K))
        {
            g_longtapPressActionPc[R] = true;
        }
        // In the Live scene this return skips effects, the sound effect and the angle save, but
        // the input flags above are already set for other readers.
        if (Application.loadedLevelName == "Live")
        {

            // Blocks when a popup step is active, when playback start time is past 3, at the
            // listed tutorial steps, or once the live has ended.
            if ((int)LivePopupControl.m_popUpStep != 0 || (m_soundData != null && 3f < m_soundData.m_playStartTime) ||
                GameStateManager.g_tutorial == 18 ||
                GameStateManager.g_tutorial == 19 ||

                GameStateManager.g_tutorial == 6 ||
                GameStateManager.g_tutorial == 7 ||
                GameStateManager.g_tutorial == 8 ||

                GameStateManager.g_tutorial == 10 ||
                GameStateManager.g_tutorial == 9 ||

                GameStateManager.g_tutorial == 12 ||
                GameStateManager.g_tutorial == 13 ||
                GameStateManager.g_tutorial == 14 ||

                GameStateManager.g_tutorial == 16 ||
                GameStateManager.g_tutorial == 17 ||

                LiveEnd.m_endFlag == true)
            {
                return;
            }
        }
        //エフェクトの演出 
        for (int i = 0; i < 2; ++i)
        {
            RhythmDefine.eTAPICONPOSITIONTYPE type = (RhythmDefine.eTAPICONPOSITIONTYPE)i;

            // Each side shows at most one effect per frame, in the order up, left, right, tap.
            if (g_upFlickAction[i])
            {
                // The effect joins the listener's parent and copies the position and scale of its
                // "eff_Rhythum_flick_wave" child, which must exist there.
                GameObject rhythmListener = i == (int)RhythmDefine.eTAPICONPOSITIONTYPE.LEFT ? m_rhythmListenerL : m_rhythmListenerR;
                GameObject flickEffect = GetFlickEffectObject();
                flickEffect.SetActive(true);
                flickEffect.transform.parent = rhythmListener.transform.parent;
                flickEffect.transform.localPosition = flickEffect.transform.parent.FindChild("eff_Rhythum_flick_wave").gameObject.transform.localPosition;
                flickEffect.transform.localScale = flickEffect.transform.parent.FindChild("eff_Rhythum_flick_wave").gameObject.transform.localScale;

                // Up uses no rotation; left turns 90 and right -90 degrees about z.
                flickEffect.transform.localRotation = Quaternion.Euler(0, 0, 0);

                // Init on the first child restarts the effect's animation.
                flickEffect.transform.GetChild(0).GetComponent<FlickEffect>().Init();
            }
            else
                if (g_leftFlickAction[i])
                {
                    GameObject rhythmListener = i == (int)RhythmDefine.eTAPICONPOSITIONTYPE.LEFT ? m_rhythmListenerL : m_rhythmListenerR;
                    GameObject flickEffect = GetFlickEffectObject();
                    flickEffect.SetActive(true);
                    flickEffect.transform.parent = rhythmListener.transform.parent;
                    flickEffect.transform.localPosition = flickEffect.transform.parent.FindChild("eff_Rhythum_flick_wave").gameObject.transform.localPosition;
                    flickEffect.transform.localScale = flickEffect.transform.parent.FindChild("eff_Rhythum_flick_wave").gameObject.transform.localScale;

                    flickEffect.transform.localRotation = Quaternion.Euler(0f, 0, 90);

                    flickEffect.transform.GetChild(0).GetComponent<FlickEffect>().Init();
                }
                else
                    if (g_rightFlickAction[i])
                    {
                        GameObject rhythmListener = i == (int)RhythmDefine.eTAPICONPOSITIONTYPE.LEFT ? m_rhythmListenerL : m_rhythmListenerR;
                        GameObject flickEffect = GetFlickEffectObject();
                        flickEffect.SetActive(true);
                        flickEffect.transform.parent = rhythmListener.transform.parent;
                        flickEffect.transform.localPosition = flickEffect.transform.parent.FindChild("eff_Rhythum_flick_wave").gameObject.transform.localPosition;
                        flickEffect.transform.localScale = flickEffect.transform.parent.FindChild("eff_Rhythum_flick_wave").gameObject.transform.localScale;

                        flickEffect.transform.localRotation = Quaternion.Euler(0, 0, -90);

                        flickEffect.transform.GetChild(0).GetComponent<FlickEffect>().Init();
                    }
                    else if (g_tapAction[i])
                    {
                        GameObject rhythmListener = i == (int)RhythmDefine.eTAPICONPOSITIONTYPE.LEFT ? m_rhythmListenerL : m_rhythmListenerR;
                        GameObject tapEffect = GetTapEffectObject();
                        tapEffect.SetActive(true);
                        tapEffect.transform.parent = rhythmListener.transform.parent;
                        // The tap effect is placed by the "eff_Rhythum_tap_wave" child instead.
                        tapEffect.transform.localPosition = tapEffect.transform.parent.FindChild("eff_Rhythum_tap_wave").gameObject.transform.localPosition;
                        tapEffect.transform.localScale = tapEffect.transform.parent.FindChild("eff_Rhythum_tap_wave").gameObject.transform.localScale;

                        tapEffect.transform.GetChild(0).GetComponent<TapEffect>().Init();
                    }

        }
        // In the Timing scene, each side touched this frame plays sound 13, so both sides can play
        // in the same frame.
        if (GameStateManager.g_liveSeFlag)
        {
            for (int i = 0; i < 2; ++i)
            {

                if (g_tuchAction[i] == true && Application.loadedLevelName == "Timing")
                {
                    SoundManager.Instance.PlaySE(13);
                }
            }
        }

        // Keeps the last nonzero flick angle across frames.
        if (save != angle && angle != 0)
        {
            save = angle;
        }
	}


    /// <summary>
    /// Returns the current slot, then advances and wraps. With two pooled objects, a third request
    /// reuses the first even if it is still showing; the pool must not be empty.
    /// </summary>
    private GameObject GetTapEffectObject()
    {
	    int tmpIndex = m_tapEffectIndex;

        m_tapEffectIndex++;
        if (m_tapEffectIndex >= m_tapEffectList.Count){
	        m_tapEffectIndex = 0;
        }
        return m_tapEffectList[tmpIndex];
    }
    
    private GameObject GetFlickEffectObject()
    {
	    int tmpIndex = m_flickEffectIndex;

        m_flickEffectIndex++;
        if (m_flickEffectIndex >= m_flickEffectList.Count){
            m_flickEffectIndex = 0;
        }
        return m_flickEffectList[tmpIndex];
    }

	/// <summary>
	/// Always positive after Start, so it is safe to divide touch positions by it.
	/// </summary>
	private float m_dpi;
    private SoundControl m_soundData;
    public GameObject m_oputionObject;
    /// <summary>
    /// Tagged listener objects found in Start. Tap effects start under the right one and flick
    /// effects under the left one.
    /// </summary>
    private GameObject m_rhythmListenerL;
    private GameObject m_rhythmListenerR;

}
