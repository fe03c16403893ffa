/// <summary>
/// ホームのモーション・セリフ一覧(motion_line_list)
/// </summary>
public struct motion_line_list
{
	public int					COUNT_MOTION_TIME;		// 時間で再生するものの数
	public MOTION_ID_TIME[]		MOTION_ID_TIME;			// 時間で再生するもの
	public int					COUNT_MOTION_TAP;		// タップで再生するものの数
	public MOTION_ID_TAP[]		MOTION_ID_TAP;			// タップで再生するもの
	public int					COUNT_MOTION_SCREEN;	// 画面遷移時に再生するものの数
	public MOTION_ID_SCREEN[]	MOTION_ID_SCREEN;		// 画面遷移時に再生するもの
	public int					COUNT_MOTION_DEFAULT;	// 通常時に再生するものの数
	public MOTION_ID_DEFAULT[]	MOTION_ID_DEFAULT;		// 通常時に再生するもの
	public int					COUNT_MOTION_WAIT;		// 待機時に再生するものの数
	public MOTION_ID_WAIT[]		MOTION_ID_WAIT;			// 待機時に再生するもの
}
