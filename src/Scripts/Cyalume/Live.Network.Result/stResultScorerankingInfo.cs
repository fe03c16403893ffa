/// <summary>
/// リザルトのスコアランキング情報(global_ranking)
/// </summary>
public struct stResultScorerankingInfo
{
	public ERankingState				m_state;			// ランキングの状態
	public int							m_myRank;			// 自分の順位
	public int							m_myScore;			// 自分のスコア
	public string						m_timeInfo;			// 集計時間などの情報
	public stResultScoreRankingData[]	m_rankingDataList;	// ランキング一覧
}
