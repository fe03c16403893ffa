/// <summary>
/// 図鑑のボイス1件
/// </summary>
public struct stZukanVoiceInfo
{
	public int	m_voiceID;		// ボイスID
	public int	m_memberID;		// メンバーID
	public int	m_variationID;	// 獲得条件の衣装(バリエーション)ID
	public int	m_accessoryID;	// 獲得条件のアクセサリID
	public bool	m_bGet;			// 獲得済みか
}
