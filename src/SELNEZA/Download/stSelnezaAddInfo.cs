/// <summary>
/// ガチャの追加情報( gacha_list のプラグイン GACHA_REWARD )
/// </summary>
public struct stSelnezaAddInfo
{
	public int		m_selnezaType;			// 対象のガチャ種別( enGachaType )
	public string	m_popupMessage;			// ガチャ前に出すポップアップの文言
	public string	m_descritionTitle;		// 説明のタイトル
	public string	m_descritionTime;		// 説明の期間
	public string	m_descritionContents;	// 説明の内容
	public int[]	m_selnezaID;			// 対象のガチャIDリスト
}
