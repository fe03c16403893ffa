/*
 * Keeps one instance of each home-menu API handler and starts requests on them by kind. Awake
 * registers the component as the static instance. StartAccess picks the handler at the index of
 * the eAccessKind value and hands it to SetAccessDelegate, and the base class's Update then runs
 * it. Request methods set the handler's parameters before calling StartAccess. Getters cast the
 * same handler back to its concrete type and read its parsed fields, so they hold response data
 * only after that request has finished. eAccessKind and m_scrNetworkList must stay in the same
 * order.
 */
using UnityEngine;

public class HomeMenu_NW_Manager : Network_NW_ManagerBase {
	#region コンストラクタ
	public void Awake() {
		// The last component to run Awake becomes the instance that GetInst returns; GetInst
		// returns null before any Awake.
		g_srcInst = this;
		InitAccess();
	}
	#endregion コンストラクタ

	public static HomeMenu_NW_Manager GetInst() {
		return g_srcInst;
	}
	
	#region access func
	private void InitAccess() {
		m_eAccessStep	= eAccessStep.eInit;
	}
	
	public void StartAccess( eAccessKind eKind ) {
		m_eAccessStep		= eAccessStep.eAccess;
		m_eAccessKind_Now	= eKind;
		// Every eAccessKind value is listed here, so the default branch only catches integers cast
		// into the enum outside its range; it marks the access as failed without choosing a
		// handler.
		switch( m_eAccessKind_Now ) {
		case eAccessKind.eGetUnitData:
		case eAccessKind.eVoiceList:
		case eAccessKind.eGetMotionLineList:
		case eAccessKind.eAllInformation:
		case eAccessKind.eGetKeninID:
		case eAccessKind.eClientDefineGet:
		case eAccessKind.eHomeEventSimpleInfo:
			// Example: eAllInformation is 3, so the fourth entry, HomeMenu_NW_AllInformation, is
			// started.
			SetAccessDelegate( m_scrNetworkList[ ( int )m_eAccessKind_Now ] );
			// 実行は継承元のUpdateで行われる
			break;
			
		default :
			m_eAccessStep = eAccessStep.eEnd_Error;
			break;
		}
		
		return;
	}
	//-----------------泡ここから
	// クライアントお知らせ情報
	public void GetAllInformation()
	{
		StartAccess( eAccessKind.eAllInformation );
	}
	
	public void GetHomeEventSimpleInfo()
	{
		StartAccess( eAccessKind.eHomeEventSimpleInfo );
	}
	
	//-----------------泡ここまで
	//-----------------泡ここから
	// 押しメンバーユニット情報取得
	public void GetUnitData()
	{
		StartAccess( eAccessKind.eGetUnitData );
	}
	
	//-----------------泡ここまで
	
	public enum eAccessKind {
		/// <summary>
		/// Each kind's numeric value is its index in m_scrNetworkList. If kinds are added or
		/// reordered without matching the list, the getters' casts throw InvalidCastException or
		/// read the wrong handler.
		/// </summary>
		eGetUnitData,	// 押しメンバーユニット情報取得
		eVoiceList,		// 選択ボイスリスト取得
		eGetMotionLineList,	// トップシーンのモーション再生取得
		eAllInformation,// クライアントお知らせ情報
		eGetKeninID,	// 「添乗員」取得
		eClientDefineGet,
		eHomeEventSimpleInfo,	// ホームイベント情報
	};
	
	#endregion 
	
	// 「添乗員」取得
	public void RequestGetkenin()
	{
		StartAccess( eAccessKind.eGetKeninID );
	}


	#region utilty
	
	

	public void RequestClientDefine(string key)
	{
		// The key is set on the shared handler before StartAccess, because the request itself runs
		// later from Update.
		ClientGetDefine_NW temp = (ClientGetDefine_NW)m_scrNetworkList[(int)eAccessKind.eClientDefineGet];
		temp.defkey = key;
		StartAccess( eAccessKind.eClientDefineGet );
	}
	
	public string[] GetClientDefine()
	{
		ClientGetDefine_NW temp = (ClientGetDefine_NW)m_scrNetworkList[(int)eAccessKind.eClientDefineGet];
		return temp.value;
	}
	
	//-----------------泡ここから
	// 演舞セリフ
	public void RequestVoiceList(int memberId) {
		Zukan_NW_GetSelectVoiceList voiceList = (Zukan_NW_GetSelectVoiceList)m_scrNetworkList[( int )eAccessKind.eVoiceList];
		voiceList.SetMenberID (memberId);
		// The member id and get type must be set before StartAccess, because the same handler is
		// reused for every voice-list request.
		voiceList.SetGetType( 2 );
		StartAccess( eAccessKind.eVoiceList );
	}
	
	
	public stZukanVoiceInfo[] GetVoiceList() {
		Zukan_NW_GetSelectVoiceList wkData = (Zukan_NW_GetSelectVoiceList)m_scrNetworkList[( int )eAccessKind.eVoiceList];
		return wkData.GetZukanVoiceList();
	}

	// お知らせ情報
	public SAnnounceWebViewInfo[] GetAnnounceInfoList() {
		HomeMenu_NW_AllInformation wkData = (HomeMenu_NW_AllInformation)m_scrNetworkList[( int )eAccessKind.eAllInformation];
		return wkData.GetAnnounceInfo();
	}
	
	public bool GetAnnouceNoticed() {
		HomeMenu_NW_AllInformation wkData = (HomeMenu_NW_AllInformation)m_scrNetworkList[( int )eAccessKind.eAllInformation];
		// Read and written directly on the shared handler, so a value set through
		// SetAnnouceNoticed holds until a reply with an INFO LIST overwrites it.
		return wkData.m_annouceNoticed;
	}
	
	public void SetAnnouceNoticed(bool fl) {
		HomeMenu_NW_AllInformation wkData = (HomeMenu_NW_AllInformation)m_scrNetworkList[( int )eAccessKind.eAllInformation];
		wkData.m_annouceNoticed = fl;
	}
	// バナー情報
	public SAnnounceInfo[] GetBunnerInfoList() {
		HomeMenu_NW_AllInformation wkData = (HomeMenu_NW_AllInformation)m_scrNetworkList[( int )eAccessKind.eAllInformation];
		return wkData.GetBunnerInfo();
	}
	
	public string GetPointRankingURL()
	{
		HomeMenu_NW_AllInformation wkData = (HomeMenu_NW_AllInformation)m_scrNetworkList[( int )eAccessKind.eAllInformation];
		return wkData.GetPointRankingURL();
	}
	
	public string GetShinmituURL()
	{
		HomeMenu_NW_AllInformation wkData = (HomeMenu_NW_AllInformation)m_scrNetworkList[( int )eAccessKind.eAllInformation];
		return wkData.GetShinmituURL();
	}
	
	public OshimenParam GetOshimenParam()
	{
		HomeMenu_NW_AllInformation wkData = (HomeMenu_NW_AllInformation)m_scrNetworkList[( int )eAccessKind.eAllInformation];
		return wkData.GetOshimenParam();
	}
	
	public OshimenParam GetOshimenForTutorial()
	{
		// Unlike GetOshimenParam, this reads from the home-event handler, so it needs an
		// eHomeEventSimpleInfo access to have completed.
		HomeEventSimpleInfo_NW wkData = (HomeEventSimpleInfo_NW)m_scrNetworkList[( int )eAccessKind.eHomeEventSimpleInfo];
		return wkData.GetOshimenParam();
	}
	
	public int GetJankenInput()
	{
		HomeMenu_NW_AllInformation wkData = (HomeMenu_NW_AllInformation)m_scrNetworkList[( int )eAccessKind.eAllInformation];
		return wkData.GetJankenInput();
	}
	
	public string GetHomeMenuText() {
		HomeMenu_NW_AllInformation wkData = (HomeMenu_NW_AllInformation)m_scrNetworkList[( int )eAccessKind.eAllInformation];
		return wkData.GetHomeText();
	}
	
	public int GetHeartVotePatern() {
		HomeMenu_NW_AllInformation wkData = (HomeMenu_NW_AllInformation)m_scrNetworkList[( int )eAccessKind.eAllInformation];
		return wkData.m_isHeartVote;
	}

	public StLoginBonusInfo GetBonusInfo() {
		HomeMenu_NW_AllInformation wkData = (HomeMenu_NW_AllInformation)m_scrNetworkList[( int )eAccessKind.eAllInformation];
		return wkData.GetBonusInfo();
	}
	
	public ThemeItemData[] GetThemeInfo() {
		HomeMenu_NW_AllInformation wkData = (HomeMenu_NW_AllInformation)m_scrNetworkList[( int )eAccessKind.eAllInformation];
		return wkData.GetThemeInfo();
	}
	
	public string[] GetAseetAnnounceURL() {
		HomeMenu_NW_AllInformation wkData = (HomeMenu_NW_AllInformation)m_scrNetworkList[( int )eAccessKind.eAllInformation];
		return wkData.GetAssetAnnounceURL();
	}
	
	public bool GetAssetAnnouceNot() {
		HomeMenu_NW_AllInformation wkData = (HomeMenu_NW_AllInformation)m_scrNetworkList[( int )eAccessKind.eAllInformation];
		return wkData.m_assetAnnounceNotFlag;
	}
	
	public bool GetIsNeedAssetBundleDL() {
		HomeMenu_NW_AllInformation wkData = (HomeMenu_NW_AllInformation)m_scrNetworkList[( int )eAccessKind.eAllInformation];
		// Reflects only the last reply that carried ASSET_INFO.
		return wkData.m_isNeedAssetBundleDL;
	}
	
	public PromotionLoginBonusInfo[] GetPromotionLoginBonus() {
		HomeMenu_NW_AllInformation wkData = (HomeMenu_NW_AllInformation)m_scrNetworkList[( int )eAccessKind.eAllInformation];
		// Null before any all-information reply has been parsed; after that it is always an array,
		// possibly empty.
		return wkData.m_promotionLoginBonus;
	}
	
	public bool GetPromotionLoginBonusFlg() {
		HomeMenu_NW_AllInformation wkData = (HomeMenu_NW_AllInformation)m_scrNetworkList[( int )eAccessKind.eAllInformation];
		return wkData.m_promotionLoginBonusFlag;
	}

	public bool GetSelnezaExclamationMark() {
		HomeMenu_NW_AllInformation wkData = (HomeMenu_NW_AllInformation)m_scrNetworkList[( int )eAccessKind.eAllInformation];
		return wkData.GetSelnezaExclamationMark();
	}

	// モーションLIST取得
	public void RequestMotionLineList() {
		StartAccess( eAccessKind.eGetMotionLineList );
	}
	public HomeMenu_NW_GetMotionLineList Get_NW_MotionLineList() {
		// Returns the handler itself, so callers can poll IsRecieved before reading the list.
		return (HomeMenu_NW_GetMotionLineList)m_scrNetworkList[ ( int )eAccessKind.eGetMotionLineList ];
	}
	public bool GetShopmenuExclamationMark() {
		HomeMenu_NW_AllInformation wkData = (HomeMenu_NW_AllInformation)m_scrNetworkList[( int )eAccessKind.eAllInformation];
		return wkData.m_shopmenuBtnFlag;
	}

	#endregion
	
	#region member valiable
	private static HomeMenu_NW_Manager	g_srcInst	= null;	// singleton実態のハンドル
	
	private eAccessKind					m_eAccessKind_Now;		// アクセス中
	
	/// <summary>
	/// One handler per kind, created with the manager and reused for every request, so each one
	/// keeps its last result between accesses.
	/// </summary>
	private Network_NW_Base[] m_scrNetworkList = new Network_NW_Base[]
	{
		new GetUnitData_NW(),						// 押しメンバーユニット情報取得
		new Zukan_NW_GetSelectVoiceList(),          // 選択ボイスリスト取得
		new HomeMenu_NW_GetMotionLineList(),		//	トップシーンのモーション再生取得
		new HomeMenu_NW_AllInformation(),			// クライアントお知らせ情報
		new Kenin_NW(),								// 「添乗員」のIDの取得
		new ClientGetDefine_NW(),
		new HomeEventSimpleInfo_NW(),	// ホームイベント情報
	};
	#endregion member valiable
}
