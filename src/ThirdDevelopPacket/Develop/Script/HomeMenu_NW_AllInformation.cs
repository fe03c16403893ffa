/*
 * Requests the home_all_information API and unpacks the reply into fields that the home screen
 * reads through HomeMenu_NW_Manager. Analysis walks the top-level sections MISSION, INFO,
 * SIMPLE_INFO, LOGBO and ASSET_INFO, and AnalysisResPlugin walks GROUPEVENT, PROMOTION, DIALOG and
 * NOTICE. Every GetInt, GetString or GetBool reads from the object last passed to SetMainJsonObj,
 * so each section points it at its own object first. Some values also go straight into
 * GameStateManager statics and PlayerPrefs. Analysis resets the promotion, shop-menu and
 * gacha-mark fields that AnalysisResPlugin fills, so those values only survive if
 * AnalysisResPlugin runs after Analysis.
 */
using UnityEngine;

public class HomeMenu_NW_AllInformation : Network_NW_Base {
	
	#region Delegate Function
	protected override void InitNetwork() {
		SetApiName( "home_all_information" );
	}
	
	protected override void SetFormParam() {
		DebugPrint_Normal("HomeMenu_NW_AllInformation : START");
		AddField("api_ver"		, "" + GameDefine.sc_iAPIVersion		, false );
		AddField("page"	    	, "event" 								, false );
		AddField("func"		    , "home_all_information"				, false );
		AddField("aol_id"		, GameStateManager.GetAolId()				);
	}
	
	protected override void Analysis(stReceivedApiData stData) {
		// Both flags are cleared on every response, so a reply without a NOTICE or GACHA section
		// reads false instead of carrying over the previous value.
		m_shopmenuBtnFlag = false;
		m_SelnezaExclamationMark = false;
		SetMainJsonObj(stData.jsonApiData);
		JSONObject studyGoodsObj = stData.jsonApiData.GetField( "MISSION" ); //「勉強グッズマーケット」情報
		if (null != studyGoodsObj) {
			SetMainJsonObj(studyGoodsObj);
			JSONObject wkMeishiItemData = studyGoodsObj.GetField( "LIST" );
			SetMainJsonObj(wkMeishiItemData);
			// TITLE is read from the LIST object, which was set last, not from MISSION itself; a
			// missing key gives an empty theme string.
			GameStateManager.g_nextThemeString = (IsExistKey("TITLE")) ? GetString("TITLE") : string.Empty;
		}
		
		JSONObject infoObj = stData.jsonApiData.GetField("INFO"); // クライアントお知らせWEBVIEW情報
		if (null != infoObj) {
			SetMainJsonObj(infoObj);
			
			// 会員様コミュニティ情報
			bool communityFlag = (GetInt("CLIENT_BBS_BUTTON_DISP") == 1) ? true : false;
			string communityUrl = GetString("CLIENT_BBS_URL");
			
			if(string.IsNullOrEmpty(communityUrl) == false)
			{
				// Placeholders are replaced only when both tokens are present; a URL with just one
				// of them is stored as received. Example: "?id=__AOL_ID__&sid=__SESSION_ID__"
				// becomes "?id=<aol id>&sid=<session id>".
				if( communityUrl.IndexOf("__AOL_ID__") >= 0 && communityUrl.IndexOf("__SESSION_ID__") >= 0)
				{
					communityUrl = communityUrl.Replace("__AOL_ID__",GameStateManager.GetAolId().ToString());
					communityUrl = communityUrl.Replace("__SESSION_ID__",System_GlobalValue.GetNetworkInfo().iSessionID.ToString());
				}
			}

			GameStateManager.g_communityUrl = communityUrl;
			GameStateManager.g_isCommunity = communityFlag;
			
			JSONObject wkField = infoObj.GetField( "LIST" );//お知らせ情報			
			if (null != wkField) {
				// These keys come from the INFO object, because the current object only moves to
				// list entries inside the loop below. The array is sized from COUNT, not from the
				// LIST length, and LIST is indexed up to COUNT - 1; when LIST is absent
				// m_announceInfo keeps its earlier array.
				m_homeMenuText = GetString("MARQUEE_TEXT") ;
				m_JankenInput = GetInt("JANKEN_INTERRUPT");
				m_isHeartVote = GetInt("IS_REQHOUR");
				int rank =  GetInt("COUNT");
				m_announceInfo = new SAnnounceWebViewInfo[rank];
				m_annouceNoticed = GetBool("IS_NOTICED");
				for( int i=0; i<rank; i++ ){
					SAnnounceWebViewInfo tmp = new SAnnounceWebViewInfo();	
					SetMainJsonObj( wkField[ i ] );
					tmp.m_linkPass = GetString("SCENE_PATH");
					tmp.m_flg	   = GetInt("DISP_FLAG");
					m_announceInfo[ i ] = tmp;
				}
			}
		}
		
		JSONObject simpleInfoObj = stData.jsonApiData.GetField("SIMPLE_INFO"); // クライアントお知らせ情報
		if (null != simpleInfoObj) {
			// Each section resets the current object first, because the previous section's loop
			// left it on that section's last list entry.
			SetMainJsonObj(simpleInfoObj);
			JSONObject wkField = simpleInfoObj.GetField( "LIST" ); // お知らせ情報			
			if (null != wkField) {
				int rank =  GetInt("COUNT");
				m_pointRankingURL = GetString( "MEMBER_RANKING_PATH" );
				m_shinmituURL = GetString( "FRIENDSHIP_URL" );
				m_oshimenParam.Set(GetInt("MEMBER_ID"), 
					               GetInt("PHOTO_ID"), 
					               GetInt("VARIATION_ID"), 
					               GetInt("ACCESSORY_ID"), 
					               GetInt("BACKGROUND_IMAGE_ID"));
				// The same member, variation and accessory ids passed to m_oshimenParam are also
				// copied into GameStateManager's g_3D fields.
				GameStateManager.g_3DMember = GetInt("MEMBER_ID");
				GameStateManager.g_3DVariation = GetInt("VARIATION_ID");
				GameStateManager.g_3DAccessory = GetInt("ACCESSORY_ID");
				m_announceSimpleInfo = new SAnnounceInfo[rank];
				for( int i=0; i<rank; i++ ){
					SAnnounceInfo tmp = new SAnnounceInfo();	
					SetMainJsonObj( wkField[ i ] );
					tmp.m_imagePass = GetString("IMAGE_PATH");
					tmp.m_linkPass  = GetString("SCENE_PATH");
					m_announceSimpleInfo[ i ] = tmp;
				}
			}
		}
		
		// ログインボナス情報
		JSONObject bbsObj = stData.jsonApiData.GetField("LOGBO");
		if (null != bbsObj) {
			SetMainJsonObj(bbsObj);
			m_bonusInfo.m_presentNum = GetInt("MAIL_COUNT");
			m_bonusInfo.m_friendNum  = GetInt("FRIEND_REQUEST");
			m_bonusInfo.m_mailDontRead  = GetInt("MAIL_READED");
			m_bonusInfo.m_mailDontReadMark  = GetInt("MAIL_READED_ALL");
			m_bonusInfo.m_missionAppear  = GetInt("MISSION_APPEAR");
		}
		
		// AssetBundle情報
		if(m_assetAnnounceURL != null)
		{
			// Cleared on every response, so GetAssetAnnounceURL returns null unless this reply
			// carries a non-empty ASSET_INFO LIST.
			m_assetAnnounceURL = null;
		}
		
		JSONObject stAssetAnnounceInfo = stData.jsonApiData.GetField("ASSET_INFO");// アセットお知らせ情報
		if (false == JsonNullCheak(stAssetAnnounceInfo)) {
			SetMainJsonObj(stAssetAnnounceInfo);
			
			m_assetAnnounceNotFlag = GetInt("IS_NOTICED_FLG") == 1;						// 既読フラグ（0：未読、1：既読済）
			
			JSONObject wkField = stAssetAnnounceInfo.GetField( "LIST" );// 画像配列			
			if (false == JsonNullCheak(wkField)) {
				// Unlike INFO and SIMPLE_INFO, this list is sized from its real element count, not
				// from a COUNT key.
				int rank =  wkField.Count;
				
				m_assetAnnounceURL = new string[rank];
				for( int i=0; i<rank; i++ ) {
					SetMainJsonObj( wkField[ i ] );
					m_assetAnnounceURL[i] = GetString("IMAGE_PATH");
				}
				
			}
			// AssetBundleだけが古い可能性があるため、
			// (1)以前に取得した時刻
			// (2)VERSION（今新しい時刻）
			// を使って比較する
			int assetBundleTimestamp = GetInt("VERSION");
			// With nothing stored, the default -1 makes any non-negative VERSION count as newer.
			// Example: stored 100 and VERSION 120 give true and store 120; a later reply with 120
			// gives false. Without ASSET_INFO, m_isNeedAssetBundleDL keeps its previous value.
			int timestamp = PlayerPrefs.GetInt(PlayerPrefsDefine.KEY_ASSET_HEADER_TIMESTAMP, -1);
			// 初めて取る場合は-1
			
			m_isNeedAssetBundleDL = (assetBundleTimestamp > timestamp);
			if(m_isNeedAssetBundleDL == true)
			{
				// AssetBundleが古い
				// 保存すると同時にグループ変更の初回にもする
				
				PlayerPrefs.SetInt(PlayerPrefsDefine.KEY_ASSET_HEADER_TIMESTAMP, assetBundleTimestamp);
				PlayerPrefs.SetInt(PlayerPrefsDefine.KEY_GROUP_CHANGE, 0);
			}
		}
		
		// プロモーション情報
		if (m_promotionLoginBonus != null) {
			m_promotionLoginBonus = null;
		}
		// An empty array rather than null, so callers can read Length even when PROMOTION has no
		// list; AnalysisResPlugin replaces it when LOGBO_LIST is present.
		m_promotionLoginBonus = new PromotionLoginBonusInfo[0];
		m_promotionLoginBonusFlag = false;
	}
	
	protected override void AnalysisResPlugin(JSONObject stJsonObject) {
		// グループイベント情報
		{
			JSONObject stGroupEventInfo = stJsonObject.GetField( "GROUPEVENT" ); //「グループイベント」情報
			// Tests the JSONObject through its bool conversion rather than comparing it with null.
			if (stGroupEventInfo) 
			{
				SetMainJsonObj(stGroupEventInfo);
				GameStateManager.g_PreTheaterFlag = (GetInt("PRERELEASE_FLG") == 1) ? true : false;
				GameStateManager.g_theaterStatus = GetInt ("STATUS");
			}
		}
		
		// プロモーション情報
		JSONObject infoPromotionObj = stJsonObject.GetField("PROMOTION"); // プロモーション情報
		if (infoPromotionObj != null) {
			JSONObject Field = infoPromotionObj.GetField("LOGBO_LIST"); 		// ログインボーナス配列
			if (false == JsonNullCheak(Field)) {	
				int rank =  Field.Count;
				
				m_promotionLoginBonus = new PromotionLoginBonusInfo[rank];
				for( int i=0; i<rank; i++ ) {
					SetMainJsonObj( Field[ i ] );
					// Values are written straight into the array elements, read from the entry
					// that was set just above.
					m_promotionLoginBonus[i].m_imagePath     = GetString("IMAGE_PATH");				// 画像のURL
					m_promotionLoginBonus[i].m_LoginCount    = GetInt("LOGIN_BONUS_COUNT");			// ログインボーナス日数
					m_promotionLoginBonus[i].m_maxLogin      = GetInt("MAX_LOGIN_BONUS_COUNT");		// ログインボーナス最大日数
					m_promotionLoginBonus[i].m_type          = GetInt("TYPE");						// 配列の添え字
					m_promotionLoginBonus[i].m_viewFlg       = (GetInt("RECEIVED_FLG") == 1);		// 既読フラグ（0:未読、1既読）
					
					// The flag becomes true once any entry has RECEIVED_FLG 1 and never returns to
					// false in this loop; Analysis starts it at false.
					if (GetInt("RECEIVED_FLG") == 1) {
						m_promotionLoginBonusFlag = true;
					}
				}
			}
			
			JSONObject stStudyGacha = infoPromotionObj.GetField("GACHA");// 教科書ガチャ
			if (false == JsonNullCheak(stStudyGacha)) {
				SetMainJsonObj(stStudyGacha);
				m_SelnezaExclamationMark = (GetInt("NOTICE_FLG") == 1);// OFF = 0 ON = 1
			}
		}
		
		// Without DIALOG, m_themeItem keeps whatever an earlier reply left, which starts as null.
		if (false == Util_JSON.IsNull(stJsonObject.GetField("DIALOG"))){
			//テーマ配列の取得
			m_themeItem = Dialog_NW_Analysis.GetInst().AnalysisDialog(stJsonObject.GetField("DIALOG"));
		}
		
		if (false == Util_JSON.IsNull(stJsonObject.GetField("NOTICE"))){
			//添乗員ボタン表示可否
			SetMainJsonObj(stJsonObject.GetField("NOTICE"));
			m_shopmenuBtnFlag = GetBool("IS_SHOPMENU");
		}
	}
	#endregion Delegate Function
	
	#region getter
	/// <summary>
	/// The analysers assign new arrays instead of editing old ones, so an array returned here keeps
	/// its contents after later responses.
	/// </summary>
	public SAnnounceWebViewInfo[] GetAnnounceInfo() {
		return m_announceInfo;
	}
	
	public int GetJankenInput() {
		return m_JankenInput;
	}
	
	public string GetHomeText() {
		return m_homeMenuText;
	}
	
	public SAnnounceInfo[] GetBunnerInfo() {
		return m_announceSimpleInfo;
	}
	
	public string GetPointRankingURL() {
		return m_pointRankingURL;
	}
	
	public string GetShinmituURL() {
		return m_shinmituURL;
	}	
	
	public OshimenParam GetOshimenParam() {
		return m_oshimenParam;
	}
	
	public StLoginBonusInfo GetBonusInfo() {
		return m_bonusInfo;
	}
	
	public ThemeItemData[] GetThemeInfo() {
		return m_themeItem;
	}
	
	/// <summary>
	/// Set only when ASSET_INFO is present, and false until the first such reply.
	/// </summary>
	public bool m_isNeedAssetBundleDL
	{
		get; private set;
	}

	public string[] GetAssetAnnounceURL() {
		return m_assetAnnounceURL;
	}
	
	public PromotionLoginBonusInfo[] GetPromotionLoginBonus() {
		return m_promotionLoginBonus;
	}
	
	public bool GetSelnezaExclamationMark() {
		return m_SelnezaExclamationMark;
	}
	
	/// <summary>
	/// Treats a null reference as empty, and also any value whose text is empty or "null" after
	/// brackets, newlines and tabs are removed. Example: "[]" becomes "" and "[null]" becomes
	/// "null", both true; "[{...}]" keeps its braces and gives false.
	/// </summary>
	public bool JsonNullCheak(JSONObject json)
	{
		if(json == null)
		{
			return true;
			
		}
		
		string wk_a = json.ToString();
		wk_a = wk_a.Replace("[","");
		wk_a = wk_a.Replace("]","");
		wk_a = wk_a.Replace("\n","");
		wk_a = wk_a.Replace("\t","");
		
		if(wk_a == "null" || wk_a == string.Empty)
		{
			return true;
		}
		else
		{
			return false;
		}
	}
	#endregion getter
	
	#region member valiable
	public string	 m_homeMenuText = string.Empty;
	
	public int		 m_JankenInput;			// あいこ時の演出指示	0：演出なし　1：演出あり
	
	public int		 m_isHeartVote;			// ハート投票をする時間	0：する　1：しない
	public bool		 m_annouceNoticed;
	public SAnnounceWebViewInfo[]		m_announceInfo;		// インフォメーションボタンのWEBVIEW用
	public SAnnounceInfo[]				m_announceSimpleInfo;// インフォメーションボタンのシンプル処理用
	public string	 m_pointRankingURL = string.Empty;	// ポイントランキングのURL
	public string 	 m_shinmituURL = string.Empty;		// 親密度のURL
	/// <summary>
	/// Updated through Set only when SIMPLE_INFO contains a LIST.
	/// </summary>
	private OshimenParam m_oshimenParam = new OshimenParam();
	private StLoginBonusInfo m_bonusInfo;				// 各メニュー通知数

	private ThemeItemData[] m_themeItem = null;			// テーマ配列
	
	/// <summary>
	/// Starts true and is replaced only when ASSET_INFO is present; it is true when IS_NOTICED_FLG
	/// was 1.
	/// </summary>
	public bool				m_assetAnnounceNotFlag = true;		// ダウンロード実感処理しなくて良いのか
	public string[]			m_assetAnnounceURL;			// ダウンロード予定AssetBundle
	public PromotionLoginBonusInfo[] m_promotionLoginBonus;
	/// <summary>
	/// The initial true is overwritten with false by every Analysis call before any promotion entry
	/// is parsed.
	/// </summary>
	public bool				m_promotionLoginBonusFlag = true;
	public bool				m_SelnezaExclamationMark;
	public bool				m_shopmenuBtnFlag;
	#endregion member valiable
}
