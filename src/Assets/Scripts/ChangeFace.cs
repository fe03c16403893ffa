/*
 * Swaps a face mesh's texture over time so expressions play back in step with the song. The
 * creator must call SetFaceTexture before Start runs, because Read indexes the downloaded face
 * text by the stored position and Start trims the texture list. Read turns each "time type" line
 * into a FaceData. Update applies the entries in order against the SoundControl clock, one per
 * frame. Setting the static g_elmentInitFlag rewinds every instance to its first entry.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;

public class ChangeFace : MonoBehaviour
{
	// 表情変更情報が記述されたファイルの名前
	public string m_dataString;
	
	// 表情変更に必要な情報を格納するリスト
	List<FaceData> face_list;
	
	// 表情のテクスチャを格納するリスト
	List<Texture> texture_list;
	
	int m_positionNum;
	
	// リストの要素数
	int element;

    /// <summary>
    /// Raised from outside. The first instance whose Update sees it bumps s_elementResetCount and
    /// clears the flag. Every instance then rewinds once, because its own count differs from the
    /// shared one.
    /// </summary>
    public static bool g_elmentInitFlag;

	// 全インスタンス共通のリセット回数と、このインスタンスが反映済みの回数
	static int s_elementResetCount;
	int m_elementResetCount;
	
	// Sound_parentの情報
	SoundControl m_soundData;
	
	void Start ()
	{
		face_list = new List<FaceData>();
		element = 0;
        g_elmentInitFlag = false;
		m_elementResetCount = s_elementResetCount;
		m_soundData = GameObject.FindGameObjectWithTag("sound_parent").GetComponent<SoundControl>();
		// ファイル読み込み
		Read();
		bool[] bflag = new bool[texture_list.Count];
		for(int i = 0; i < bflag.Length; i++){
			bflag[i] = false;
		}
		// Face types are 1-based, so type n uses texture n-1. Textures that no entry refers to are
		// set to null. A type outside 1..texture count throws here.
		for(int i = 0; i < face_list.Count; i++){
			bflag[face_list[i].type-1] = true;
		}
		for(int i = 0; i < bflag.Length; i++){
			if(!bflag[i]){
				texture_list[i] = null;
			}
		}
	}
	
	void Update ()
	{
        if (g_elmentInitFlag) {
            s_elementResetCount++;
            g_elmentInitFlag = false;
            
        }
        if (m_elementResetCount != s_elementResetCount) {
            element = 0;
            m_elementResetCount = s_elementResetCount;
        }
		// 要素数が所持数以下になればリターン
		if(face_list.Count <= element){
			return;
		}
		if(face_list[element].time <= m_soundData.m_time){
			renderer.material.mainTexture = texture_list[face_list[element].type-1];
			element++;
		}
	}
	
	/// <summary>
	/// ファイルを読み込んでリストに格納
	/// </summary>
	void Read()
	{
        TextAsset textAsset = LiveAssetDownLoad.g_liveModelData.faceTextDataList[m_positionNum];
        string allText = textAsset.text;
		
		// 単語を格納
		string str  = null;
		// 設定情報を格納するFaceData型変数
		FaceData fd = new FaceData();
		// テキストを1文字ずつ判別するカウンター
		int cnt = 0;
		// Same tokenizer as the ambient data, with two fields per line: time, then face type. A
		// last line without a trailing newline is not stored.
		for(int i = 0; i < allText.Length;i++) {
			char c = allText[i];
			if (c == '\r')
				continue;
            if(c == ' ' || c == '\n') {
				switch(cnt){
					// 時間情報を格納
					case 0:
						fd.time = float.Parse(str, CultureInfo.InvariantCulture);
						if(fd.time != 0){
							fd.time = fd.time/30;
						}
						// Same time conversion as the ambient data: a field of 60 gives 60 / 30 -
						// 0.2 = 1.8.
						fd.time -= 0.2f;
						str = null;
						break;
					case 1:
						fd.type = int.Parse(str);
						// A new object is stored because fd is reused across lines.
						FaceData tmpF = new FaceData(fd.time, fd.type);
						face_list.Add(tmpF);
						str = null;
						break;
				}
				if(c == ' ') {
					cnt++;
				} else {
					cnt = 0;
				}
			} else {
				str = str + c;
			}
		}
	}
	
	public void SetFaceTexture(List<Texture> textures, int positionNum){
		texture_list = new List<Texture>();
		m_positionNum = positionNum;
		// Exactly the first 11 textures are copied, so a shorter list throws.
		for(int i = 0; i < 11; i++){
			texture_list.Add(textures[i]);
		}
	}
	
	public void Init(string songNoStr){
	}
}

/*
 * データ格納用クラス
 */
public class FaceData
{
	public float time;
	public int type;
	public FaceData(){
		time = 0.0f;
		type = 0;
	}
	public FaceData(float l_time, int l_type):this(){
		time = l_time;
		type = l_type;
	}
	public void Init(float l_time, int l_type){
		time = l_time;
		type = l_type;
	}
}
