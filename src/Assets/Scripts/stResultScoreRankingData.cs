/// <summary>
/// リザルトのスコアランキングの1件(global_ranking の LIST)
/// </summary>
public struct stResultScoreRankingData
{
	public int		m_aolid;		// AOL_ID
	public int		m_scoreRank;	// 順位
	public int		m_highScore;	// スコア
	public string	m_userName;		// ユーザー名
	public int		m_MemberID;		// 推しメンID
	public int		m_photoID;		// 推しメンの写真ID
	public int		m_userrank;		// ユーザーランク
}
