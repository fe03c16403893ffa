/*
 * Builds and parses the change_group_check request: SetFormParam sends the API version, page,
 * function, platform and user id, and Analysis copies the reply's DISPLAY, ABLE and
 * IS_CHANGE_GROUP_FIRST values into GroupChange_NW_Manager.
 */
using UnityEngine;

/// <summary>
/// 送信処理を実行するクラス.
/// </summary>
public class GroupChange_NW_GetList : Network_NW_Base
{

	protected override void InitNetwork()
	{
		SetApiName("change_group_check");
	}

	/// <summary>
	/// 送信フォーム作成処理.
	/// パラメータをフォームに格納する.
	/// </summary>
	protected override void SetFormParam()
	{
		//### form.AddFieldには、必ずstring型に変換すること ###
		DebugPrint_Normal("GroupChange_NW_SendStatus : START");
		AddField("api_ver", "" + GameDefine.sc_iAPIVersion);
		AddField("page", "group");
		AddField("func", "change_group_check");
		AddField("platform", GameDefine.GetPlatForm());
		AddField("aol_id", GameStateManager.GetAolId());

		return;
	}

	//==========================================================
	// 解析処理
	//==========================================================
	//NW解析
	protected override void Analysis(stReceivedApiData stData)
	{
		//エラーが出ていたら早期リターン
		if (IsApiStatusError(stData.iApiStatus))
		{
			// On an error status nothing is stored, so the manager keeps its earlier values and
			// the global button flag is left as it was.
			return;
		}

		SetMainJsonObj(stData.jsonApiData);
		int dispChangeBtn = GetInt("DISPLAY");
		GroupChange_NW_Manager.GetInst().SetDispChangeButton(dispChangeBtn);
		int ableChangeBtn = GetInt("ABLE");
		GroupChange_NW_Manager.GetInst().SetAbleChangeButton(ableChangeBtn);
		int isChangeGroupFirst = GetInt("IS_CHANGE_GROUP_FIRST");
		GroupChange_NW_Manager.GetInst().SetChangeGroupFirst(isChangeGroupFirst);

		// The change button is shown only when both values are exactly 1.
		if(ableChangeBtn == 1 && dispChangeBtn == 1)
		{
			GameStateManager.g_DispChangeGroupBtn = true;
		}
		else
		{
			GameStateManager.g_DispChangeGroupBtn = false;
		}
	}
}
