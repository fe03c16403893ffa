/*
 * Performs a guest login. The form sends the aol_id and a guid taken from PlayerPrefs. Analysis
 * copies the handle name, friend code, invite code and session values from the reply into global
 * state.
 */
using UnityEngine;
using CallbackDefs;
using Network;

/// <summary>
/// ゲストログインAPI
/// </summary>
public class Login_NW : Network_NW_Base
{
	// Constracta ---------------------------------------------
	public Login_NW() { }

	// protected & private method -----------------------------
	/**
	 * NW制御初期化処理
	 */
	protected override void InitNetwork() { }

	protected override void SetFormParam()
	{
		DebugPrint_Normal("Login_NW : START");

		AddField("api_ver", "" + GameDefine.sc_iAPIVersion);
		AddField("page", "user");
		AddField("func", "user_login");
		AddField("aol_id", GameStateManager.GetAolId());

		// androidもguid送信
		// guid取得してなかったら固定値送信
		string guid = PlayerPrefs.GetString ("guid");
		if (!string.IsNullOrEmpty (guid)) {
			AddField ("guid", PlayerPrefs.GetString ("guid"));
		} else {
			AddField ("guid", "1234");
		}
		
	}

	protected override void Analysis( stReceivedApiData stData )
	{
		SetMainJsonObj( stData.jsonApiData );

		// ユーザー名
		int count = (int)GetInt("COUNT");

		GameStateManager.g_userName = GetString("HANDLE_NAME");
        // FRIEND_CODE arrives as an integer and is kept as its decimal string.
        GameStateManager.g_friendCode = GetInt("FRIEND_CODE").ToString();

		GameStateManager.g_inviteCode = GetString("INVITE_CODE");


		// SID
		System_GlobalValue.GetNetworkInfo().iSessionID = GetString("SID");
        // SCNT
		System_GlobalValue.GetNetworkInfo().iSessionCount = GetInt("SCNT");
	}
}
