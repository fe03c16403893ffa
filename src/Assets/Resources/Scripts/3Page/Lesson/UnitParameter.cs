//----------------------------------------------------------------------------
//!	@brief	メンバー( ユニット )のパラメータ
//----------------------------------------------------------------------------
public struct UnitParameter
{
	public int originalId;		// 元のメンバーID
	public int id;				// メンバーID
	public int kind;			// 衣装( バリエーション )
	public int accessory;		// アクセサリ
	public int rarity;			// レア度
	public int attr;			// 属性
	public int ment;			// メンタル
	public int uniqSkilID;		// 固有スキルID
	public int skillTrigger;	// スキルの発動条件
	public int skillEffect;		// スキルの効果
	public bool pridelorFlag;	// グループ所属フラグ
	public bool albetorFlag;
	public bool telrevioFlag;
	public bool telnoraFlag;
}
