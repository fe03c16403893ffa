/// <summary>
/// イベント評価の投票内容(event_vote の vote)
/// </summary>
public enum enEventReviewVotoID
{
	eIIne = 0,	// いいね
}
