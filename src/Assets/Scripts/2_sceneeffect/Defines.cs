/// <summary>
/// 画面をまたいで使う定義
/// </summary>
public class Defines
{
	// チュートリアルの進み具合( GameStateManager.g_tutorial の値 )
	public enum eTutorial
	{
		NONE = 0,													// チュートリアルなし( 本番 )
		INITIAL_INPUT = (int)eTUTORIAL_STEP.INIT_INPUT,				// ニックネーム入力へ
		BEGIN_IDOL = (int)eTUTORIAL_STEP.GROUP_CHANGE,				// グループを変えて始めるメンバー選び( 終わったらホームへ )
		APP_PLAY = 69,												// チュートリアルを飛ばして本編を遊ぶ( TitleManager・FirstDownloadManager の 69 )
		PRIDELOR_DESCRIPTION = 74,									// 初回ダウンロード後のアプリの説明( FirstDownloadManager の 74 )
	}
}
