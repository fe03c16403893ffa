/// <summary>
/// 並び替え・絞り込み用のメンバー情報( DoubleSortWindowで並べる1人分 )
/// </summary>
public struct SortUnitParameter
{
	public UnitParameter	Parameter;				// メンバーのパラメータ
	public bool				isNoData;				// データが無い( 空白埋め用 )か
	public bool				isActive;				// 絞り込みで表示対象になっているか
	public bool				isForceSort;			// ユニット順で先頭に並べるか
	public int				forceSortUnitNumber;	// 先頭に並べる時の順番
	public int				heart;					// 卒業で返却されるハート数
	public int				ticket;					// 卒業で返却されるチケット数

	/// <summary>
	/// 空データに戻す
	/// </summary>
	public void Reset()
	{
		Parameter.Reset();
		isNoData			= true;
		isActive			= false;
		isForceSort			= false;
		forceSortUnitNumber	= 0;
		heart				= 0;
		ticket				= 0;
	}
}
