/*
 * Asks the server whether an event is running. SetFormParam fills the event_check form, and
 * Analysis stores the returned EVENT_ID in shared game state.
 */
using UnityEngine;
using CallbackDefs;
using Network;

public class CheckEventMode_NW : Network_NW_Base
{
	// Constracta ---------------------------------------------
	public CheckEventMode_NW() { }

	// protected & private method -----------------------------
	/**
	 * NW制御初期化処理
	 */
	protected override void InitNetwork() { }

	protected override void SetFormParam()
	{
		DebugPrint_Normal("CheckEventMode_NW : START");

		AddField ("api_ver", "" + GameDefine.sc_iAPIVersion);
		AddField("page", "event");
		AddField("func", "event_check");
	}

	protected override void Analysis( stReceivedApiData stData )
	{
		SetMainJsonObj( stData.jsonApiData );

		// Each reply passed to Analysis overwrites the global event id.
		GameStateManager.g_eventId = (int)GetInt ("EVENT_ID");
	}
}
