/// <summary>
/// ガチャ画面を開いた時に最初に表示するページ
/// </summary>
public enum EGACHA_FIRST_STATE
{
	e_NONE = 0,
	e_SELNEZA,
	e_JANKEN,
	e_TICKET,
	e_SPECIAL_TICKET,
	e_POINT_EXCHANGE,
}
