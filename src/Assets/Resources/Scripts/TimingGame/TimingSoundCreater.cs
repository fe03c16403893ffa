using UnityEngine;

public class TimingSoundCreater : MonoBehaviour {

	// Use this for initialization
	void Awake () 
		{
		Creater();
		}
	
	// Update is called once per frame
	void Update () 
	{		
	}
	

	void Creater()
		{
		SoundManager.Instance.StopBGM();
		}
	
	
	public void Play()
		{
		}
	}
