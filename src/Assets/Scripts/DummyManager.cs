/*
 * Counts down one second from Start, then loads the scene named by
 * GameStateManager.g_dummyNextSceneName.
 */
using UnityEngine;

public class DummyManager : MonoBehaviour
{
	const float TIME_MAX = 1f;
	float m_time = 0;

	void Start()
	{
		m_time = TIME_MAX;
	}

	void Update()
	{
		m_time -= Time.deltaTime;
		if(m_time<0)GameStateManager.LoadLevel(GameStateManager.g_dummyNextSceneName,false);
	}
}
