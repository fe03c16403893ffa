//----------------------------------------------------------------------------
//!	@brief	プロフィールのコメント1件
//----------------------------------------------------------------------------
public struct CommentItem
{
	public int		m_aolId;		//!< 書いた人のAOL_ID
	public string	m_name;			//!< 書いた人の名前
	public int		m_avatarId;		//!< 書いた人のアバターID
	public string	m_comment;		//!< コメント
}
