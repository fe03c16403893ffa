/// <summary>
/// レッスン画面の状態( LessonManager.m_step )
/// eSTEP_VAL～eSTEP_SKILLCHANGE_DIRECTION は LessonManager.m_stepUIRootObjects の並びと同じ
/// </summary>
public enum eLESSON_STEP
{
	eSTEP_VAL = 0,						// レッスン種類選択中
	eSTEP_BASE,							// ベース選択中
	eSTEP_PARAM,						// パラメータ表示中
	eSTEP_PARTNER,						// パートナー選択中
	eSTEP_MULTI,						// パートナー複数選択中( パートナーの画面を使う )
	eSTEP_NORMAL_DIRECTION,				// 通常レッスン演出中
	eSTEP_SPECIAL_DIRECTION,			// 特訓( 進化 )演出中
	eSTEP_SLOT,							// スキルスロット選択中
	eSTEP_SKILLCHANGE_DIRECTION,		// スキル変更演出中
	eSTEP_END_LIST_UPDATE,				// レッスン後の一覧更新
	eSTEP_SKILL_LESSON_CHEAK,			// スキルレッスンの確認
	eSTEP_TUTORIAL_LESSON_DESCRIPTION,	// チュートリアル: レッスンの説明
	eSTEP_END_PARAM_UPDATE,				// レッスン後のパラメータ更新
	eSTEP_KAKIN_YESNO_WAIT,				// 課金確認の返答待ち
	eSTEP_SHOPING_WAIT,					// ショップから戻るのを待つ
	eSTEP_SORT_BASE,					// ベース一覧のソート中
	eSTEP_SORT_PARTNER,					// パートナー一覧のソート中
	eSTEP_SORT_MULTI,					// パートナー複数選択のソート中
	eSTEP_PARAMATER_UP,					// パラメータ上昇表示中
	eSTEP_DETEIL_BASE,					// ベースの詳細表示中
	eSTEP_DETEIL_PARTNER,				// パートナーの詳細表示中
	eSTEP_DETEIL_MULTI,					// パートナー複数選択の詳細表示中
	eSTEP_NEWOFF_BASE,					// ベースの新着マーク消去
	eSTEP_NEWOFF_PARTNER,				// パートナーの新着マーク消去
	eSTEP_NEWOFF_MULTI,					// パートナー複数選択の新着マーク消去
	eSTEP_LESSON_END_TUTORIAL,			// チュートリアル: レッスン終了の案内
	eSTEP_TUTORIAL_STEP_SEND,			// チュートリアル: 進行の送信
}
