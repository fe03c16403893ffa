/// <summary>
/// Holds one shared instance, set in Awake, that runs the serial code request. CodeInputAPI stores
/// the code on its single Serial_Code_NW_CodeInput and starts access with that object as the
/// delegate. Callers then poll the base class for completion and read the result code and dialog
/// list from that same object. Any access kind other than eCodeInput ends in the error step, and
/// GetInst returns null until Awake has run.
/// </summary>
public class Serial_Code_NW_Manager : Network_NW_ManagerBase
{
	public enum eAccessKind
	{
		eCodeInput = 0
	}

	private static Serial_Code_NW_Manager g_srcInst;

	private Serial_Code_NW_Manager.eAccessKind m_eAccessKind_Now;

	private Serial_Code_NW_CodeInput m_InputCodeAPI = new Serial_Code_NW_CodeInput();

	public void Awake()
	{
		g_srcInst = this;
		InitAccess();
	}

	public static Serial_Code_NW_Manager GetInst()
	{
		return g_srcInst;
	}

	public int IsErrorCode()
	{
		return m_InputCodeAPI.IsErrorCode();
	}

	public ThemeItemData[] GetDialogList()
	{
		return m_InputCodeAPI.m_dialogList;
	}

	private void InitAccess()
	{
		m_eAccessStep = eAccessStep.eInit;
	}

	public void StartAccess(Serial_Code_NW_Manager.eAccessKind eKind)
	{
		m_eAccessStep = eAccessStep.eAccess;
		m_eAccessKind_Now = eKind;
		if (m_eAccessKind_Now == Serial_Code_NW_Manager.eAccessKind.eCodeInput)
		{
			SetAccessDelegate(m_InputCodeAPI);
		}
		else
		{
			m_eAccessStep = eAccessStep.eEnd_Error;
		}
	}

	public void CodeInputAPI(string code)
	{
		m_InputCodeAPI.SetParams(code);
		StartAccess(Serial_Code_NW_Manager.eAccessKind.eCodeInput);
	}
}
