/*
 * Downloads gzip-compressed JSON text sheets from the asset server and keeps them as ID-to-string
 * tables for lookup by sheet index and ID. Loading is a per-frame state machine started by
 * SetStartText. Update runs InitCase to start a DownLoad coroutine. The coroutine sets e_SET or
 * e_ERROR, and SetCase parses the body and loops back to e_INIT until every sheet is read. The
 * header file is read first and supplies the sheet names, which fixes how many tables m_textList
 * holds. Callers should poll IsEnd or IsError before using GetText.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Ionic.Zlib;



public class SystemGlobalText : MonoBehaviour 
{
	protected static SystemGlobalText instance;

	/// <summary>
	/// Loading moves e_INIT → e_LOADING → e_SET → back to e_INIT for the next file, ending at e_END
	/// or stopping at e_ERROR.
	/// </summary>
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
		/// <summary>
		/// e_LABEL means the header listing sheet names is being read. e_TEXT means the sheets
		/// themselves are being read.
		/// </summary>
		e_NONE = 0,
		e_LABEL,
		e_TEXT,
	}

	//テキストファイル( シート )の種類: 画面ごとに別の名前で呼ばれるので、名前ごとに同じ番号を持つ
	//( 番号は header_textData の NAME の順 : 0 システム 1 初回のメンバー選択 4 メンバー名 5 メンバー名の読み 7 曲名 9 衣装名 10 アクセサリ名 11～15 スキル 16 称号 17 メッセージ 19 難易度名 )
	public enum Type { SYSTEM_TEXT = 0, CHARACTER_NAME = 4 }
	public enum enSheetType { system = 0 }
	public enum SCENE_INDEX { SCENE_INDEX_NONE = 0 }
	public enum EType { COMMON = 0, MEMBER = 4 }
	public enum eSystemTextID { Mypage = 0 }
	public enum TextType { SmapleText = 0, MEMBER = 4, TEXT_COMMON = 0, TEXT_MUSIC_TITLE = 7, TEXT_DIFF_NAME = 19 }
	public enum TEXT_TYPE { SELECT = 0, LESSON = 1 }
	public enum SYSTEM_TEXT_ID { SYSTEM_TEXT_ID_COMMON_ERR = 0, SYSTEM_TEXT_ID_COMMON_POPUP = 0 }
	public enum eCategoryId { SGT_Owakare = 0 }
	public enum eTypeList { Friend = 0, MemberName = 5 }
	public enum eGMDB { MEMBER = 4, TITLE = 16 }
	public enum GlobalTextKey { UnitName = 4, UnitKindName = 9, UnitAccName = 10 }
	public enum ETextType { UnitName = 4, Kind = 9 }
	public enum TableKind { MEMBER_NAME = 4, CHARACTER_TYPE = 9, ACCESSORY_NAME = 10 }
	public enum eTable { eTABLE_MEMBER_SUB = 4, eTABLE_MESSAGE = 17 }
	/// <summary>
	/// Inside this class the name System means this enum, so the code writes global::System to
	/// reach the .NET namespace.
	/// </summary>
	public enum System { eSKILL_NAME = 11, eSKILL_GENERAL_NAME = 12, eSKILL_EFFECT_TYPE_01 = 13, eSKILL_EFFECT_TYPE_02 = 14, eSKILL_UNIQ_EFFECT_NAME = 15 }
	//システムシート( 0 )の文字列を名前で引くキー( 番号は番号指定の文字列と重ならない 1000 から )
	public enum GAME_INFO { MENU_TITLE_GACHA = 1000, MENU_CONFIRM_STATUS = 1001, GACHA_ERR_MESSEAGE_20 = 1002, GACHA_ALERT_MESSAGE_14 = 1003, GACHA_ALERT_MESSAGE_16 = 1004, GACHA_ALERT_MESSAGE_12 = 1005, GACHA_ALERT_MESSAGE_18 = 1006, GACHA_ALERT_MESSAGE_19 = 1007, GACHA_ALERT_MESSAGE_20 = 1008, GACHA_ALERT_MESSAGE_DIAMOND_GACHA = 1009, GACHA_ALERT_MESSAGE_JUREN_TICKET = 1010, GACHA_ALERT_MESSAGE_27 = 1011, GACHA_ALERT_MESSAGE_31 = 1012, GACHA_ALERT_MESSAGE_29 = 1013, GACHA_ALERT_MESSAGE_30 = 1014, GACHA_ALERT_MESSAGE_28 = 1015, GACHA_ALERT_MESSAGE_33 = 1016, GACHA_ALERT_MESSAGE_22 = 1017, GACHA_ERR_MESSEAGE_12 = 1018, GACHA_ERR_MESSEAGE_14 = 1019, COMMUNITY_ALERT_MESSAGE_12 = 1020, GACHA_ERR_MESSEAGE_10 = 1021 }
	public enum GLOBALTEXT_LABEL { MAIL_TITLE = 1100, HOME_MESSAGE_MAIL = 1101, RESULT_PRESENT_NEW = 1102, RESULT_PRESENT_HEART = 1103, MAIL_GET_POINT_BONUS = 1104, MAIL_CARD_BATTLE_MAIL_END = 1105, RESULT_PRESENT_NEW_ALL = 1106, RESULT_PRESENT_ALL = 1107, IN_GET_MONEY = 1108, IN_GET_CHARA = 1109, IN_GET_HEART = 1110, RESULT_PRESENT_POINT = 1111, RESULT_PRESENT_CTP = 1112, IN_GET_STONE = 1113, NO_PRESENT = 1114, RESULT_DELETE_MAIL = 1115, CHARACTER_EXPANSION_STONE_LACK = 1116, CARD_MAX_EXPANSION_FINISH = 1117, FAILED_PRESENT = 1118, RESULT_DELETE_ALL_MAIL_NON = 1119, RESULT_DELETE_ALL_MAIL = 1120, NO_DELETE_ALL_PRESENT_MAIL = 1121 }
	public enum TEXT_INDEX { TEXT_INDEX_GROUPEVENT_BBS_REPORT_SUCCEEDED = 1200, TEXT_INDEX_GROUPEVENT_BBS_DELETE_SUCCEEDED = 1201, TEXT_INDEX_GROUPEVENT_BBS_REPORT = 1202, TEXT_INDEX_GROUPEVENT_BBS_DELETE = 1203, TEXT_INDEX_ATTACHMENT_CREATE_TIME_SECOND = 1204, TEXT_INDEX_ATTACHMENT_CREATE_TIME_MINITE = 1205, TEXT_INDEX_ATTACHMENT_CREATE_TIME_HOUR = 1206, TEXT_INDEX_ATTACHMENT_CREATE_TIME_DAY = 1207 }
	//ライブのコンティニュー: LivePopupControl が番号で出すのと同じ文字列( 86, 276, 480 )
	public enum COMMON_POPUP { CONTINUE_POPUP = 86, CONTINUE_POPUP_YESNO = 276 }
	public enum COMMON_ERR { NOT_STONE_CONTINUE_POPUP = 480 }

	/// <summary>
	/// Starts at e_NONE, which Update ignores, so nothing loads until SetStartText is called.
	/// </summary>
	private E_STEP m_step;
	private E_LOADINGTYPE m_loadingType;

	private WWW www;

	private struct textList
	{
		public Dictionary<int, string>	text;
	}

	/// <summary>
	/// One entry per header name, in header order. A sheet's dictionary stays null until it is
	/// loaded, and sheets named "embedded" are never loaded.
	/// </summary>
	private textList[]	m_textList;

	/// <summary>
	/// Sheet names from the header with their JSON quotes removed. Each name is used as a download
	/// path.
	/// </summary>
	private string[]	m_fileNameList;
	private int			m_element;
	/// <summary>
	/// Default of 25 until the header is parsed, after which it becomes the header's name count.
	/// </summary>
	private int			m_elementMax = 25;


	/// <summary>
	/// Progress count that adds 1 once the header is done. With the header parsed and 3 sheets
	/// loaded, it returns 4.
	/// </summary>
	public int LoadNum
	{
		get{
			int ret = m_element;
			ret += (E_LOADINGTYPE.e_LABEL >= m_loadingType) ? 0 : 1;
			return ret;
		}
	}

	/// <summary>
	/// Adds 1 for the header file. Before the header arrives, this reports 26 from the default.
	/// </summary>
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

	/// <summary>
	/// Counts every object with this tag, itself included. If there is more than one, this copy
	/// destroys itself, and the remaining one survives scene loads.
	/// </summary>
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

		// Setting this true, for example in the inspector, makes Update restart the whole load.
		m_testButton	= false;
	}

	
	/// <summary>
	/// Call this to begin or restart loading. It always starts again from the header file at sheet
	/// 0.
	/// </summary>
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
		// No case handles e_ERROR or e_NONE, so the machine stays there until SetStartText is
		// called again.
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
		// The bytes are already copied, so the request can be released before parsing.
		www.Dispose();
		
		//gzipファイルの展開
		JSONObject	jsonobject = new JSONObject(global::System.Text.Encoding.UTF8.GetString(GZipStream.UncompressBuffer(bytedata)));

		
		//リストの場合は、jsonファイル名書き込み　要素数の判定の為データダウンロード
		//文字リストの場合は、データ書き込み　次の文字リスト有無判定
		
		if(m_loadingType == E_LOADINGTYPE.e_LABEL)
		{
			// The header's "NAME" array sets both the number of tables and the file names.
			jsonobject = jsonobject.GetField("NAME");
			m_textList = new textList[jsonobject.list.Count];	//textListの要素数決める
			m_fileNameList = new string[jsonobject.list.Count];	//ファイル名書き込みのスペースを取る
			
			for(int i=0; i<jsonobject.list.Count; i++)
			{
				JSONObject	name = jsonobject[i];
				m_fileNameList[i] = name.ToString();	//ファイル名取得
				// ToString keeps the JSON quotes. "\"system\"" becomes "system" by dropping the
				// first and last characters.
				m_fileNameList[i] = m_fileNameList[i].Substring(1, m_fileNameList[i].Length-2);
			}
			
			m_elementMax = m_fileNameList.Length;
			m_loadingType = E_LOADINGTYPE.e_TEXT;
		}

		else if(m_loadingType == E_LOADINGTYPE.e_TEXT)
		{
			// Each record in "data" gives an "ID" key and its "JP" string, with <br> turned into a
			// newline.
			jsonobject = jsonobject.GetField("data");
			m_textList[m_element].text = new Dictionary<int, string>();
			for(int i=0; i<jsonobject.list.Count; i++)
			{
				JSONObject data = jsonobject[i];
				string str = Util_JSON.GetString(data,"JP");//日本語する独自変更
				str	= str.Replace("<br>","\n");//文字で\nはそのまま出るので、改行だけ独自に変更
				int	id = Util_JSON.GetNumber(data, "ID");
				// When an ID repeats, the first string stays and the later one is not added.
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
			// After the last sheet it returns at e_END, so the step is not reset to e_INIT below.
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
		// The millisecond timestamp query makes each request URL distinct. The path is the server
		// asset root + "TextLabel/" + name + ".gz".
		string url = GameDefine.GetServerPath_Asset() + "TextLabel/" + path + ".gz?time=" + global::System.DateTime.Now.ToString("yyyyMMddHHmmssfff");

		www = new WWW(url);
		// Suspends until the request finishes. Update stays in e_LOADING meanwhile.
		yield return www;

		// ダウンロードが終わったら、jsonデータを反映させる
		if (www.error == null)
		{
			m_step = E_STEP.e_SET;
		}
		else
		{
			m_step = E_STEP.e_ERROR;
			// On failure the request is released here, and SetCase never runs for it.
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
		// Returns null when the sheet index is past the end or the ID is absent. m_textList must
		// already exist, so call this only after the header has loaded.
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
	
	//シートを種類で指定する版
	public string GetText(global::System.Enum sheet , int elementNum)
	{
		// The enum's numeric value picks the sheet. Type.CHARACTER_NAME selects sheet 4.
		return GetText(global::System.Convert.ToInt32(sheet), elementNum);
	}

	//シートと文字列を種類で指定する版
	public string GetText(global::System.Enum sheet , global::System.Enum element)
	{
		return GetText(global::System.Convert.ToInt32(sheet), global::System.Convert.ToInt32(element));
	}

	//システムシートの文字列をキーで引く版
	public string GetText(global::System.Enum key)
	{
		// Looks up system sheet 0. GAME_INFO.MENU_TITLE_GACHA becomes GetText(0, 1000).
		return GetText(0, global::System.Convert.ToInt32(key));
	}

	/// <summary>
	/// Only replaces a string for an ID that is already loaded. Unknown IDs are ignored, not added.
	/// </summary>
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
        // int.Parse throws if the text is null or not numeric. The other group variants below read
        // IDs 616–618 the same way.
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
		// Returns 0 for an out-of-range sheet or an empty table. Keys {3, 10, 7} give 10.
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
