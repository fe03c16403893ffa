//----------------------------------------------------------------------------
//!	@brief	報酬データ
//----------------------------------------------------------------------------
public struct ITEM_DATA
{
	/// <summary>
	/// ItemType and the three ItemId fields are plain ints, and nothing here ties ItemType to the
	/// E_ITEMTYPE enum, so moving between the two takes a cast.
	/// </summary>
	public int ItemType;
	public int ItemId1;
	public int ItemId2;
	public int ItemId3;
	public int ImageFlag;
	public string ItemName;
	public string ItemImagePath;
	public int Count;
	public int Result;
	public bool isGet;
	public UnitParameter Param;
	public string Ext_01;
}

//----------------------------------------------------------------------------
//!	@brief	ランク上昇時の獲得アイテム
//----------------------------------------------------------------------------
public struct LevelUpGetData
{
	/// <summary>
	/// Each instance holds the values tied to one level Lv: the experience for the next level, and
	/// the heart and LP maxima.
	/// </summary>
	public int Lv;					// レベル段階
	public int Exp;					// 次レベルの経験値
	public int HeartMax;		// 回復ハート上限
	public int LpMax;				// LP上限
};

//----------------------------------------------------------------------------
//!	@brief	通常報酬
//----------------------------------------------------------------------------
public enum E_ITEMTYPE
{
	/// <summary>
	/// Members are numbered by position from 0, for example e_PHOTO 6, e_ITEM 7 and e_CHARA 8.
	/// Inserting a member shifts every later value, and e_NONE is the default.
	/// </summary>
	e_NONE,				//!< パラメーターエラー
	e_MISSON,			//!< ミッション報酬
	e_BADGE,			//!< バッジ
	e_SERVER,			//!< サーバー管理
	e_BACKGROUND,			//!< ライブ背景解禁
	e_SKILLLESSON,			//!< 特殊レッスン
	e_PHOTO,
	e_ITEM,				//!< アイテム
	e_CHARA
}

//----------------------------------------------------------------------------
//!	@brief	イベント報酬
//----------------------------------------------------------------------------
public struct EventReward
{
	public int nextPoint;
	public int itemtype;
	public int itemcount;
	public int itemID1;
	public int itemID2;
	public int itemID3;
	public int itemRarity;
	public int itemAttribute;
	public string itemName;
}
