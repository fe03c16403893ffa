/*
 * Loads a timed list of KashiData entries for the current song. Every frame it sets a UILabel to
 * the latest entry whose time the sound clock has reached. Start runs Read once to parse the text
 * asset. Update then advances m_element through the list. Setting the static g_elementInitFlag
 * rewinds it to the first entry.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

public class KashiCreater : MonoBehaviour
{
	public UILabel m_drawObject;
	public int m_songNum;
	private int m_element;
	/// <summary>
	/// This is static so other scripts can request a rewind. Update clears it after using it.
	/// </summary>
	public static bool g_elementInitFlag;
	List<KashiData> m_kashiDataList = new List<KashiData>();
	private SoundControl m_soundData;

	// Use this for initialization
	void Start ()
	{
		if( GameStateManager.g_LiveData.SongNo != 0 ) {
			m_songNum = GameStateManager.g_LiveData.SongNo;
		}

		m_drawObject.text = string.Empty;
		m_element = 0;
		m_soundData = GameObject.FindGameObjectWithTag( "sound_parent" ).GetComponent<SoundControl>();

		Read ();
	}

	// Update is called once per frame
	void Update ()
	{
		m_drawObject.alpha = GameStateManager.g_dispSongText ? 1.0f : 0.0f;

		// A rewind reads m_kashiDataList[0], so it needs at least one parsed entry.
		if( g_elementInitFlag ) {
			m_element = 0;
			g_elementInitFlag = false;
			m_drawObject.text = m_kashiDataList[0].m_kashiType;
		}

		bool bKashiDataLoop;
		// The loop consumes every entry that is due in the same frame. Only the last one's text
		// stays on the label.
		do {
			bKashiDataLoop = false;
			if( m_kashiDataList.Count <= m_element ) {
				break;
			}

			// The clock is m_time while m_playCheck is false. Otherwise it is the negated
			// m_playStartTime.
			float n_time = ( m_soundData.m_playCheck == false ? m_soundData.m_time : ( -m_soundData.m_playStartTime ) );
			KashiData data = m_kashiDataList[m_element];

			if( data.m_time <= n_time ) {
				bKashiDataLoop = true;
				m_drawObject.text = data.m_kashiType;
				m_element++;
			}
		} while( bKashiDataLoop );
	}

	void Read()
	{
		m_kashiDataList.Clear ();

		// The song number is zero-padded to three digits, so 7 becomes "007" and the asset is
		// kashi_data_007.
		string songNum = string.Format("{0:000}", m_songNum);
		TextAsset t2;
		if( gameObject.GetComponent<RhythmIcomCreater>().m_resouseLoadCheck ) {
			t2 = Resources.Load( "Live/KashiData/kashi_data_" + songNum ) as TextAsset;
		}else{
			t2 = LiveAssetDownLoad.g_liveModelData.kashiData;
		}
		string fileData = t2.text;


		string work = null;
		string work_2 = null;
		KashiData kashi_data = new KashiData();

		// Characters build up in work until a marker appears. Text before "--end_time--" is parsed
		// with the invariant culture as the time. Text before "--end_kasi--" closes an entry using
		// the most recent time, and it keeps any line breaks around it. If it contains
		// "notString", the label is empty.
		for(int i=0;i < fileData.Length;i++)
		{
			char temp = fileData[i];
			work = work + temp;
			
			if( 0 <= work.IndexOf("--end_time--") ) {
				work_2 = work.Replace("--end_time--","");
				kashi_data.m_time = float.Parse(work_2, CultureInfo.InvariantCulture);
				work = string.Empty;
			}else if ( 0 <= work.IndexOf("--end_kasi--") ) {
				work_2 = work.Replace("--end_kasi--","");
				if (0 <= work_2.IndexOf("notString")) {
					kashi_data.m_kashiType = string.Empty;
				} else {
					kashi_data.m_kashiType = work_2;
				}
				work = string.Empty;
				
				// Each entry gets a fresh copy because kashi_data is reused for the whole parse.
				KashiData kashi_setData = new KashiData( kashi_data.m_time, kashi_data.m_kashiType );
				m_kashiDataList.Add(kashi_setData);
			}
		}

	}
}


public class KashiData
{
	public float m_time;
	public string m_kashiType;

	public KashiData()
	{
		m_time = 0.0f;
		m_kashiType = string.Empty;
	}

	public KashiData( float time, string kashi ) : this()
	{
		m_time = time;
		m_kashiType = kashi;
	}

}
