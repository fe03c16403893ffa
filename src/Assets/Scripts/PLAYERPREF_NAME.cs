/// <summary>
/// オプション設定・ローカル通知をPlayerPrefsに保存する時のキー名.
/// </summary>
public class PLAYERPREF_NAME
{
	// 音量
	public const string BGM_NAME		= "BGM_VOLUME";			//	BGMボリューム
	public const string SE_NAME			= "SE_VOLUME";			//	SEボリューム
	public const string VOICE_NAME		= "VOICE_VOLUME";		//	ボイスボリューム

	// 表示・再生の切り替え( 1:ON 0:OFF )
	public const string SKILL_TOGGLE	= "SKILL_TOGGLE";		//	スキル表示
	public const string SONG_TOGGLE		= "SONG_TOGGLE";		//	歌詞表示
	public const string LIVESE_TOGGLE	= "LIVESE_TOGGLE";		//	ライブ中のSE
	public const string OVERTURE_TOGGLE	= "OVERTURE_TOGGLE";	//	オープニングムービー( Overture )
	public const string PUSH_TOGGLE		= "PUSH_TOGGLE";		//	プッシュ通知

	// リズムマッチ度( GameStateManager.Init・TimingPopupManagerと同じキー )
	public const string TIMING_STR		= "RhthmTiming";

	// ローカル通知( ライフ回復 )
	public const string LOCAL_NOTIFICATION_FIRE	= "LOCAL_NOTIFICATION_FIRE";	//	通知までの秒数
	public const string LOCAL_NOTIFICATION_SET	= "LOCAL_NOTIFICATION_SET";		//	通知を予約した日時
	public const string LOCAL_NOTIFICATION_ID	= "LOCAL_NOTIFICATION_ID";		//	予約した通知のID
}
