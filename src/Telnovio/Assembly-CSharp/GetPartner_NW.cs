/// <summary>
/// Requests the ordinary lesson partner list for the base character chosen in Lesson_NW_Manager. On
/// reply, it stores the base's growth figures and the partner units back into that manager.
/// Analysis passes the base info to the manager before checking LIST, so that info is stored even
/// when the reply carries no list. AnalysisResPlugin keeps a tutorial partner id for callers.
/// </summary>
public class GetPartner_NW : Network_NW_Base
{
	/// <summary>
	/// Stays -1 until a reply carries a non-null TUTORIAL object, then holds its PARTNER value.
	/// </summary>
	private int m_tutorialPartnerId = -1;

	public int GetTutorialPartnerId()
	{
		return this.m_tutorialPartnerId;
	}

	protected override void InitNetwork()
	{
	}

	protected override void SetFormParam()
	{
		this.DebugPrint_Normal("GetPartner_NW_SetAvatar : START");
		this.AddField("api_ver", string.Empty + GameDefine.sc_iAPIVersion, false);
		this.AddField("page", "lesson", false);
		this.AddField("func", "lesson_partner_list", false);
		this.AddField("aol_id", GameStateManager.GetAolId());
		// The base id must already be set in the manager, because it is read here when the form is
		// built.
		this.AddField("chara_seq", Lesson_NW_Manager.GetInst().GetBaseId());
	}

	protected override void Analysis(stReceivedApiData stData)
	{
		base.SetMainJsonObj(stData.jsonApiData);
		SBaseInfo baseInfo = default(SBaseInfo);
		// BASE_GROWTH is sent scaled by 100, so 125 becomes 1.25f.
		baseInfo.m_baseGrowthF = (float)this.GetInt("BASE_GROWTH") / 100f;
		baseInfo.m_perform_inc = this.GetInt("PERFORM_INC");
		baseInfo.m_ment_inc = this.GetInt("MENTAL_INC");
		Lesson_NW_Manager.GetInst().SetBaseInfo(baseInfo);
		JSONObject field = stData.jsonApiData.GetField("LIST");
		if (field == null)
		{
			return;
		}
		// COUNT is read from the top-level object before the loop repoints the main object at list
		// entries.
		int count = this.GetInt("COUNT");
		UnitParameter[] array = new UnitParameter[count];
		for (int i = 0; i < count; i++)
		{
			this.SetMainJsonObj(field[i]);
			UnitParameter unitParameter = default(UnitParameter);
			unitParameter.originalId = this.GetInt("CHARACTER_SEQ");
			unitParameter.id = this.GetInt("MEMBER_ID");
			unitParameter.kind = this.GetInt("VARIATION_ID");
			unitParameter.perf = this.GetInt("PERFORMANCE");
			unitParameter.ment = this.GetInt("MENTAL");
			// LOCKED and IS_UNIT count as true for any non-zero value here, while the flags below
			// need exactly 1.
			unitParameter.isLock = (this.GetInt("LOCKED") != 0);
			unitParameter.isUnit = (this.GetInt("IS_UNIT") != 0);
			unitParameter.accessory = this.GetInt("ACCESSORY_ID");
			unitParameter.rarity = this.GetInt("RARITY");
			unitParameter.uniqSkilID = this.GetInt("SKILL_NAME");
			unitParameter.skillEffect = this.GetInt("SKILL_EFFECT");
			unitParameter.skillTrigger = this.GetInt("SKILL_TRIGGER");
			unitParameter.attr = this.GetInt("ATTRIBUTE");
			int growthAverage = this.GetInt("GROWTH_AVERAGE");
			unitParameter.growth_average = growthAverage;
			// Both the raw value and its float divided by 100 are kept, so 250 gives 250 and 2.5f.
			unitParameter.growth_averageF = (float)growthAverage / 100f;
			if (!unitParameter.isUnit)
			{
				unitParameter.isNew = (this.GetInt("NEW_FLAG") == 1);
			}
			else
			{
				unitParameter.isNew = false;
			}
			unitParameter.evoNum = this.GetInt("EVOL_COUNT");
			unitParameter.akbFlag = (this.GetInt("AKB_FLG") == 1);
			unitParameter.skeFlag = (this.GetInt("SKE_FLG") == 1);
			unitParameter.nmbFlag = (this.GetInt("NMB_FLG") == 1);
			unitParameter.hktFlag = (this.GetInt("HKT_FLG") == 1);
			array[i] = unitParameter;
		}
		// The array is handed over even when empty (COUNT 0).
		Lesson_NW_Manager.GetInst().SetmPartnerList(array);
	}

	protected override void AnalysisResPlugin(JSONObject stJsonObject)
	{
		JSONObject field = stJsonObject.GetField("TUTORIAL");
		if (!Util_JSON.IsNull(field))
		{
			base.SetMainJsonObj(field);
			this.m_tutorialPartnerId = this.GetInt("PARTNER");
		}
	}
}
