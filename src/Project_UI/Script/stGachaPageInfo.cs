/// <summary>
/// ガチャのページ情報( gacha_list )
/// </summary>
public struct stGachaPageInfo
{
	public int					m_selnezaId;			// ガチャID
	public string				m_bannerURL;			// バナー画像のパス
	public int					m_selnezaPos;			// 表示位置
	public string[]				m_clientObject;			// 表示するタイトルのオブジェクト名
	public string				m_webUrl;				// 詳細ページのパス( 無ければnull )
	public int					selnezaType;			// ガチャの種類( GACHA_CLASS )
	public int					m_remainingTime;		// 残り時間( 秒 )
	public int					m_BoxSelnezaStatus;		// BOXガチャの状態( 0:未選択 1:選択済み )
	public stSelnezaCostData[]	m_selnezaCost;			// 消費する通貨
	public stBounsGachaPageInfo	m_bonusInfo;			// BOXガチャのボーナス情報
}
