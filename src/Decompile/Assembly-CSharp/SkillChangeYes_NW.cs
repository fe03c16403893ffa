/// <summary>
/// Network handler for the skill_drawinglots_commit API. It sends only the API version, page,
/// function and aol_id fields, and its Analysis stores nothing in Lesson_NW_Manager.
/// </summary>
public class SkillChangeYes_NW : Network_NW_Base
{
	public SkillChangeYes_NW()
	{
	}
	
	protected override void InitNetwork()
	{
		this.SetApiName("skill_drawinglots_commit");
	}

	protected override void SetFormParam()
	{
		this.DebugPrint_Normal("SkillChangeLesson_NW : START");
		base.AddField("api_ver", string.Empty + GameDefine.sc_iAPIVersion, false);
		base.AddField("page", "skill", false);
		base.AddField("func", "skill_drawinglots_commit", false);
		base.AddField("aol_id", GameStateManager.GetAolId());
	}

	protected override void Analysis(stReceivedApiData stData)
	{
		base.SetMainJsonObj(stData.jsonApiData);
		int num = base.GetInt("ERROR");
		this.DebugPrint_Normal("SkillChangeYes_NW : 正常終了");
	}
}
