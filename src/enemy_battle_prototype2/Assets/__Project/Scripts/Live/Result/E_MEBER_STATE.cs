/// <summary>
/// 個別ランキングの開催ステータス(MEMBER_RANKING の STATE)
/// </summary>
public enum E_MEBER_STATE
{
	RANKING = 1,	// 開催中(これ以外は未開催)
}
