/*
 * Keeps the shared mental value of a live and draws it as digit sprites and two filled gauge bars.
 * Start sets the maximum to the sum of ment plus mentBoost over the six members of the current
 * unit, shows it in the right-hand digits and starts full. Update clamps m_mental, which other
 * code changes through the static field, and applies a refill request. It flags a loss at zero and
 * redraws the left-hand digits. It also moves m_drawMental toward m_mental so that one bar trails
 * the other. Certain tutorial steps keep the value at one or above.
 */
using UnityEngine;
using System;

public class MentalControl : MonoBehaviour
{
	/// <summary>
	/// Stays 0 when the first member's ment is 0; Update then returns before touching the gauge.
	/// </summary>
	static public int m_maxMental;
	public GameObject m_damageObject;

	// ゲージ表示色
	public Color m_mentalColor01;
	public Color m_mentalColor02;
	public Color m_mentalColor03;


	static public int m_mental;
	static public bool m_mentalMaxFlag;
	static public int m_prevMental;

	/// <summary>
	/// Trailing value drawn on one bar; it moves toward m_mental at m_maxMental per second.
	/// </summary>
	private int m_drawMental;

	public GameObject numObject;
	public GameObject[] numObjectR;
	public GameObject[] numObjectL;
	private UISprite[] numSpriteR;
	private UISprite[] numSpriteL;
	public GameObject cammaR;
	public GameObject cammaL;

	// ゲージ
	public GameObject gaugeObject;
	private UISprite gaugeForeground;
	private UISprite gaugeForeground2;

	private bool m_noFailed;

	// Use this for initialization
	void Start()
	{
		m_maxMental = 0;
		// Only member 0 is tested; if it is nonzero, all six are summed, e.g. six members with
		// ment 100 and mentBoost 20 give 720.
		if(GameStateManager.g_UnitData[GameStateManager.g_LiveData.UnitNo, 0].ment != 0)
		{
			m_maxMental = GameStateManager.g_UnitData[GameStateManager.g_LiveData.UnitNo, 0].ment + GameStateManager.g_UnitData[GameStateManager.g_LiveData.UnitNo, 0].mentBoost;
			m_maxMental += GameStateManager.g_UnitData[GameStateManager.g_LiveData.UnitNo, 1].ment + GameStateManager.g_UnitData[GameStateManager.g_LiveData.UnitNo, 1].mentBoost;
			m_maxMental += GameStateManager.g_UnitData[GameStateManager.g_LiveData.UnitNo, 2].ment + GameStateManager.g_UnitData[GameStateManager.g_LiveData.UnitNo, 2].mentBoost;
			m_maxMental += GameStateManager.g_UnitData[GameStateManager.g_LiveData.UnitNo, 3].ment + GameStateManager.g_UnitData[GameStateManager.g_LiveData.UnitNo, 3].mentBoost;
			m_maxMental += GameStateManager.g_UnitData[GameStateManager.g_LiveData.UnitNo, 4].ment + GameStateManager.g_UnitData[GameStateManager.g_LiveData.UnitNo, 4].mentBoost;
			m_maxMental += GameStateManager.g_UnitData[GameStateManager.g_LiveData.UnitNo, 5].ment + GameStateManager.g_UnitData[GameStateManager.g_LiveData.UnitNo, 5].mentBoost;
		}
		m_mental = 0;
		m_mentalMaxFlag = false;
		m_damageObject.SetActive(false);


		string mentalStringMax = m_maxMental.ToString();

		numSpriteR = new UISprite[numObjectR.Length];
		for(int i = 0; i < numObjectR.Length; i++)
		{
			numSpriteR[i] = numObjectR[i].GetComponent<UISprite>();
			// Every digit sprite starts transparent, and only the ones the number needs are made
			// opaque below.
			numSpriteR[i].color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
		}
		numSpriteL = new UISprite[numObjectL.Length];
		for(int i = 0; i < numSpriteL.Length; i++)
		{
			numSpriteL[i] = numObjectL[i].GetComponent<UISprite>();
			numSpriteL[i].color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
		}

		for(int j = 0; j < mentalStringMax.Length; j++)
		{
			char c = mentalStringMax[j];
			// Digits are placed from the right: for 720, '7' goes to index 2, '2' to 1 and '0' to
			// 0, so numObjectR needs at least as many entries as the maximum has digits.
			int spriteIndex = mentalStringMax.Length - j - 1;
			numSpriteR[spriteIndex].spriteName = "sp_gauge_no_" + c;
			numSpriteR[spriteIndex].color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
		}

		// The comma sprite appears from four digits up.
		if(4 <= mentalStringMax.Length)
			cammaR.SetActive(true);
		else
			cammaR.SetActive(false);

	
		// The gauge object must have children named Foreground and Foreground2.
		gaugeForeground = gaugeObject.transform.FindChild("Foreground").gameObject.GetComponent<UISprite>();
		gaugeForeground2 = gaugeObject.transform.FindChild("Foreground2").gameObject.GetComponent<UISprite>();



		m_mental = m_maxMental;
		m_drawMental = m_maxMental;
		m_prevMental = m_maxMental;

		m_noFailed = false;
		// In these tutorial steps, m_noFailed keeps m_mental at 1 or more, so the loss branch
		// below is never reached.
		if(GameStateManager.g_tutorial == 18 ||
		   GameStateManager.g_tutorial == 19 ||
		   GameStateManager.g_tutorial == 6 ||
		   GameStateManager.g_tutorial == 7 ||
		   GameStateManager.g_tutorial == 8 ||
		   GameStateManager.g_tutorial == 9 ||
		   GameStateManager.g_tutorial == 11 ||
		   GameStateManager.g_tutorial == 12 ||
		   GameStateManager.g_tutorial == 13 ||
		   GameStateManager.g_tutorial == 14 ||
		   GameStateManager.g_tutorial == 15 ||
		   GameStateManager.g_tutorial == 16 ||
		   GameStateManager.g_tutorial == 17 ||
		   GameStateManager.g_tutorial == 20 ||
		   GameStateManager.g_tutorial == 22 )
			m_noFailed = true;
	}


	// Update is called once per frame
	void Update()
	{

		// Set by LivePopupControl after a continue; it is consumed once here and refills to the
		// maximum.
		if(m_mentalMaxFlag == true)
		{
			m_mentalMaxFlag = false;
			m_mental = m_maxMental;
		}
		if(m_maxMental < m_mental)
		{
			m_mental = m_maxMental;
		}

		if(m_noFailed && m_mental < 1)
		{
			m_mental = 1;
		}

		string mentalString = m_mental.ToString();

		// Runs on every frame at zero; a loss is flagged only when no popup step is active and
		// LiveEnd is neither ending nor running its end.
		if(m_mental <= 0)
		{
			m_mental = 0;
			SoundManager.Instance.PauseMusic(true);
			if(LivePopupControl.m_popUpStep == LivePopupControl.POPUP_TYPE.e_NONE && 
			   LiveEnd.m_endFlag == false &&
			   LiveEnd.m_endRunFlag == false)
				LiveEnd.m_loseFlag = true;
		}

		for(int i = 0; i < numSpriteL.Length; i++)
		{
			numSpriteL[i].color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
		}

		// The left-hand digits are placed right to left in the same way as the maximum in Start.
		int mentalLengthL = Math.Min(numSpriteL.Length, mentalString.Length);
		for(int i = 0; i < mentalLengthL; i++)
		{
			char c = mentalString[i];
			int spriteIndex = mentalString.Length - i - 1;
			numSpriteL[spriteIndex].spriteName = "sp_gauge_no_" + c;
			numSpriteL[spriteIndex].color = Color.white;
		}

		if(4 <= mentalString.Length)
			cammaL.SetActive(true);
		else
			cammaL.SetActive(false);


		if(m_maxMental <= 0)
			return;

		if(m_mental < m_prevMental)
		{
			m_prevMental = m_mental;
		}
		else if(m_mental > m_prevMental)
		{
			m_prevMental = m_mental;
		}

		// gaugePer drives Foreground and gaugePer2 drives Foreground2: when mental falls,
		// Foreground2 trails above the new value; when it rises, Foreground trails below it.
		float gaugePer = (float)m_mental / (float)m_maxMental;

		float gaugePer2 = (float)m_mental / (float)m_maxMental;

		if(m_drawMental > m_mental)
		{
			// With a maximum of 720 at 60 frames per second, each frame moves the trailing value
			// by (int)(0.0167 × 720) = 12.
			m_drawMental -= (int)(Time.deltaTime * (float)m_maxMental);
			// Snaps to the target so the trailing value never passes it.
			if(m_mental >= m_drawMental)
				m_drawMental = m_mental;


			gaugePer2 = (float)m_drawMental / (float)m_maxMental;
		}
		else if(m_drawMental < m_mental)
		{
			m_drawMental += (int)(Time.deltaTime * (float)m_maxMental);
			if(m_mental <= m_drawMental)
				m_drawMental = m_mental;
			
			gaugePer = (float)m_drawMental / (float)m_maxMental;
		}

		if(1.0f < gaugePer)
			gaugePer = 1.0f;


		gaugeForeground.fillAmount = gaugePer;
		gaugeForeground2.fillAmount = gaugePer2;

		Color col;
		// Thirds of the front bar choose the colour; e.g. 200/720 ≈ 0.28 picks m_mentalColor03 and
		// shows the damage object.
		if(gaugePer <= 0.33333333f)
		{
			col = m_mentalColor03;
			m_damageObject.SetActive(true);
		}
		else if(gaugePer <= 0.66666666666667f)
		{
			col = m_mentalColor02;
			m_damageObject.SetActive(false);
		}
		else
		{
			col = m_mentalColor01;
			m_damageObject.SetActive(false);
		}

		// Only the front bar is recoloured.
		gaugeForeground.color = col;

	}
	
	public void SetActiveAllObject(bool value)
	{
		// Only the damage object is toggled, and Update sets it again from the gauge level on the
		// next frame when the maximum is above zero.
		m_damageObject.SetActive(value);
	}
}
