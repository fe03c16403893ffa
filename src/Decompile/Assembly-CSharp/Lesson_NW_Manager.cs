/*
 * Holds the shared state for lesson, evolution and skill-lottery requests and dispatches them.
 * Awake registers the instance as the static singleton that GetInst returns. Handlers use it to
 * read request inputs such as base id, partners and skill lot id, and its setters receive parsed
 * results. Each Request method stores its inputs and then calls StartAccess, which picks the
 * handler from m_scrNetworkList by the eAccessKind value and passes it to SetAccessDelegate.
 * Several getters read values directly from a handler in that list by fixed index.
 */
using UnityEngine;

public class Lesson_NW_Manager : Network_NW_ManagerBase
{
	/// <summary>
	/// Set by the most recent Awake; GetInst returns null until an Awake has run.
	/// </summary>
	private static Lesson_NW_Manager g_srcInst = null;

	/// <summary>
	/// Stays eGetMemberList until StartAccess records the requested kind.
	/// </summary>
	private Lesson_NW_Manager.eAccessKind m_eAccessKind_Now = Lesson_NW_Manager.eAccessKind.eGetMemberList;

	private UnitParameter[] m_Memberinfo;

	/// <summary>
	/// Shared by SetmPartnerList and SetmEvolvePartnerList, so GetPartnerInfoList returns whichever
	/// list was stored last.
	/// </summary>
	private UnitParameter[] m_Partnerinfo;

	/// <summary>
	/// Holds the array reference given to SetLessonPartner, not a copy; ResetLessonPartner clears
	/// its entries in place.
	/// </summary>
	private UnitParameter[] m_LessonPartners;

	private UnitParameter m_AfterParameter;

	private stSkillLessonPageInfo[] m_skillLessonList;

	private stSkillDataInfo[] m_skillList;

	/// <summary>
	/// Stays true until SetCanSkillLesson stores another value.
	/// </summary>
	private bool m_CanSkillLesson = true;

	private int m_successData;

	private int m_baseId;

	private int m_mode;

	private SBaseInfo m_baseInfo;

	public int m_skill_lot_id;

	private EvolveItem[] m_item;

	/// <summary>
	/// Starts as five zeros and is replaced by the count array passed to SetmEvolvePartnerList.
	/// </summary>
	private int[] m_memberNum = new int[5];

	/// <summary>
	/// The order must match eAccessKind, because StartAccess indexes this array by the enum value;
	/// e.g. eSpecialLesson is 4 and selects SpecialLesson_NW. The fixed-index getters below (0, 1,
	/// 4, 6, 7) rely on the same order.
	/// </summary>
	private Network_NW_Base[] m_scrNetworkList = new Network_NW_Base[]
	{
		new GetMember_NW(),
		new GetPartner_NW(),
		new Lesson_NW(),
		new GetEvolvePartner_NW(),
		new SpecialLesson_NW(),
		new SkillChangeLesson_NW(),
		new GetEvolveBase_NW(),
		new SkillDrowingLotsList_NW(),
		new SkillChangeYes_NW(),
		new SkillChangeNo_NW(),
		new GetSkillList_NW()
	};

	public void Awake()
	{
		Lesson_NW_Manager.g_srcInst = this;
		this.InitAccess();
	}

	public static Lesson_NW_Manager GetInst()
	{
		return Lesson_NW_Manager.g_srcInst;
	}

	public int GetExtend1Num()
	{
		GetMember_NW getMember_NW = (GetMember_NW)this.m_scrNetworkList[0];
		return getMember_NW.GetExt1();
	}

	public int GetExtend2Num()
	{
		GetMember_NW getMember_NW = (GetMember_NW)this.m_scrNetworkList[0];
		return getMember_NW.GetExt2();
	}

	public int GetSkillLotId()
	{
		return this.m_skill_lot_id;
	}

	public void SetSkillLotId(int id)
	{
		this.m_skill_lot_id = id;
	}

	public void SetAfterParam(UnitParameter param)
	{
		this.m_AfterParameter = param;
	}

	public UnitParameter GetAfterParam()
	{
		return this.m_AfterParameter;
	}

	public void SetmMemberList(UnitParameter[] info)
	{
		this.m_Memberinfo = info;
	}

	public UnitParameter[] GetMemberInfoList()
	{
		return this.m_Memberinfo;
	}

	public void SetmPartnerList(UnitParameter[] info)
	{
		this.m_Partnerinfo = info;
	}

	public UnitParameter[] GetPartnerInfoList()
	{
		return this.m_Partnerinfo;
	}

	public void SetmEvolvePartnerList(UnitParameter[] info, int[] count, EvolveItem[] t_item)
	{
		this.m_Partnerinfo = info;
		this.m_memberNum = count;
		this.m_item = t_item;
	}

	public int[] GetEvolvePartnerCountList()
	{
		return this.m_memberNum;
	}

	public int GetMode()
	{
		return this.m_mode;
	}

	public void SetSkillLessonList(stSkillLessonPageInfo[] info)
	{
		this.m_skillLessonList = info;
	}

	public void SetCanSkillLesson(bool t_can)
	{
		this.m_CanSkillLesson = t_can;
	}

	public stSkillLessonPageInfo[] GetSkillLessonList()
	{
		return this.m_skillLessonList;
	}

	public void SetSkillList(stSkillDataInfo[] info)
	{
		this.m_skillList = info;
	}

	public stSkillDataInfo[] GetSkillList()
	{
		return this.m_skillList;
	}

	public bool GetCanSkillLesson()
	{
		return this.m_CanSkillLesson;
	}

	private void InitAccess()
	{
		this.m_eAccessStep = Network_NW_ManagerBase.eAccessStep.eInit;
	}

	public void StartAccess(Lesson_NW_Manager.eAccessKind eKind)
	{
		// The step is set to eAccess before the kind is checked. The default branch overwrites it
		// with eEnd_Error for any value outside the eleven members, e.g. an integer 11 cast to the
		// enum.
		this.m_eAccessStep = Network_NW_ManagerBase.eAccessStep.eAccess;
		this.m_eAccessKind_Now = eKind;
		switch (this.m_eAccessKind_Now)
		{
		case Lesson_NW_Manager.eAccessKind.eGetMemberList:
		case Lesson_NW_Manager.eAccessKind.eGetPartnerList:
		case Lesson_NW_Manager.eAccessKind.eLesson:
		case Lesson_NW_Manager.eAccessKind.eGetEvolvePartnerList:
		case Lesson_NW_Manager.eAccessKind.eSpecialLesson:
		case Lesson_NW_Manager.eAccessKind.eSkillChangeLesson:
		case Lesson_NW_Manager.eAccessKind.eGetEvolveBase:
		case Lesson_NW_Manager.eAccessKind.SkillDrowingLotsList:
		case Lesson_NW_Manager.eAccessKind.SkillChangeYes:
		case Lesson_NW_Manager.eAccessKind.SkillChangeNo:
		case Lesson_NW_Manager.eAccessKind.GetSkillList:
			// The enum value doubles as the array index, so a new kind needs its handler at the
			// same position in m_scrNetworkList.
			this.SetAccessDelegate(this.m_scrNetworkList[(int)this.m_eAccessKind_Now]);
			return;
		default:
			this.m_eAccessStep = Network_NW_ManagerBase.eAccessStep.eEnd_Error;
			return;
		}
	}

	public void RequestMemberList()
	{
		this.StartAccess(Lesson_NW_Manager.eAccessKind.eGetMemberList);
	}

	public void RequestEvolveMemberList()
	{
		this.StartAccess(Lesson_NW_Manager.eAccessKind.eGetEvolveBase);
	}

	public void RequestPartnerList(int baseid)
	{
		// Stored before StartAccess so that handlers reading GetBaseId get this base.
		this.m_baseId = baseid;
		this.StartAccess(Lesson_NW_Manager.eAccessKind.eGetPartnerList);
	}

	public void RequestEvolvePartnerList(int baseid)
	{
		this.m_baseId = baseid;
		this.StartAccess(Lesson_NW_Manager.eAccessKind.eGetEvolvePartnerList);
	}

	public void RequestStartLesson(int baseId, UnitParameter[] param)
	{
		this.m_baseId = baseId;
		// The partners are stored before access because Lesson_NW reads them through
		// GetLessonPartner when it builds its form.
		this.SetLessonPartner(param);
		this.StartAccess(Lesson_NW_Manager.eAccessKind.eLesson);
	}

	public void RequestStartSpecialLesson(int baseId, UnitParameter[] param, int item_id = 0)
	{
		this.m_baseId = baseId;
		this.SetLessonPartner(param);
		// Index 4 is the SpecialLesson_NW entry; its item id is set before access starts and
		// defaults to 0.
		SpecialLesson_NW specialLesson_NW = (SpecialLesson_NW)this.m_scrNetworkList[4];
		specialLesson_NW.m_itemId = item_id;
		this.StartAccess(Lesson_NW_Manager.eAccessKind.eSpecialLesson);
	}

	public void RequestStartSkillChangeLesson(int baseId)
	{
		this.m_baseId = baseId;
		this.StartAccess(Lesson_NW_Manager.eAccessKind.eSkillChangeLesson);
	}

	public void RequestSkillLessonList()
	{
		this.StartAccess(Lesson_NW_Manager.eAccessKind.SkillDrowingLotsList);
	}

	public void RequestSkillChangeYes()
	{
		this.StartAccess(Lesson_NW_Manager.eAccessKind.SkillChangeYes);
	}

	public void RequestSkillChangeNo()
	{
		this.StartAccess(Lesson_NW_Manager.eAccessKind.SkillChangeNo);
	}

	public void RequestSkillList(int baseId)
	{
		this.m_baseId = baseId;
		this.StartAccess(Lesson_NW_Manager.eAccessKind.GetSkillList);
	}

	public int GetBaseId()
	{
		return this.m_baseId;
	}

	public EvolveItem[] GetEvolveItem()
	{
		return this.m_item;
	}

	public void SetLessonPartner(UnitParameter[] param)
	{
		this.m_LessonPartners = param;
	}

	public UnitParameter[] GetLessonPartner()
	{
		return this.m_LessonPartners;
	}

	public void ResetLessonPartner()
	{
		// Calls Reset on every entry of the stored array. This requires SetLessonPartner to have
		// stored an array first.
		for (int i = 0; i < this.m_LessonPartners.Length; i++)
		{
			this.m_LessonPartners[i].Reset();
		}
	}

	public SBaseInfo GetBaseInfo()
	{
		return this.m_baseInfo;
	}

	public void SetSuccessData(int data)
	{
		this.m_successData = data;
	}

	public int GetSuccessData()
	{
		return this.m_successData;
	}

	public void SetBaseInfo(SBaseInfo info)
	{
		this.m_baseInfo = info;
	}

	public int GetTutorialBaseID()
	{
		// Index 0 is the GetMember_NW entry, shared with GetExtend1Num, GetExtend2Num and
		// GetPointBonusExpansion.
		GetMember_NW getMember_NW = (GetMember_NW)this.m_scrNetworkList[0];
		return getMember_NW.GetTutorialBaseId();
	}

	public int GetTutorialEvolveBaseID()
	{
		// Index 6 is the GetEvolveBase_NW entry.
		GetEvolveBase_NW getEvolveBase_NW = (GetEvolveBase_NW)this.m_scrNetworkList[6];
		return getEvolveBase_NW.GetTutorialBaseId();
	}

	public int GetTutorialPartnerID()
	{
		GetPartner_NW getPartner_NW = (GetPartner_NW)this.m_scrNetworkList[1];
		return getPartner_NW.GetTutorialPartnerId();
	}

	public int GetPointBonusExpansion()
	{
		GetMember_NW getMember_NW = (GetMember_NW)this.m_scrNetworkList[0];
		return getMember_NW.m_pointBonus.GetPointBonus(PointBonusClass.PointBonusPlace.Expansion);
	}

	public int GetPointBonusSkillLesson()
	{
		// Index 7 is SkillDrowingLotsList_NW, whose point bonus data is filled by its
		// AnalysisResPlugin.
		SkillDrowingLotsList_NW skillDrowingLotsList_NW = (SkillDrowingLotsList_NW)this.m_scrNetworkList[7];
		return skillDrowingLotsList_NW.m_pointBonus.GetPointBonus(PointBonusClass.PointBonusPlace.SkillLesson);
	}

	public int GetAssumptionPointSkillLesson(bool isOnlyCharge, int stoneNum)
	{
		SkillDrowingLotsList_NW skillDrowingLotsList_NW = (SkillDrowingLotsList_NW)this.m_scrNetworkList[7];
		return skillDrowingLotsList_NW.m_pointBonus.GetAssumptionPoint(PointBonusClass.PointBonusPlace.SkillLesson, isOnlyCharge, stoneNum);
	}

	/// <summary>
	/// Member order sets the handler index used by StartAccess; the values run from 0 to 10.
	/// </summary>
	public enum eAccessKind
	{
		eGetMemberList,
		eGetPartnerList,
		eLesson,
		eGetEvolvePartnerList,
		eSpecialLesson,
		eSkillChangeLesson,
		eGetEvolveBase,
		SkillDrowingLotsList,
		SkillChangeYes,
		SkillChangeNo,
		GetSkillList
	}
}
