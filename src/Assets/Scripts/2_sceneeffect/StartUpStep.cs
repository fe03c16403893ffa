/// <summary>
/// 初回起動( 推しメン選択 )画面の進行( StartUpManager.m_step )
/// </summary>
public enum StartUpStep
{
	AppDescription = 0,			// アプリ説明の開始( 初期状態 )
	WaitAppDescription,			// アプリ説明の終了待ち
	WaitSendEndDescription,		// 説明終了のステップ送信待ち
	Init,						// メンバー一覧の取得開始
	WaitGetList,				// メンバー一覧の取得待ち
	WelComeMessage,				// ようこそメッセージ
	WaitPopUp,					// ポップアップを閉じるのを待つ
	WaitChoice,					// メンバー選択待ち
	WaitCharacterDeteil,		// メンバー詳細を閉じるのを待つ
	WaitConfirm,				// 決定の確認待ち
	WaitProtectAPI,				// 推しメン決定APIの終了待ち
	WaitLastPopUp,				// 最後のポップアップを閉じるのを待つ
	WaitSendStep,				// チュートリアルのステップ送信待ち
	WaitAnimation,				// 退場アニメーション待ち( 終わったら次のシーンへ )
}
