/// <summary>
/// ショップ商品の詳細画像1枚( IMAGE_LIST )
/// </summary>
public struct stShopImageData
{
	public string	m_image;	// 画像
	public int		m_position;	// 表示位置
}
