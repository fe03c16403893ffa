/*
 * Fetches the player's whole character list and stores it as GameStateManager.g_MyCharaData. It
 * also keeps other values from the same reply on this object for callers: two extend counts, a
 * button flag, live bonus entries, a tutorial base id and point bonus data. Analysis fills the
 * characters and the VARIATION_LIST bonuses. AnalysisResPlugin reads TUTORIAL, passes the reply to
 * PointBonusClass and appends any GROUPEVENT bonuses to whatever m_BonusData holds. When Analysis
 * has run first for the same reply, the group-event entries end up after the variation entries.
 */
using System;

public class GetMember_NW : Network_NW_Base
{
	/// <summary>
	/// Null until Analysis gets past its LIST check; from then on it is an array, empty when no
	/// bonus entries are found.
	/// </summary>
	public LiveBonusData[] m_BonusData;

	/// <summary>
	/// The defaults 10, 5 and enabled hold until a reply with a LIST overwrites them from
	/// EXTEND_COUNT_1, EXTEND_COUNT_2 and BUTTON_DISP.
	/// </summary>
	private int m_ext_1 = 10;

	private int m_ext_2 = 5;

	private bool m_enable = true;

	private int m_tutorialBaseId = -1;

	public PointBonusClass m_pointBonus = new PointBonusClass();

	public LiveBonusData[] GetBonusData()
	{
		return this.m_BonusData;
	}

	public int GetExt1()
	{
		return this.m_ext_1;
	}

	public int GetExt2()
	{
		return this.m_ext_2;
	}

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
		this.DebugPrint_Normal("Option_NW_SetAvatar : START");
		this.AddField("api_ver", string.Empty + GameDefine.sc_iAPIVersion, false);
		this.AddField("page", "character", false);
		this.AddField("func", "character_list", false);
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
		int count = this.GetInt("COUNT");
		UnitParameter[] array = new UnitParameter[count];
		// These reads use the top-level object, before the loop repoints it at list entries.
		this.m_ext_1 = this.GetInt("EXTEND_COUNT_1");
		this.m_ext_2 = this.GetInt("EXTEND_COUNT_2");
		this.m_enable = (this.GetInt("BUTTON_DISP") == 1);
		for (int i = 0; i < count; i++)
		{
			this.SetMainJsonObj(field[i]);
			UnitParameter unitParameter = default(UnitParameter);
			unitParameter.originalId = this.GetInt("CHARACTER_SEQ");
			unitParameter.id = this.GetInt("MEMBER_ID");
			unitParameter.kind = this.GetInt("VARIATION_ID");
			unitParameter.accessory = this.GetInt("ACCESSORY_ID");
			unitParameter.rarity = this.GetInt("RARITY");
			unitParameter.perf = this.GetInt("PERFORMANCE");
			unitParameter.perfMax = this.GetInt("PERFORMANCE_MAX");
			unitParameter.ment = this.GetInt("MENTAL");
			unitParameter.mentMax = this.GetInt("MENTAL_MAX");
			unitParameter.isLock = (this.GetInt("LOCKED") == 1);
			unitParameter.isUnit = (this.GetInt("IS_UNIT") == 1);
			if (!unitParameter.isUnit)
			{
				unitParameter.isNew = (this.GetInt("NEW_FLAG") == 1);
			}
			else
			{
				unitParameter.isNew = false;
			}
			unitParameter.evoNum = this.GetInt("EVOL_COUNT");
			unitParameter.uniqSkilID = this.GetInt("SKILL_NAME");
			unitParameter.skillEffect = this.GetInt("SKILL_EFFECT");
			unitParameter.skillTrigger = this.GetInt("SKILL_TRIGGER");
			unitParameter.attr = this.GetInt("ATTRIBUTE");
			unitParameter.growth_average = this.GetInt("GROWTH_AVERAGE");
			// LESSON_HEART arrives scaled by 100, so 150 becomes 1.5f.
			unitParameter.lessonHeart = (float)this.GetInt("LESSON_HEART") / 100f;
			unitParameter.akbFlag = (this.GetInt("AKB_FLG") == 1);
			unitParameter.skeFlag = (this.GetInt("SKE_FLG") == 1);
			unitParameter.nmbFlag = (this.GetInt("NMB_FLG") == 1);
			unitParameter.hktFlag = (this.GetInt("HKT_FLG") == 1);
			unitParameter.friendship = this.GetInt("FRIENDSHIP");
			unitParameter.friendshipMax = this.GetInt("FRIENDSHIP_MAX");
			unitParameter.friendshipRank = this.GetInt("FRIENDSHIP_RANK");
			array[i] = unitParameter;
		}
		// The global character list is replaced by this reply's array.
		GameStateManager.g_MyCharaData = array;
		// Reset before parsing, so a reply without usable POINT_BONUS data leaves no entries from
		// an earlier call.
		this.m_BonusData = new LiveBonusData[0];
		JSONObject pointBonus = stData.jsonApiData.GetField("POINT_BONUS");
		if (pointBonus != null)
		{
			JSONObject variationList = pointBonus.GetField("VARIATION_LIST");
			string text = (variationList != null) ? variationList.print() : string.Empty;
			// The printed text is searched for VARIATION_ID to tell a list of real entries from an
			// empty or placeholder node; only then is the array sized to the list.
			if (variationList != null && text.IndexOf("VARIATION_ID") != -1)
			{
				this.m_BonusData = new LiveBonusData[variationList.Count];
				for (int j = 0; j < variationList.Count; j++)
				{
					this.SetMainJsonObj(variationList[j]);
					this.m_BonusData[j].variationId = this.GetInt("VARIATION_ID");
					this.m_BonusData[j].accessoryId = this.GetInt("ACCESSORY_ID");
					this.m_BonusData[j].keisu = this.GetFloat("VALUE");
				}
			}
		}
	}

	protected override void AnalysisResPlugin(JSONObject stJsonObject)
	{
		JSONObject field = stJsonObject.GetField("TUTORIAL");
		if (!Util_JSON.IsNull(field))
		{
			base.SetMainJsonObj(field);
			this.m_tutorialBaseId = this.GetInt("CENTER");
		}
		// PointBonusClass receives the whole reply object and parses its own part of it.
		this.m_pointBonus.AnalysisPointBonus(stJsonObject);
		JSONObject groupEvent = stJsonObject.GetField("GROUPEVENT");
		if (!Util_JSON.IsNull(groupEvent))
		{
			JSONObject boostVariation = groupEvent.GetField("BOOST_VARIATION");
			JSONObject specificList = boostVariation.GetField("SPECIFIC_LIST");
			string text = (specificList != null) ? specificList.print() : string.Empty;
			// SPECIFIC_LIST gets the same VARIATION_ID text test as VARIATION_LIST in Analysis.
			if (specificList != null && text.IndexOf("VARIATION_ID") != -1)
			{
				// Existing entries are copied first so the group-event bonuses are added after
				// them; 2 variation entries plus 3 specific entries give 5, in that order.
				System.Collections.Generic.List<LiveBonusData> list = new System.Collections.Generic.List<LiveBonusData>();
				if (this.m_BonusData != null)
				{
					list.AddRange(this.m_BonusData);
				}
				for (int i = 0; i < specificList.Count; i++)
				{
					this.SetMainJsonObj(specificList[i]);
					LiveBonusData item = default(LiveBonusData);
					item.variationId = this.GetInt("VARIATION_ID");
					item.accessoryId = this.GetInt("ACCESSORY_ID");
					item.keisu = this.GetFloat("VALUE");
					list.Add(item);
				}
				this.m_BonusData = list.ToArray();
			}
		}
	}
}
