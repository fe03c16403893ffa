/// <summary>
/// スコア(イベント)ランキングの1件
/// </summary>
public struct stScoreRankingInfo
{
	public int					m_aolid;			// AOL_ID
	public int					m_scoreRank;		// 順位
	public int					m_highScore;		// スコア
	public string				m_userName;			// ユーザー名
	public int					m_MemberID;			// 推しメンID
	public int					m_photoID;			// 推しメンの写真ID
	public int					m_userrank;			// ユーザーランク
	public eRankingMoveIconType	eventRankMoveType;	// 順位変動アイコン
}
