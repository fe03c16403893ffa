/*
 * Requests a new transfer code using only the common fields and keeps the returned code and its
 * limit string for the getters. Both strings stay null until a reply is parsed.
 */
using UnityEngine;

/// <summary>
/// 引き継ぎコード発行
/// </summary>
public class InitialInput_NW_TakeOver_Publish : Network_NW_Base
{
	private string m_PublishCode;
	private string m_Limit;

	/// <summary>
	/// 発行した引き継ぎコードを取得する
	/// </summary>
	public string GetTakeOverCode()
	{
		return m_PublishCode;
	}

	/// <summary>
	/// 有効期限を取得する
	/// </summary>
	public string GetTakeOverLimit()
	{
		return m_Limit;
	}

	/// <summary>
	/// ネットワークの初期情報
	/// </summary>
	protected override void InitNetwork()
	{
		SetApiName("make_transfer_code");
	}
	
	/// <summary>
	/// RequestParamの追加
	/// </summary>
	protected override void SetFormParam()
	{

		DebugPrint_Normal("InitialInput_NW_UserCreate : START");
		AddField("api_ver", "" + GameDefine.sc_iAPIVersion, false);
		AddField("page", "user", false);
		AddField("func", "make_transfer_code", false);
		// No per-call values are needed, so this request has no SetParams.
		AddField("platform", GameDefine.GetPlatForm() );

	}
	
	/// <summary>
	/// レスポンスを解析する
	/// </summary>
	protected override void Analysis(stReceivedApiData stData)
	{
		// A status error leaves both strings as they were.
		if (IsApiStatusError(stData.iApiStatus))
		{
			return;
		}

		SetMainJsonObj(stData.jsonApiData);

		m_PublishCode = GetString( "TRANSFER_CODE" );
		// The limit is kept as the raw string from the reply and is not parsed as a date.
		m_Limit = GetString( "TRANSFER_LIMIT" );

	}
}
