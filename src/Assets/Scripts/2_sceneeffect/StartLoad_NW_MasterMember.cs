/*
 * Requests the check_invite_code API with the API version, page master and func master_member. On
 * reply it reads COUNT, and when COUNT is positive it sizes the shared potData array to COUNT and
 * selects each LIST entry in turn as the main JSON object.
 */
using UnityEngine;

public class StartLoad_NW_MasterMember :Network_NW_Base
{
	private int m_isError = -1;

	public bool IsErrorInviteCode()
	{
		// m_isError starts at -1, so this returns true until it holds 0.
		return (m_isError == 0) ? false:true;
	}

	protected override void InitNetwork()
	{
		SetApiName("check_invite_code");
	}

	protected override void SetFormParam()
	{
		DebugPrint_Normal("StartLoad_NW_MasterMember : START");

		AddField( "api_ver", "" + GameDefine.sc_iAPIVersion);
		AddField( "page", "master");
		AddField( "func", "master_member");
	}

	/////////////////////////////////////////////////////////////////////
	//API結果解析
	/////////////////////////////////////////////////////////////////////
	protected override void Analysis(stReceivedApiData stData)
	{
		SetMainJsonObj(stData.jsonApiData);

		int count = GetInt("COUNT");
		JSONObject jsonList = stData.jsonApiData.GetField("LIST");

		if(0 < count) { 
			GameStateManager.g_outputResultData.potData = new PotInfo[count];
			
			for (int i = 0; i < count; ++i) {
				SetMainJsonObj(jsonList[i]);
			}
		}
	}
}
