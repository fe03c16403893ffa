/// <summary>
/// キャラの吹き出しをタップした時のリンク先
/// </summary>
public enum eLINK
{
	NONE = 0,		// リンクなし
	MAIL,			// メールボックス
	THEME,			// お題
	FRIEND,			// フレンド
	EVENT,			// イベントウィンドウ
	REMOTE_URL,		// WebViewで表示するURL
}
