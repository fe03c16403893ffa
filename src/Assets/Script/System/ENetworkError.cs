/// <summary>
/// 通信エラーの種類
/// </summary>
public enum ENetworkError
{
	eNone = 0,			// エラーなし
	eOffline,			// 通信できない(WWWのエラー)
	eWrongData,			// 受信データ不正(タイトルに戻る)
	eSessionOut,		// セッション切れ(タイトルに戻る)
	eUserLock,			// ユーザーロック(タイトルに戻る)
	eMaintenance,		// メンテナンス中(メンテナンス画面へ)
}
