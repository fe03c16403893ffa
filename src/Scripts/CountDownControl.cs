/*
 * Keeps RhythmIcomCreater.g_auotModeFlag set for m_killTimeMax seconds after SetKillTime, then
 * clears it and hides this object.
 */
using UnityEngine;

public class CountDownControl : MonoBehaviour
{
	public float m_killTimeMax;
	private float m_killTime;

    void Update()
    {
        m_killTime -= Time.deltaTime;
        if (m_killTime <= 0.0f)
        {
            RhythmIcomCreater.g_auotModeFlag = false;
            this.gameObject.SetActive(false);
        }
	}

	public void SetKillTime()
	{
		RhythmIcomCreater.g_auotModeFlag = true;
        m_killTime = m_killTimeMax;
	}
};
