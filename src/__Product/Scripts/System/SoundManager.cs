using UnityEngine;

/// <summary>
/// 曲を再生させるためのマネージャークラス
/// SE・BGMは配列に入っているものを鳴らす。
/// </summary>
public class SoundManager : MonoBehaviour
{
	protected static SoundManager instance;

	// 画面ごとのSE・BGM・ボイスの呼び名( 番号は EnSE・EnBgm と同じ音 )
	public enum SEName { OTHERS_SE_DECIDE = EnSE.Select, OTHERS_SE_CANCEL = EnSE.Cancel }
	public enum eSE { CMN_OK = EnSE.Select }
	public enum eSE_NO { SE_AC_003 = EnSE.Tap, SE_MENU_CANCEL = EnSE.Cancel }
	public enum SoundSE { ANI62 = EnSE.ResultScore, ANI63 = EnSE.ExpUp }
	public enum Music { RESULT = EnBgm.Result }
	public enum eVoice { RESULT = 0, RESULT_LEVELUP = 1 }

	public CriManager	m_criManager;

	//effectメインBGMsource
	private AudioSource BGMsource;


	//配列にBGMを入れる
	public AudioClip[] BGM;

	//BGMを再生中かどうか
	public bool m_playBGM;

	//配列にSEを入れる
	public AudioClip[] SE;

	//配列にVoiceを入れる
	public AudioClip[] Voice;

	//SEは同時に鳴らせるように、
	//SEsourceを複数作っておく
	private AudioSource[] SEsources = new AudioSource[16];

	//Voiceは同時に鳴らせるように、
	//VoiceSourceを複数作っておく
	private AudioSource[] VoiceSources = new AudioSource[16];


	//ボリュームコンフィグ
	public SoundVolume volume = new SoundVolume();

	// Cri用にセーブしたIDを保存する
	private int SetBGMID;

	private const int VOICENO_SYSTEM_MAX = 5;
	private const int VOICENO_OFFSET_PRIDELOR = 0;
	private const int VOICENO_OFFSET_ALBETOR = 100;
	private const int VOICENO_OFFSET_TELREVIO = 400;
	private const int VOICENO_OFFSET_TELNORA = 600;

	//GetInstance
	public static SoundManager Instance
	{
		get {
				if(instance == null)
				{
					instance = (SoundManager)FindObjectOfType(typeof(SoundManager));
					if (instance == null) 
					{
					}
				 }
				 return instance; 
		}
	}


	//Awake
	void Awake ()
	{
		GameObject[] objs = GameObject.FindGameObjectsWithTag("SoundManager");
		if (objs.Length > 1)
		{
			Destroy(this.gameObject);
		}
		else
		{
			DontDestroyOnLoad(this.gameObject);
		}

		//BGMsourceはそれぞれ作っておく
		BGMsource = this.gameObject.AddComponent<AudioSource>();
		BGMsource.loop = true;
		//SEsourcesはそれぞれ作っておく
		for(int i = 0; i < SEsources.Length; i++)
		{
			SEsources[i] = this.gameObject.AddComponent<AudioSource>();
		}
		//Voicesourcesもそれぞれ作っておく
		int voice_num;
		for(voice_num = 0; this.VoiceSources.Length > voice_num; voice_num++)
		{
			this.VoiceSources[voice_num] = gameObject.AddComponent<AudioSource>();
		}


		GameObject CRIObject = GameObject.Find("CRIManager");
		if(CRIObject)
			this.m_criManager = CRIObject.GetComponent<CriManager>();
	}


	void Update ()
	{
#if (UNITY_IPHONE && !UNITY_EDITOR) || (UNITY_ANDROID && !UNITY_EDITOR)
		if(Application.HasProLicense())
#endif
		{
			m_criManager.SetMusicVolume(this.volume.BGM);
			m_criManager.SetSeVolume(this.volume.SE);
			m_criManager.SetVoiceVolume(this.volume.Voice);
		}
	}


	public void PlayBGM(EnBgm index)
	{
		PlayBGM((int)index);
	}





	//BGMを再生
	//index: 番号 [色々演出によって変わります。
	public void PlayBGM(int index)
	{
		//現在のBGMのセーブ
		SetBGMID = index;

		if(!Application.HasProLicense())
		{
			if(0>index || BGM.Length<=index)
			{
				return;
			}
			//同じ曲なら何もしない
			if(BGMsource.clip == BGM[index])
			{
				return;
			}
			//停止、ソース切り替え
			BGMsource.Stop();
			BGMsource.clip = BGM[index];
			BGMsource.Play();
			m_playBGM = true;
		}
		else
		{
			this.m_criManager.PlayBgm(index);
			m_playBGM = true;
		}
	}

	public void LoadMusic(int index)
	{
		if(Application.HasProLicense())
		{
			this.m_criManager.LoadMusic(index);
		}
	}


	public void PlayMusic(bool loop)
	{
		if(Application.HasProLicense())
		{
			if(this.m_criManager.IsPauseMusic())
			{
				this.m_criManager.PauseMusic(false);
			}
			else
			{
				this.m_criManager.PlayMusic(loop);
			}
		}
	}


	public float GetMusicTime()
	{
#if (UNITY_IPHONE && !UNITY_EDITOR) || (UNITY_ANDROID && !UNITY_EDITOR)
		if(Application.HasProLicense())
#endif
		{
			return this.m_criManager.GetMusicTime();
		}

		return 1.0f;
	}


	public void SetMusicVolume(float volume)
	{
#if (UNITY_IPHONE && !UNITY_EDITOR) || (UNITY_ANDROID && !UNITY_EDITOR)
		if(Application.HasProLicense())
#endif
		{
			this.m_criManager.SetMusicVolume(volume);
		}
	}

	public void SetVoiceVolume(float volume)
	{
#if (UNITY_IPHONE && !UNITY_EDITOR) || (UNITY_ANDROID && !UNITY_EDITOR)
		if(Application.HasProLicense())
#endif
		{
			this.m_criManager.SetVoiceVolume(volume);
		}
	}


	public float GetMusicLength()
	{
#if (UNITY_IPHONE && !UNITY_EDITOR) || (UNITY_ANDROID && !UNITY_EDITOR)
		if(Application.HasProLicense())
#endif
		{
			return this.m_criManager.GetMusicLength();
		}

		return 0.0f;
	}


	public void StopMusic()
	{
#if (UNITY_IPHONE && !UNITY_EDITOR) || (UNITY_ANDROID && !UNITY_EDITOR)
		if(Application.HasProLicense())
#endif
		{
			this.m_criManager.StopMusic();
		}
	}

	public void PauseMusic(bool sw)
	{
#if (UNITY_IPHONE && !UNITY_EDITOR) || (UNITY_ANDROID && !UNITY_EDITOR)
		if(Application.HasProLicense())
#endif
		{
			this.m_criManager.PauseMusic(sw);
		}
	}

	public bool IsPauseMusic()
	{
		bool sw = false;
#if (UNITY_IPHONE && !UNITY_EDITOR) || (UNITY_ANDROID && !UNITY_EDITOR)
		if(Application.HasProLicense())
#endif
		{
			sw = this.m_criManager.IsPauseMusic();
		}
		return sw;
	}



	public bool IsPlayingMusic()
	{
		bool sw = false;
#if (UNITY_IPHONE && !UNITY_EDITOR) || (UNITY_ANDROID && !UNITY_EDITOR)
		if(Application.HasProLicense())
#endif
		{
			sw = this.m_criManager.IsPlayingMusic();
		}
		return sw;
	}

	public bool IsEndMusic()
	{
		bool sw = false;
#if (UNITY_IPHONE && !UNITY_EDITOR) || (UNITY_ANDROID && !UNITY_EDITOR)
		if(Application.HasProLicense())
#endif
		{
			sw = this.m_criManager.IsEndMusic();
		}
		return sw;
	}

	public void PlayMusicSelect(int index, bool loop = true)
	{
#if (UNITY_IPHONE && !UNITY_EDITOR) || (UNITY_ANDROID && !UNITY_EDITOR)
		if(Application.HasProLicense())
#endif
		{
			this.m_criManager.PlayMusicSelect(index, loop);
		}
	}

	public void StopMusicSelect()
	{
#if (UNITY_IPHONE && !UNITY_EDITOR) || (UNITY_ANDROID && !UNITY_EDITOR)
		if(Application.HasProLicense())
#endif
		{
			this.m_criManager.StopMusicSelect();
		}
	}


	//オプション画面再生
	public void PlayOption(int id = 0, bool loop = false)
	{
#if (UNITY_IPHONE && !UNITY_EDITOR) || (UNITY_ANDROID && !UNITY_EDITOR)
		if(Application.HasProLicense())
#endif
		{
			this.m_criManager.PlayOption(id, loop);
		}
	}

	public void StopOption()
	{
#if (UNITY_IPHONE && !UNITY_EDITOR) || (UNITY_ANDROID && !UNITY_EDITOR)
		if(Application.HasProLicense())
#endif
		{
			this.m_criManager.StopOption();
		}
	}


	//Load Voice
	public void LoadVoice(int packId, int sorceIndex = 0)
	{
#if (UNITY_IPHONE && !UNITY_EDITOR) || (UNITY_ANDROID && !UNITY_EDITOR)
		if(Application.HasProLicense())
#endif
		{
			this.m_criManager.LoadVoice(packId, sorceIndex);
		}
	}


	//Load済みVoiceを再生
	public void PlayLoadedVO(int index, int sorceIndex = 0)
	{
		index = GetGroupVoiceNo(index);
#if (UNITY_IPHONE && !UNITY_EDITOR) || (UNITY_ANDROID && !UNITY_EDITOR)
		if(Application.HasProLicense())
#endif
		{
			this.m_criManager.PlayLoadedVoice(index, sorceIndex);
		}
	}


	public void PlayVO(int packId, int index)
	{
		index = GetGroupVoiceNo(index);
#if (UNITY_IPHONE && !UNITY_EDITOR) || (UNITY_ANDROID && !UNITY_EDITOR)
		if(Application.HasProLicense())
#endif
		{
			this.m_criManager.PlayVoice(packId, index, 0);
		}
	}


	public void StopVO()
	{
#if (UNITY_IPHONE && !UNITY_EDITOR) || (UNITY_ANDROID && !UNITY_EDITOR)
		if(Application.HasProLicense())
#endif
		{
			this.m_criManager.StopVoice();
		}
	}


	public bool IsPlayingVO()
	{
#if (UNITY_IPHONE && !UNITY_EDITOR) || (UNITY_ANDROID && !UNITY_EDITOR)
		return Application.HasProLicense() && this.m_criManager.IsPlayingVoice();
#else
		return false;
#endif
	}









	//BGMを止める
	public void StopBGM()
	{
		if(!Application.HasProLicense())
		{
			BGMsource.Stop();
			BGMsource.clip = null;
			m_playBGM = false;
		}
		else
		{
			this.m_criManager.StopMusic();
		}
	}

	//BGMをセットし直す
	public void SetAudioClip(AudioClip clip)
	{
		BGMsource.clip = clip;
	}

	//BGMのsourceを返す
	public AudioSource GetBGMSource()
	{
		return BGMsource;
	}



	//SEを再生
	public void PlaySE(EnSE index)
	{
		PlaySE((int)index, false);
	}
	public void PlaySE(EnSE index, bool loop)
	{
		PlaySE((int)index, loop);
	}


	public void PlaySE(System.Enum index)
	{
		PlaySE(System.Convert.ToInt32(index));
	}

	// 音量・チャンネル・遅延・ピッチを指定する呼び方( ここでは番号・ループ・音量で鳴らす )
	public void PlaySE(int index, bool loop, float volume, int channel, ulong delay, float pitch)
	{
		PlaySE_Num(index, loop, volume);
	}

	public void PlaySE(int index)
	{
		PlaySE(index, false);
	}
	public void PlaySE(int index, bool loop)
	{
		if(!Application.HasProLicense())
		{
			if(0>index || SE.Length<=index)
			{
				return;
			}
			// SEのソースを配列からチェックして鳴らしていないものがあったら鳴らす
			foreach(AudioSource source in SEsources)
			{
				if(!source.isPlaying)
				{
					//ソース切り替え
					source.clip = SE[index];

					source.Play();

					break;
				}
			}
		}
		else
		{
			this.m_criManager.PlaySE(index, loop);
		}
	}


	//番号返します
	public int PlaySE_Num(int index, bool loop, float volume=1.0f)
	{
		int num = 0;

		if(!Application.HasProLicense())
		{
			if(0 > index || SE.Length <= index)
			{
				return num;
			}
			foreach(AudioSource source in SEsources)
			{
				if(!source.isPlaying)
				{
					source.clip = SE[index];
					source.Play();
					return num;
				}
				num++;
			}
		}

		else
		{
			num = this.m_criManager.PlaySE_num(index, loop, volume);
			return num;
		}

		return -1;

	}

	public void LoadSE(bool embeded = false)
	{
		if(Application.HasProLicense())
		{
			this.m_criManager.LoadSE(embeded);
		}
	}

	//SEを止める
	public void StopSE()
	{
		if(!Application.HasProLicense())
		{
			foreach(AudioSource source in SEsources)
			{
				source.Stop();
				source.clip = null;
			}
		}
		else
		{
			this.m_criManager.StopSE();
		}
	}


	//PlaySE_Numの番号を指定して止める
	public void StopSE_num(int num)
	{
		if(num < 0) return;	// 空きがなく鳴らしていない
		if(!Application.HasProLicense())
		{
			SEsources[num].Stop();
			SEsources[num].clip = null;
		}
		else
		{
			this.m_criManager.StopSE_num(num);
		}
	}

	
	// 番号を指定して音量を変更する
	public void VolumeSE_num( int num, float volume )
	{
		if(num < 0) return;
		this.m_criManager.SetSeVolume_num(num, volume);
	}


	//BGMを再生中か
	public bool IsPlayingBGM()
	{
		if(!Application.HasProLicense())
		{
			return m_playBGM;
		}
		else
		{
			return this.m_criManager.IsPlayingMusic();
		}
	}

	// ホーム曲を鳴らす
	public void PlayHomeBGM()
	{
		switch(GameStateManager.g_selectedGroup)
		{
		case SELECTED_GROUP.SELECTED_GROUP_PRIDELOR:
			PlayBGM(EnBgm.Menu);
			break;
		case SELECTED_GROUP.SELECTED_GROUP_ALBETOR:
			PlayBGM(EnBgm.Menu_ALBETOR);
			break;
		case SELECTED_GROUP.SELECTED_GROUP_TELREVIO:
			PlayBGM(EnBgm.Menu_TELREVIO);
			break;
		case SELECTED_GROUP.SELECTED_GROUP_TELNORA:
			PlayBGM(EnBgm.Menu_TELNORA);
			break;
		default:
			PlayBGM(EnBgm.Menu);
			break;
		}
	}

	// 現在の曲が、ホーム曲かどうか
	public bool IsHomeBGM()
	{
		switch(GameStateManager.g_selectedGroup)
		{
		case SELECTED_GROUP.SELECTED_GROUP_PRIDELOR:
			if(SetBGMID == (int)EnBgm.Menu)
			{
				return true;
			}
			return false;
		case SELECTED_GROUP.SELECTED_GROUP_ALBETOR:
			if(SetBGMID == (int)EnBgm.Menu_ALBETOR)
			{
				return true;
			}
			return false;
		case SELECTED_GROUP.SELECTED_GROUP_TELREVIO:
			if(SetBGMID == (int)EnBgm.Menu_TELREVIO)
			{
				return true;
			}
			return false;
		case SELECTED_GROUP.SELECTED_GROUP_TELNORA:
			if(SetBGMID == (int)EnBgm.Menu_TELNORA)
			{
				return true;
			}
			return false;
		default:
			return false;
		}
	}
	
	public int GetGroupVoiceNo( int iVoiceNo )
	{
		int iRetVoiceNo = iVoiceNo;
		switch(GameStateManager.g_selectedGroup)
		{
		case SELECTED_GROUP.SELECTED_GROUP_PRIDELOR:
		case SELECTED_GROUP.SELECTED_GROUP_NONE:
			iRetVoiceNo = iRetVoiceNo;
			break;
		case SELECTED_GROUP.SELECTED_GROUP_ALBETOR:
			if( iVoiceNo <= VOICENO_SYSTEM_MAX)
			{
				iRetVoiceNo += VOICENO_OFFSET_ALBETOR;
			}
			break;
		case SELECTED_GROUP.SELECTED_GROUP_TELREVIO:
			if( iVoiceNo <= VOICENO_SYSTEM_MAX)
			{
				iRetVoiceNo += VOICENO_OFFSET_TELREVIO;
			}
			break;
		case SELECTED_GROUP.SELECTED_GROUP_TELNORA:
			if( iVoiceNo <= VOICENO_SYSTEM_MAX)
			{
				iRetVoiceNo += VOICENO_OFFSET_TELNORA;
			}
			break;
		}
		return iRetVoiceNo;
	}
}
