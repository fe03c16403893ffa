/*
 * Sends the entered invite code together with the player's AOL id and casts the reply's RESULT
 * integer straight to ECheckInviteCode for GetResult. The result starts as eInvalid and is
 * replaced only by a parsed reply.
 */
using UnityEngine;

/// <summary>
/// 招待コード入力API
/// </summary>
public class Invite_Code_NW_CodeInput : Network_NW_Base
{
	private string				m_InputCode;
	private ECheckInviteCode	m_result = ECheckInviteCode.eInvalid;

	/// <summary>
	/// 引数のリクエストパラメータ
	/// </summary>
	public void SetParams( string code )
	{
		m_InputCode = code;
	}

	/// <summary>
	/// 招待コードの判定結果を返す
	/// </summary>
	public ECheckInviteCode GetResult()
	{
		return m_result;
	}

	/// <summary>
	/// ネットワークの初期情報
	/// </summary>
	protected override void InitNetwork()
	{
		SetApiName("Invite_code_input");
	}

	/// <summary>
	/// RequestParamの追加
	/// </summary>
	protected override void SetFormParam()
	{
		// m_InputCode must be set through SetParams before this runs; it is null until then.
		DebugPrint_Normal("InitialInput_NW_Check_Invite_Code : START" + m_InputCode.ToString() );
		AddField("api_ver", "" + GameDefine.sc_iAPIVersion, false);
		AddField("page", "user", false);
		AddField("func", "check_invite_code", false);
		// The AOL id is taken from GameStateManager when the form is built, not from SetParams.
		AddField("aol_id", GameStateManager.GetAolId() );
		AddField("invite_code", m_InputCode, false);
		AddField("platform", GameDefine.GetPlatForm() );
	}

	/// <summary>
	/// APIレスポンスを解析する
	/// </summary>
	protected override void Analysis(stReceivedApiData stData)
	{
		// A status error keeps the previous result, which is eInvalid on the first call.
		if (IsApiStatusError(stData.iApiStatus))
		{
			return;
		}

		SetMainJsonObj(stData.jsonApiData);

		// The cast accepts any integer, even one with no named member; InviteCodeManager treats
		// every value other than eOK and eAlreadyInput as an unusable code.
		m_result = (ECheckInviteCode)GetInt( "RESULT" );
	}
}
