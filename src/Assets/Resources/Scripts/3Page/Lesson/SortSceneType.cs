/// <summary>
/// 並び替え・絞り込みを保存する画面( GameStateManager.m_sortTypeChache の番号 )
/// </summary>
public enum SortSceneType
{
	eCharacterList = 0,
	eLesson,
	eLessonPartner,
	eLessonSP,
	eLessonSkill,
	eUnit,
	eHogo,
	eByeChara,
	eMail,
}
