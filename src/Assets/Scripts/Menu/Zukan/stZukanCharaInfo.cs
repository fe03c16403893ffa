/// <summary>
/// 図鑑のメンバー( 衣装 )1件
/// </summary>
public struct stZukanCharaInfo
{
	public int	m_member;				// メンバーID
	public int	m_variation;			// 衣装(バリエーション)ID
	public int	m_accessory_id;			// アクセサリID
	public int	m_rarity;				// レア度
	public int	m_attr;					// 属性
	public int	m_performance;			// パフォーマンス
	public int	m_performance_max;		// パフォーマンスの最大値
	public int	m_mental;				// メンタル
	public int	m_mental_max;			// メンタルの最大値
	public int	m_skill_name;			// 固有スキルID
	public int	m_skill_effect;			// スキルの効果
	public int	m_skill_trigger;		// スキルの発動条件
	public int	m_growth_average;		// 成長率
	public int	m_evol_count;			// 進化回数
	public bool	m_akbflag;				// グループ所属フラグ
	public bool	m_skeflag;
	public bool	m_nmbflag;
	public bool	m_hktflag;
	public int	m_friendship;			// 親密度
	public int	m_friendship_max;		// 親密度の最大値
	public bool	m_bGet;					// 獲得済みか
}
