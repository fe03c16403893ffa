/*
 * Requests theater detail data using only the common fields, and parses the GROUPEVENT reply into
 * a TheaterDatailData. That holds the player's own rank, handle, audience and comment, the entry
 * counts, two links and an admin flag, plus one TheaterDatailInfo per listed member. The member
 * array is also handed to GameStateManager.g_theaterDetailInfo. Analysis sets
 * GameStateManager.g_theaterStatus to 0, and the parsing step sets it from STATUS.
 */
using UnityEngine;

/// <summary>
/// 劇場情報取得通信用
/// </summary>
public class GroupEvent_NW_TheaterDetail : Network_NW_Base
{
	private TheaterDatailData	m_theaterData;		//受信情報
	
	//! アピ名のセット
	protected override void InitNetwork()
	{
		SetApiName("theater_enter");
	}

	//受信データ取得
	public TheaterDatailData GetTheaterDetailData(){
		return m_theaterData;
	}
	
	//! パラメータのセット
	protected override void SetFormParam()
	{ 
		AddField("api_ver",	string.Empty + GameDefine.sc_iAPIVersion);
		AddField("page",	"theater");
		AddField("func",	"theater_detail");
		AddField("aol_id",	GameStateManager.GetAolId());
		AddField("platform",GameDefine.GetPlatForm());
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
		SetMainJsonObj( root );
		
		// A new value per reply, so nothing carries over from the previous one.
		m_theaterData = new TheaterDatailData();
		GameStateManager.g_theaterStatus = GetInt( "STATUS" );
		m_theaterData.m_memberId = GetInt( "MEMBER_ID" );					//推しメンのID
		m_theaterData.m_result = ( E_THEATER_DATAIL_RESULT )GetInt( "RESULT" );	//劇場参加状況 
		m_theaterData.m_theaterId = GetInt( "THEATER_ID" );					//劇場ID
		m_theaterData.m_totalAudience = GetInt( "TOTAL_AUDIENCE" ); 		//劇場開始時人数
		m_theaterData.m_myRank = GetInt( "MY_RANK" );						//自分の順位
		m_theaterData.m_myHandle = GetString( "MY_HANDLE" );				//自分のハンドルネーム
		m_theaterData.m_myAudience = GetInt( "MY_AUDIENCE" );				//自分の動員数 
		m_theaterData.m_myComment = GetString( "MY_SHOUT" ); 				//自分が投稿したコメント
		m_theaterData.m_entryMax = GetInt( "ENTRY_MAX" );  					//最大参戦人数 
		m_theaterData.m_entryNum = GetInt( "ENTRY_NUM" );  					//現在参戦人数
		m_theaterData.m_teamId = GetInt( "TEAM_ID" );						//チームID
		m_theaterData.m_url = GetString( "URL" );							//HowToページのURL
		m_theaterData.m_reffrenceUrl = GetString( "HOW_TO_URL" );							//リファレンスページのURL
		// Only an ADMIN_FLG of exactly 1 sets the flag; 0, 2 or any other value leave it false.
		// Each entry's ADMIN below follows the same rule.
		m_theaterData.m_admini = ( GetInt( "ADMIN_FLG" ) == 1 ) ? true : false;	//管理者か（真で抜刀ボタン）


		//劇場情報リストを作成
		JSONObject jsonList = root.GetField( "LIST" );
		int num = GetInt( "COUNT" );
		// COUNT sizes the array and drives the loop, so LIST needs at least COUNT entries. A COUNT
		// of 0 gives an empty array.
		m_theaterData.m_infoList = new TheaterDatailInfo[num];
		for ( int i = 0; i < num; i++ ){
			SetMainJsonObj( jsonList[i] );
			m_theaterData.m_infoList[i].m_rank = GetInt( "RANK" );				//順位
			m_theaterData.m_infoList[i].m_handle = GetString( "HANDLE" );		//ハンドルネーム
			m_theaterData.m_infoList[i].m_audience = GetInt( "AUDIENCE" );		//動員数
			m_theaterData.m_infoList[i].m_shout = GetString( "SHOUT" ); 		//シャウト内容
			m_theaterData.m_infoList[i].m_aolId = GetInt( "AOL_ID" ); 			//挙げるAOLのID
			m_theaterData.m_infoList[i].m_admini = ( GetInt( "ADMIN" ) == 1 ) ? true : false;	//管理者か

			//プロフィール詳細を投稿で記憶しておく
			GameStateManager.g_theaterDetailInfo = m_theaterData.m_infoList;
		}
	}
}
