/*
 * Request for the purchase history API. SetFormParam sends the API version, the page and func
 * names, the player's aol_id and the platform. Analysis turns the response's LIST array into
 * PurchaseHistoryInfo entries that GetInfo returns.
 */
using Network_NW;



//==================================================================================================================.
/// <summary>
///  購入履歴情報通信
/// </summary>
public class PurchaseHistory_NW_GetInfo : Network_NW_Base {
	
	//------------------------------------------------------------------------------------------------------------------.
	/// <summary>
	///  通信初期化
	/// </summary>
	private PurchaseHistoryInfo[] m_info;
	//==============================================================================.
	protected override void InitNetwork()
	{
		// API名設定.
		SetApiName( "purchase_history" );
	}

	/// <summary>
	/// Null until a response containing LIST has been parsed; a response without LIST leaves the
	/// previous array in place.
	/// </summary>
	public PurchaseHistoryInfo[] GetInfo()
	{
		return m_info;
	}
	
	//------------------------------------------------------------------------------------------------------------------.
	/// <summary>
	///  パラメータセット.
	/// </summary>
	//==============================================================================.
	protected override void SetFormParam()
	{
		AddField( "api_ver", "" + GameDefine.sc_iAPIVersion );
		AddField( "page", "shop" );
		AddField( "func", "purchase_history" );  
		AddField( "aol_id", GameStateManager.GetAolId() );
		AddField( "platform", GameDefine.GetPlatForm());
	}
	
	//------------------------------------------------------------------------------------------------------------------.
	/// <summary>
	///  結果解析.
	/// </summary>
	/// <param name="stData"> 
	/// 受け取ったデータ 
	/// </param>
	//==============================================================================.
	protected override void Analysis( stReceivedApiData stData )
	{
		// COUNT is read from the top-level object, so it has to be the main object before the loop
		// switches to each LIST entry.
		SetMainJsonObj (stData.jsonApiData);

		JSONObject listData = stData.jsonApiData.GetField ("LIST");
		if (listData == null)
			return;

		//情報数取得
		int count = GetInt("COUNT");
		
		//数分取る
		m_info = new PurchaseHistoryInfo[count];
		// Each LIST entry becomes the main JSON object in turn so GetInt and GetString read its
		// fields; the loop takes COUNT as the number of entries.
		for (int i = 0; i < count; i++)
		{
			PurchaseHistoryInfo historyInfo = new PurchaseHistoryInfo();
			SetMainJsonObj(listData[i]);
			
			historyInfo.m_stoneNum = GetInt("QUANTITY");
			historyInfo.m_date= GetString("DATETIME");
			historyInfo.m_money = GetInt("PRICE");
			historyInfo.m_spriteID = GetInt("IMAGE_ID");
			historyInfo.m_itemName = GetString("PRODUCT_NAME");
			historyInfo.m_currencyID = GetInt("CURRENCY_ID");
			m_info[i] = historyInfo;
		}
	}
}
