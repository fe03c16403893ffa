/// <summary>
/// Requests the list of base members for the special lesson. When the reply arrives, it turns each
/// LIST entry into a UnitParameter and hands the array to the Lesson_NW_Manager singleton.
/// SetFormParam builds the request form, Analysis reads the top-level values and each entry, and
/// AnalysisResPlugin separately picks up a tutorial base id. Both response handlers share the base
/// class's main JSON object and repoint it with SetMainJsonObj before each group of GetInt reads.
/// </summary>
public class GetEvolveBase_NW : Network_NW_Base
{
	/// <summary>
	/// Set from BUTTON_DISP in Analysis; stays false until a reply with a LIST has been read.
	/// </summary>
	private bool m_enable;

	/// <summary>
	/// Stays -1 until AnalysisResPlugin finds a non-null TUTORIAL object, then holds its CENTER
	/// value.
	/// </summary>
	private int m_tutorialBaseId = -1;

	public bool IsEnable()
	{
		return this.m_enable;
	}

	public int GetTutorialBaseId()
	{
		return this.m_tutorialBaseId;
	}

	protected override void InitNetwork()
	{
	}

	protected override void SetFormParam()
	{
		this.DebugPrint_Normal("GetEvolveBase_NW : START");
		this.AddField("api_ver", string.Empty + GameDefine.sc_iAPIVersion, false);
		this.AddField("page", "lesson", false);
		this.AddField("func", "lesson_special_base_list", false);
		this.AddField("aol_id", GameStateManager.GetAolId());
	}

	protected override void Analysis(stReceivedApiData stData)
	{
		base.SetMainJsonObj(stData.jsonApiData);
		JSONObject field = stData.jsonApiData.GetField("LIST");
		if (field == null)
		{
			return;
		}
		// COUNT and BUTTON_DISP are read from the top-level object, so these reads must come
		// before the loop repoints the main object at list entries.
		int count = this.GetInt("COUNT");
		UnitParameter[] array = new UnitParameter[count];
		this.m_enable = (this.GetInt("BUTTON_DISP") == 1);
		for (int i = 0; i < count; i++)
		{
			this.SetMainJsonObj(field[i]);
			UnitParameter unitParameter = default(UnitParameter);
			unitParameter.originalId = this.GetInt("CHARACTER_SEQ");
			unitParameter.id = this.GetInt("MEMBER_ID");
			unitParameter.kind = this.GetInt("VARIATION_ID");
			unitParameter.perf = this.GetInt("PERFORMANCE");
			unitParameter.ment = this.GetInt("MENTAL");
			unitParameter.isLock = (this.GetInt("LOCKED") == 1);
			unitParameter.isUnit = (this.GetInt("IS_UNIT") == 1);
			unitParameter.accessory = this.GetInt("ACCESSORY_ID");
			unitParameter.rarity = this.GetInt("RARITY");
			unitParameter.uniqSkilID = this.GetInt("SKILL_NAME");
			unitParameter.skillEffect = this.GetInt("SKILL_EFFECT");
			unitParameter.skillTrigger = this.GetInt("SKILL_TRIGGER");
			unitParameter.attr = this.GetInt("ATTRIBUTE");
			unitParameter.growth_average = this.GetInt("GROWTH_AVERAGE");
			// isNew comes from NEW_FLAG only for entries not flagged IS_UNIT; unit entries are
			// forced to false.
			if (!unitParameter.isUnit)
			{
				unitParameter.isNew = (this.GetInt("NEW_FLAG") == 1);
			}
			else
			{
				unitParameter.isNew = false;
			}
			unitParameter.evoNum = this.GetInt("EVOL_COUNT");
			unitParameter.lessonHeart = this.GetInt("HEART");
			unitParameter.akbFlag = (this.GetInt("AKB_FLG") == 1);
			unitParameter.skeFlag = (this.GetInt("SKE_FLG") == 1);
			unitParameter.nmbFlag = (this.GetInt("NMB_FLG") == 1);
			unitParameter.hktFlag = (this.GetInt("HKT_FLG") == 1);
			unitParameter.friendship = this.GetInt("FRIENDSHIP");
			unitParameter.friendshipMax = this.GetInt("FRIENDSHIP_MAX");
			unitParameter.friendshipRank = this.GetInt("FRIENDSHIP_RANK");
			array[i] = unitParameter;
		}
		// The built array is handed to the manager, and it is empty when COUNT is 0.
		Lesson_NW_Manager.GetInst().SetmMemberList(array);
	}

	protected override void AnalysisResPlugin(JSONObject stJsonObject)
	{
		JSONObject field = stJsonObject.GetField("TUTORIAL");
		if (!Util_JSON.IsNull(field))
		{
			base.SetMainJsonObj(field);
			this.m_tutorialBaseId = this.GetInt("CENTER");
		}
	}
}
