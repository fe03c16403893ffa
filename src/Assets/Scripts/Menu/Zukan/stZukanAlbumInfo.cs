/// <summary>
/// 図鑑のアルバム( メンバー )1件
/// </summary>
public struct stZukanAlbumInfo
{
	public int	m_memberID;		// メンバーID
	public bool	m_isPhoto;		// 新しいフォトがあるか
	public bool	m_isVoice;		// 新しいボイスがあるか
	public bool	m_isChara;		// 新しいメンバーがあるか
}
