/*
 * Tells a press from a long press on a friend character and reports it to the FriendItem on the
 * object given through SetManager. A press starts a timer; releasing within one second calls
 * PressFriendButton, holding past it calls LongTapChara, and dragging too far cancels both.
 */
using UnityEngine;

public class FriendCharaItem : MonoBehaviour {
    private GameObject m_manager = null;

    private bool m_tapFlag = false;
    private float m_lastTap = 0.0f;
    private float m_longTapDuration = 1.0f;

    void Start()
    {
    }
    
    void Update()
    {
        if (m_tapFlag)
        {
            // realtimeSinceStartup ignores time scale, so the one-second threshold holds even when
            // the game is slowed or paused.
            if (Time.realtimeSinceStartup - m_lastTap > m_longTapDuration)
            {
                m_tapFlag = false;
                if (m_manager != null)
                {
                    m_manager.GetComponent<FriendItem>().LongTapChara();
                }
            }
        }
    }
    public void OnPress(bool isDown)
    {
        if( isDown == true )
        {
            m_tapFlag = true;
            m_lastTap = Time.realtimeSinceStartup;
        }
        else
        {
            // After a long tap has fired, m_tapFlag is already false, so the release does nothing.
            if(m_tapFlag)
            {
                if (m_manager != null)
                {
                    m_manager.GetComponent<FriendItem>().PressFriendButton();
                }
                m_tapFlag = false;
            }
        }
    }
    
    public void OnDrag( Vector2 delta )
    {
        if (m_tapFlag)
        {
            // The squared drag length is compared with g_longTapCancelDistance as it stands.
            if(delta.sqrMagnitude > GameStateManager.g_longTapCancelDistance )
            {
                m_lastTap = Time.realtimeSinceStartup;
                m_tapFlag = false;
            }
        }
    }

    public void SetManager( GameObject manager )
    {
        m_manager = manager;
    }
}
