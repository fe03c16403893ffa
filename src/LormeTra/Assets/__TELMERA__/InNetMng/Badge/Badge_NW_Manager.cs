/*
 * バッジ系API通信Manager
 */
public class Badge_NW_Manager : Network_NW_ManagerBase
{

	/// <summary>
	/// These values index m_scrNetworkList directly, so the enum order must match the array order.
	/// </summary>
	public enum eAccessKind : int
	{
		eList = 0,		//バッジリストの取得
		eProfile,		//自身情報
		eSet,			//バッジID変更

	}
	

	/// <summary>
	/// Set in Awake, so GetInst returns null before any instance has woken, and a later Awake
	/// replaces an earlier one.
	/// </summary>
	static Badge_NW_Manager	g_srcInst = null;
	eAccessKind m_eAccessKind_Now = 0;

	BadgeData m_data;
	

	
	/// <summary>
	/// Holds one reusable request object per access kind; the API methods below set its parameters
	/// before starting the access.
	/// </summary>
	Network_NW_Base [] m_scrNetworkList = new Network_NW_Base[]
	{
		new Badge_NW_GetList(),
		new MyPage_NW_GetMyInfo(),
		new Badge_NW_SetBadge(),
	};

	public void Awake()
	{
		g_srcInst = this;
		InitAccess();
	}

	public static Badge_NW_Manager GetInst()
	{
		return g_srcInst;
	}

	//========================
	//	Access系
	//========================
	void InitAccess()
	{
		m_eAccessStep = eAccessStep.eInit;
	}

	public void StartAccess( eAccessKind eKind )
	{
		// The step is set to eAccess before the switch, and an unknown kind overwrites it with
		// eEnd_Error so no request is handed to the base.
		m_eAccessStep = eAccessStep.eAccess;
		m_eAccessKind_Now = eKind;

		switch ( m_eAccessKind_Now )
		{
		case eAccessKind.eList:
		case eAccessKind.eProfile:
		case eAccessKind.eSet:
			SetAccessDelegate( m_scrNetworkList[(int)m_eAccessKind_Now] );
			break;

		default:
			m_eAccessStep = eAccessStep.eEnd_Error;
			break;
		}
	}

	/// <summary>
	/// Badge_NW_GetList calls this after parsing a list response, which is how the parsed data
	/// reaches callers of GetBadgeListData.
	/// </summary>
	public void SetBadgeListData(BadgeData data)
	{
		m_data = data;
	}
	public BadgeData GetBadgeListData()
	{
		return m_data;
	}



	public MyPageInfo GetMyInfo(){
		// Reads from the same object ProfileAPI sends, so it returns whatever the last profile
		// access stored.
		MyPage_NW_GetMyInfo get = (MyPage_NW_GetMyInfo)m_scrNetworkList[(int)eAccessKind.eProfile];
		return get.GetMyPageInfo();
	}

	//---------------------
	//APIリクエスト前処理
	//---------------------
	public void BadgeListAPI(int page, EBadgeType type)
	{
		Badge_NW_GetList get = (Badge_NW_GetList)m_scrNetworkList[(int)eAccessKind.eList];
		get.SetPage(page);
		get.SetBadgeType(type);
		StartAccess (eAccessKind.eList);
	}

	public void BadgeSetAPI( string badge1, string badge2, string badge3)
	{
		Badge_NW_SetBadge set = (Badge_NW_SetBadge)m_scrNetworkList[(int)eAccessKind.eSet];
		set.SetBadgeIds(badge1, badge2, badge3);
		StartAccess (eAccessKind.eSet);
	}

	public void ProfileAPI()
	{
		StartAccess (eAccessKind.eProfile);
	}
}
