using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Ionic.Zlib;



public class SystemGlobalText : MonoBehaviour 
{
	protected static SystemGlobalText instance;

	private enum E_STEP
	{
		e_NONE = 0,
		e_INIT,
		e_LOADING,
		e_SET,
		e_ERROR,
		e_END,
	}

	//ファイルタイプ違っていても動くようにEnumにしておく。
	private enum E_LOADINGTYPE
	{
		e_NONE = 0,
		e_LABEL,
		e_TEXT,
	}

	//GetTextのファイル番号( シート )の種類
	public enum eTypeList
	{
		Friend		= 0,	//システム( フレンドのメッセージ )
		MemberName	= 5,	//メンバー名( 読み、絞り込みに使う )
	}

	private E_STEP m_step;
	private E_LOADINGTYPE m_loadingType;

	private WWW www;

	private struct textList
	{
		public Dictionary<int, string>	text;
	}

	private textList[]	m_textList;

	private string[]	m_fileNameList;
	private int			m_element;
	private int			m_elementMax = 25;


	public int LoadNum
	{
		get{
			int ret = m_element;
			ret += (E_LOADINGTYPE.e_LABEL >= m_loadingType) ? 0 : 1;
			return ret;
		}
	}

	public int LoadMax
	{
		get{ 
			return m_elementMax + 1;
		}
	}

	
	
	//GetInstance
	public static SystemGlobalText Instance
	{
		get {
			if(instance == null)
			{
				instance = (SystemGlobalText)FindObjectOfType(typeof(SystemGlobalText));
				if (instance == null) 
				{
				}
			}
			return instance; 
		}
	}

	void Awake ()
	{
		GameObject[] objs = GameObject.FindGameObjectsWithTag("SystemGlobalText");
		if (objs.Length > 1)
		{
			Destroy(this.gameObject);
		}
		else
		{

			DontDestroyOnLoad(this.gameObject);
		}

		m_testButton	= false;
	}

	
	public void SetStartText()
	{
		m_step				= E_STEP.e_INIT;
		m_loadingType		= E_LOADINGTYPE.e_LABEL;
		m_element			= 0;
	}

	public bool	m_testButton;

	// Update is called once per frame
	void Update ()
	{
		switch(m_step)
		{
			case E_STEP.e_INIT:
				InitCase();
				break;
			case E_STEP.e_LOADING:
				break;
			case E_STEP.e_SET:
				SetCase();
				break;
			case E_STEP.e_END:
				break;
		}


		if(m_testButton)
		{
			SetStartText();
			m_testButton=false;
		}
	}


	//データのリストあることアナウンス用ファイルのダウンロードからのスタート
	private void InitCase()
	{
		if(m_loadingType == E_LOADINGTYPE.e_LABEL)
		{
			StartCoroutine(DownLoad("header_textData"));
			m_step = E_STEP.e_LOADING;
		}
		else if(m_loadingType == E_LOADINGTYPE.e_TEXT)
		{
			//埋め込み済みのファイルは読み飛ばす
			if( m_fileNameList[m_element] == "embedded" )
			{
				m_element++;
				if(m_elementMax <= m_element)
				{
					m_step = E_STEP.e_END;
				}
				return;
			}

			StartCoroutine(DownLoad(m_fileNameList[m_element]));
			m_step = E_STEP.e_LOADING;
		}
	}

	private void SetCase()
	{
		//受け取って

		byte[]	bytedata = www.bytes;
		www.Dispose();
		
		//gzipファイルの展開
		JSONObject	jsonobject = new JSONObject(System.Text.Encoding.UTF8.GetString(GZipStream.UncompressBuffer(bytedata)));

		
		//リストの場合は、jsonファイル名書き込み　要素数の判定の為データダウンロード
		//文字リストの場合は、データ書き込み　次の文字リスト有無判定
		
		if(m_loadingType == E_LOADINGTYPE.e_LABEL)
		{
			jsonobject = jsonobject.GetField("NAME");
			m_textList = new textList[jsonobject.list.Count];	//textListの要素数決める
			m_fileNameList = new string[jsonobject.list.Count];	//ファイル名書き込みのスペースを取る
			
			for(int i=0; i<jsonobject.list.Count; i++)
			{
				JSONObject	name = jsonobject[i];
				m_fileNameList[i] = name.ToString();	//ファイル名取得
				m_fileNameList[i] = m_fileNameList[i].Substring(1, m_fileNameList[i].Length-2);
			}
			
			m_elementMax = m_fileNameList.Length;
			m_loadingType = E_LOADINGTYPE.e_TEXT;
		}

		else if(m_loadingType == E_LOADINGTYPE.e_TEXT)
		{
			jsonobject = jsonobject.GetField("data");
			m_textList[m_element].text = new Dictionary<int, string>();
			for(int i=0; i<jsonobject.list.Count; i++)
			{
				JSONObject data = jsonobject[i];
				string str = Util_JSON.GetString(data,"JP");//日本語する独自変更
				str	= str.Replace("<br>","\n");//文字で\nはそのまま出るので、改行だけ独自に変更
				int	id = Util_JSON.GetNumber(data, "ID");
				if(m_textList[m_element].text.ContainsKey(id))
				{
					string msg = "a_textのIDが重なっています。\n" + m_fileNameList[m_element] + " ID:" + id;
					msg += "\n元:" + m_textList[m_element].text[id];
					msg += "\n挿入失敗:" + str;
				}
				else
				{
					m_textList[m_element].text.Add(id, str);
				}
			}
			m_element++;
			if(m_elementMax <= m_element)
			{
				m_step = E_STEP.e_END;
				return;
			}
		}
		m_step				= E_STEP.e_INIT;	//次の項目を読みに行くためInitから始める
	}





	

	//ダウンロード関数
	IEnumerator DownLoad(string path)
	{
		string url = GameDefine.GetServerPath_Asset() + "TextLabel/" + path + ".gz?time=" + System.DateTime.Now.ToString("yyyyMMddHHmmssfff");

		www = new WWW(url);
		yield return www;

		// ダウンロードが終わったら、jsonデータを反映させる
		if (www.error == null)
		{
			m_step = E_STEP.e_SET;
		}
		else
		{
			m_step = E_STEP.e_ERROR;
			www.Dispose();
		}
	}

	public bool IsError()
	{
		if (m_step == E_STEP.e_ERROR)
		{
			return true;
		}
		return false;
	}

	public bool IsEnd()
	{
		if(m_step == E_STEP.e_END)
		{
			return true;
		}
		return false;
	}



//受け取りスクリプト

	//a_textを引っ張ってくる。 int fileNum ファイル番号   int elementNum　エレメント番号
	public string GetText(int fileNum , int elementNum)
	{
		if(m_textList.Length <= fileNum)
		{
			return null;
		}
		
		if(!m_textList[fileNum].text.ContainsKey(elementNum))
		{
			return null;
		}
		return m_textList[fileNum].text[elementNum];
	}
	
	//ファイル番号を種類で指定する版
	public string GetText(eTypeList fileType , int elementNum)
	{
		return GetText((int)fileType, elementNum);
	}

	public void SetText(int fileNum , int elementNum, string value)
	{
		if( m_textList.Length <= fileNum )
		{
			return;
		}

		if( m_textList[fileNum].text.ContainsKey(elementNum) )
		{
			m_textList[fileNum].text[elementNum] = value;
		}
	}

    public int GetTutorialMember()
    {
        int iRet = int.Parse(GetText(0, 466));
		return iRet;
    }

	public int GetTutorialMemberALBETOR()
	{
		int iRet = int.Parse(GetText(0, 616));
		return iRet;
	}

	public int GetTutorialMemberTELREVIO()
	{
		int iRet = int.Parse(GetText(0, 617));
		return iRet;
	}

	public int GetTutorialMemberTELNORA()
	{
		int iRet = int.Parse(GetText(0, 618));
		return iRet;
	}

	// 指定のファイルの最大ID数を取得する (デバッグ用)
	public int GetTextMax(int fileNum)
	{
		if (m_textList.Length <= fileNum)
		{
			return 0;
		}
		
		int iMax = 0;
		foreach( int item in m_textList[fileNum].text.Keys )
		{
			if( iMax < item )
			{
				iMax = item;
			}
		}
		
		return iMax;
	}
}
