/// <summary>
/// スキルレッスン( スキルくじ )の情報( skill_drawinglots_list )
/// </summary>
public struct stSkillLessonPageInfo
{
	public int		id;					// スキルくじID
	public string	m_title;			// タイトル
	public string	m_description;		// 説明
	public int		p_currency;			// 優先して使う通貨ID
	public int		p_price;			// 優先して使う通貨の価格
	public string	p_currency_name;	// 優先して使う通貨の名前
	public int		p_money;			// 優先して使う通貨の所持数
	public int		n_currency;			// 通常の通貨ID
	public int		n_price;			// 通常の通貨の価格
	public string	n_currency_name;	// 通常の通貨の名前
	public int		n_money;			// 通常の通貨の所持数
	public string	m_banner;			// バナー画像のパス
}
