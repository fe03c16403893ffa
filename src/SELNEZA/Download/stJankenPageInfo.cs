/// <summary>
/// ジャンケンガチャのページ情報( janken_list )
/// </summary>
public struct stJankenPageInfo
{
	public int		m_jankenType;	// ジャンケンの種類
	public int		m_useStone;		// 消費する石の数
	public string	m_bannerURL;	// バナー画像のパス
	public string	m_webUrl;		// 詳細ページのパス( 無ければnull )
}
