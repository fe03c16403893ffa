/*
 * At Start, loads song SongNo into SoundManager, or the inspector's m_soundNum when SongNo is 0,
 * and sets the voice volume to 70% of the configured value.
 */
using UnityEngine;

public class SoundCreater : MonoBehaviour {

	public int m_soundNum;
	void Start() {
		if( GameStateManager.g_LiveData.SongNo != 0 ) {
			this.m_soundNum = GameStateManager.g_LiveData.SongNo;
		}
		Creater();
		SoundManager.Instance.SetVoiceVolume( SoundManager.Instance.volume.Voice * 0.7f );
	}

	void Update() {
	}

	void Creater(){
		SoundManager.Instance.LoadMusic( this.m_soundNum );
	}
}
