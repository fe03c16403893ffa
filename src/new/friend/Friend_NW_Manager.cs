/*
 * Holds the shared state for friend-related server calls and starts them. A caller invokes one
 * Request method, which stores its parameters in fields and calls StartAccess. The request object
 * chosen from m_scrNetworkList reads those fields back through GetInst() while building its form,
 * and its Analysis writes results through the Set methods. Screens then read those results with
 * the Get methods. Because all requests share one set of fields, a new request overwrites the
 * parameters and the access kind of the previous one.
 */
using UnityEngine;

public class Friend_NW_Manager : Network_NW_ManagerBase{

	public enum eAccessKind
	{
        eGetFriendList,
        eGetApplyFriendList,
        eApplyRequest,
        eRejectRequest,
        eDeleteFriend,
        eSearchFriend,  
        eRequestFriend,
        eGetFriendProfile,
	}
	
	/// <summary>
	/// Both lists stay null until a list response that contains a LIST field has been parsed.
	/// </summary>
	private MyPageInfo[] m_friendList = null;
	private MyPageInfo[] m_applyList = null;
	private string 		m_returnStr;
	private int m_returnId = 0;
	
	private	int m_targetId;
	private	int m_targetAolId;
	private	string m_targetString;

	private	int m_pageNum;
	private	int m_viewPageNum;

	private int m_totalFriendNum;
	
	private MyPageInfo m_profileData;

	/// <summary>
	/// Assigned in Awake. GetInst returns null before any instance has woken, and returns the most
	/// recently woken instance if there are several.
	/// </summary>
	private static 	Friend_NW_Manager		g_srcInst = null;

	/// <summary>
	/// StartAccess indexes this array by (int)eAccessKind, so the entry order must match the enum
	/// order. For example, eSearchFriend has the value 5 and selects SearchFriend_NW.
	/// </summary>
	Network_NW_Base[]						m_scrNetworkList = new Network_NW_Base[]
	{
					new GetFriendList_NW(),
					new GetApplyList_NW(),
					new ApplyFriendRequest_NW(),
					new RejectFriendRequest_NW(),
					new DeleteFriend_NW(),
					new SearchFriend_NW(),
                    new RequestFriend_NW(),
                     new GetFriendProfile_NW()
	};

	//-------------------------------------------------------------
	private eAccessKind					m_eAccessKind_Now;
	
	//-------------------------------------------------------------
	public void Awake()
	{
		g_srcInst = this;
		InitAccess();
	}

	//-------------------------------------------------------------
	public static Friend_NW_Manager	GetInst()
	{
		return g_srcInst;
	}

	//-------------------------------------------------------------
	private void InitAccess()
	{
		m_eAccessStep = eAccessStep.eInit;
	}

	//-------------------------------------------------------------
	public void StartAccess(eAccessKind eKind)
	{
		// The step is set to eAccess before the switch. Only a value outside the enum, such as a
		// cast integer, reaches the default branch, which overrides the step with eEnd_Error.
		m_eAccessStep = eAccessStep.eAccess;

		m_eAccessKind_Now = eKind;
		switch (m_eAccessKind_Now)
		{
            case eAccessKind.eGetFriendList:           
            case eAccessKind.eGetApplyFriendList:
            case eAccessKind.eApplyRequest:
            case eAccessKind.eRejectRequest:
            case eAccessKind.eDeleteFriend:
            case eAccessKind.eSearchFriend:
            case eAccessKind.eRequestFriend:
            case eAccessKind.eGetFriendProfile:
			{
				SetAccessDelegate(m_scrNetworkList[(int)m_eAccessKind_Now]);
			}
			break ;

			default :
			{
				m_eAccessStep = eAccessStep.eEnd_Error;
			}
			break ;
		}
	}
	
	//---------------------------------------------
	public int GetTargetId()
	{
		return m_targetId;
	}

	//---------------------------------------------
	public int GetTargetAolId()
	{
		return m_targetAolId;
	}
	
	//---------------------------------------------
	public string GetTargetString()
	{
		return m_targetString;
	}

	//---------------------------------------------
	public void RequestFriendList(int page)
	{
		// The page is stored before the access starts because GetFriendList_NW reads it with
		// GetPageNum while building its form.
		m_pageNum = page;
		StartAccess(eAccessKind.eGetFriendList);
	}

	//---------------------------------------------
	public void RequestApplyFriendList(int page)
	{
		m_pageNum = page;
		StartAccess(eAccessKind.eGetApplyFriendList);
	}

	//---------------------------------------------
	public void RequestDeleteFriendList(int id,int targetAolId)
	{
		m_targetId = id;
		m_targetAolId = targetAolId;
		StartAccess(eAccessKind.eDeleteFriend);
	}

	//---------------------------------------------
	public void RequestApplyFriend(int id,int targetAolId)
	{
		m_targetId = id;
		m_targetAolId = targetAolId;
		StartAccess(eAccessKind.eApplyRequest);
	}

	//---------------------------------------------
	public void RequestRejectFriend(int id,int targetAolId)
	{
		// RejectFriendRequest_NW sends id as list_id and targetAolId as target_id.
		m_targetId = id;
		m_targetAolId = targetAolId;
		StartAccess(eAccessKind.eRejectRequest);
	}

	//---------------------------------------------
	public void RequestSearchFriend(string id)
	{
		// The search text goes into m_targetString, which is kept separate from m_targetId.
		m_targetString = id;
		StartAccess(eAccessKind.eSearchFriend);
	}

	//---------------------------------------------
	public void RequestFriendProfile(int id)
	{
		m_targetId = id;
		StartAccess(eAccessKind.eGetFriendProfile);

		// This runs after StartAccess and marks the stored profile with m_aolId -1. The mark stays
		// until GetFriendProfile_NW.Analysis stores a new value through SetProfileData, whose
		// FRIEND_ID then takes its place.
		m_profileData.m_aolId = -1;
	}
	
	//---------------------------------------------
	public void SetFriendInfo(MyPageInfo[] info)
	{
		m_friendList = info;
	}
	
	//---------------------------------------------
	public MyPageInfo[] GetFriendInfo()
	{
		return m_friendList;
	}
	
	//---------------------------------------------
	public void SetApplyInfo(MyPageInfo[] info)
	{
		m_applyList = info;
	}
	
	//---------------------------------------------
	public MyPageInfo[] GetApplyInfo()
	{
		return m_applyList;
	}
	//---------------------------------------------
	public void RequestFriend(int id)
	{
		// RequestFriend_NW sends this value as request_id.
		m_targetId = id;
		StartAccess(eAccessKind.eRequestFriend);
	}
	//---------------------------------------------
	public void SetReturnId(int id)
	{
		m_returnId = id;
	}
	
	//---------------------------------------------
	public int GetReturnId()
	{
		return m_returnId;
	}
	//---------------------------------------------
	public void SetReturnMessage(string str)
	{
		// RejectFriendRequest_NW and RequestFriend_NW set this to text chosen from their RESULT
		// code.
		m_returnStr = str;
	}
	
	//---------------------------------------------
	public string GetReturnMessage()
	{
		return m_returnStr;
	}
	
	//---------------------------------------------
	public int GetPageNum()
	{
		return m_pageNum;
	}
	
	//---------------------------------------------
	public void SetFriendNum(int num)
	{
		// Receives TOTAL_COUNT from the friend list, which is the count over all pages rather than
		// the number of entries on the current page.
		m_totalFriendNum = num;
	}

	//---------------------------------------------
	public int GetFriendNum()
	{
		return m_totalFriendNum;
	}

	//---------------------------------------------
	public void SetViewPageNum(int num)
	{
		// Both list parsers write their page count here, so the value reflects whichever list was
		// parsed last.
		m_viewPageNum = num;
	}
	
	//---------------------------------------------
	public int GetViewPageNum()
	{
		return m_viewPageNum;
	}
	
	//---------------------------------------------
	public void SetProfileData(MyPageInfo data)
	{
		m_profileData = data;
	}

	//---------------------------------------------
	public MyPageInfo GetProfileData()
	{
		return m_profileData;
	}
}
