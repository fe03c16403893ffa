/*
 * Sends a transfer code and the device GUID to user_transfer and stores the AOL_ID from the reply
 * for GetTakeOverAolID. The stored id stays -1 until a reply has been parsed.
 */
using UnityEngine;

/// <summary>
/// 引き継ぎ処理
/// </summary>
public class InitialInput_NW_TakeOver : Network_NW_Base
{
	private string m_SendGUID;
	private string m_SendCode = null;

	private int m_CreateAolId = -1;
	
	/// <summary>
	/// 引き継ぎ後のAOLIDを返す
	/// </summary>
	public int GetTakeOverAolID()
	{
		return m_CreateAolId;
	}

	/// <summary>
	/// 引数のリクエストパラメータ
	/// </summary>
	public void SetParams( string name, string guid )
	{
		// The first argument is sent as the transfer code, whatever its parameter is called.
		m_SendCode = name;
		m_SendGUID = guid;
	}
	
	/// <summary>
	/// ネットワークの初期情報
	/// </summary>
	protected override void InitNetwork()
	{
		SetApiName("user_transfer");
	}
	
	/// <summary>
	/// RequestParamの追加
	/// </summary>
	protected override void SetFormParam()
	{

		DebugPrint_Normal("InitialInput_NW_UserCreate : START");
		AddField("api_ver", "" + GameDefine.sc_iAPIVersion, false);
		AddField("page", "user", false);
		AddField("func", "user_transfer", false);
		AddField("transfer_code", m_SendCode, false);
		AddField("guid", m_SendGUID, false);
		AddField("platform", GameDefine.GetPlatForm() );

	}
	
	/// <summary>
	/// レスポンスを解析する
	/// </summary>
	protected override void Analysis(stReceivedApiData stData)
	{
		// An API status error returns before AOL_ID is read, so the id keeps its previous value,
		// which is -1 if no transfer reply has been parsed.
		if (IsApiStatusError(stData.iApiStatus))
		{
			return;
		}

		SetMainJsonObj(stData.jsonApiData);

		// The server's AOL_ID replaces the stored one; the manager exposes it as the id that may
		// change after a transfer.
		m_CreateAolId = GetInt( "AOL_ID" );

	}
}
