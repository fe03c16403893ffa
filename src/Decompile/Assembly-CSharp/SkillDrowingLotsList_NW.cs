/*
 * Fetches the skill lottery list. SetFormParam sends only identity fields. Analysis turns the LIST
 * array into stSkillLessonPageInfo entries, reads the BUTTON_DISP flag, and pushes both into
 * Lesson_NW_Manager. AnalysisResPlugin feeds the point bonus data that the manager's skill-lesson
 * point getters read from this handler.
 */
using System;

public class SkillDrowingLotsList_NW : Network_NW_Base
{
	private stSkillLessonPageInfo[] m_skillLessonList;

	private bool m_CanSkillLesson = true;

	public PointBonusClass m_pointBonus = new PointBonusClass();

	public SkillDrowingLotsList_NW()
	{
	}
	
	protected override void InitNetwork()
	{
		this.SetApiName("skill_drawinglots_list");
	}

	protected override void SetFormParam()
	{
		this.DebugPrint_Normal("SkillChangeLesson_NW : START");
		base.AddField("api_ver", string.Empty + GameDefine.sc_iAPIVersion, false);
		base.AddField("page", "skill", false);
		base.AddField("func", "skill_drawinglots_list", false);
		base.AddField("aol_id", GameStateManager.GetAolId());
	}

	protected override void Analysis(stReceivedApiData stData)
	{
		base.SetMainJsonObj(stData.jsonApiData);
		JSONObject field = stData.jsonApiData.GetField("LIST");
		// The array is sized from LIST before the check below. A list without any "ID" text is
		// replaced by null rather than left as default entries.
		this.m_skillLessonList = new stSkillLessonPageInfo[field.Count];
		string text = field.print();
		// This is a substring search on the printed JSON, so any key or value containing "ID"
		// passes; an empty LIST prints without it and yields null.
		if (text.IndexOf("ID") == -1)
		{
			this.m_skillLessonList = null;
		}
		else
		{
			for (int i = 0; i < field.Count; i++)
			{
				// Each element becomes the main JSON object so that GetInt and GetString read that
				// entry's keys.
				base.SetMainJsonObj(field[i]);
				this.m_skillLessonList[i].id = base.GetInt("ID");
				this.m_skillLessonList[i].m_title = base.GetString("TITLE");
				this.m_skillLessonList[i].m_description = base.GetString("DESCRIPTION");
				this.m_skillLessonList[i].p_currency = base.GetInt("P_CURRENCY");
				this.m_skillLessonList[i].p_price = base.GetInt("P_PRICE");
				this.m_skillLessonList[i].p_currency_name = base.GetString("P_CURRENCY_NAME");
				this.m_skillLessonList[i].p_money = base.GetInt("P_MONEY");
				this.m_skillLessonList[i].n_currency = base.GetInt("CURRENCY");
				this.m_skillLessonList[i].n_price = base.GetInt("PRICE");
				this.m_skillLessonList[i].n_currency_name = base.GetString("CURRENCY_NAME");
				this.m_skillLessonList[i].n_money = base.GetInt("MONEY");
				this.m_skillLessonList[i].m_banner = base.GetString("BANNER");
			}
		}
		// Points back at the top-level data; without this, BUTTON_DISP would be read from the last
		// list entry.
		base.SetMainJsonObj(stData.jsonApiData);
		// Only 1 enables the skill lesson; any other value, e.g. 0 or 2, gives false.
		this.m_CanSkillLesson = (base.GetInt("BUTTON_DISP") == 1);
		Lesson_NW_Manager.GetInst().SetSkillLessonList(this.m_skillLessonList);
		Lesson_NW_Manager.GetInst().SetCanSkillLesson(this.m_CanSkillLesson);
		this.DebugPrint_Normal("SkillLesson_NW : 正常終了");
	}

	protected override void AnalysisResPlugin(JSONObject stJsonObject)
	{
		this.m_pointBonus.AnalysisPointBonus(stJsonObject);
	}
}
