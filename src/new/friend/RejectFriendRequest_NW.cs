/*
 * Sends a refusal of one incoming friend request and turns the server's RESULT code into a message
 * stored with SetReturnMessage. list_id and target_id come from the two ids passed to
 * RequestRejectFriend.
 */
using UnityEngine;

public class RejectFriendRequest_NW : Network_NW_Base{

	//-------------------------------------------------------------
	protected override void InitNetwork()
	{
	}

	//-------------------------------------------------------------
	protected override void SetFormParam()
	{
		DebugPrint_Normal("RejectFriendRequest_NW : START");

		AddField("api_ver",	""+GameDefine.sc_iAPIVersion);
		AddField("page", "friend");
		AddField("func", "friend_refuse");
		AddField("aol_id",	GameStateManager.GetAolId());
		AddField("list_id",	Friend_NW_Manager.GetInst().GetTargetId());
		AddField("target_id",	Friend_NW_Manager.GetInst().GetTargetAolId());
	}

	//--------------------------------------------------------------
	protected override void Analysis(stReceivedApiData stData)
	{
		SetMainJsonObj(stData.jsonApiData);
		
		int ret = GetInt("RESULT");

		// Stays ERROR for any code outside 1 to 7.
		string strParam = "ERROR";

		switch(ret)
		{
		// Codes 1, 3 and 6 take their text from the global text table, while codes 2, 4, 5 and 7
		// store fixed strings.
		case 1:
			strParam = SystemGlobalText.Instance.GetText(0, (int)TextGlobal.eID.FRIEND_REJECT);
			break;
		case 2:
			strParam = "NG";
			break;
		case 3:
			strParam = SystemGlobalText.Instance.GetText(0, 195);
			break;
		case 4:
			strParam = "REQUESTED";
			break;
		case 5:
			strParam = "FAIL";
			break;

		case 6://2つ前のIDでアクセスすると
			strParam = SystemGlobalText.Instance.GetText(0, (int)TextGlobal.eID.SYS_FRIEND_ERROR_TXT0006);
			break;
		case 7:
			strParam = "NO ONE";
			break;
		}

		Friend_NW_Manager.GetInst().SetReturnMessage(strParam);
	}
}
