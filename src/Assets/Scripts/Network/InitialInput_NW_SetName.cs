/*
 * Sends the user_set_name request with the chosen name and adult value, then turns the RESULT
 * field of the reply into an error flag that GetError returns. SetParams supplies the values that
 * SetFormParam sends.
 */
using UnityEngine;

/// <summary>
/// 名前設定API
/// </summary>
public class InitialInput_NW_SetName : Network_NW_Base
{
	private bool	m_isError;
	private string	m_SendName;
	/// <summary>
	/// Stays -1 until SetParams is called; ReNameManager passes -1.
	/// </summary>
	private int		m_adult = -1;

	/// <summary>
	/// エラーで終了かどうかを返す
	/// </summary>
	public bool GetError()
	{
		return m_isError;
	}

	/// <summary>
	/// 引数のリクエストパラメータ
	/// </summary>
	public void SetParams( string name, int adult )
	{
		m_SendName = name;
		m_adult = adult;
	}

	/// <summary>
	/// ネットワークの初期情報
	/// </summary>
	protected override void InitNetwork()
	{
		SetApiName("user_set_name");
	}

	/// <summary>
	/// RequestParamの追加
	/// </summary>
	protected override void SetFormParam()
	{

		DebugPrint_Normal("InitialInput_NW_UserCreate : START");
		AddField("api_ver", "" + GameDefine.sc_iAPIVersion, false);
		AddField("page", "user", false);
		AddField("func", "user_set_name", false);
		AddField("name", m_SendName, true);
		AddField("adult", m_adult);
		AddField("platform", GameDefine.GetPlatForm() );
	}

	/// <summary>
	/// APIレスポンスを解析する
	/// </summary>
	protected override void Analysis(stReceivedApiData stData)
	{
		// On an API status error the method returns before touching m_isError, so the flag keeps
		// its earlier value, which is false on the first call.
		if (IsApiStatusError(stData.iApiStatus))
		{
			return;
		}

		SetMainJsonObj(stData.jsonApiData);

		int Result = GetInt( "RESULT" );
		// Only RESULT 1 counts as success; 0, 2 or any other value sets the error flag.
		m_isError = (Result != 1);

	}
}
