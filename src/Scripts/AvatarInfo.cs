//----------------------------------------------------------------------------
//!	@brief	アバター一覧( user_avatar_list )
//----------------------------------------------------------------------------
public struct AvatarInfo
{
	public int		m_index;		//!< 現在のページ
	public int		m_totalIndex;	//!< 最大ページ
	public int		m_myAvatarId;	//!< 設定中のアバターID
	public int		m_count;		//!< このページのアバター数
	public int[]	m_avatarId;		//!< アバターID
}
