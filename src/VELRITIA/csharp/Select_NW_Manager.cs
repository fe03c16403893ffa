/// <summary>
/// Runs the select screen's network accesses and keeps their results. Awake makes this instance the
/// one GetInst returns and sets the step to init. Each Request method calls StartAccess, which
/// marks the step as accessing and passes the handler at the kind's index in m_scrNetworkList to
/// the base class's SetAccessDelegate. Because of that lookup, the array order must match the enum
/// order. Results either come back through the Set methods into fields, or are read straight from a
/// handler by casting its array entry. Callers poll IsAccessEnd before reading.
/// </summary>
public class Select_NW_Manager : Network_NW_ManagerBase {
	public enum eAccessKind {
		eGetSongDataList,
		eGetUnitList,
		eGetHelperList,
		eLiveStart,
		eGetLiveBonusList,
		eGetLoadingBg,
		eGetKeninID,
		eGetSelectBanner,
		eGetReleaseMusicList
	};
	/// <summary>
	/// Each handler is created once and reused for every access of its kind, and the result getters
	/// read from these same objects.
	/// </summary>
	private Network_NW_Base[] m_scrNetworkList = new Network_NW_Base[]{
		new GetSongData_NW(),
		new GetUnitData_NW(),
		new GetHelperList_NW(),
		new LiveStart_NW(),
		new GetLiveBonusList_NW(),
		new GetLoadingBg_NW(),
		new Kenin_NW(),
		new GetSelectBanner_NW(),
		new GetReleaseMusicList_NW()
	};
	/// <summary>
	/// Set in Awake, so GetInst returns null before any instance wakes, and the latest instance to
	/// wake replaces any earlier one.
	/// </summary>
	static Select_NW_Manager g_srcInst;
	HELPER_DATA[] m_helperInfo;
	SONG_DATA[] m_songDataList;
	LiveEventData m_liveEventData;
	int m_returnData;
	string m_returnMessage;
	int m_unitNum;
	int m_friendId;
	int m_gameId;
	int m_setUnitNum;
	LiveBonusInfo m_liveInfo;
	SAnnounceInfo[] m_announce;
	eAccessKind m_eAccessKind_Now;

	public void Awake()
	{
		g_srcInst = this;
		InitAccess();
	}

	public static Select_NW_Manager GetInst()
	{
		return g_srcInst;
	}

	void InitAccess ()
	{
		m_eAccessStep = eAccessStep.eInit;
	}

	public void StartAccess(eAccessKind eKind)
	{
		m_eAccessStep = eAccessStep.eAccess;
		m_eAccessKind_Now = eKind;
		// Every named kind takes the same path; the default branch catches only integers cast to
		// values outside the enum.
		switch(m_eAccessKind_Now){
		case eAccessKind.eGetSongDataList:
		case eAccessKind.eGetUnitList:
		case eAccessKind.eGetHelperList:
		case eAccessKind.eLiveStart:
		case eAccessKind.eGetLiveBonusList:
		case eAccessKind.eGetLoadingBg:
		case eAccessKind.eGetKeninID:
		case eAccessKind.eGetSelectBanner:
		case eAccessKind.eGetReleaseMusicList:
			SetAccessDelegate (m_scrNetworkList [(int)m_eAccessKind_Now]);
			break;
		default:
			m_eAccessStep = eAccessStep.eEnd_Error;
			break;
		}
	}

	public void RequestGetSongDataList()
	{
		StartAccess(eAccessKind.eGetSongDataList);
	}

	public void RequestHelperList(int unitNO)
	{
		// Stored before the access starts; GetUnitNo returns it.
		m_setUnitNum = unitNO;
		StartAccess(eAccessKind.eGetHelperList);
	}

	public void RequestGetUnitList()
	{
		StartAccess(eAccessKind.eGetUnitList);
	}

	public void RequestGetLiveBonusList()
	{
		StartAccess(eAccessKind.eGetLiveBonusList);
	}

	public void RequestGetSelectBanner()
	{
		StartAccess(eAccessKind.eGetSelectBanner);
	}

	public void RequestGetReleaseMusicList()
	{
		StartAccess(eAccessKind.eGetReleaseMusicList);
	}

	public void SetSongDataList(SONG_DATA[] songData)
	{
		m_songDataList = songData;
	}

	public void SetEventData(LiveEventData liveEventData)
	{
		m_liveEventData = liveEventData;
	}

	public void SetSelectBanner(SAnnounceInfo[] announceinfo)
	{
		m_announce = announceinfo;
	}

	public SAnnounceInfo[] GetSelectBanner()
	{
		return m_announce;
	}


	public void SetLiveBonusList(LiveBonusInfo liveInfo)
	{
		m_liveInfo = liveInfo;
	}

	public LiveBonusInfo GetLiveBonusList()
	{
		return m_liveInfo;
	}

	public int GetGroupEventVariationBonusValue()
	{
		// The cast relies on the array entry at this index being that handler type; reordering the
		// array breaks it at run time.
		GetLiveBonusList_NW scrGetLiveBonusList_NW = (GetLiveBonusList_NW)m_scrNetworkList[(int)eAccessKind.eGetLiveBonusList];

		return scrGetLiveBonusList_NW.m_eventBonusValue;
	}

	public SONG_DATA[] GetSongDataList()
	{
		return m_songDataList;
	}

	public LiveEventData GetLiveEventData(){
		return m_liveEventData;
	}

	public void SetHelperInfo(HELPER_DATA[] info)
	{
		m_helperInfo = info;
	}

	public HELPER_DATA[] GetHelperInfo()
	{
		return m_helperInfo;
	}

	public void SetReturnData(int data)
	{
		m_returnData = data;
	}

	public void RequestLiveStart()
	{
		StartAccess(eAccessKind.eLiveStart);
	}

	public void RequestGetLoadingBg()
	{
		StartAccess(eAccessKind.eGetLoadingBg);
	}

	public int GetReturnData()
	{
		return m_returnData;
	}

	public void SetReturnMessage(string data)
	{
		m_returnMessage = data;
	}

	public string GetReturnMessage()
	{
		return m_returnMessage;
	}

	public void SetStartData(int unitNo, int friendId, int gameId)
	{
		m_unitNum = unitNo;
		m_friendId = friendId;
		m_gameId = gameId;
	}

	/// <summary>
	/// Returns whatever SetStartData last stored, or zeros if it was never called.
	/// </summary>
	public void GetStartData(out int unitNo, out int friendId, out int gameId)
	{
		unitNo = m_unitNum;
		friendId = m_friendId;
		gameId = m_gameId;
	}

	public int GetUnitNo()
	{
		return m_setUnitNum;
	}

	public GroupEventInfo GetGroupEventInfo()
	{
		GetSongData_NW scrGetSongData_NW = (GetSongData_NW)m_scrNetworkList[(int)eAccessKind.eGetSongDataList];
		return scrGetSongData_NW.GetGroupEventInfo();
	}

	public bool IsLiveEnable()
	{
		GetSongData_NW scrGetSongData_NW = (GetSongData_NW)m_scrNetworkList[(int)eAccessKind.eGetSongDataList];
		return scrGetSongData_NW.IsEnable();
	}

	public void GetKeninID()
	{
		StartAccess(eAccessKind.eGetKeninID);
	}
	
	public int GetLoadingBgError(){
		GetLoadingBg_NW scrGetLodingBg_NW = (GetLoadingBg_NW)m_scrNetworkList[(int)eAccessKind.eGetLoadingBg];
		return scrGetLodingBg_NW.m_error;
	}
	
	public string GetLoadingBgErrorMsg(){
		GetLoadingBg_NW scrGetLodingBg_NW = (GetLoadingBg_NW)m_scrNetworkList[(int)eAccessKind.eGetLoadingBg];
		return scrGetLodingBg_NW.m_errorMsg;
	}
	
	public string GetLoadingBgErrorResume()
	{
		GetLoadingBg_NW scrGetLodingBg_NW = (GetLoadingBg_NW)m_scrNetworkList[(int)eAccessKind.eGetLoadingBg];
		return scrGetLodingBg_NW.m_resume;
	}

	public ReleaseMusicData[] GetReleaseMusicList()
	{
		// The list lives on the handler, so it is read only after IsAccessEnd reports the access
		// finished.
		GetReleaseMusicList_NW scrGetReleaseMusicList_NW = (GetReleaseMusicList_NW)m_scrNetworkList[(int)eAccessKind.eGetReleaseMusicList];
		return scrGetReleaseMusicList_NW.m_releaseMusicList;
	}

	public int GetPointBonusLP()
	{
		LiveStart_NW scrLiveStart_NW = (LiveStart_NW)m_scrNetworkList[(int)eAccessKind.eLiveStart];
		// Reads the LP-recovery point bonus from the live-start handler's result.
		return scrLiveStart_NW.m_pointBonus.GetPointBonus (PointBonusClass.PointBonusPlace.LPRecovery);
	}
}
