/// <summary>
/// 図鑑のフォト1件
/// </summary>
public struct stZukanPhotoInfo
{
	public int	m_pictureID;	// フォトID
	public int	m_memberID;		// メンバーID
	public int	m_variationID;	// 獲得条件の衣装(バリエーション)ID
	public int	m_accessoryID;	// 獲得条件のアクセサリID
	public bool	m_bGet;			// 獲得済みか
}
