/*
 * Handles the in-live option menu. A tap opens it and pauses the music, but only when no popup
 * step is active and music is playing. Update keeps the music paused while the menu is shown. One
 * button ends the live with no result and sets m_chuudanFlag; the other resumes the music and
 * closes the menu. An application pause goes through the same tap path.
 */
using UnityEngine;

public class OptionButton : MonoBehaviour
{
	static public bool m_gameStopFlag;
	public GameObject m_optionObject;
	public GameObject m_animationObject;

	// Use this for initialization
	void Start()
	{
		m_gameStopFlag = false;
		m_optionObject.SetActive(false);

		// Same tutorial list as MentalControl except 22; in these steps the button object removes
		// itself.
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
		   GameStateManager.g_tutorial == 20 )
			Destroy(this.gameObject);
	}

	// Update is called once per frame
	void Update()
	{
		if(m_optionObject.activeSelf == true)
		{
			// Repeated every frame, so the music stays paused for as long as the menu is open.
			SoundManager.Instance.PauseMusic(true);
		}
	}

	public void OptionButtonTap()
	{
		// Ignored while any popup step is active or music is stopped, so a second tap on an open
		// menu does nothing.
		if(LivePopupControl.m_popUpStep == LivePopupControl.POPUP_TYPE.e_NONE)
		{
			if(SoundManager.Instance.IsPlayingMusic())
			{
				if(m_optionObject.activeSelf == false)
				{
					SoundManager.Instance.PauseMusic(true);
					m_optionObject.SetActive(true);
					m_animationObject.GetComponent<AnimationController>().PlayInAnimation();
				}
			}
		}
	}

	public void ChuudanButton()
	{
		LiveEnd.m_endFlag = true;
		LiveEnd.m_reslutFlag = false;
		LiveEnd.m_chuudanFlag = true;

		m_optionObject.SetActive(false);
	}

	public void SaikaiButton()
	{
		SoundManager.Instance.PlayMusic(false);
		m_optionObject.SetActive(false);
	}

	private void OnApplicationPause(bool pauseStatus)
	{
		if(pauseStatus)
		{
			// Going to the background opens the menu, so on return the live waits paused.
			OptionButtonTap();
		}
	}
}
