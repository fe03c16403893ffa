/// <summary>
/// Sends the entered serial code to the serial_code_input API and keeps the reply. Analysis stores
/// the RESULT value as the error code unless the API status is an error. AnalysisResPlugin fills
/// m_dialogList from a DIALOG field when one is present. SetParams must be called before the form
/// is built, because SetFormParam reads the stored code. m_isError starts at -1 and keeps its
/// previous value when the status is an error.
/// </summary>
public class Serial_Code_NW_CodeInput : Network_NW_Base
{
	private string m_InputCode;

	private int m_isError = -1;

	public ThemeItemData[] m_dialogList;

	public void SetParams(string code)
	{
		m_InputCode = code;
	}

	public int IsErrorCode()
	{
		return m_isError;
	}

	protected override void InitNetwork()
	{
		SetApiName("serial_code_input");
	}

	protected override void SetFormParam()
	{
		DebugPrint_Normal("InitialInput_NW_Check_Invite_Code : START");
		AddField("api_ver", string.Empty + GameDefine.sc_iAPIVersion, false);
		AddField("page", "serial", false);
		AddField("func", "serial_code_input", false);
		AddField("aol_id", GameStateManager.GetAolId());
		AddField("serial_code", m_InputCode, false);
		AddField("platform", GameDefine.GetPlatForm());
	}

	protected override void Analysis(stReceivedApiData stData)
	{
		m_dialogList = null;
		if (!IsApiStatusError(stData.iApiStatus))
		{
			SetMainJsonObj(stData.jsonApiData);
			m_isError = GetInt("RESULT");
		}
	}

	protected override void AnalysisResPlugin(JSONObject stData)
	{
		if (!Util_JSON.IsNull(stData.GetField("DIALOG")))
		{
			m_dialogList = Dialog_NW_Analysis.GetInst().AnalysisDialog(stData.GetField("DIALOG"));
		}
	}
}
