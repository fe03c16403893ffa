/// <summary>
/// スキルレッスンで選べるスキルの情報( skill_drawinglots_detail )
/// </summary>
public struct stSkillDataInfo
{
	public int	m_Rarity;			// レア度
	public int	m_seqId;			// スキルの連番
	public int	m_skillEffect;		// スキルの効果
	public int	m_skillTrigger;		// スキルの発動条件
	public int	m_EffectType;		// 効果の種類
	public int	m_TriggerType;		// 発動条件の種類
	public int	m_Designed_Time;	// 効果時間
	public int	m_EffectValue;		// 効果の値
	public int	m_TriggerValue;		// 発動条件の値
}
