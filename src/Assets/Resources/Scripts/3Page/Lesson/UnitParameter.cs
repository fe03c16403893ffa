//----------------------------------------------------------------------------
//!	@brief	メンバー( ユニット )のパラメータ
//----------------------------------------------------------------------------
public struct UnitParameter
{
	public int originalId;		// 元のメンバーID( 所持キャラの連番 )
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

	public string name;			// メンバー名
	public int perf;			// パフォーマンス
	public int perfMax;			// パフォーマンスの最大値
	public int perfBoost;		// パフォーマンスの上乗せ分
	public int mentMax;			// メンタルの最大値
	public int mentBoost;		// メンタルの上乗せ分
	public int evoNum;			// 進化回数
	public int growth_average;	// 成長率( 100で最大 )
	public float growth_averageF;	// 成長率( 1.0で最大 )
	public int friendship;		// 親密度
	public int friendshipMax;	// 親密度の最大値
	public int friendshipRank;	// 推しランク
	public float lessonHeart;	// レッスンに使うハート数
	public bool isLock;			// ロック中か
	public bool isNew;			// 新しく手に入れたか
	public bool isUnit;			// ユニットに編成中か
	public bool isGet;			// 報酬を受け取ったか
	public int rewardRank;		// 報酬のランク

	// 旧グループ名での所属フラグ( 中身は上のグループ所属フラグと同じ )
	public bool akbFlag	{ get { return pridelorFlag; }	set { pridelorFlag = value; } }
	public bool skeFlag	{ get { return albetorFlag; }	set { albetorFlag = value; } }
	public bool nmbFlag	{ get { return telrevioFlag; }	set { telrevioFlag = value; } }
	public bool hktFlag	{ get { return telnoraFlag; }	set { telnoraFlag = value; } }

	//------------------------------------------------------------------------
	//!	@brief	空のパラメータに戻す
	//------------------------------------------------------------------------
	public void Reset()
	{
		this = new UnitParameter();
	}
}
