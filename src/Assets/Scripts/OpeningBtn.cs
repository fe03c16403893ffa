/*
 * Keeps the screen from sleeping and loads StartLoad through Decide once a 3-second countdown in
 * Update drops below zero.
 */
using UnityEngine;

public class OpeningBtn : MonoBehaviour
{

    private float m_time;

    // Use this for initialization
    void Awake()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // Seconds left; Time.deltaTime is subtracted from it every frame.
        m_time = 3.0f;
    }
    // Update is called once per frame
    void Update()
    {
        m_time -= Time.deltaTime;

        if (m_time < 0.0f)
        {
            Decide();
        }
         
    }

    void Decide()
    {
        if (PlayerPrefs.HasKey("aolId"))
        {
			GameStateManager.LoadLevel("StartLoad");
        }
        else
        {
			GameStateManager.LoadLevel("StartLoad");
        }
    }
}
