/*
 * Builds and parses the user_change_group request, which sends the user id and chosen group and
 * passes the reply's IS_SELECT_GROUP_FIRST value to GroupChange_NW_Manager.
 */
using UnityEngine;

/// <summary>
/// 送信処理を実行するクラス.
/// </summary>
public class GroupChange_NW_SendStatus : Network_NW_Base
{
	private int m_result;		//親グループユーザーかどうか

    public int GetResult() { return m_result; }

	//通信処理.
	protected override void InitNetwork()
	{
		SetApiName("user_change_group");
	}

	/// <summary>
	/// 送信フォーム作成処理.
	/// パラメータをフォームに格納する.
	/// </summary>
	protected override void SetFormParam()
	{
		//### form.AddFieldには、必ずstring型に変換すること ###
		DebugPrint_Normal("GroupChange_NW_GetList : START");
		AddField("api_ver", "" + GameDefine.sc_iAPIVersion);
		AddField("page", "user");
		AddField("func", "user_change_group");
		AddField("aol_id", GameStateManager.GetAolId());
		// The group is read from GameStateManager when the form is built, so g_selectedGroup must
		// be set before RequestGroupChange is called.
		AddField("group_id", (int)GameStateManager.g_selectedGroup);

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
			return;
		}
		SetMainJsonObj(stData.jsonApiData);
		int result = GetInt("RESULT");
		int isSelectGroupFirst = GetInt("IS_SELECT_GROUP_FIRST");
		GroupChange_NW_Manager.GetInst().SetSelectGrroupFirst(isSelectGroupFirst);
	}
}
