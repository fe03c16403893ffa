/*
 * Keeps every object tagged "model" posed in step with the song. Start plays the "Take 001" clip
 * on each one. Update then, every frame, sets that clip's time to SoundControl's m_time with speed
 * zero, so the pose follows the sound clock instead of advancing by itself.
 */
using UnityEngine;

public class CharacterControlLiveStart : MonoBehaviour
{
	public Color m_DiffuseColor;

	public Color m_AmbientColor;

	private int m_scShotNum;

	public bool m_scCheck;

	// Use this for initialization
	void Start ()
	{
		m_scShotNum = 0;

		m_scCheck = false;

		GameObject[] ary = (GameObject[])GameObject.FindGameObjectsWithTag ("model");
		
		foreach (GameObject obj in ary) {
			obj.animation.Play ("Take 001");	
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		// 全てのアニメーションに再生位置にあうように時間を合わせる
		GameObject[] ary = (GameObject[])GameObject.FindGameObjectsWithTag ("model");
		SoundControl script = GameObject.FindGameObjectWithTag ("sound_parent").GetComponent <SoundControl> ();
		foreach (GameObject obj in ary) {
			if (obj.GetComponent <Animation> ().isPlaying) {
				obj.GetComponent <Animation> () ["Take 001"].time = script.m_time;
				obj.GetComponent <Animation> () ["Take 001"].speed = 0.0f;
			}
		}

		// Setting m_scCheck saves one screenshot per request, named screenshot0.png,
		// screenshot1.png and so on, then clears the flag.
		if (m_scCheck) {
			Application.CaptureScreenshot ("screenshot"
				+ m_scShotNum
				+ ".png");

			m_scShotNum++;
			m_scCheck = false;
		}
	}
}
