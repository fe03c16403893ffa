/// <summary>
/// スキルの定義
/// </summary>
public static class SkillTypeDefine
{
	// スキル効果の種類
	public enum SKILL_EFFECT_TYPE
	{
		e_NONE = 0,
		e_SCORE_UP_KOTEI,		// スコア固定値アップ
		e_SCORE_UP_STATUS,		// ステータスでスコアアップ
		e_SCORE_KEISU,			// スコア係数アップ
		e_MENTAL_RECOVERY,		// メンタル回復
		e_MENTAL_KYOUKA,		// メンタル強化
		e_TIMMING_BIG,			// タイミング判定拡大
		e_ICON_CHENGE_COLOR,	// アイコンの色変更
		e_ATTR_PERFORMANCE_UP,	// 属性のパフォーマンスアップ
		e_TEAM_PERFORMANCE_UP,	// チームのパフォーマンスアップ
		e_VARI_PERFORMANCE_UP,	// バリエーションのパフォーマンスアップ
	}
}
