/// <summary>
/// チケット交換でのメンバー加入結果(JOIN_RESULT)
/// </summary>
public enum EJoinMemberResult
{
	eJoinNone = 0,	// 通常の加入(特記なし)
	eJoinMail = 2,	// 所持上限などでメール(プレゼント)送りになった( ガチャの JOIN_RESULT == 2 と同じ )
	eNodata,		// 交換できるデータがない
}
