/// <summary>
/// Network handler for the lesson_normal_exec API. SetFormParam posts the base character and five
/// partner originalIds taken from Lesson_NW_Manager, then clears the manager's partner array.
/// Analysis stores the returned stats and success value back into the manager.
/// </summary>
public class Lesson_NW : Network_NW_Base
{
	public Lesson_NW()
	{
	}
	
	protected override void InitNetwork()
	{
		this.SetApiName("lesson_normal_exec");
	}

	protected override void SetFormParam()
	{
		this.DebugPrint_Normal("Lesson_NW : START");
		UnitParameter[] lessonPartner = Lesson_NW_Manager.GetInst().GetLessonPartner();
		// One entry per partnerN field. An originalId of 0 is sent as -1, and entries past the
		// input array's length stay 0.
		int[] array = new int[5];
		for (int i = 0; i < lessonPartner.Length; i++)
		{
			if (lessonPartner[i].originalId != 0)
			{
				array[i] = lessonPartner[i].originalId;
			}
			else
			{
				array[i] = -1;
			}
		}
		base.AddField("api_ver", string.Empty + GameDefine.sc_iAPIVersion, false);
		base.AddField("page", "lesson", false);
		base.AddField("func", "lesson_normal_exec_test", false);
		base.AddField("aol_id", GameStateManager.GetAolId());
		base.AddField("chara_seq", Lesson_NW_Manager.GetInst().GetBaseId());
		base.AddField("partner1", array[0]);
		base.AddField("partner2", array[1]);
		base.AddField("partner3", array[2]);
		base.AddField("partner4", array[3]);
		base.AddField("partner5", array[4]);
		// The stored array is the same one given to SetLessonPartner, so the caller's entries are
		// reset too.
		Lesson_NW_Manager.GetInst().ResetLessonPartner();
	}

	protected override void Analysis(stReceivedApiData stData)
	{
		base.SetMainJsonObj(stData.jsonApiData);
		// Only the stat fields are filled; every other field of the result keeps its default.
		UnitParameter unitParameter = default(UnitParameter);
		unitParameter.perf = base.GetInt("PERFORMANCE");
		unitParameter.ment = base.GetInt("MENTAL");
		unitParameter.growth_average = base.GetInt("GROWTH_AVERAGE");
		// The server sends hundredths; e.g. 150 becomes 1.5f.
		unitParameter.lessonHeart = ((float)base.GetInt("LESSON_HEART") / 100f);
		int successData = 0;
		successData = base.GetInt("LESSON_SUCCESS");
		Lesson_NW_Manager.GetInst().SetAfterParam(unitParameter);
		Lesson_NW_Manager.GetInst().SetSuccessData(successData);
		this.DebugPrint_Normal("Lesson_NW : 正常終了");
	}
}
