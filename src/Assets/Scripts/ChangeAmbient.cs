/*
 * Loads a timed list of ambient light colours from downloaded text and, during playback, sets the
 * scene's ambient light to each entry once the SoundControl clock reaches its time. Start finds
 * the shared SoundControl and fills the list through Read. Update then walks the list with the
 * element cursor, applying at most one entry per frame, so entries must be in ascending time
 * order. When the stage has no light object, Start sets a grey and Update then forces white every
 * frame instead.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;

public class ChangeAmbient: MonoBehaviour
{
	// 環境光変更に必要な情報を格納するリスト
	List<AmbientData> ambient_list;
	
	// リストの要素数
	int element;
	
	// Sound_parentの情報
	SoundControl m_soundData;
	
	void Start ()
	{
		ambient_list = new List<AmbientData>();
		element = 0;
		m_soundData = GameObject.FindGameObjectWithTag("sound_parent").GetComponent<SoundControl>();
		// ファイル読み込み
		Read();
		if(!StageCreate.g_stageLightObjectCheck) {
			RenderSettings.ambientLight = new Color(0.4f, 0.4f, 0.4f);
		}
	}
	void Update ()
	{
		if(!StageCreate.g_stageLightObjectCheck) {
			RenderSettings.ambientLight = Color.white;
			return;
		}
		// Once every entry has been applied, the cursor stays past the end and the last colour
		// remains.
		if(ambient_list.Count <= element){
			return;
		}
		if(ambient_list[element].time <= m_soundData.m_time){
			RenderSettings.ambientLight = new Color(ambient_list[element].red, ambient_list[element].green, ambient_list[element].blue, 1.0f);
			element++;
		}
	}
	
	/// <summary>
	/// ファイルを読み込んでリストに格納
	/// </summary>
	void Read()
	{
        TextAsset textAsset = LiveAssetDownLoad.g_liveModelData.ambientData;
        string allText = textAsset.text;

		// 単語を格納
		string str = null;
		// 設定情報を格納するAmbientData型変数
		AmbientData ad = new AmbientData();
		// テキストを1文字ずつ判別するカウンター
		int cnt = 0;
		// Each line is "time red green blue", split on spaces and newlines. cnt is the field index
		// within the line and resets at each newline. A record is stored only when its fourth
		// field is followed by a delimiter, so a final line with no trailing newline is not added.
		for(int i = 0; i < allText.Length;i++)
        {
			char c = allText[i];
			if (c == '\r')
				continue;
            if(c == ' ' || c == '\n')
            {
				// Empty tokens from repeated delimiters are skipped, but a space still advances
				// cnt.
				if(str != null)
				switch(cnt)
                {
					// 時間情報を格納
					case 0:
						ad.time = float.Parse(str, CultureInfo.InvariantCulture);
						if(ad.time != 0){
							// Example: a time field of 90 becomes 90 / 30 = 3, then 3 - 0.2 = 2.8
							// on m_soundData.m_time. A field of 0 becomes -0.2, so it applies on
							// the first frame.
							ad.time = ad.time/30;
						}
						ad.time -= 0.2f;
						str = null;
						break;
					case 1:
						ad.red = float.Parse(str, CultureInfo.InvariantCulture);
						str = null;
						break;
					case 2:
						ad.green = float.Parse(str, CultureInfo.InvariantCulture);
						str = null;
						break;
					case 3:
						ad.blue = float.Parse(str, CultureInfo.InvariantCulture);
						// A fresh object is stored because ad is reused for every line and keeps
						// the previous line's values.
						AmbientData tmpA = new AmbientData(ad.time, ad.red, ad.green, ad.blue);
						ambient_list.Add(tmpA);
						str = null;
						break;
				}
                if(c == ' ')
                {
                    cnt++;
                }else {
					cnt = 0;
				}


			}
			else
			{
				str = str + c;
			}
		}
	}
}

/*
 * データ格納用クラス
 */
public class AmbientData
{
	public float time, red, green, blue;
	public AmbientData(){
		time = 0.0f;
		red = 0.0f;
		green = 0.0f;
		blue = 0.0f;
	}
	public AmbientData(float l_time, float l_red, float l_green, float l_blue):this(){
		time = l_time;
		red = l_red;
		green = l_green;
		blue = l_blue;
	}
	public void Init(float l_time, float l_red, float l_green, float l_blue){
		time = l_time;
		red = l_red;
		green = l_green;
		blue = l_blue;
	}
}
