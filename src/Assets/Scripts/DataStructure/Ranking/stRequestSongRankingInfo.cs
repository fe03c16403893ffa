/// <summary>
/// リクエスト楽曲ランキングの1曲分
/// </summary>
public struct stRequestSongRankingInfo
{
	public int					m_rankNum;			// 順位
	public int					m_songid;			// 楽曲ID
	public int					m_TodayheartNum;	// 投票されたハート数
	public eRankingMoveIconType	eventRankMoveType;	// 順位変動アイコン
}
