/*
 * Network module that sends the unit, user id, rhythm game id and score to the ranking page and
 * stores the reply in GameStateManager.g_memberPointData. The base class calls SetFormParam to
 * build the form and Analysis with the received JSON. Analysis replaces the global object before
 * reading, so older data is dropped even when the reply reports state 3.
 */
using UnityEngine;

//=============================================================
//	メンバーポイント取得
//=============================================================
public class MemberRanking_NW : Network_NW_Base
{


	//=============================================================
	// override
	//=============================================================
	// 通信モジュール初期化
	protected override void InitNetwork()
	{
	}

	// 送信用フォームに渡すデータをセット
	protected override void SetFormParam()
	{
		DebugPrint_Normal( "MemberRanking_NW_Manager : START" );

		// 情報をセット
		AddField("api_ver",	string.Empty + GameDefine.sc_iAPIVersion);
		AddField("page",	"ranking");
		AddField("func",	"member_ranking");

		// 今回参加している人のユニットID
		AddField("unit_id", GameStateManager.GetInputUnitId(1));

		// アイオブＩＤ
		AddField("aol_id", GameStateManager.GetAolId());

		// ゲームデータ
		AddField("rhythm_game_id",	GameStateManager.g_LiveData.GameId);
		// Reads the static score at the moment the form is built.
		AddField("score", ScoreControl.m_score);

		return;
	}

	// 受信内容を解析
	protected override void Analysis( stReceivedApiData stData )
	{
		// jsonを取得し、メインのパーサーに登録
		SetMainJsonObj( stData.jsonApiData );
		int iRankMydataNum = 0 ;
		JSONObject RankMydataObj ;

        MEMBER_POINT_DATA resultData;
        resultData = new MEMBER_POINT_DATA();
        // Assigned before parsing, so readers see a new object whose fields keep their defaults if
        // parsing returns early.
        GameStateManager.g_memberPointData = resultData;

        GameStateManager.g_memberPointData.state = GetInt("STATE");
		// State 3 returns at once, leaving url, point and unitPointList at their defaults.
		if( GameStateManager.g_memberPointData.state == 3 )
		{
			// 開催していないかく
			DebugPrint_Normal( "MemberRanking_NW : 正常終了(未開催)" );
			return;
		}
		GameStateManager.g_memberPointData.url						= GetString("URL" );
		GameStateManager.g_memberPointData.point					= GetInt("POINT" );
		iRankMydataNum												= GetInt("COUNT");
		// LIST is read from the top-level JSON directly, because SetMainJsonObj is switched to
		// each entry inside the loop.
		RankMydataObj = stData.jsonApiData.GetField("LIST");
		if(0 < iRankMydataNum )
		{
			// COUNT sets the array size, so LIST must hold at least COUNT entries.
			GameStateManager.g_memberPointData.unitPointList = new UNIT_POINT_DATA[iRankMydataNum];
			
			// いるデータの数だけ、取得する
			for( int i=0; i<iRankMydataNum; i++ )
			{
				// Points the parser at entry i so the following getters read that entry's fields;
				// afterwards it stays on the last entry.
				SetMainJsonObj( RankMydataObj[i] );
				GameStateManager.g_memberPointData.unitPointList[i].memberId		= GetInt("MEMBER_ID" );
				GameStateManager.g_memberPointData.unitPointList[i].myScore			= GetInt("MEMBER_POINT" );
				GameStateManager.g_memberPointData.unitPointList[i].chanceBounus	= GetInt("CHANCE_BOUNUS" );
				GameStateManager.g_memberPointData.unitPointList[i].centerBounus	= GetInt("CENTER_BONUS" );
				GameStateManager.g_memberPointData.unitPointList[i].memberUrl		= GetString("MEMBER_URL" );
			}
		}
		else
		{
			// A COUNT of zero or less leaves the list null, so readers must check for null.
			GameStateManager.g_memberPointData.unitPointList = null;
		}
		DebugPrint_Normal( "MemberRanking_NW : 正常終了" );
	}
}
