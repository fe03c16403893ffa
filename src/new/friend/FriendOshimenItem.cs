/*
 * Turns press, release and drag events on a character item into tap and long-tap actions for the
 * object given to SetManager. A press arms m_tapFlag and records the real time. Update reports a
 * long tap after one second, and a release while still armed sends PushStartupItem. A large enough
 * drag disarms the flag.
 */
using UnityEngine;

public class FriendOshimenItem : MonoBehaviour
{
	private GameObject m_manager = null;
	private bool m_tapFlag = false;
	private float m_lastTap = 0.0f;
	private float m_longTapDuration = 1.0f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (m_tapFlag)
		{
			if (Time.realtimeSinceStartup - m_lastTap > m_longTapDuration)
			{
				// The flag is cleared before the callback so that the later release does not also
				// send a short tap.
				m_tapFlag = false;
				if (m_manager != null)
				{
					m_manager.GetComponent<FriendItem>().LongTapChara();
				}
			}
		}
	}

	//タップを検出
	public void OnPress(bool isDown)
	{
		if (isDown)
		{
			m_tapFlag = true;
			m_lastTap = Time.realtimeSinceStartup;
		}
		else
		{
			if (m_tapFlag)
			{
				if (m_manager != null)
				{
					m_manager.SendMessage("PushStartupItem", gameObject);
				}
				m_tapFlag = false;
			}
		}
	}
	//ドラッグを検出
	public void OnDrag(Vector2 delta)
	{
		// 長押し取消距離以上指が移動していら長押しのフラグを解除
		if (m_tapFlag)
		{
			// This compares the squared length of the drag delta. Clearing the flag cancels both
			// the long tap and the tap that the release would send.
			if (delta.sqrMagnitude > GameStateManager.g_longTapCancelDistance)
			{
				m_lastTap = Time.realtimeSinceStartup;
				m_tapFlag = false;
			}
		}
	}

	public void SetManager(GameObject manager)
	{
		m_manager = manager;
	}
}
