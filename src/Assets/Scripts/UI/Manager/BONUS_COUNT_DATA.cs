//!	@brief	強化プレイのボーナス衣装がユニットに何人いるかの集計用ワーク
public struct BONUS_COUNT_DATA
{
	public int		variationId;	//!< ボーナス対象の衣装( バリエーション )ID
	public float	keisu;			//!< 1人あたりのスコア係数
	public int		count;			//!< ユニット内の対象メンバー数
};
