//----------------------------------------------------------------------------
//!	@brief	ダイアログ( API の DIALOG )の1件
//!			お題(ミッション)一覧の1件にも使う
//----------------------------------------------------------------------------
public struct ThemeItemData
{
	public int			id;					//!< ミッションID
	public string		title;				//!< タイトル
	public string		text;				//!< 本文
	public E_ITEMTYPE	type;				//!< 種別
	public E_BADGETYPE	badgeType;			//!< バッジ種別( type が e_BADGE の時 )
	public bool			read;				//!< 既読(ロック)フラグ
	public bool			getFlag;			//!< クリアしたか
	public bool			m_groupEventCheck;	//!< グループイベント(稀少)アイコン表示
	public int			get_id;				//!< 獲得したもののID( 背景ID・写真の種類 )
	public int			sub_id;				//!< 獲得したもののサブID( 写真のメンバーID )
	public ITEM_DATA	presentData;		//!< 報酬アイテム
	public BadgeInfo	badgeData;			//!< 獲得バッジ( type が e_BADGE の時 )
}
