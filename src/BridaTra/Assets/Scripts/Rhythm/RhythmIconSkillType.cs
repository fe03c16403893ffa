/// <summary>
/// リズムアイコンの判定で見るスキルの種類
/// 効果の種類はSkillControl.GetRunSkill()に渡す番号( SkillTypeDefine.SKILL_EFFECT_TYPE と同じ )、
/// 発動条件の種類はSkillData.TriggerType( サーバーのTRIGGER_TYPE )の番号
/// </summary>
public static class RhythmIconSkillType
{
	// 効果の種類
	public const int TimingTapping		= (int)SkillTypeDefine.SKILL_EFFECT_TYPE.e_TIMMING_BIG;			// タイミング判定拡大
	public const int GetTensionUp		= (int)SkillTypeDefine.SKILL_EFFECT_TYPE.e_SCORE_KEISU;			// スコア係数アップ
	public const int MentalDamageReduc	= (int)SkillTypeDefine.SKILL_EFFECT_TYPE.e_MENTAL_KYOUKA;		// メンタルダメージ減少
	public const int AttributeUp		= (int)SkillTypeDefine.SKILL_EFFECT_TYPE.e_ATTR_PERFORMANCE_UP;	// 属性のパフォーマンスアップ
	public const int TeamUp				= (int)SkillTypeDefine.SKILL_EFFECT_TYPE.e_TEAM_PERFORMANCE_UP;	// チームのパフォーマンスアップ
	public const int ElementUp			= (int)SkillTypeDefine.SKILL_EFFECT_TYPE.e_VARI_PERFORMANCE_UP;	// バリエーションのパフォーマンスアップ

	// 発動条件の種類( 2:時間 はRhythmIcomCreaterが見る )
	public const int None				= 0;	// 落下時( アイコンの判定では発動しない )
	public const int AppearRate			= 1;	// コンボ数
	public const int HpDown				= 3;	// メンタルが一定以下
	public const int Attribute			= 4;	// アイコンの色( 属性 )
	public const int Perfect			= 5;	// Excellent判定
}
