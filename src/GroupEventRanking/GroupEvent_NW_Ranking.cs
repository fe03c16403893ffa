/*
 * Requests one page of the interim ranking and parses the reply into an EventRankingInfo. SetPage
 * stores a zero-based page, which SetFormParam sends one-based as page_no. The reply's PAGE is
 * shifted back, so page 0 goes out as 1 and a PAGE of 1 comes back as iNowPage 0. The parsed
 * STATUS is also written to GameStateManager.g_theaterStatus.
 */
using UnityEngine;

/// <summary>
/// ランキング取得通信用
/// </summary>
public class GroupEvent_NW_Ranking : Network_NW_Base
{
	private int				m_iPage;		//ページ

	private EventRankingInfo m_sRankingInfo;

	//ランキング情報取得
	public EventRankingInfo GetRankInfo()
	{
		return m_sRankingInfo;
	}

	//! アピ名のセット
	protected override void InitNetwork()
	{
		SetApiName( "interim_report" );
	}

	//ページの設定
	public void SetPage( int page ){
		m_iPage = page;
	}

	//! パラメータのセット
	protected override void SetFormParam()
	{ 
		AddField("api_ver",	string.Empty + GameDefine.sc_iAPIVersion);
		AddField("page",	"theater");
		AddField("func",	"interim_report");
		AddField("aol_id",	GameStateManager.GetAolId());
		AddField("platform",GameDefine.GetPlatForm());
		AddField("page_no",m_iPage + 1);	//サーバーに送る検索する場所はページナンバー+1
	}
	
	//! サーバーから帰ってきて案配されたデータを解析
	protected override void Analysis( stReceivedApiData stData )
	{
		GameStateManager.g_theaterStatus = 0;
	}
	
	// 有効な情報をセットする
	protected override void AnalysisResPlugin( JSONObject stJsonObject )
	{
		// ランキング情報
		JSONObject root = stJsonObject.GetField( "GROUPEVENT" );
		SetMainJsonObj( root );
		GameStateManager.g_theaterStatus = GetInt( "STATUS" );

		m_sRankingInfo = new EventRankingInfo();
		m_sRankingInfo.iNowPage = GetInt( "PAGE" )-1;
		m_sRankingInfo.iPageMax = GetInt( "PAGE_MAX" );
		m_sRankingInfo.iPageNum = GetInt( "PAGE_NUM" );
		m_sRankingInfo.iCount = GetInt( "COUNT" );

		JSONObject list = root.GetField( "LIST" );

		// COUNT sizes the array and drives the loop, not the length of LIST, so LIST must hold at
		// least COUNT entries. A COUNT of 0 gives an empty list.
		m_sRankingInfo.asList = new EventRankingUserData[m_sRankingInfo.iCount];

		for (int i = 0; i < m_sRankingInfo.iCount; i++)
		{
			SetMainJsonObj( list[i] );
			m_sRankingInfo.asList[i].iRank = GetInt( "RANK" );
			m_sRankingInfo.asList[i].iMemberID = GetInt( "MEMBER_ID" );
			m_sRankingInfo.asList[i].iTheaterID = GetInt( "THEATER_ID" );
			m_sRankingInfo.asList[i].iAudience = GetInt( "AUDIENCE" );
			m_sRankingInfo.asList[i].iTeamID = GetInt( "TEAM_ID" );
			m_sRankingInfo.asList[i].iGroupID = GetInt( "GROUP_ID" );
		}

	}

}
