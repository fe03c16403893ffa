/*
 * Plays sound effects, background music and voices through CRI Atom, and keeps every source on one
 * AtomSource object that lives across scene loads. Awake builds the library objects from Resources
 * prefabs. Start then adds one BGM source and six voice sources. The SE calls have no sources to
 * use until LoadSE has run once, because its first run adds the pool of csSoundMax SE sources. The
 * BGM, music, music-select and option loaders all share m_bgmSource, and each removes the cue
 * sheet it currently holds before adding a new one, so only one of them is loaded at a time. Each
 * voice source holds its own cue sheet, and OnApplicationPause pauses and resumes all three
 * groups.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

//CriWare音楽管理クラス
public class CriManager : MonoBehaviour
{
    public GameObject m_seSourceObj;    //SE用SourceObj
    public List<CriAtomSource> m_seSource;//SE用Source
    public CriAtomSource m_bgmSource;   //BGM用Source

    public CriAtomEx.CueInfo[] m_seCueInfoList; //認識しているサウンドの一覧

    public CriAtomEx.CueInfo m_info;    //BGMの情報
    public CriAtomSource.Status m_status;   //再生状態

    /// <summary>
    /// LoadSE uses this count both to build the pool and, on a reload, to stop sources by index.
    /// Keep it unchanged after the first LoadSE, because the reload loop indexes m_seSource up to
    /// this count.
    /// </summary>
    public int csSoundMax = 30;             //SEの最大同時再生可能数

    /// <summary>
    /// Filled with each cue name from m_seCueInfoList, only on the first LoadSE that reads the
    /// downloaded file. Later calls add nothing.
    /// </summary>
    public List<string> m_seCueNameList = new List<string>();

    public string m_SeSheetName = "SE";   //SE用シート名

    public bool m_isDebugLog;
    /// <summary>
    /// Six voice channels, filled by Start and indexed by sorceIndex in the voice methods. The
    /// loops below hard-code the same count of 6.
    /// </summary>
    private CriAtomSource[]     m_voSource = new CriAtomSource[6];
    /// <summary>
    /// True only while the BGM is paused because of an application pause, so resuming the app does
    /// not undo a pause made through PauseMusic.
    /// </summary>
    private bool                m_bApplicationPause = false;

    /// <summary>
    /// Set by the first LoadSE. Later calls skip building the pool and reading the cue list, and
    /// instead stop the sources and remove the old sheet first.
    /// </summary>
    private bool m_bInitedSe = false;

    /// <summary>
    /// Stored by SetSeVolume and multiplied into each volume that PlaySE_num applies.
    /// </summary>
    private float m_seVolume = 1.0f;    //SE全体のボリューム

    // Use this for initialization
    void Awake()
    {
        //PCにPROのライセンスがない時は消滅
        if (!Application.HasProLicense())
        {
            // Without a Pro license the whole object is destroyed, and the return skips creating
            // the CRI objects below.
            Destroy(this.gameObject);
            return;
        }

        //プラグインでの初期化設定
        //CriWareInitializerに合わせた値に変更しています。
        GameObject obj = Instantiate(Resources.Load("CRI/CriWareLibraryInitializer")) as GameObject;
        // Each copy is renamed so the name drops the (Clone) suffix that Unity appends, and is
        // parented here so it follows this object's lifetime.
        obj.name = "CriWareLibraryInitializer";
        obj.transform.parent = gameObject.transform;

        //CRIWareInitializerから作られるオブジェクトもタグ名などを合わせておく
        GameObject criObj = Instantiate(Resources.Load("CRI/CRIWare")) as GameObject;
        criObj.name = "CRIWare";
        criObj.transform.parent = gameObject.transform;

        //CriWareErrorHandler.csが付いているGameObjectを生成。
        GameObject errObj = Instantiate(Resources.Load("CRI/CriWareErrorHandler")) as GameObject;
        errObj.name = "CriWareErrorHandler";
        errObj.transform.parent = gameObject.transform;

        // サウンドを鳴らすためのGameObjectを生成。
        m_seSourceObj = Instantiate(Resources.Load("CRI/AtomSource")) as GameObject;
        // This object carries every CriAtomSource the manager adds later: SE, BGM and voice alike.
        m_seSourceObj.name = "AtomSource";
        m_seSourceObj.transform.parent = gameObject.transform;

        // Keeps the manager and its parented children when scenes change.
        DontDestroyOnLoad(this.gameObject);
    }

    // Use this for initialization
    void Start()
    {
        //bgm用とボイス用のソース
        m_bgmSource = m_seSourceObj.AddComponent<CriAtomSource>();
        // Six voice sources, matching m_voSource's length.
        for (int i = 0; i < 6; ++i)
        {
            m_voSource[i] = m_seSourceObj.AddComponent<CriAtomSource>();
        }

        //dsp用設定ファイルを設定
        CriAtomEx.AttachDspBusSetting("DspBusSetting_0");
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// SE用ACBファイルをロードする
    /// </summary>
    public void LoadSE(bool embeded = false)
    {
		// On a reload, each pooled source is unpaused and stopped before the sheet is removed, so
		// none keeps playing from it.
		if(m_bInitedSe)
		{
			// これいる
			for(int i = 0 ; i < csSoundMax ; ++i )
			{
				m_seSource[i].Pause (false);
				m_seSource[i].Stop ();
			}
			CriAtom.RemoveCueSheet(m_SeSheetName);
		}
        string fileName, filePath = "";
        // A downloaded file is read from the caches directory. The embedded case passes only the
        // bare file name.
        if(embeded == false)
        {
            fileName = "SE/SE.acb";
            filePath = Util_Common.CachesDirectoryPath(fileName);
        }
        else
        {
            filePath = "SE.acb";
        }
        CriAtom.AddCueSheet("SE", filePath, string.Empty);

        // The cue list and names are read only on the first non-embedded load, so an embedded
        // first load leaves m_seCueInfoList unset.
        if(embeded == false && !m_bInitedSe)
        {
            //認識しているサウンドの一覧を取得
            CriAtomExAcb acb = CriAtom.GetAcb(m_SeSheetName);
            m_seCueInfoList = acb.GetCueInfoList();

            //サウンド名を取得
            foreach (CriAtomEx.CueInfo info in m_seCueInfoList)
            {
                m_seCueNameList.Add(info.name);
            }
        }

        // 「何も割り当てられていないcueSheet」でもVoicePoolは確保されるようにする。
        if (!m_bInitedSe)
        {
            // The pool is built once, even when the sheet has no cues. Every source is bound to
            // the SE sheet name, so PlaySE only has to pass a cue ID.
            for (int i = 0; i < csSoundMax; ++i)
            {
                m_seSource.Add(m_seSourceObj.AddComponent<CriAtomSource>());
                m_seSource[i].cueSheet = m_SeSheetName;
                m_seSource[i].androidUseLowLatencyVoicePool = true;
            }
            m_bInitedSe = true;
        }
    }

    /// <summary>
    /// SEを再生する。
    /// 同時に何回も再生される可能性がある。
    /// </summary>
    /// <param name="index">int 再生したいCueID</param>
    public void PlaySE(int index ,bool loop )
    {
        //  循環参照しているSourceから再生していないものを探す.
        foreach (CriAtomSource source in m_seSource)
        {
            // Takes the first source that is neither Playing nor Prep. If all csSoundMax sources
            // are busy, the loop ends and nothing plays.
            if (source.status == CriAtomSource.Status.Playing ||
                source.status == CriAtomSource.Status.Prep)
            {
                // 再生中もしくは、再生前の場合は何もしない
                continue;
            }
            
            // 未発見なら、そのまま再生を行う。	
            source.loop = loop;
            source.Play(index);
            // Stops after the first free source, so one call uses exactly one source.
            break;
        }
    }

	/// <summary>
	/// SEを再生する。
	/// 同時に何回も再生される可能性がある。
	/// 再生したソースの番号を返す(空きがなければ-1)
	/// </summary>
	/// <param name="index">int 再生したいCueID</param>
	public int PlaySE_num(int index,bool loop,float volume = 1.0f)
	{
		// playNum counts the busy sources skipped, so it ends up equal to the list index of the
		// chosen source. For example, if sources 0 and 1 are busy and 2 is free, the method
		// returns 2, which is the value StopSE_num and SetSeVolume_num take.
		int playNum = 0;

		//  循環参照しているSourceから再生していないものを探す.
		foreach (CriAtomSource source in m_seSource)
		{
			if (source.status == CriAtomSource.Status.Playing ||
			    source.status == CriAtomSource.Status.Prep)
			{
				// 再生中もしくは、再生前の場合は何もしない
				++playNum;
				continue;
			}
			// 未発見なら、そのまま再生を行う。	
			source.loop = loop;
			// The per-call volume is scaled by the global SE volume: m_seVolume 0.5 and volume 0.6
			// give 0.3.
			source.volume = m_seVolume * volume;
			source.use3dPositioning = false;
			source.Play(index);
			return playNum;
		}
		// -1 means every source was busy and nothing played.
		return -1;
	}

    /// <summary>
    /// SEを再生する。
    /// 同時に何回も再生される可能性がある。
    /// </summary>
    /// <param name="index">int 再生したいCueID</param>
    public void PlaySE(int index)
    {
        // Non-looping shortcut. Unlike PlaySE_num, it leaves each source's volume and 3D setting
        // as they were.
        PlaySE(index, false);
    }

    /// <summary>
    /// SEを停止する。
    /// </summary>
    public void StopSE()
    {
        // Stops every pooled source, whether playing or not.
        System.Collections.IEnumerator enumerator = m_seSource.GetEnumerator();
        while (enumerator.MoveNext())
        {
            CriAtomSource source = (CriAtomSource)enumerator.Current;
            source.Stop();
        }
    }

    /// <summary>
    /// SEを番号指定で停止する。
    /// </summary>
    /// <param name="num">int 停止したいソースの番号</param>
    public void StopSE_num(int num)
    {
		// num must be a valid pool index, such as a non-negative result of PlaySE_num.
		m_seSource[num].Stop();
    }




	/// <summary>
	/// SEのボリュームの設定
	/// </summary>
	public void SetSeVolume_num(int num,float volume)
	{
		// Multiplies the source's current volume, so repeated calls compound: 0.8 then 0.5 leaves
		// 0.4. 3D positioning is turned off, as in the other volume setters.
		m_seSource[num].volume = m_seSource[num].volume * volume;
	    m_seSource[num].use3dPositioning = false;
	}
	
    /// <summary>
    /// SEのボリュームの設定
    /// </summary>
    /// <param name="index">float ボリューム</param>
    public void SetSeVolume(float volume)
    {
        // Stored for later PlaySE_num calls, then written straight to each source. Sources already
        // at this volume are left untouched.
        m_seVolume = volume;
        System.Collections.IEnumerator enumerator = m_seSource.GetEnumerator();
        while (enumerator.MoveNext())
        {
            CriAtomSource source = (CriAtomSource)enumerator.Current;
            if (volume != source.volume)
            {
                source.volume = volume;
                source.use3dPositioning = false;
            }
        }
    }

    /// <summary>
    /// SEの一時停止
    /// </summary>
    public void PauseSe(bool sw)
    {
        // Pauses or resumes every pooled source. OnApplicationPause also uses this.
        System.Collections.IEnumerator enumerator = m_seSource.GetEnumerator();
        while (enumerator.MoveNext())
        {
            CriAtomSource source = (CriAtomSource)enumerator.Current;
            source.Pause(sw);
        }
    }



    /// <summary>
    /// BGMを外部読み込みする。
    /// </summary>
    public void LoadBGM()
    {
        // An empty cueSheet means nothing is loaded. Otherwise playback is unpaused, stopped and
        // its sheet removed before the new sheet is added.
        if (m_bgmSource.cueSheet != string.Empty)
        {
            m_bgmSource.Pause(false);
            m_bgmSource.Stop();

            CriAtom.RemoveCueSheet(m_bgmSource.cueSheet);
            m_bgmSource.cueSheet = string.Empty;
            m_bgmSource.cueName = string.Empty;


        }

        // The sheet name and cue name are both set to the same string, and playback goes by cue
        // index.
        string strName = "Bgm";
        string fileName = "Music/Bgm.acb";
        string filePath = Util_Common.CachesDirectoryPath(fileName);

        CriAtom.AddCueSheet(strName, filePath, string.Empty);
        m_bgmSource.cueSheet = strName;
        m_bgmSource.cueName = strName;
    }

    /// <summary>
    /// BGMを再生する。
    /// </summary>
    /// <param name="index">int 再生したいCueID</param>
    public void PlayBgm(int index)
    {
        // Reloads the sheet on each call, which also stops whatever was playing on m_bgmSource.
        LoadBGM();

        m_bgmSource.loop = true;
        m_bgmSource.Play(index);

    }

    /// <summary>
    /// BGMを停止する。
    /// </summary>
    public void StopBGM()
    {
        m_bgmSource.Stop();
    }


    public void PlayMusic(bool loop)
    {
        m_bgmSource.loop = loop;

        // When paused, resumes from the paused point. Otherwise starts cue 0 from its beginning.
        if (m_bgmSource.IsPaused())
        {
            m_bgmSource.Pause(false);
        }
        else
        {
            m_bgmSource.Play(0);
        }
    }


    /// <summary>
    /// 音楽のロード
    /// </summary>
    /// <param name="index">ロードしたい音楽の番号</param>
    public void LoadMusic(int index)
    {
        //使用中の可能性もあるので再生を停止
        if (m_bgmSource.cueSheet != string.Empty)
        {
            m_bgmSource.Pause(false);
            m_bgmSource.Stop();

            CriAtom.RemoveCueSheet(m_bgmSource.cueSheet);
            m_bgmSource.cueSheet = string.Empty;
            m_bgmSource.cueName = string.Empty;


        }

        
        //読み込みを行う
        string strName = "Music_" + string.Format("{0:0000}", index);
        // {0:0000} pads to four digits: index 7 gives sheet Music_0007 and file
        // Music/Music_0007.acb.
        string fileName = "Music/Music_" + string.Format("{0:0000}", index) + ".acb";
        string filePath = Util_Common.CachesDirectoryPath(fileName);

        CriAtom.AddCueSheet(strName, filePath, string.Empty);
        m_bgmSource.cueSheet = strName;
        m_bgmSource.cueName = strName;
    }


    /// <summary>
    /// 現時点での再生時間を取得する。
    /// </summary>
    /// <returns>音楽の時間</returns>
    public float GetMusicTime()
    {
        // Divides the source time by 1000, treating it as milliseconds: 12500 gives 12.5.
        return (float)(m_bgmSource.time / 1000.0f);
    }

    /// <summary>
    /// 再生する曲の全体の時間を取得する。
    /// </summary>
    /// <returns>音楽の全体の時間</returns>
    public float GetMusicLength()
    {
        // Reads cue 0 of whatever sheet m_bgmSource currently holds, caches it in m_info, and
        // converts its length with the same division by 1000.
        CriAtomExAcb acb = CriAtom.GetAcb(m_bgmSource.cueSheet);

        acb.GetCueInfo(0, out m_info);

        float fLen = (float)(m_info.length / 1000.0f);

        return fLen;
    }


    /// <summary>
    /// BGMのボリュームを設定する。
    /// </summary>
    /// <param name="volume">音量</param>
    public void SetMusicVolume(float volume)
    {
        if (volume != m_bgmSource.volume)
        {
            m_bgmSource.volume = volume;
            m_bgmSource.use3dPositioning = false;
        }
    }

    /// <summary>
    /// 音楽を停止する。
    /// </summary>
    public void StopMusic()
    {
        m_bgmSource.Stop();
    }

    /// <summary>
    /// 音楽を一時停止する。
    /// </summary>
    public void PauseMusic(bool sw)
    {
        m_bgmSource.Pause(sw);
    }

    /// <summary>
    /// 音楽が一時停止中かをチェックする
    /// </summary>
    public bool IsPauseMusic()
    {
        return m_bgmSource.IsPaused();
    }

    /// <summary>
    /// 音楽が再生中かをチェックする
    /// </summary>
    public bool IsPlayingMusic()
    {
        // The status is also stored in m_status, and Prep counts as playing.
        m_status = m_bgmSource.status;

        return (m_bgmSource.status == CriAtomSource.Status.Playing || m_bgmSource.status == CriAtomSource.Status.Prep);
    }

    /// <summary>
    /// 音楽が終了しているかチェックする
    /// </summary>
    public bool IsEndMusic()
    {
        return m_bgmSource.status == CriAtomSource.Status.PlayEnd;

    }
    /// <summary>
    /// 音楽の準備完了しているかチェックする
    /// </summary>
    public bool IsReadyMusic()
    {
        return m_bgmSource.status == CriAtomSource.Status.Prep;

    }

    /// <summary>
    /// 楽曲選択BGMを再生する。
    /// </summary>
    /// <param name="index">再生したいCueID</param>
	public void PlayMusicSelect(int index,bool loop)
	{
		m_bgmSource.loop = loop;
		
		// While paused, the sheet already loaded resumes and index is not used. Otherwise the
		// MusicSel file for index is loaded and cue 0 is played.
		if (m_bgmSource.IsPaused())
		{
			m_bgmSource.Pause(false);
		}
		else
		{
	        LoadMusicSelect(index);
	        m_bgmSource.Play(0);
		}
    }


    /// <summary>
    /// 楽曲選択BGMのロード
    /// </summary>
    /// <param name="index">ロードしたい楽曲選択BGMの番号</param>
    public void LoadMusicSelect(int index)
    {
        //使用中の可能性もあるので再生を停止
        if (m_bgmSource.cueSheet != string.Empty)
        {
            m_bgmSource.Pause(false);
            m_bgmSource.Stop();

            CriAtom.RemoveCueSheet(m_bgmSource.cueSheet);
            m_bgmSource.cueSheet = string.Empty;
            m_bgmSource.cueName = string.Empty;
        }

        //読み込みを行う
        string strName = "MusicSel_" + string.Format("{0:0000}", index);
        // Same four-digit padding as LoadMusic: index 12 gives MusicSel_0012.
        string fileName = "Music/MusicSel_" + string.Format("{0:0000}", index) + ".acb";
        string filePath = Util_Common.CachesDirectoryPath(fileName);

        CriAtom.AddCueSheet(strName, filePath, string.Empty);
        m_bgmSource.cueSheet = strName;
        m_bgmSource.cueName = strName;
    }

    /// <summary>
    /// 楽曲選択BGMを停止する。
    /// </summary>
    public void StopMusicSelect()
    {
        m_bgmSource.Stop();
    }


    /// <summary>
    /// オプションのロード及び再生。
    /// </summary>
    public void LoadOption()
    {
        // Unlike the other loaders, this one does not stop the source itself. PlayOption stops it
        // before calling here.
        if (m_bgmSource.cueSheet != string.Empty)
        {
            CriAtom.RemoveCueSheet(m_bgmSource.cueSheet);
            m_bgmSource.cueSheet = string.Empty;
            m_bgmSource.cueName = string.Empty;
        }

        string strName = "Option";
        // Option.acb is passed as a bare name, not through the caches directory.
        string filePath = "Option" + ".acb";

        CriAtom.AddCueSheet(strName, filePath, string.Empty);
        m_bgmSource.cueSheet = strName;
        m_bgmSource.cueName = strName;
    }
    /// <summary>
    /// オプションを再生する
    /// </summary>
    /// <param name="index">番号</param>
    public void PlayOption(int id = 0, bool loop = false)
    {
        m_bgmSource.Stop();

        LoadOption();
        m_bgmSource.loop = loop;
        m_bgmSource.Play(id);

    }
    /// <summary>
    /// オプションを停止する
    /// </summary>
    public void StopOption()
    {
        m_bgmSource.Stop();
    }


    //----------------------------------------
    // ボイス
    //----------------------------------------

    /// <summary>
    /// ボイスをロードします
    /// </summary>
    /// <param name="index">ボイスIdの下3桁</param>
    /// <param name="sorceIndex">ソース番号　デフォルトで0</param>
    public void LoadVoice(int index, int sorceIndex)
    {
        // An index beyond the six voice sources is ignored without any message.
        if (sorceIndex >= m_voSource.Length)
        {
            return;
        }

        CriAtomSource voSource = m_voSource[sorceIndex];
        // Each voice source owns one sheet, so loading into a source removes the sheet it held
        // before.
        if (voSource.cueSheet != string.Empty)
        {
            CriAtom.RemoveCueSheet(voSource.cueSheet);
            voSource.cueSheet = string.Empty;
            voSource.cueName = string.Empty;
        }


        //読み込みを行う
        string strName = "Voice_" + string.Format("{0:000}", index);
        // Both the ACB and its AWB are loaded from the Voice folder in the caches directory.
        // {0:000} turns index 5 into Voice_005.
        string acbFileName = "Voice/" + strName + ".acb";
        string acbFilePath = Util_Common.CachesDirectoryPath(acbFileName);
        string awbFileName = "Voice/" + strName + ".awb";
        string awbFilePath = Util_Common.CachesDirectoryPath(awbFileName);

        CriAtom.AddCueSheet(strName, acbFilePath, awbFilePath);
        voSource.cueSheet = strName;
        voSource.cueName = strName;
    }


    /// <summary>
    /// ボイスを再生する。(再生済決め打ち)
    /// </summary>
    /// <param name="packId">PackId-1の値を指定する
    ///     例) PackID:002_1 -> 1を指定する</param>
    /// <param name="sorceIndex">ソース番号　デフォルトで0</param>
    public void PlayLoadedVoice(int packId, int sorceIndex)
    {
        // = -1は短冊詮索で見つからなかった場合
        if (packId < 0) { return; }

        // Plays cue packId on the given source, which must already hold a sheet from LoadVoice.
        m_voSource[sorceIndex].Play(packId);
    }


    /// <summary>
    /// 2つのロード + 再生
    /// </summary>
    /// <param name="packId"></param>
    /// <param name="index"></param>
    /// <param name="sorceIndex"></param>
    public void PlayVoice(int packId, int index, int sorceIndex = 0)
    {
        // Here packId picks the Voice_nnn files, and index is the cue within them, passed on as
        // PlayLoadedVoice's packId.
        LoadVoice(packId, sorceIndex);
        PlayLoadedVoice(index, sorceIndex);
    }

    /// <summary>
    /// ボイスのボリュームを設定する。
    /// </summary>
    /// <param name="volume">音量</param>
    public void SetVoiceVolume(float volume)
    {
        for (int i = 0; i < 6; ++i)
        {
            if (volume != m_voSource[i].volume)
            {
                m_voSource[i].volume = volume;
                m_voSource[i].use3dPositioning = false;
            }
        }
    }

    /// <summary>
    /// ボイスが再生中かどうかをチェックする。
    /// </summary>
    /// <returns>再生中ならtrue, 再生中でないならfalse</returns>
    public bool IsPlayingVoice()
    {
        // True if any of the six sources is Playing or Prep.
        for (int i = 0; i < 6; ++i)
        {
            CriAtomSource.Status status = m_voSource[i].status;
            if (status == CriAtomSource.Status.Playing ||
                status == CriAtomSource.Status.Prep)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// ボイスを停止する。
    /// </summary>
    public void StopVoice()
    {
        for (int i = 0; i < 6; ++i)
        {
            m_voSource[i].Stop();
        }
    }


    /// <summary>
    /// アプリケーションがpause時
    /// </summary>
    /// <param name="pause"></param>
    void OnApplicationPause(bool pause)
    {
        // Guarded because the BGM source exists only after Start has run.
        if (m_bgmSource)
        {
            if (pause)
            {
                // pause中に通知が来た場合は無視
                if (!m_bgmSource.IsPaused())
                {
                    // Pauses the BGM only if it was running, and records that this handler made
                    // the pause.
                    m_bgmSource.Pause(pause);
                    m_bApplicationPause = true;
                }
            }
            else
            {
                // Resumes only a pause this handler made, so a BGM paused through PauseMusic stays
                // paused.
                if (m_bApplicationPause)
                {
                    m_bgmSource.Pause(pause);
                    m_bApplicationPause = false;
                }
            }
        }
        
		// Voices and SE are paused and resumed regardless of their previous state.
		for (int i = 0; i < m_voSource.Length; ++i)
        {
            if (m_voSource[i])
            {
                m_voSource[i].Pause(pause);
            }
        }

        // SEは一時停止中の再生以外あり得ないので、そのまま呼んでおｋ
        PauseSe(pause);
    }

    /// <summary>
    /// デバッグログの制御
    /// </summary>
    /// <param name="msg"></param>
    [System.Diagnostics.Conditional("APP_DEBUG"), System.Diagnostics.Conditional("UNITY_EDITOR")]
    private void DebugLog(object msg)
    {
    }

    /// <summary>
    /// デバッグログの制御
    /// </summary>
    /// <param name="msg"></param>
    [System.Diagnostics.Conditional("UNITY_EDITOR"), System.Diagnostics.Conditional("APP_DEBUG")]
    private void DebugLogWarning(object msg)
    {
    }
}
