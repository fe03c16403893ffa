/// <summary>
/// レッスン画面の管理の状態( LessonManager.m_mainStep )
/// eSTEP_LOAD → eSTEP_LOADWAIT → eSTEP_MAIN → eSTEP_END は+1で進むため並びを変えないこと
/// </summary>
public enum eGAME_STEP
{
	eSTEP_GROUPCHANGE = 0,		// グループ切り替え
	eSTEP_GROUPCHANGEWAIT,		// グループ切り替え待ち
	eSTEP_LOAD,					// 読み込み
	eSTEP_LOADWAIT,				// 読み込み待ち
	eSTEP_MAIN,					// メイン
	eSTEP_END,					// 終了
	eSTEP_GROUPSELECT,			// グループ選択中
	eSTEP_GROUPWIPEOUT,			// グループ選択のワイプアウト
}
