/*
 * Fetches one page of background images and keeps their IDs and titles as parallel arrays, along
 * with the current page, the page count and an info URL. The caller picks the page with SetPage
 * before the access, and Analysis overwrites it with the page the response reports. When the
 * response has no usable entries, the arrays hold a single fallback background with ID 1.
 */
using UnityEngine;

public class Oshihen_NW_GetOshimenBGList : Network_NW_Base {
	
	private int[] m_BGID;
	private string[] m_BGTitle;
	
	/// <summary>
	/// Sent as page_no. It starts at 1 and is replaced by the response's PAGE.
	/// </summary>
	private int m_page = 1;
	private int m_pageMax = 1;
	
	private string m_infoURL = string.Empty;
	
	public Oshihen_NW_GetOshimenBGList() : base() {
		
	}
	
	public int[] GetBGID() {
		return m_BGID;
	}
	public string[] GetBGTitle() {
		return m_BGTitle;
	}
	public int GetNowPage() {
		return m_page;
	}
	public int GetPageMax() {
		return m_pageMax;
	}
	
	public string GetBgInfoUrl() {
		return m_infoURL;
	}
	
	public void SetPage(int page) {
		m_page = page;
	}
	
	/// <summary>
	/// 初期化
	/// </summary>
	protected override void InitNetwork() {
		SetApiName("background_list");
	}
	
	/// <summary>
	/// フォームデータ設定
	/// </summary>
	protected override void SetFormParam() {
		//---パラメータを登録---//
		AddField("api_ver", string.Empty+GameDefine.sc_iAPIVersion , false);
		AddField("page","friendship", false);
		AddField("func","background_list", false);
		AddField("aol_id", GameStateManager.GetAolId());
		AddField("page_no",m_page);
		AddField("platform", GameDefine.GetPlatForm());
	}
	
	/// <summary>
	/// 解析
	/// </summary>
	protected override void Analysis(stReceivedApiData stData) {
		//　データを取得
		SetMainJsonObj(stData.jsonApiData);
		
		JSONObject list = stData.jsonApiData.GetField("LIST");
		if(list == null){
			// No LIST: fall back to one background with ID 1 and a fixed title, and reset paging
			// to page 1 of 1. The info URL keeps its earlier value.
			m_BGID = new int[1];
			m_BGTitle = new string[1];
			m_BGID[0] = 1;
			m_BGTitle[0] = "公式背景";	
			m_page = 1;
			m_pageMax = 1;
			return;
		}
		int count = GetInt("COUNT");
		m_page = GetInt("PAGE");
		m_pageMax = GetInt("PAGE_MAX");
		m_infoURL = GetString("FRIENDSHIP_URL");
		// Unlike the missing-LIST case, this path keeps the page values and URL just read from the
		// response.
		if (count == 0) {
			m_BGID = new int[1];
			m_BGTitle = new string[1];
			m_BGID[0] = 1;
			m_BGTitle[0] = "公式背景";	
			return;
			
		}	
		m_BGID = new int[count];
		m_BGTitle = new string[count];		
		
		for(int i=0; i < count; i ++){
			SetMainJsonObj(list[i]);
			int id = GetInt("IMAGE_ID");
			string title = GetString("TITLE");
			m_BGID[i] = id;
			m_BGTitle[i] = title;
		}
	}
};
