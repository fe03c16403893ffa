/*
 * Fetches the theater list for the group event. The filter type and theater ID set beforehand go
 * out with each request and stay set for later ones. The reply's GROUPEVENT object is parsed into
 * a TheaterData with one TheaterInfo per listed entry. A reply without GROUPEVENT keeps the data
 * from the previous one.
 */
using UnityEngine;

/// <summary>
/// 劇場一覧取得通信
/// </summary>
public class GroupEvent_NW_GetList : Network_NW_Base
{
	private E_GROUPEVENT_TYPE	m_type = E_GROUPEVENT_TYPE.e_ENTRY;		//表示タイプ
	/// <summary>
	/// 0 until SetFilterID is called; sent as theater_id on every list request.
	/// </summary>
	private int					m_theater_id	= 0;					//劇場ID
	private TheaterData			m_theaterData;		//受信情報
	
	//! アピ名のセット
	protected override void InitNetwork()
	{
		SetApiName("theater_list");
	}
	
	public void SetFilterType( E_GROUPEVENT_TYPE type )
	{
		m_type	= type;			// 現在のフィルターを設定
	}

	public void SetFilterID( int id ){
		m_theater_id	= id;			// 現在のフィルターを設定
	}
	public int GetFilterID(){
		return m_theater_id;
	}

	//受信データ取得
	public TheaterData GetTheaterData(){
		return m_theaterData;
	}

	//! パラメータのセット
	protected override void SetFormParam()
	{ 
		AddField("api_ver",	string.Empty + GameDefine.sc_iAPIVersion);
		AddField("page",	"theater");
		AddField("func",	"theater_list");
		AddField("aol_id",	GameStateManager.GetAolId());
		AddField("platform",GameDefine.GetPlatForm());
		AddField("type",	( int )m_type );
		AddField("theater_id",	m_theater_id);
	}
	
	//! サーバーから帰ってきて案配されたデータを解析
	protected override void Analysis(stReceivedApiData stData)
	{
		GameStateManager.g_theaterStatus = 0;
	}

	//有効な情報をセットする
	protected override void AnalysisResPlugin( JSONObject stJsonObject )
	{
		JSONObject root = stJsonObject.GetField( "GROUPEVENT" );
		if( root ){
			SetMainJsonObj( root );
			m_theaterData = new TheaterData();

			GameStateManager.g_theaterStatus = GetInt( "STATUS" );
			m_theaterData.m_oshimenId = GetInt( "MEMBER_ID" );					//推しメンのID
			m_theaterData.m_result = ( E_THEATER_RESULT )GetInt( "RESULT" );	//劇場参加状況 
			m_theaterData.m_imagePath = GetString( "IMAGE_PATH" );				//画像をロードするパス
			m_theaterData.m_teamId = GetInt( "TEAM_ID" );						//チームID
			m_theaterData.m_url = GetString( "URL" );							//HowToページのURL

			//劇場情報リストを作成
			JSONObject jsonList = root.GetField( "LIST" );
			// COUNT sizes the array, so LIST needs at least COUNT entries.
			int num = GetInt( "COUNT" );
			m_theaterData.m_theaterList = new TheaterInfo[num];

			// TheaterInfo is a struct, so the element assignments write into the array in place.
			// Every entry copies the team ID from the top level of the reply.
			for ( int i = 0; i < num; i++ ){
				SetMainJsonObj( jsonList[i] );
				m_theaterData.m_theaterList[i].m_theaterId = GetInt( "THEATER_ID" );			//劇場ID
				m_theaterData.m_theaterList[i].m_audience = GetInt( "AUDIENCE" );				//動員数
				m_theaterData.m_theaterList[i].m_entryMax = GetInt( "ENTRY_MAX" );				//最大参戦人数 
				m_theaterData.m_theaterList[i].m_entryNum = GetInt( "ENTRY_NUM" );				//現在参戦人数
				m_theaterData.m_theaterList[i].m_teamId = m_theaterData.m_teamId;				//チームID
			}
		}
	}
}
