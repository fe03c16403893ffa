/// <summary>
/// BOXダスのバリエーションのメンバーごとの排出済み数
/// </summary>
public struct BoxSelnezaVariationCount
{
	public int	member;		// メンバーID
	public int	count;		// 排出済み数
}
