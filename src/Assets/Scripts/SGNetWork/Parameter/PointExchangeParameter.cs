//----------------------------------------------------------------------------
//! @brief	PointExchangeTopで使用しているコンテンツを一纏めにしたもの
//----------------------------------------------------------------------------
public struct PointTradeCategory
{
	public int tradeId;			//!< 現段階では、メンバーIDとしか使用していないが、未確定情報なので汎用的な名前にしておく
	public int tradeClass;		//!< トレードタイプ
	public View_PointExchangeTop.TradeType tradeType;   //!<	A Bかもしれないしもっとあるかもしれない
};

//------------------		@brief	メモリアル交換で使用する構造体
public struct MemorialMemberData
{
	public int m_memberId;			//!<	メンバーのID
	public int m_photoId;			//!<	写真
	/// <summary>
	/// Null in a default value.
	/// </summary>
	public int[] m_rarityList;		//!<	レアリティ数量
};
public struct MemorialVariationData
{
	public int m_variationId;			//!<	バリエーションID
	public int m_accessoryId;			//!<	アクセサリーID
	public int m_attribute;			//!<	属性
	/// <summary>
	/// m_isGet, like m_isNew in PointTradeItem, is an int, not a bool.
	/// </summary>
	public int m_isGet;			//!<	入手済み
	/// <summary>
	/// Each currency id pairs with the quantity on the next line. The Secondary pair is a second,
	/// separate currency and amount.
	/// </summary>
	public int m_currencyId;			//!<	通貨ID
	public int m_quantity;			//!<	通貨数
	public int m_SecondaryCurrencyId;		//!<	通貨ID
	public int m_SecondaryQuantity;			//!<	通貨数
};

//------------------		@brief	ポイント交換(個別)で使用する構造体
public struct PointTradeItem
{
	public int m_tradeItemId;			//!<	交換商品ID
	public int m_cost;			//!<	必要ポイント数
	public int m_photoId;			//!<	写真
	public int m_coler;			//!<	属性
	public int m_isNew;			//!<	新着
	public string m_textDetail;          //!< テキスト
	/// <summary>
	/// A whole ITEM_DATA held by value, including its UnitParameter.
	/// </summary>
	public ITEM_DATA m_item;			//!<	ポイント交換で使うアイテムのステータス
};

//------------------		@brief	ポイント交換(メンバー毎)で使用する構造体
public struct PointMemberData
{
	public int m_memberId;			//!<	メンバーのID
	public int m_photoId;			//!<	写真
	public int m_tradeId;			//!<	交換ID
};
