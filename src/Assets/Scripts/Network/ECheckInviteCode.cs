/// <summary>
/// 招待コード入力の結果(RESULT)
/// </summary>
public enum ECheckInviteCode
{
	eInvalid = 0,	// 利用できない招待コード
	eOK,			// 受け付けた
	eAlreadyInput,	// 既に入力済み
}
