/// <summary>
/// バッジ情報(badge_list / BADGE_LIST)
/// 「Ch」付きは同じ親を持つチャージ(次段階)バッジの情報
/// </summary>
public struct BadgeInfo
{
	public string	id;				// バッジ固有ID
	public int		type;			// バッジ種別ID( 1:育成 2:期間限定 )
	public int		category01;		// バッジカテゴリ1ID
	public int		category02;		// バッジカテゴリ2ID
	public int		category03;		// バッジカテゴリ3ID
	public int		seqId;			// 枝番
	public int		status;			// 状態( 2:未取得 )
	public string	name;			// バッジ名
	public string	description;	// 説明
	public string	howtoget;		// 取得条件
	public int		progress;		// 進行度
	public int		progressMax;	// 進行度最大

	// チャージバッジ
	public string	idCh;			// バッジ固有ID
	public int		typeCh;			// バッジ種別ID
	public int		category01Ch;	// バッジカテゴリ1ID
	public int		category02Ch;	// バッジカテゴリ2ID
	public int		category03Ch;	// バッジカテゴリ3ID
	public int		seqIdCh;		// 枝番
	public int		statusCh;		// 状態
	public string	nameCh;			// バッジ名
	public string	descriptionCh;	// 説明
	public string	howtogetCh;		// 取得条件
	public int		progressCh;		// 進行度
	public int		progressMaxCh;	// 進行度最大
}
