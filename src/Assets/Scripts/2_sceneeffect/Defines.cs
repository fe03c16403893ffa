/// <summary>
/// 初回起動( 推しメン選択 )まわりの定義
/// </summary>
public class Defines
{
	/// <summary>
	/// チュートリアルの進行( GameStateManager.g_tutorial の番号: TitleManager・FirstDownloadManager が入れる値 )
	/// </summary>
	public enum eTutorial
	{
		NONE					= 0,	// チュートリアルなし( 本番 )
		BEGIN_IDOL				= 1,	// チュートリアル最初から( ユーザー作成時: メンバー5人を選ぶ )
		APP_PLAY				= 69,	// ホームから遊ぶ( スキップ・ライブ終了後 )
		PRIDELOR_DESCRIPTION	= 74,	// 初回ダウンロード後: アプリ説明から
		INITIAL_INPUT			= 74,	// 推しメン決定後: ニックネーム入力へ( タイトルも同じ値で Initial_input へ進める )
	}
}
