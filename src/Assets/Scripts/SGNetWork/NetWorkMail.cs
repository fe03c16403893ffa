//----------------------------------------------------------------------------
//! @brief	メール一覧
//----------------------------------------------------------------------------
public struct MailItemData
{
	/// <summary>
	/// In a default MailItemData every string is null and every flag false, so check title, text
	/// and timeData before use.
	/// </summary>
	public int id;				//!< TABLE PK ID
	public int type;			//!< メールタイプ(MAIL）
	public string timeData;		//!< 送信日時（文字列）
	public bool isNew;			//!< 新規で届いていたか
	public string title;				//!< タイトル
	public int saveLimit;				//!< 保存期限
	public string text;					//!< 本文
	public bool read;			//!< 既読か
	public int presentId;				//!< 特典のプレゼントID
	public int presentId2;				//!< 報酬2
	public int presentId3;				//!< 報酬3
	public int imageFlag;				//!< 0:画像データなし 1:画像データあり
	public int presentType;            //!< プレゼント種類
	public string presentName;				//!< プレゼント名前
	public string presentImagePath;		//!< 画像パス
	public int presentCount;			//!< 取得数
	public int getFlag;			//!< 取得フラグ
	public int remainData;				//!< 残りデータ数
	public int presentAttr;			//!<特典の属性
	public int presentRare;			//!<特典のレア度
	/// <summary>
	/// The comments call these groups AKB, SKE, NMB and HKT. PotInfo's akbFlag to hktFlag
	/// properties pair them, in the same order, with PRIDELOR, ALBETOR, TELREVIO and TELNORA.
	/// </summary>
	public bool PRIDELORFlag;//!<	AKBフラグ
	public bool ALBETORFlag;//!<	SKEフラグ
	public bool TELREVIOFlag;//!<	NMBフラグ
	public bool TELNORAFlag;//!<	HKTフラグ
};

/// <summary>
/// eNone is 0, so an unassigned EmailTemplateType reads as no selection.
/// </summary>
public enum EmailTemplateType
{
	eNone,			//!< 選択なし
	eNormal,			//!< 通常のお知らせ
	eData,			//!< 列データメール
}

//!	@brief	メールの絞り込み種別
public struct MailFilterType
{
	public string filterName;
	public int filterID;
};

//!	@brief	メールの並び替え種別
public struct MailSortType
{
	public string sortName;
	public int sortID;
};
