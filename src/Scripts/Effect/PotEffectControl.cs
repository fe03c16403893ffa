using UnityEngine;

/// <summary>
/// Deactivates its object once m_effectTimeMax seconds have passed since Start. The object is not
/// destroyed.
/// </summary>
public class PotEffectControl : MonoBehaviour
{
	public float m_effectTimeMax;
	private float m_effectTime;
	
	// Use this for initialization
	void Start()
	{
		m_effectTime = m_effectTimeMax;
	}
	
	// Update is called once per frame
	void Update()
	{
		m_effectTime -= Time.deltaTime;
		if(m_effectTime < 0.0f)
		{
			this.gameObject.SetActive( false );
		}
	}
}
