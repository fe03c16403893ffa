/*
 * Click handler that plays the confirm sound, then activates goPopup when it is assigned.
 */
using UnityEngine;

public class LessonStartBtn : MonoBehaviour
{
	public GameObject goPopup;

	public LessonStartBtn()
	{
		
	}
	
	public void OnClick()
	{
		SoundManager.Instance.PlaySE(SoundManager.eSE.CMN_OK);
		if (this.goPopup)
		{
			this.goPopup.SetActive(true);
		}
	}
}
