/*
 * Fetches one page of favorite pictures for the member in GameStateManager.g_oshimenId and keeps
 * photo, variation and accessory IDs in parallel arrays indexed alike. The page to fetch is set
 * through SetPage before the access. Analysis then replaces the page, page count and member ID
 * with what the response reports. A response without LIST leaves all earlier results in place.
 */
using UnityEngine;

public class Oshihen_NW_GetOshimenPhotoList : Network_NW_Base {

	private int[] m_photoIDs;
	private int[] m_variationID;
	private int[] m_accessoryID;
	/// <summary>
	/// Stays 1 until a response reports MEMBER_ID.
	/// </summary>
	private int m_memberID = 1;
	private int m_page = 1;
	private int m_pageMax = 1;
	public Oshihen_NW_GetOshimenPhotoList():base() {

	}
	public int GetMemberID() {
		return m_memberID;
	}	
	public int[] GetPhotoIDs() {
		return m_photoIDs;
	}
	public int[] GetVariationID() {
		return m_variationID;
	}
	public int[] GetAccessoryID() {
		return m_accessoryID;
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
		SetApiName("favorite_picture_list");
	}
	
	/// <summary>
	/// フォームデータ設定
	/// </summary>
	protected override void SetFormParam() {
		//---パラメータを登録---//
		AddField("api_ver", string.Empty+GameDefine.sc_iAPIVersion , false);
		AddField("page","favorite", false);
		AddField("func","favorite_picture_list", false);
		AddField("aol_id", GameStateManager.GetAolId());
		AddField("member_id", GameStateManager.g_oshimenId);
		AddField("platform", GameDefine.GetPlatForm());
		AddField("page_no",m_page);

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
		// COUNT and paging come from the top-level object. The loop then repoints the main object
		// at each LIST entry, so these reads must come first.
		int count = GetInt("COUNT");
		m_page = GetInt("PAGE");
		m_pageMax = GetInt("PAGE_MAX");
		m_photoIDs = new int[count];
		m_variationID = new int[count];
		m_accessoryID = new int[count];
		for(int i=0; i < count; i ++){
			SetMainJsonObj(list[i]);
			int id = GetInt("PHOTO_ID");
			int vid = GetInt("VARIATION_ID");
			int aid = GetInt("ACCESSORY_ID");
			m_photoIDs[i] = id;
			m_variationID[i] = vid;
			m_accessoryID[i] = aid;

		}
	}
};
