/// <summary>
/// リクエスト楽曲ランキングの全体情報(期間・自分の投票数)
/// </summary>
public struct stRequestSongRankingData
{
	public string	m_startTimeStr;		// 受付開始日時
	public string	m_endTimeStr;		// 受付終了日時
	public int		m_totalHeartNum;	// 自分の投票ハート数
}
