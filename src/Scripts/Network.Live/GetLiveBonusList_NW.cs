/*
 * Requests the bonus_list API for the current rhythm game and passes a LiveBonusInfo holding one
 * multiplier per variation to Select_NW_Manager.SetLiveBonusList. A separate plugin hook reads the
 * GROUPEVENT data into m_eventBonusValue.
 */
using UnityEngine;


public class GetLiveBonusList_NW : Network_NW_Base
{
	//=========================================================================
	//	Public.
	//=========================================================================
	public int	m_eventBonusValue;

	//=========================================================================
	//	Private.
	//=========================================================================
	#region ApiExec仮想関数.
	//-----------------------------------------------------
	/// オーバーライド.
	//-----------------------------------------------------
	/// 【通信】コンストラクタ時の初期化.
	protected override void InitNetwork() {}
	#endregion

	#region ApiExec仮想関数(通信関数).
	//-----------------------------------------------------
	/// オーバーライド（通信関数）.
	//-----------------------------------------------------
	/// 【通信】パラメータ設定.
	protected override void SetFormParam()
	{
		DebugPrint_Normal( "GetHelperList_NW : START" );
		AddField( "api_ver",	""+GameDefine.sc_iAPIVersion	, false );
		AddField( "page" ,		"kouen"				, false );
		AddField( "func" ,		"bonus_list"		, false );
		AddField( "aol_id",		GameStateManager.GetAolId() );
		AddField( "rhythm_game_id",	GameStateManager.g_LiveData.GameId );
	}

	/// 【通信】データ解析.
	protected override void Analysis( stReceivedApiData stData )
	{
		SetMainJsonObj( stData.jsonApiData );

		m_eventBonusValue = 0;

		LiveBonusInfo	info	= new LiveBonusInfo();
		JSONObject livestBonusList	= stData.jsonApiData.GetField("LST");
		// A missing LST still calls SetLiveBonusList, passing a fresh LiveBonusInfo whose
		// rhythmGameId and liveBonusData are left unset, so the manager's previous list is
		// replaced.
		if( livestBonusList == null )
		{
			Select_NW_Manager.GetInst().SetLiveBonusList( info );
			return;
		}

		// CNT is read from the root object before the loop moves the main object to list entries,
		// and it alone sets how many entries are read.
		int	numBonus	= GetInt( "CNT" );

		info.rhythmGameId	= GameStateManager.g_LiveData.GameId;
		info.liveBonusData	= new LiveBonusData[ numBonus ];

		for( int p=0; p<numBonus; p++ )
		{
			SetMainJsonObj( livestBonusList[p] );
			info.liveBonusData[ p ].variationId	= GetInt( "VID" );
			float mul = (float)GetFloat( "MUL" );
			// MUL is a percentage turned into a factor; for example, 150 gives 1.5 and 100 gives
			// 1.0.
			info.liveBonusData[ p ].keisu = mul / 100f;
		}
		Select_NW_Manager.GetInst().SetLiveBonusList( info );
	}

	/// 【通信】プラグイン系データを解析.
	protected override void AnalysisResPlugin(JSONObject stJsonObject)
	{
			JSONObject eventBonus		= stJsonObject.GetField("GROUPEVENT");
			// Uses JSONObject's implicit bool conversion. VALUE is read from the BOOST_VARIATION
			// object nested inside GROUPEVENT.
			if( eventBonus)
			{
				SetMainJsonObj( eventBonus );
				JSONObject eventBonusVariation = eventBonus.GetField("BOOST_VARIATION");
				SetMainJsonObj( eventBonusVariation );
				m_eventBonusValue = GetInt( "VALUE" );
			}
	}

	#endregion
}
