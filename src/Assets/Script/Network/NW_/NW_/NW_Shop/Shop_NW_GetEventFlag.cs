/*
 * Asks the server for the shop's SET_ITEM_EXIST_FLG, sending the API version, platform and aol_id,
 * and stores the answer in GameStateManager.g_shopEventFlag, which becomes true only when the flag
 * is exactly 1.
 */
using UnityEngine;
using System.Security.Cryptography;

public class Shop_NW_GetEventFlag : Network_NW_Base
{
	protected override void InitNetwork()
	{
		SetApiName("set_shopitem_cheak");
	}

	protected override void SetFormParam()
	{
		DebugPrint_Normal("Shop_NW_GetEventFlag : START");
		AddField("api_ver", "" + GameDefine.sc_iAPIVersion);
		AddField("page", "shop");
		AddField("func", "set_shopitem_check");
		
		//	プラットフォームによって送る情報を変える
		AddField("platform", GameDefine.GetPlatForm());
		
		//	固有IDは必ずつなげる
		AddField("aol_id", GameStateManager.GetAolId());
	}
	
	protected override void Analysis(stReceivedApiData stData)
	{
		// APIの実行ステータスがエラーだったら
		if (IsApiStatusError(stData.iApiStatus))
		{
			// On an error status nothing is read, so g_shopEventFlag keeps its previous value.
			return;
		}			

		//カウントリストを取得するのに使っていた
		SetMainJsonObj(stData.jsonApiData);

		GameStateManager.g_shopEventFlag = (GetInt("SET_ITEM_EXIST_FLG") == 1);
	}
}
