/*
 * Home button that plays the cancel sound and loads the HomeMenu scene when clicked.
 */
using UnityEngine;

public class LessonHomeBtn : MonoBehaviour
{
	[SerializeField]
	public AudioSource m_asSound;

	public AudioClip m_acSound;

	public void OnClick()
	{
		SoundManager.Instance.PlaySE(EnSE.Cancel);
		GameStateManager.LoadLevel("HomeMenu", false);
	}
}
