/*
 * Timeout watcher: while g_assetBundleCheck is set it counts down, and once the time drops below
 * zero it loads the "error" scene. Whenever the flag is clear the timer is reset to 60 seconds.
 */
using UnityEngine;

public class TestModelAssetCheck : MonoBehaviour
{
    public static bool g_assetBundleCheck;
    float m_time;

	void Start ()
    {
        m_time = 30.0f;
        g_assetBundleCheck = false;
	}
	
	void Update ()
    {
        if (g_assetBundleCheck)
        {
            m_time -= Time.deltaTime;
        }
        else
        {
            m_time = 60.0f;
        }

        if (m_time < 0.0f)
        {
            GameStateManager.LoadLevel("error", false);
        }
	}
}
