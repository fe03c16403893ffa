/*
 * Requests the motion_line_list API for the member in GameStateManager.g_oshimenId and copies the
 * reply into the motion_line_list field. The reply holds five sections: TIME, TAP, SCREEN, DEFAULT
 * and WAIT. Each section has a COUNT_ key and an array key at the top level. Its entries carry
 * MOTION_ID, LINES_ID, LINES, VOICE_ID and ACTION_TYPE, plus a few keys of their own. bRecieved is
 * set only after all five sections are parsed, so callers poll IsRecieved before using
 * GetMotionLineList.
 */
using UnityEngine;

public class HomeMenu_NW_GetMotionLineList : Network_NW_Base {

	#region Delegate Function
	protected override void InitNetwork() {
		SetApiName( "motion_line_list" );
		// Cleared here as well as at declaration; only the last line of Analysis turns it true.
		bRecieved = false;
	}
	
	protected override void SetFormParam() {
		// ここに　post データの設定を行う
		DebugPrint_Normal("HomeMenu_NW_GetMotionLineList : START");
		AddField("api_ver"		, "" + GameDefine.sc_iAPIVersion		, false );
		AddField("page"	    	, "friendship" 							, false );
		AddField("func"		    , "motion_line_list"					, false );
		AddField("aol_id"		, GameStateManager.GetAolId()				);
		AddField("member_id"	, GameStateManager.g_oshimenId			);
	}
		
	protected override void Analysis(stReceivedApiData stData) {
		// 返却されたjsonObjectの処理
		SetMainJsonObj( stData.jsonApiData );
		// The array is sized from COUNT_MOTION_TIME, not from the length of MOTION_ID_TIME, and
		// entries 0 to COUNT - 1 are indexed. A count of 0 gives an empty array, and the JSON
		// array is never touched.
		motion_line_list.COUNT_MOTION_TIME = GetInt( "COUNT_MOTION_TIME" );
		
		motion_line_list.MOTION_ID_TIME = new MOTION_ID_TIME[motion_line_list.COUNT_MOTION_TIME];
		JSONObject motionIdTimeObj = stData.jsonApiData.GetField( "MOTION_ID_TIME" );
		for(int i=0; i<motion_line_list.COUNT_MOTION_TIME; i++)
		{
			JSONObject tempObj = motionIdTimeObj[i];
			SetMainJsonObj( tempObj );
			// Each element of the new array is written in place, reading keys from the entry that
			// was set just above.
			motion_line_list.MOTION_ID_TIME[i].MOTION_ID = GetInt( "MOTION_ID" );
			motion_line_list.MOTION_ID_TIME[i].LINES_ID  = GetInt( "LINES_ID" );
			motion_line_list.MOTION_ID_TIME[i].LINES     = GetString( "LINES" );
			motion_line_list.MOTION_ID_TIME[i].VOICE_ID  = GetInt( "VOICE_ID" );
			motion_line_list.MOTION_ID_TIME[i].ACTION_TYPE  = GetInt( "ACTION_TYPE" );
		}

		// The current object must return to the root here; the previous loop left it on the last
		// MOTION_ID_TIME entry, and COUNT_MOTION_TAP would otherwise be looked up in that entry.
		SetMainJsonObj( stData.jsonApiData );
		motion_line_list.COUNT_MOTION_TAP = GetInt( "COUNT_MOTION_TAP" );
		motion_line_list.MOTION_ID_TAP = new MOTION_ID_TAP[motion_line_list.COUNT_MOTION_TAP];
		JSONObject motionIdTapObj = stData.jsonApiData.GetField( "MOTION_ID_TAP" );
		for(int i=0; i<motion_line_list.COUNT_MOTION_TAP; i++)
		{
			JSONObject tempObj = motionIdTapObj[i];
			SetMainJsonObj( tempObj );
			motion_line_list.MOTION_ID_TAP[i].MOTION_ID = GetInt( "MOTION_ID" );
			// TAP entries are the only ones that carry ACTION_ID.
			motion_line_list.MOTION_ID_TAP[i].ACTION_ID = GetInt( "ACTION_ID" );
			motion_line_list.MOTION_ID_TAP[i].LINES_ID  = GetInt( "LINES_ID" );
			motion_line_list.MOTION_ID_TAP[i].LINES     = GetString( "LINES" );
			motion_line_list.MOTION_ID_TAP[i].VOICE_ID  = GetInt( "VOICE_ID" );
			motion_line_list.MOTION_ID_TAP[i].ACTION_TYPE = GetInt( "ACTION_TYPE" );
		}
		
		SetMainJsonObj( stData.jsonApiData );
		motion_line_list.COUNT_MOTION_SCREEN = GetInt( "COUNT_MOTION_SCREEN" );
		motion_line_list.MOTION_ID_SCREEN = new MOTION_ID_SCREEN[motion_line_list.COUNT_MOTION_SCREEN];
		JSONObject motionIdScreenObj = stData.jsonApiData.GetField( "MOTION_ID_SCREEN" );
		
	
		for(int i=0; i<motion_line_list.COUNT_MOTION_SCREEN; i++)
		{
			JSONObject tempObj = motionIdScreenObj[i];
			SetMainJsonObj( tempObj );
			motion_line_list.MOTION_ID_SCREEN[i].MOTION_ID  = GetInt( "MOTION_ID" );
			motion_line_list.MOTION_ID_SCREEN[i].LINES_ID   = GetInt( "LINES_ID" );
			motion_line_list.MOTION_ID_SCREEN[i].LINES      = GetString( "LINES" );
			// SCREEN entries are the only ones that carry WEBVIEW_URL.
			motion_line_list.MOTION_ID_SCREEN[i].WEBVIEW_URL= GetString( "WEBVIEW_URL" );
			motion_line_list.MOTION_ID_SCREEN[i].VOICE_ID   = GetInt( "VOICE_ID" );
			motion_line_list.MOTION_ID_SCREEN[i].ACTION_TYPE= GetInt( "ACTION_TYPE" );
		}

		SetMainJsonObj( stData.jsonApiData );
		motion_line_list.COUNT_MOTION_DEFAULT = GetInt( "COUNT_MOTION_DEFAULT" );
		motion_line_list.MOTION_ID_DEFAULT = new MOTION_ID_DEFAULT[motion_line_list.COUNT_MOTION_DEFAULT];
		JSONObject motionIdDefaultObj = stData.jsonApiData.GetField( "MOTION_ID_DEFAULT" );
		
		
		for(int i=0; i<motion_line_list.COUNT_MOTION_DEFAULT; i++)
		{
			JSONObject tempObj = motionIdDefaultObj[i];
			SetMainJsonObj( tempObj );
			motion_line_list.MOTION_ID_DEFAULT[i].MOTION_ID  = GetInt( "MOTION_ID" );
			motion_line_list.MOTION_ID_DEFAULT[i].LINES_ID   = GetInt( "LINES_ID" );
			motion_line_list.MOTION_ID_DEFAULT[i].LINES      = GetString( "LINES" );
			motion_line_list.MOTION_ID_DEFAULT[i].VOICE_ID   = GetInt( "VOICE_ID" );
			motion_line_list.MOTION_ID_DEFAULT[i].ACTION_TYPE   = GetInt( "ACTION_TYPE" );
		}
		
		SetMainJsonObj( stData.jsonApiData );
		motion_line_list.COUNT_MOTION_WAIT = GetInt( "COUNT_MOTION_WAIT" );
		
		motion_line_list.MOTION_ID_WAIT = new MOTION_ID_WAIT[motion_line_list.COUNT_MOTION_WAIT];
		JSONObject motionIdWaitObj = stData.jsonApiData.GetField( "MOTION_ID_WAIT" );
		for(int i=0; i<motion_line_list.COUNT_MOTION_WAIT; i++)
		{
			JSONObject tempObj = motionIdWaitObj[i];
			SetMainJsonObj( tempObj );
			motion_line_list.MOTION_ID_WAIT[i].MOTION_ID = GetInt( "MOTION_ID" );
			motion_line_list.MOTION_ID_WAIT[i].LINES_ID  = GetInt( "LINES_ID" );
			motion_line_list.MOTION_ID_WAIT[i].LINES     = GetString( "LINES" );
			motion_line_list.MOTION_ID_WAIT[i].VOICE_ID  = GetInt( "VOICE_ID" );
			motion_line_list.MOTION_ID_WAIT[i].ACTION_TYPE  = GetInt( "ACTION_TYPE" );
		}
		
		// Reached only after all five sections are parsed; if any earlier step throws, the flag
		// stays false.
		bRecieved = true;
	}
	
	
	#endregion Delegate Function
	
	#region getter
	public motion_line_list GetMotionLineList() {
		return motion_line_list;
	}
	
	public bool IsRecieved() {
		return bRecieved;
	}

	#endregion getter
	
	#region member valiable
	/// <summary>
	/// This field has the same name as its type; each Analysis call replaces all five of its
	/// arrays.
	/// </summary>
	private motion_line_list motion_line_list;
	private bool bRecieved = false;
	#endregion member valiable
}
