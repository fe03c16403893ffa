/*
 * Fetches the favourite member's display settings (member, photo, variation, accessory and
 * background image IDs) into a single OshimenParam. It also reads the group event status from the
 * plugin section of the response. GetOshimenParam returns that same object, which Set overwrites
 * on each response.
 */
using UnityEngine;

public class HomeEventSimpleInfo_NW : Network_NW_Base {

	public SAnnounceInfo[] m_announceInfo;
	public string m_pointRankingURL = string.Empty;
	public string m_shinmituURL = string.Empty;

	/// <summary>
	/// Created once with the component and reused, so callers holding it see later updates.
	/// </summary>
	private OshimenParam m_oshimenParam = new OshimenParam();

	public SAnnounceInfo[] GetBunnerInfo () {
		return m_announceInfo;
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
	
	protected override void InitNetwork()
	{
		SetApiName("home_event_simple_info");
	}
	
	protected override void SetFormParam()
	{
		DebugPrint_Normal("home_event_simple_info : START");
		AddField("api_ver",""+GameDefine.sc_iAPIVersion);
		
		AddField("page","event");
		AddField("func","home_event_simple_info");

		//必要な情報
		AddField("aol_id", GameStateManager.GetAolId());
	}
	
	protected override void Analysis( stReceivedApiData stData )
	{
		//jsonObjectを利用可能にする
		SetMainJsonObj(stData.jsonApiData);

		//取得したデータ保存
		m_oshimenParam.Set(GetInt("MEMBER_ID")
		                   ,GetInt("PHOTO_ID")
		                   ,GetInt("VARIATION_ID")
		                   ,GetInt("ACCESSORY_ID")
		                   ,GetInt("BACKGROUND_IMAGE_ID"));
	}

	protected override void AnalysisResPlugin( JSONObject stJsonObject )
	{
		JSONObject stPluginJsonObject = stJsonObject.GetField( "GROUPEVENT" );					//!< 結果本体
		// When the response has no GROUPEVENT section, g_theaterStatus is left unchanged.
		if (stPluginJsonObject)
		{
			SetMainJsonObj(stPluginJsonObject);
			
			GameStateManager.g_theaterStatus = GetInt("STATUS");
		}
	}
}
