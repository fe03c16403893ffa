/// <summary>
/// ログインボーナスチェック時の各メニュー通知数(login_bonus_check)
/// </summary>
public struct StLoginBonusInfo
{
	public int m_presentNum;		// プレゼント(メール)数
	public int m_friendNum;			// フレンド申請数
	public int m_mailDontRead;		// 未読メール数
	public int m_mailDontReadMark;	// 未読メール数(全て)
	public int m_missionAppear;		// 達成ミッション数
}
