/*
 * Stops the BGM and plays op.mp4 full-screen from Awake; any input cancels it. After the coroutine
 * yields one end of frame, it sets the flag, and Update then loads TestModelAsset.
 */
using UnityEngine;
using System.Collections;

public class OpMovie : MonoBehaviour
{
	private bool m_movieEndFlag;
	
	private string urlName = "op.mp4";
	// Use this for initialization
	void Awake()
	{
		SoundManager.Instance.StopBGM();
		
		m_movieEndFlag = false;
		StartCoroutine(PlayVideoCoroutine(urlName));
	}

	void Start()
	{
	}
	
	public void Update()
	{
		if( m_movieEndFlag )
		{
			GameStateManager.LoadLevel("TestModelAsset");
		}
	}

	IEnumerator PlayVideoCoroutine (string videoPath)
	{
		Handheld.PlayFullScreenMovie(videoPath, Color.black, FullScreenMovieControlMode.CancelOnInput);
		yield return new WaitForEndOfFrame();
		m_movieEndFlag = true;
	}
}
