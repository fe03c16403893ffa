/// <summary>
/// ジャンケンの対戦相手の情報( janken_start )
/// </summary>
public struct stJankenVsMemberInfo
{
	public int		m_memberID;		// 対戦相手のメンバーID
	public int		m_kind;			// 衣装( バリエーション )
	public int		m_Accessery;	// アクセサリ
	public int		m_rarelity;		// レア度
	public int[]	m_dummyChara;	// 演出用のダミーメンバーID
}
