/*
 * Calls the janken_score API with the common form fields. Analysis stops on an API status error
 * and otherwise only sets the reply as the current JSON object, storing no values.
 */
using UnityEngine;

public class Ranking_NW_GetScoreRankingSong : Network_NW_Base
{
	//--初期
	protected override void InitNetwork()
	{
		SetApiName("janken_score");
	}

	//--api追加フィールドをセット
	protected override void SetFormParam()
	{
        AddField("api_ver", "" + GameDefine.sc_iAPIVersion);
        AddField("page", "janken");
		AddField("func", "janken_score");
        AddField("aol_id", GameStateManager.GetAolId());
        AddField("platform", GameDefine.GetPlatForm());
	}


	//--受信後処理
	protected override void Analysis(stReceivedApiData stData)
	{
		if(IsApiStatusError(stData.iApiStatus) == true)
		{
			return;
		}

        SetMainJsonObj(stData.jsonApiData);
	}
}
