/*
 * Holds the parameters and results for the mail box network requests behind a static instance.
 * Each eAccessKind value is also an index into m_scrNetworkList, so the enum order and the array
 * order must match. Request methods first store their parameters in fields, then call StartAccess,
 * which registers the matching handler. Handlers read those parameters back through GetInst: for
 * example, MailNewOff_NW reads GetMailId and GetMailPage. Setters store response values for the UI
 * to read after the access ends.
 */
using UnityEngine;

public class MailBox_NW_Manager : Network_NW_ManagerBase
{
	/// <summary>
	/// 通信内容タイプ.
	/// </summary>
	public enum eAccessKind
	{
		/// <summary>メールボックス取得 .</summary>
		eGetMailData = 0,
		/// <summary>プレゼント受け取り.</summary>
		eGetPresent,
		/// <summary>プレゼント全て受取.</summary>
		eGetPresentAll,
		/// <summary>メール削除.</summary>
		eDeleteMail,
		/// <summary>メールを既読にする.</summary>
		eMailOff,
		/// <summary>スロット増加.</summary>
		eAddCharacterNum,
		/// <summary>メール全削除.</summary>
		eDeleteAllMail,
	};

	/// <summary>
	/// アクセスするクラス.
	/// </summary>
	private Network_NW_Base[] m_scrNetworkList = new Network_NW_Base[] {
		new GetMailData_NW(),
		new GetPresent_NW(),
		new GetPresentAll_NW(),
		new DeleteMail_NW(),
		new MailNewOff_NW(),
		new AddCharacterNum_NW(),
		new DeleteAllMail_NW(),
	};

	/// <summary>
	/// Filled by the request handlers through the Set methods and read by the UI through the Get
	/// methods.
	/// </summary>
	private MailItemData[] m_MailInfo = null;
	private MailFilterType[] m_MailFilter = null;
	private MailSortType[] m_MailSort = null;
	/// <summary>
	/// Page number starts at 1. GetMailData and GetPresentAll overwrite it together with the filter
	/// and sort type.
	/// </summary>
	private int m_pageId = 1;
	private int m_retPageMax = 1;
	private int m_mailId = 0;
	private ITEM_DATA m_presentData;
	private int m_recieveCharaNum = 0;
	private int m_recieveTicketNum = 0;
	private int m_recieveHeartNum = 0;
	private int m_recieveStoneNum = 0;
	private int m_recieveSpecialTicketNum = 0;
	private int m_recieveSpecialLessonNum = 0;
	private string m_recieveSpecialItem = string.Empty;
	private int m_revieveFailChara = 0;
	private int m_revieveFailHeart = 0;
	private int m_filterType = 0;
	private int m_sortType = 0;
	private int m_isError = 0;
	private int m_deleteAllMailCount = 0;
	/// <summary>
	/// Set in Awake, so GetInst returns null before any Awake and returns the latest instance after
	/// several.
	/// </summary>
	private static MailBox_NW_Manager g_srcInst = null;

	private eAccessKind m_eAccessKind_Now = eAccessKind.eGetMailData;

	public void Awake()
	{
		// The instance is published before InitAccess, so it is reachable even before any access
		// starts.
		g_srcInst = this;
		InitAccess();
	}

	public static MailBox_NW_Manager GetInst()
	{
		return g_srcInst;
	}

	public int GetExtend1Num()
	{
		// These read from the AddCharacterNum_NW instance in the list, so the values come from its
		// latest response.
		AddCharacterNum_NW scrAddCharaNum = (AddCharacterNum_NW)m_scrNetworkList[(int)eAccessKind.eAddCharacterNum];
		return scrAddCharaNum.GetExt1();
	}

	public int GetExtend2Num()
	{
		AddCharacterNum_NW scrAddCharaNum = (AddCharacterNum_NW)m_scrNetworkList[(int)eAccessKind.eAddCharacterNum];
		return scrAddCharaNum.GetExt2();
	}

	public int GetMemberNum()
	{
		AddCharacterNum_NW scrAddCharaNum = (AddCharacterNum_NW)m_scrNetworkList[(int)eAccessKind.eAddCharacterNum];
		return scrAddCharaNum.GetMemberNum();
	}

	public bool IsFallCharaGetPresentALL()
	{
		// Results of the latest receive-all request.
		GetPresentAll_NW scrGetPresent_NW = (GetPresentAll_NW)m_scrNetworkList[(int)eAccessKind.eGetPresentAll];
		return scrGetPresent_NW.IsFallChara();
	}

	public bool IsFallHeartGetPresentALL()
	{
		GetPresentAll_NW scrGetPresent_NW = (GetPresentAll_NW)m_scrNetworkList[(int)eAccessKind.eGetPresentAll];
		return scrGetPresent_NW.IsFallHeart();
	}

	/// <summary>
	/// 通信初期化メソッド.
	/// </summary>
	private void InitAccess()
	{
		// Puts the base class's access step in its initial state.
		m_eAccessStep = eAccessStep.eInit;
	}

	/// <summary>
	/// アクセス処理関数を１つに集約. 
	/// </summary>
	/// <param name="eKind">実行する処理.</param>
	public void StartAccess(eAccessKind eKind)
	{
		// The step is set before the switch. Every current enum value registers the handler at the
		// same index; only a value outside the enum, such as (eAccessKind)7, falls through to
		// eEnd_Error with no handler.
		m_eAccessStep = eAccessStep.eAccess;
		m_eAccessKind_Now = eKind;

		switch (m_eAccessKind_Now) {
		case eAccessKind.eGetMailData:
			SetAccessDelegate(m_scrNetworkList[(int)m_eAccessKind_Now]);
			break;
		case eAccessKind.eGetPresent:
			SetAccessDelegate(m_scrNetworkList[(int)m_eAccessKind_Now]);
			break;
		case eAccessKind.eGetPresentAll:
			SetAccessDelegate(m_scrNetworkList[(int)m_eAccessKind_Now]);
			break;
		case eAccessKind.eDeleteMail:
			SetAccessDelegate(m_scrNetworkList[(int)m_eAccessKind_Now]);
			break;
		case eAccessKind.eMailOff:
			SetAccessDelegate(m_scrNetworkList[(int)m_eAccessKind_Now]);
			break;
		case eAccessKind.eAddCharacterNum:
			SetAccessDelegate(m_scrNetworkList[(int)m_eAccessKind_Now]);
			break;
		case eAccessKind.eDeleteAllMail:
			SetAccessDelegate(m_scrNetworkList[(int)m_eAccessKind_Now]);
			break;
		default:
			m_eAccessStep = eAccessStep.eEnd_Error;
			break;
		}
	}

	/// <summary>
	/// sortType defaults to 0. The stored values are read back through GetMailPage, GetFilterType
	/// and GetSortType.
	/// </summary>
	public void GetMailData(int pageId, int filterType, int sortType = 0)
	{
		m_pageId = pageId;
		m_filterType = filterType;
		m_sortType = sortType;
		StartAccess(eAccessKind.eGetMailData);
	}

	public int GetMailPage()
	{
		return m_pageId;
	}

	public int GetFilterType()
	{
		return m_filterType;
	}

	public int GetSortType()
	{
		return m_sortType;
	}

	public void GetPresent(int mailId)
	{
		// One m_mailId field is shared by GetPresent, DeleteMail and RequestMailRead. Starting one
		// of these replaces the id stored by the previous one.
		m_mailId = mailId;
		StartAccess(eAccessKind.eGetPresent);
	}

	public void GetPresentAll(int pageId, int filterType, int sortType = 0)
	{
		m_pageId = pageId;
		m_filterType = filterType;
		m_sortType = sortType;
		StartAccess(eAccessKind.eGetPresentAll);
	}

	/// <summary>
	/// Sends no parameters from this class.
	/// </summary>
	public void DeletePresentAll()
	{
		StartAccess(eAccessKind.eDeleteAllMail);
	}

	public int GetMailId()
	{
		return m_mailId;
	}

	public void SetMailList(MailItemData[] mailInfo)
	{
		m_MailInfo = mailInfo;
	}

	public void SetMailFilter(MailFilterType[] mailFilter)
	{
		m_MailFilter = mailFilter;
	}

	public void SetMailSort(MailSortType[] mailSort)
	{
		m_MailSort = mailSort;
	}

	public void SetPresentData(ITEM_DATA present)
	{
		m_presentData = present;
	}

	public ITEM_DATA GetPresentData()
	{
		return m_presentData;
	}

	public MailItemData[] GetMailList()
	{
		return m_MailInfo;
	}

	public MailFilterType[] GetMailFilter()
	{
		return m_MailFilter;
	}

	public MailSortType[] GetMailSort()
	{
		return m_MailSort;
	}


	public void DeleteMail(int mailId)
	{
		m_mailId = mailId;
		StartAccess(eAccessKind.eDeleteMail);
	}

	/// <summary>
	/// Counts from a receive-all response are kept here until GetPresentAllNum reads them back in
	/// the same order.
	/// </summary>
	public void SetPresentAllNum(int chara, int ticket, int heart, int stone, int specialTicket, int speciapLesson, string specialItem)
	{
		m_recieveCharaNum = chara;
		m_recieveTicketNum = ticket;
		m_recieveHeartNum = heart;
		m_recieveStoneNum = stone;
		m_recieveSpecialTicketNum = specialTicket;
		m_recieveSpecialLessonNum = speciapLesson;
		m_recieveSpecialItem = specialItem;
	}

	public void GetPresentAllNum(out int chara, out int ticket, out int heart, out int stone, out int specialTicket, out int specialLesson, out string specialItem)
	{
		chara = m_recieveCharaNum;
		ticket = m_recieveTicketNum;
		heart = m_recieveHeartNum;
		stone = m_recieveStoneNum;
		specialTicket = m_recieveSpecialTicketNum;
		specialLesson = m_recieveSpecialLessonNum;
		specialItem = m_recieveSpecialItem;
	}

	/// <summary>
	/// Stores the failure values that GetResult returns.
	/// </summary>
	public void SetResult(int chara, int heart)
	{
		m_revieveFailChara = chara;
		m_revieveFailHeart = heart;
	}

	public void GetResult(out int chara, out int heart)
	{
		chara = m_revieveFailChara;
		heart = m_revieveFailHeart;
	}

	public void SetPageMaxNum(int pageMax)
	{
		m_retPageMax = pageMax;
	}

	public int GetPageMaxNum()
	{
		return m_retPageMax;
	}

	/// <summary>
	/// Called by MailItem.MailOpen on the first open of a new mail.
	/// </summary>
	public void RequestMailRead(int id)
	{
		m_mailId = id;
		StartAccess(eAccessKind.eMailOff);
	}

	public void RequestAddCharacterNum()
	{
		StartAccess(eAccessKind.eAddCharacterNum);
	}

	public void SetErrorNum(int num)
	{
		m_isError = num;
	}

	public int GetErrorNum()
	{
		return m_isError;
	}

	public void SetDeleteMailCount(int count)
	{
		m_deleteAllMailCount = count;
	}

	public int GetDeleteMailCount()
	{
		return m_deleteAllMailCount;
	}

	//ボーナス加算ポイント情報取得
	/// <summary>
	/// 容量拡張によるボーナス加算値を取得
	/// </summary>
	/// <returns>ポイント数</returns>
	public int GetPointBonusExpansion()
	{
		// Reads m_pointBonus from the GetMailData_NW instance, so the value reflects the latest
		// mail list response.
		GetMailData_NW scrGetMailData_NW = (GetMailData_NW)m_scrNetworkList[(int)eAccessKind.eGetMailData];
		return scrGetMailData_NW.m_pointBonus.GetPointBonus(PointBonusClass.PointBonusPlace.Expansion);
	}
}
