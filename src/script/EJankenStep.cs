/// <summary>
/// ジャンケンの進行状態( サーバーの JANKEN_STEP )
/// </summary>
public enum EJankenStep
{
	eNONE = 0,		// 未開始
}
