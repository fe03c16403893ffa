/*
 * Sends a request to leave the theater whose ID was set through SetId, and keeps the reply's
 * RESULT as an E_GROUPEVENT_OUT_RESULT. Analysis sets GameStateManager.g_theaterStatus to 0. The
 * plugin step sets it from STATUS when a GROUPEVENT object is present.
 */
using UnityEngine;

/// <summary>
/// 劇場離脱通信用
/// </summary>
public class GroupEvent_NW_OutEvent : Network_NW_Base
{
	private int m_id				= 0;							//離脱する劇場ID
	/// <summary>
	/// Holds e_NONE until a reply with GROUPEVENT arrives; replies without one keep the previous
	/// value.
	/// </summary>
	private E_GROUPEVENT_OUT_RESULT	m_result = E_GROUPEVENT_OUT_RESULT.e_NONE;		//結果
	
	//! アピ名のセット
	protected override void InitNetwork()
	{
		SetApiName("theater_leave");
	}
	
	//劇場IDのセット
	public void SetId( int id )
	{
		m_id = id;
	}
	
	//リザルトの取得
	public E_GROUPEVENT_OUT_RESULT GetResult( )
	{
		return m_result;
	}
	
	//! パラメータのセット
	protected override void SetFormParam()
	{ 
		AddField("api_ver",	string.Empty + GameDefine.sc_iAPIVersion);
		AddField("page",	"theater");
		AddField("func",	"theater_leave");
		AddField("aol_id",	GameStateManager.GetAolId());
		AddField("platform",GameDefine.GetPlatForm());
		AddField("theater_id",	m_id );
	}
	
	//! サーバーから帰ってきて案配されたデータを解析
	protected override void Analysis(stReceivedApiData stData)
	{
		SetMainJsonObj( stData.jsonApiData );
		
		GameStateManager.g_theaterStatus = 0;
	}
	
	//有効な情報をセットする
	protected override void AnalysisResPlugin( JSONObject stJsonObject )
	{
		JSONObject root = stJsonObject.GetField( "GROUPEVENT" );
		if( root ){
			SetMainJsonObj( root );
			GameStateManager.g_theaterStatus = GetInt( "STATUS" );
			m_result = ( E_GROUPEVENT_OUT_RESULT )GetInt( "RESULT" );		//イベント離脱結果
		}
	}
}
