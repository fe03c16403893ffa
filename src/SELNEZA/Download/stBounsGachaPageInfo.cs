/// <summary>
/// ガチャの回数ボーナスの情報( gacha_list の BONUS )
/// </summary>
public struct stBounsGachaPageInfo
{
	public int		m_NextBounsCount;	// 次のボーナスまでの回数
	public string	m_BounsImagePath;	// ボーナスの画像
	public int		m_BounsImageType;	// 画像の種類
	public string	m_BounsName;		// ボーナス名
	public bool		m_BounsListNoData;	// ボーナスが無いか
}
