//----------------------------------------------------------------------------
//!	@brief	プロフィールのコメント一覧( user_profilecomment_list )
//----------------------------------------------------------------------------
public struct CommentList
{
	public int				m_index;		//!< 現在のページ
	public int				m_totalIndex;	//!< 最大ページ
	public int				m_count;		//!< このページのコメント数
	public CommentItem[]	m_comment;		//!< コメント
}
