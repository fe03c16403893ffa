/*
 * Keeps the stage lights' animation in step with the music. Start plays "Take 001" on every
 * "stage_light" object. Update finds them again each frame and, for each one that is playing, sets
 * the clip time from the audio source tagged "sound", snapped to 30 frames per second. Speed is
 * zero, so only this scrubbing moves the clip.
 */
using UnityEngine;

public class StageControlLiveStart : MonoBehaviour
{
	const float FPS = 30;

	private GameObject[] stagesLightObject;

	// Use this for initialization
	void Start ()
	{
		stagesLightObject = (GameObject[])GameObject.FindGameObjectsWithTag ("stage_light");
		
		foreach (GameObject obj in stagesLightObject) {
			obj.animation.Play ("Take 001");	
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		SoundControl soundControl = GameObject.FindGameObjectWithTag ("sound_parent").GetComponent <SoundControl> ();
		 
		stagesLightObject = (GameObject[])GameObject.FindGameObjectsWithTag ("stage_light");

		if (stagesLightObject == null) {
			return;
		}

		foreach (GameObject obj in stagesLightObject) {
			if (obj.GetComponent <Animation> ().isPlaying) {
				obj.GetComponent <Animation> () ["Take 001"].time = soundControl.m_time;
				
				AudioSource audio = GameObject.FindGameObjectWithTag ("sound").gameObject.GetComponent <AudioSource> ();
				// Floors to the last whole frame: audio time 1.05 s gives floor(31.5) = 31, so
				// 31/30 ≈ 1.033 s.
				obj.GetComponent <Animation> () ["Take 001"].time = Mathf.Floor(audio.time*FPS)/FPS;

				obj.GetComponent <Animation> () ["Take 001"].speed = 0.0f;

				// Playing at speed zero keeps the clip active at the time just set.
				obj.GetComponent <Animation> ().Play("Take 001");
			}
		}
	}
}
