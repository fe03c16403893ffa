/*
 * Sends a friend request to the id stored by RequestFriend and stores a message chosen from the
 * server's RESULT code through SetReturnMessage. The request carries the player's aol_id and the
 * target as request_id.
 */
using UnityEngine;

public class RequestFriend_NW : Network_NW_Base{

	//-------------------------------------------------------------
	protected override void InitNetwork()
	{
	}

	//-------------------------------------------------------------
	protected override void SetFormParam()
	{
		DebugPrint_Normal("RequestFriend_NW : START");

		AddField("api_ver",	""+GameDefine.sc_iAPIVersion);
		AddField("page", "friend");
		AddField("func", "friend_request");
		AddField("aol_id",	GameStateManager.GetAolId());
		AddField("request_id",	Friend_NW_Manager.GetInst().GetTargetId());
	}

	//--------------------------------------------------------------
	protected override void Analysis(stReceivedApiData stData)
	{
		SetMainJsonObj(stData.jsonApiData);
		
		int ret = GetInt("RESULT");

		// Kept for any code outside 1 to 8.
		string strParam = "ERROR";

		switch(ret)
		{
		// Every code from 1 to 8 maps to text from the global table. Code 8 uses index 195
		// directly rather than a named eID.
		case 1:
			strParam = SystemGlobalText.Instance.GetText(0, (int)TextGlobal.eID.FRIEND_REQUEST_REPLY);
			break;
		case 2:
			strParam = SystemGlobalText.Instance.GetText(0, (int)TextGlobal.eID.SYS_FRIEND_ERROR_TXT0002);
			break;
		case 3:
			strParam = SystemGlobalText.Instance.GetText(0, (int)TextGlobal.eID.FRIEND_FRIEND_TRUE);
			break;
		case 4:
			strParam = SystemGlobalText.Instance.GetText(0, (int)TextGlobal.eID.SYS_FRIEND_ERROR_TXT0004);
			break;
		case 5:
			strParam = SystemGlobalText.Instance.GetText(0, (int)TextGlobal.eID.SYS_FRIEND_ERROR_TXT0005);
			break;

		case 6://2つ前のIDでアクセスすると
			strParam = SystemGlobalText.Instance.GetText(0, (int)TextGlobal.eID.SYS_FRIEND_ERROR_TXT0006);
			break;
		// Code 7 takes the TXT0003 text, so the numbers in the text names do not follow the result
		// codes.
		case 7://IDの入力ミス
			strParam = SystemGlobalText.Instance.GetText(0, (int)TextGlobal.eID.SYS_FRIEND_ERROR_TXT0003);
			break;

		case 8:
			strParam = SystemGlobalText.Instance.GetText(0, 195);
			break;
		}

		Friend_NW_Manager.GetInst().SetReturnMessage(strParam);
	}
}
