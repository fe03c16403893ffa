/// <summary>
/// Network handler that posts the skill lot id and base character from Lesson_NW_Manager to the
/// skill_drawinglots_detail API. It stores the returned unit, with its skill values, as the
/// manager's after parameter.
/// </summary>
public class SkillChangeLesson_NW : Network_NW_Base
{
	public SkillChangeLesson_NW()
	{
	}
	
	protected override void InitNetwork()
	{
		this.SetApiName("skill_drawinglots_detail");
	}

	protected override void SetFormParam()
	{
		this.DebugPrint_Normal("SkillChangeLesson_NW : START");
		base.AddField("api_ver", string.Empty + GameDefine.sc_iAPIVersion, false);
		base.AddField("page", "skill", false);
		base.AddField("func", "skill_drawinglots_exec", false);
		base.AddField("aol_id", GameStateManager.GetAolId());
		// Both values are read here, so SetSkillLotId and the base id (set by
		// RequestStartSkillChangeLesson) must be set before access.
		base.AddField("skill_lot_id", Lesson_NW_Manager.GetInst().GetSkillLotId());
		base.AddField("chara_seq", Lesson_NW_Manager.GetInst().GetBaseId());
	}

	protected override void Analysis(stReceivedApiData stData)
	{
		base.SetMainJsonObj(stData.jsonApiData);
		UnitParameter unitParameter = default(UnitParameter);
		// Reset runs first, so any field not read below takes whatever Reset assigns.
		unitParameter.Reset();
		unitParameter.originalId = base.GetInt("CHARACTER_SEQ");
		unitParameter.id = base.GetInt("MEMBER_ID");
		unitParameter.kind = base.GetInt("VARIATION_ID");
		unitParameter.accessory = base.GetInt("ACCESSORY_ID");
		unitParameter.uniqSkilID = base.GetInt("SKILL_NAME");
		unitParameter.skillEffect = base.GetInt("SKILL_EFFECT");
		unitParameter.skillTrigger = base.GetInt("SKILL_TRIGGER");
		Lesson_NW_Manager.GetInst().SetAfterParam(unitParameter);
		this.DebugPrint_Normal("SkillLesson_NW : 正常終了");
	}
}
