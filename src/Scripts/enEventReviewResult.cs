/// <summary>
/// イベント評価の投票結果(event_vote の VOTE_RESULT)
/// </summary>
public enum enEventReviewResult
{
	eOK = 0,	// 投票成功
}
