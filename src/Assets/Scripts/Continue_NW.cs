/*
 * Defines the continue request: it posts to the "user_create" API with the API version, page and
 * func fields naming the continue action, the user's aol_id and the current live GameId, then
 * stores the reply JSON unchanged for the caller.
 */
using UnityEngine;

public class Continue_NW : Network_NW_Base
{
	override protected void InitNetwork()
	{
		SetApiName( "user_create" );
	}

	override protected void SetFormParam()
	{
		DebugPrint_Normal( "Option_NW_SetAvatar : START" );

		//APIバージョン
		AddField("api_ver",string.Empty + GameDefine.sc_iAPIVersion,false);
        AddField("page", "kouen", false);
        AddField("func", "kouen_continue", false);
		AddField("aol_id",GameStateManager.GetAolId());
        AddField("rhythm_game_id", GameStateManager.g_LiveData.GameId);
	}

	override protected void Analysis(stReceivedApiData stData)
	{
		//使用者側でAnalysisしていくので、ここでは受け渡しのみ

		//main_jsonオブジェクトへのセット
        SetMainJsonObj(stData.jsonApiData);

		DebugPrint_Normal( "Option_NW_SetAvatar : 正常終了" );
	}
}
