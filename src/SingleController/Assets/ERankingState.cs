/// <summary>
/// ランキングの状態(STATE)
/// </summary>
public enum ERankingState
{
	eNone	= -1,		// 未取得
	eNon	= eNone,	// 未取得(別名)
	eNormal	= 0,		// 通常
	eBuild,				// 集計中(まだ作成されていない)
}
