/*
 * Asks the server for one client define value and copies each VAL in VAL_LST, parsed as an
 * integer, into GameStateManager.g_KeninMenber by position. The first empty VAL stops the copy,
 * and later slots keep their old values.
 */
using UnityEngine;

public class Kenin_NW : Network_NW_Base
{
	protected override void InitNetwork()
	{
	}

	protected override void SetFormParam()
	{
		DebugPrint_Normal("GetLoadingBg_NW : START");
		AddField("api_ver", string.Empty + GameDefine.sc_iAPIVersion, false);
		AddField("page", "client", false);
		AddField("func", "client_get_define", false);
		AddField("key", "CLIENT_GROUP_SHARE_MEMBER_ID", false);
	}

	protected override void Analysis(stReceivedApiData stData)
	{
		SetMainJsonObj(stData.jsonApiData);
		int count = GetInt("VAL_CNT");
		JSONObject valueList = stData.jsonApiData.GetField("VAL_LST");
		for (int i = 0; i < count; i++)
		{
			SetMainJsonObj(valueList[i]);
			if (!string.IsNullOrEmpty(GetString("VAL")))
			{
				GameStateManager.g_KeninMenber[i] = int.Parse(GetString("VAL"));
				continue;
			}
			break;
		}
	}
}
