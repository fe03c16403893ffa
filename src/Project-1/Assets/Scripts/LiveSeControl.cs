/*
 * Plays sound effects 4, 5 and 6 once each, the first time the time since Start exceeds
 * m_gayaSeTime, m_redySeTime and m_goSeTime respectively, with one flag per sound to stop repeats.
 */
using UnityEngine;

public class LiveSeControl : MonoBehaviour
{
	public float m_gayaSeTime;
	public float m_redySeTime;
	public float m_goSeTime;
	private float m_time;
	private bool m_gayaFlag;
	private bool m_redyFlag;
	private bool m_goFlag;

	// Use this for initialization
	void Start()
	{
		m_time = 0;
		m_gayaFlag = false;
		m_redyFlag = false;
		m_goFlag = false;
	}
	
	// Update is called once per frame
	void Update()
	{
		m_time += Time.deltaTime;

		if(m_gayaFlag == false)
		{
			// The comparison is strict, so a threshold of 0 fires on the first frame that has a
			// positive deltaTime.
			if(m_gayaSeTime < m_time)
			{
				SoundManager.Instance.PlaySE(4);
				m_gayaFlag = true;
			}
		}
		
		if(m_redyFlag == false)
		{
			if(m_redySeTime < m_time)
			{
				SoundManager.Instance.PlaySE(5);
				m_redyFlag = true;
			}
		}

		if(m_goFlag == false)
		{
			if(m_goSeTime < m_time)
			{
				SoundManager.Instance.PlaySE(6);
				m_goFlag = true;
			}
		}
	}
}
