using UnityEngine;

//*************************************************************************************
//
//LP回復( 音石を使ってLPを最大まで回復する )
//
//*************************************************************************************

public class LP_Recavery_NW : Network_NW_Base
{
	public	int		m_result	=	1;		//RESULT( 0:回復した それ以外:失敗 )

	override protected void InitNetwork()
	{
		SetApiName( "user_lp_recovery" );
	}

	override protected void SetFormParam()
	{
		DebugPrint_Normal( "LP_Recavery_NW : START" );

		//結果は受信するまで失敗にしておく
		m_result	=	1;

		AddField( "api_ver",	string.Empty + GameDefine.sc_iAPIVersion, false );
		AddField( "page",		"user", false );
		AddField( "func",		"user_lp_recovery", false );
		AddField( "aol_id",		GameStateManager.GetAolId() );
	}

	override protected void Analysis( stReceivedApiData stData )
	{
		SetMainJsonObj( stData.jsonApiData );

		m_result	=	GetInt( "RESULT" );
		if( m_result != 0 )
		{
			DebugPrint_Normal( "LP_Recavery_NW : RESULT " + m_result );
			return;
		}

		//回復後のLPと残りの音石
		if( IsExistKey( "LP_NOW" ) )		{	GameStateManager.g_lifePointNum		=	GetInt( "LP_NOW" );			}
		if( IsExistKey( "LP_MAX" ) )		{	GameStateManager.g_lifePointMaxNum	=	GetInt( "LP_MAX" );			}
		if( IsExistKey( "OTOISI" ) )		{	GameStateManager.g_freeStoneNum		=	GetInt( "OTOISI" );			}
		if( IsExistKey( "OTOISI_CHARGE" ) )	{	GameStateManager.g_PayStoneNum		=	GetInt( "OTOISI_CHARGE" );	}

		DebugPrint_Normal( "LP_Recavery_NW : 正常終了" );
	}
}
