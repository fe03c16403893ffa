/*
 * Routes every favorite, outfit and background request through one manager object. A static
 * instance is set in Awake, and there is one reusable request object per access kind, with the
 * access state kept in the base class's m_eAccessStep. Callers use an ...API method, which loads
 * parameters into the matching request object and calls StartAccess. After the access, the Get...
 * methods read results straight from that same object. Because each request object persists, a
 * getter returns the results of the last access of its kind, and the result arrays are null before
 * any.
 */
using UnityEngine;

//----------------------------------------
// アクセスを一括管理
//----------------------------------------
public class Oshihen_NW_Manager : Network_NW_ManagerBase {

	/// <summary>
	/// These values double as indices into m_scrNetworkList: eChangeOshiMen is 0 and each later
	/// value adds one, so the enum order and the array order must match. For example,
	/// eGetOshimenBGList is 4, which selects the Oshihen_NW_GetOshimenBGList instance. Swapping two
	/// entries in either list would make the casts in the getters throw InvalidCastException.
	/// </summary>
	public enum eAccessKind {
		eChangeOshiMen=0,
		eGetMemberList,
		eGetOshimenPhotoList,
		eGetOshimenDressList,
		eGetOshimenBGList,
		eSetOshimenDress,
		eSetOshimenBG,
	}
	
	/// <summary>
	/// Set in Awake and returned by GetInst, so GetInst returns null until an instance has woken. A
	/// later-woken instance replaces an earlier one.
	/// </summary>
	private static Oshihen_NW_Manager g_srcInst = null; 

	private eAccessKind m_eAccessKind_Now;
	/// <summary>
	/// Created once with the manager and reused for every access, so the parameters and results of
	/// the previous call stay in each object until overwritten.
	/// </summary>
	private Network_NW_Base[] m_scrNetworkList = new Network_NW_Base[]{
		new Oshihen_NW_ChangeOshiMen(),
		new Oshihen_NW_GetMemberList(),
		new Oshihen_NW_GetOshimenPhotoList(),
		new Oshihen_NW_GetOshimenDressList(),
		new Oshihen_NW_GetOshimenBGList(),
		new Oshihen_NW_SetOshimenDress(),
		new Oshihen_NW_SetOshimenBG(),
	};
	
	public void Awake() {
		g_srcInst = this;
		InitAccess();
	}
	
	//==============================
	// 外部公開用
	//==============================
	public static Oshihen_NW_Manager GetInst(){
		return g_srcInst;
	}

	//==============================
	// 外部から呼ばれる関数
	//==============================
	private void InitAccess() {
		m_eAccessStep = eAccessStep.eInit;
	}
	

	/// <summary>
	/// Marks the access as running and hands the request object for eKind to SetAccessDelegate. The
	/// default branch catches only values outside the enum, such as a cast int, and sets eEnd_Error
	/// without handing over any request.
	/// </summary>
	public void StartAccess(eAccessKind eKind) {
		m_eAccessStep = eAccessStep.eAccess;
		m_eAccessKind_Now = eKind;
		switch(m_eAccessKind_Now) {
		case eAccessKind.eChangeOshiMen:
		case eAccessKind.eGetMemberList:
		case eAccessKind.eGetOshimenPhotoList:
		case eAccessKind.eGetOshimenDressList:
		case eAccessKind.eGetOshimenBGList:
		case eAccessKind.eSetOshimenDress:
		case eAccessKind.eSetOshimenBG:
			SetAccessDelegate(m_scrNetworkList[(int)m_eAccessKind_Now]);	
			break;
		default:
			m_eAccessStep = eAccessStep.eEnd_Error;
			break;
		}
	}
	
	/// <summary>
	/// Returns the member IDs from the last member list response, or null if no response has
	/// carried a LIST yet.
	/// </summary>
	public int[] GetOshimenList() {
		Oshihen_NW_GetMemberList instApi = (Oshihen_NW_GetMemberList)(m_scrNetworkList[(int)eAccessKind.eGetMemberList]);
		return instApi.GetMemberIDs();
	}
	public int[] GetOshimenPhotoList() {
		Oshihen_NW_GetOshimenPhotoList instApi = (Oshihen_NW_GetOshimenPhotoList)(m_scrNetworkList[(int)eAccessKind.eGetOshimenPhotoList]);
		return instApi.GetPhotoIDs();
	}
	/// <summary>
	/// The member ID reported by the last photo list response, or 1 before any response.
	/// </summary>
	public int GetOshimenPhotoMemberID() {
		Oshihen_NW_GetOshimenPhotoList instApi = (Oshihen_NW_GetOshimenPhotoList)(m_scrNetworkList[(int)eAccessKind.eGetOshimenPhotoList]);
		return instApi.GetMemberID();
	}
	public int GetOshimenPhotoPage() {
		Oshihen_NW_GetOshimenPhotoList instApi = (Oshihen_NW_GetOshimenPhotoList)(m_scrNetworkList[(int)eAccessKind.eGetOshimenPhotoList]);
		return instApi.GetNowPage();
	}	
	public int GetOshimenPhotoPageMax() {
		Oshihen_NW_GetOshimenPhotoList instApi = (Oshihen_NW_GetOshimenPhotoList)(m_scrNetworkList[(int)eAccessKind.eGetOshimenPhotoList]);
		return instApi.GetPageMax();
	}	
	public int[] GetOshimenPhotoVariationList() {
		Oshihen_NW_GetOshimenPhotoList instApi = (Oshihen_NW_GetOshimenPhotoList)(m_scrNetworkList[(int)eAccessKind.eGetOshimenPhotoList]);
		return instApi.GetVariationID();
	}
	public int[] GetOshimenPhotoAccessoryList() {
		Oshihen_NW_GetOshimenPhotoList instApi = (Oshihen_NW_GetOshimenPhotoList)(m_scrNetworkList[(int)eAccessKind.eGetOshimenPhotoList]);
		return instApi.GetAccessoryID();
	}	
	
	public int GetOshimenDressPage() {
		Oshihen_NW_GetOshimenDressList instApi = (Oshihen_NW_GetOshimenDressList)(m_scrNetworkList[(int)eAccessKind.eGetOshimenDressList]);
		return instApi.GetNowPage();
	}
	public int GetOshimenDressMemberID() {
		Oshihen_NW_GetOshimenDressList instApi = (Oshihen_NW_GetOshimenDressList)(m_scrNetworkList[(int)eAccessKind.eGetOshimenDressList]);
		return instApi.GetMemberID();
	}	
	public int GetOshimenDressPageMax() {
		Oshihen_NW_GetOshimenDressList instApi = (Oshihen_NW_GetOshimenDressList)(m_scrNetworkList[(int)eAccessKind.eGetOshimenDressList]);
		return instApi.GetPageMax();
	}	
	public int[] GetOshimenDressList() {
		Oshihen_NW_GetOshimenDressList instApi = (Oshihen_NW_GetOshimenDressList)(m_scrNetworkList[(int)eAccessKind.eGetOshimenDressList]);
		return instApi.GetDressID();
	}
	public int[] GetOshimenAccessoryList() {
		Oshihen_NW_GetOshimenDressList instApi = (Oshihen_NW_GetOshimenDressList)(m_scrNetworkList[(int)eAccessKind.eGetOshimenDressList]);
		return instApi.GetAccessoryID();
	}
	
	public int[] GetOshimenRarityList() {
		Oshihen_NW_GetOshimenDressList instApi = (Oshihen_NW_GetOshimenDressList)(m_scrNetworkList[(int)eAccessKind.eGetOshimenDressList]);
		return instApi.GetRarity();
	}
	
	/// <summary>
	/// Each of the four flag getters returns one bool per dress entry, aligned by index with
	/// GetOshimenDressList.
	/// </summary>
	public bool[] GetOshimenPRIDELORFlagList() {
		Oshihen_NW_GetOshimenDressList instApi = (Oshihen_NW_GetOshimenDressList)(m_scrNetworkList[(int)eAccessKind.eGetOshimenDressList]);
		return instApi.GetPRIDELORFlag();
	}
	public bool[] GetOshimenALBETORFlagList() {
		Oshihen_NW_GetOshimenDressList instApi = (Oshihen_NW_GetOshimenDressList)(m_scrNetworkList[(int)eAccessKind.eGetOshimenDressList]);
		return instApi.GetALBETORFlag();
	}
	public bool[] GetOshimenTELREVIOFlagList() {
		Oshihen_NW_GetOshimenDressList instApi = (Oshihen_NW_GetOshimenDressList)(m_scrNetworkList[(int)eAccessKind.eGetOshimenDressList]);
		return instApi.GetTELREVIOFlag();
	}
	public bool[] GetOshimenTELNORAFlagList() {
		Oshihen_NW_GetOshimenDressList instApi = (Oshihen_NW_GetOshimenDressList)(m_scrNetworkList[(int)eAccessKind.eGetOshimenDressList]);
		return instApi.GetTELNORAFlag();
	}
	
	/// <summary>
	/// Paired index by index with GetOshimenBGTitleList. After an empty or LIST-less response, both
	/// hold the single fallback background.
	/// </summary>
	public int[] GetOshimenBGIDList() {
		Oshihen_NW_GetOshimenBGList instApi = (Oshihen_NW_GetOshimenBGList)(m_scrNetworkList[(int)eAccessKind.eGetOshimenBGList]);
		return instApi.GetBGID();
	}
	public string[] GetOshimenBGTitleList() {
		Oshihen_NW_GetOshimenBGList instApi = (Oshihen_NW_GetOshimenBGList)(m_scrNetworkList[(int)eAccessKind.eGetOshimenBGList]);
		return instApi.GetBGTitle();
	}
	
	public int GetOshimenBGPage() {
		Oshihen_NW_GetOshimenBGList instApi = (Oshihen_NW_GetOshimenBGList)(m_scrNetworkList[(int)eAccessKind.eGetOshimenBGList]);
		return instApi.GetNowPage();
	}
	public int GetOshimenBGPageMax() {
		Oshihen_NW_GetOshimenBGList instApi = (Oshihen_NW_GetOshimenBGList)(m_scrNetworkList[(int)eAccessKind.eGetOshimenBGList]);
		return instApi.GetPageMax();
	}
	public string GetOshimenBgInfoUrl() {
		Oshihen_NW_GetOshimenBGList instApi = (Oshihen_NW_GetOshimenBGList)(m_scrNetworkList[(int)eAccessKind.eGetOshimenBGList]);
		return instApi.GetBgInfoUrl();
	}
	
	
	/// <summary>
	/// With ismember true, the ID goes to favorite_member_set as member_id. With false, it goes to
	/// favorite_picture_set as picture_id. The ID is stored before StartAccess so the request
	/// carries it.
	/// </summary>
	public void ChangeOshimenAPI(int num, bool ismember) {
		Oshihen_NW_ChangeOshiMen instApi = (Oshihen_NW_ChangeOshiMen)(m_scrNetworkList[(int)eAccessKind.eChangeOshiMen]);
		instApi.SetID(num, ismember);
		StartAccess(eAccessKind.eChangeOshiMen);
	}
	
	public void GetMemberListAPI() {
		StartAccess(eAccessKind.eGetMemberList);
	}
	/// <summary>
	/// page defaults to 1 and is stored on the request before StartAccess so the page_no sent
	/// matches. Afterwards, GetOshimenPhotoPage reports the page the server returned.
	/// </summary>
	public void GetOshimenPhotoListAPI(int page=1) {
		Oshihen_NW_GetOshimenPhotoList instApi = (Oshihen_NW_GetOshimenPhotoList)(m_scrNetworkList[(int)eAccessKind.eGetOshimenPhotoList]);
		instApi.SetPage(page);
		StartAccess(eAccessKind.eGetOshimenPhotoList);
	}
	
	public void GetOshimenDressListAPI(int page=1) {
		Oshihen_NW_GetOshimenDressList instApi = (Oshihen_NW_GetOshimenDressList)(m_scrNetworkList[(int)eAccessKind.eGetOshimenDressList]);
		instApi.SetPage(page);
		StartAccess(eAccessKind.eGetOshimenDressList);
	}

	public void GetOshimenBGListAPI(int page=1) {
		Oshihen_NW_GetOshimenBGList instApi = (Oshihen_NW_GetOshimenBGList)(m_scrNetworkList[(int)eAccessKind.eGetOshimenBGList]);
		instApi.SetPage(page);
		StartAccess(eAccessKind.eGetOshimenBGList);
	}
	
	/// <summary>
	/// The three IDs pass to the request object unchanged and are sent as member_id, variation_id
	/// and accessory_id.
	/// </summary>
	public void SetOshimenDressAPI(int member_id, int variation_id, int accessory_id) {
		Oshihen_NW_SetOshimenDress instApi = (Oshihen_NW_SetOshimenDress)(m_scrNetworkList[(int)eAccessKind.eSetOshimenDress]);
		instApi.SetID(member_id, variation_id, accessory_id);
		StartAccess(eAccessKind.eSetOshimenDress);
	}

	
	/// <summary>
	/// bg_id is sent as image_id to background_set.
	/// </summary>
	public void SetOshimenBGAPI(int bg_id) {
		Oshihen_NW_SetOshimenBG instApi = (Oshihen_NW_SetOshimenBG)(m_scrNetworkList[(int)eAccessKind.eSetOshimenBG]);
		instApi.SetID(bg_id);
		StartAccess(eAccessKind.eSetOshimenBG);
	}

}
