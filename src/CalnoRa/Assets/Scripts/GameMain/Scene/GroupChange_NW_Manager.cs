/// <summary>
/// Singleton that runs the two group-change API calls and keeps their results. Awake registers the
/// instance returned by GetInst, and StartAccess picks the request object by its eAccessKind value.
/// The parsers store integer flags here, where 1 means true. GetChangeGroupFirst resets its flag
/// after reporting it, so each received 1 is reported once, while GetSelectGroupFirst leaves its
/// flag as is.
/// </summary>
public class GroupChange_NW_Manager : Network_NW_ManagerBase
{
	private int m_dispCnageGroupBtn;
	private int m_ableCnageGroup;
	private int m_isChangeGroupFirst;
	private int m_isSelectGroupFirst;

	private SELECTED_GROUP m_selected_group;

	public enum eAccessKind
	{
		eGetGroupChangeList,
		eGetGroupChangeStart,
	}

	private static GroupChange_NW_Manager g_srcInst;
	private eAccessKind m_eAccessKind_Now;
	/// <summary>
	/// Order must match eAccessKind: index 0 checks the group state and index 1 sends the change,
	/// and both objects are reused for every access.
	/// </summary>
	private Network_NW_Base[] m_scrNetworkList = new Network_NW_Base[] {
		new GroupChange_NW_GetList(),
		new GroupChange_NW_SendStatus(),
	};

	public void Awake()
	{
		g_srcInst = this;
		InitAccess();
	}

	public static GroupChange_NW_Manager GetInst()
	{
		return g_srcInst;
	}

	//初期化.
	private void InitAccess()
	{
		m_eAccessStep = eAccessStep.eInit;
	}

	public void StartAccess(eAccessKind eKind)
	{
		//通信開始.
		m_eAccessStep = eAccessStep.eAccess;
		m_eAccessKind_Now = eKind;
		switch (m_eAccessKind_Now)
		{
			case eAccessKind.eGetGroupChangeList:
				{
					SetAccessDelegate(m_scrNetworkList[(int)m_eAccessKind_Now]);
				}
				break;
			case eAccessKind.eGetGroupChangeStart:
				{
					SetAccessDelegate(m_scrNetworkList[(int)m_eAccessKind_Now]);
				}
				break;
			default:
				{
					m_eAccessStep = eAccessStep.eEnd_Error;
				}
				break;
		}
	}

	public void SetDispChangeButton(int Display)
	{
		m_dispCnageGroupBtn = Display;
	}

	public bool GetDispChangeButton()
	{
		// Any value other than 1, including the default 0, reads as false.
		return (m_dispCnageGroupBtn == 1)? true : false;
	}

	public void SetAbleChangeButton(int Able)
	{
		m_ableCnageGroup = Able;
	}

	public bool GetAbleChangeButton()
	{
		return (m_ableCnageGroup == 1) ? true : false;
	}

	public void SetChangeGroupFirst(int isChangeGroupFirst)
	{
		m_isChangeGroupFirst = isChangeGroupFirst;
	}

	public void SetSelectGrroupFirst(int isSelectGroupFirst)
	{
		m_isSelectGroupFirst = isSelectGroupFirst;
	}

	public void RequestAccsessChangeGroupFirst()
	{
		StartAccess(eAccessKind.eGetGroupChangeList);
	}

	//テストコードなし.
	public bool GetChangeGroupFirst()
	{
		if(m_isChangeGroupFirst == 1)
		{
			m_isChangeGroupFirst = 0;
			return true;
		}
		return false;
	}

	public void RequestGroupChange()
	{
		StartAccess(eAccessKind.eGetGroupChangeStart);
	}

	//テストコードなし.
	public bool GetSelectGroupFirst()
	{
		if(m_isSelectGroupFirst == 1)
		{
			return true;
		}
		return false;
	}
}
