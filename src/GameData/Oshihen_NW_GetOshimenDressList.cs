/*
 * Fetches one page of outfit variations for the member ID in GameStateManager.g_oshimenId. Each
 * entry is unpacked into parallel arrays of variation ID, accessory ID, rarity and four group
 * flags, all indexed alike. SetPage sets the page_no that is sent, and Analysis replaces the page,
 * page count and member ID with the response values. If the response lacks LIST, every field keeps
 * its earlier value, so the arrays stay null until the first list arrives.
 */
using UnityEngine;

public class Oshihen_NW_GetOshimenDressList : Network_NW_Base {

	private int[] m_dressID;
	private int[] m_accessoryID;
	private int[] m_rarity;
	private bool[] m_akbflag;
	private bool[] m_skeflag;
	private bool[] m_nmbflag;
	private bool[] m_hktflag;
	/// <summary>
	/// Filled from the response's MEMBER_ID. The request itself sends GameStateManager.g_oshimenId,
	/// not this field.
	/// </summary>
	private int m_memberID = 1;
	private int m_page = 1;
	private int m_pageMax = 1;
		
	public Oshihen_NW_GetOshimenDressList():base() {

	}
	
	public int GetMemberID() {
		return m_memberID;
	}	
	public int[] GetDressID() {
		return m_dressID;
	}
	
	public int[] GetAccessoryID() {
		return m_accessoryID;
	}
	
	public int[] GetRarity() {
		return m_rarity;
	}
	
	public bool[] GetPRIDELORFlag() {
		return m_akbflag;		
	}
	public bool[] GetALBETORFlag() {
		return m_skeflag;		
	}
	public bool[] GetTELREVIOFlag() {
		return m_nmbflag;		
	}
	public bool[] GetTELNORAFlag() {
		return m_hktflag;		
	}
	
	public int GetNowPage() {
		return m_page;
	}
	public int GetPageMax() {
		return m_pageMax;
	}
	
	public void SetPage(int page) {
		m_page = page;
	}
	
	/// <summary>
	/// 初期化
	/// </summary>
	protected override void InitNetwork() {
		SetApiName("member_variation_list");
	}
	
	/// <summary>
	/// フォームデータ設定
	/// </summary>
	protected override void SetFormParam() {
		//---パラメータを登録---//
		AddField("api_ver", string.Empty+GameDefine.sc_iAPIVersion , false);
		AddField("page","friendship", false);
		AddField("func","member_variation_list", false);
		AddField("aol_id", GameStateManager.GetAolId());
		AddField("member_id", GameStateManager.g_oshimenId);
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
			return;
		}
		m_memberID = GetInt("MEMBER_ID");
		// All seven arrays are sized by COUNT, so index i across them describes the same entry.
		int count = GetInt("COUNT");
		m_page = GetInt("PAGE");
		m_pageMax = GetInt("PAGE_MAX");
		m_dressID = new int[count];
		m_accessoryID = new int[count];
		m_rarity = new int[count];
		m_akbflag = new bool[count];
		m_skeflag = new bool[count];
		m_nmbflag = new bool[count];
		m_hktflag = new bool[count];
		
		for(int i=0; i < count; i ++){
			SetMainJsonObj(list[i]);
			int did = GetInt("VARIATION_ID");
			int aid = GetInt("ACCESSORY_ID");
			int rare = GetInt("RARITY");
			// A flag is true only when the field equals 1. A value of 0, or any other value, gives
			// false.
			bool akbf = GetInt("PRIDELOR_FLG")==1?true:false;
			bool skef = GetInt("ALBETOR_FLG")==1?true:false;
			bool nmbf = GetInt("TELREVIO_FLG")==1?true:false;
			bool hktf = GetInt("TELNORA_FLG")==1?true:false;
			
			m_dressID[i] = did;
			m_accessoryID[i] = aid;
			m_rarity[i] = rare;
			m_akbflag[i] = akbf;
			m_skeflag[i] = skef;
			m_nmbflag[i] = nmbf;
			m_hktflag[i] = hktf;


		}
	}
};
