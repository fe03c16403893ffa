/*
 * Sends member IDs to the theater_member_leave API and keeps the reply's RESULT as an int.
 * SetMember must run before the request, since the form reads m_member's length.
 */
using UnityEngine;

/// <summary>
/// 抜刀通信用
/// </summary>
public class GroupEvent_NW_Kick : Network_NW_Base
{
	public int[]	m_member;		//追い出すメンバーのAOL_ID
	public int		m_result = 0;		//抜刀結果

	//! アピ名のセット
	protected override void InitNetwork()
	{
		SetApiName("theater_member_leave");
	}

	//! パラメータのセット 
	protected override void SetFormParam()
	{ 
		AddField( "api_ver",	string.Empty + GameDefine.sc_iAPIVersion );
		AddField( "page",		"theater" );
		AddField( "func",		"theater_member_leave" );
		AddField( "aol_id",		GameStateManager.GetAolId() );
		AddField( "platform",	GameDefine.GetPlatForm() );
		// Exactly seven leave_aol_id fields are sent. For example, members {12, 34} give
		// leave_aol_id1=12, leave_aol_id2=34 and -1 for slots 3 to 7. Entries past the seventh are
		// not sent.
		for( int i = 0; i < 7; i++ ){
			if( i < m_member.Length ){
				AddField( "leave_aol_id" + (i + 1).ToString(), m_member[i] );
			} else {
				AddField( "leave_aol_id" + (i + 1).ToString(), -1 );
			}
		}
	}
	
	//! サーバーから帰ってきて案配されたデータを解析
	protected override void Analysis(stReceivedApiData stData)
	{
		SetMainJsonObj( stData.jsonApiData );
	}

	//リストのセット
	public void SetMember( int[] member){
		m_member = member;
	}
	
	//有効な情報をセットする
	protected override void AnalysisResPlugin( JSONObject stJsonObject )
	{
		JSONObject root = stJsonObject.GetField( "GROUPEVENT" );
		SetMainJsonObj( root );
		if( root ){
			SetMainJsonObj( root );
			GameStateManager.g_theaterStatus = GetInt( "STATUS" );
			m_result = GetInt( "RESULT" );
		}
	}
}
