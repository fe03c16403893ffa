//----------------------------------------------------------------------------
//!	@brief	ライブ中のスキルのデータ( live_start の SKILL_LIST / MEMBER_LIST )
//----------------------------------------------------------------------------
public struct SkillData
{
	public int				TriggerType;		// 発動条件の種類
	public ProbabilityNum	TriggerProbability;	// 発動条件の値( コンボ数・メンタル・色・時間 )
	public float			TriggerKakuritu;	// 発動確率( % )
	public int				EffectType;			// 効果の種類
	public ProbabilityNum	EffectProbability;	// 効果の値
	public float			EffectTime;			// 効果時間
	public float			EffectNowTime;		// 効果の残り時間
	public bool				TriggerCheck;		// 発動条件を満たしたか
	public bool				SkillDrawCheck;		// スキル演出中か
	public bool				RunCheck;			// 効果中か
	public bool				EndCheck;			// 効果が終わったか
	public bool				scEndCheck;			// スペシャルコンビネーションが終わったか
	public int[]			scMenberIds;		// スペシャルコンビネーションのメンバーID
	public int				TeamID;				// チームID( 無ければ-1 )
	public int				Attribute;			// 属性( 無ければ-1 )
	public int				Variation;			// 衣装( 無ければ-1 )
}
