/// <summary>
/// チケット交換確認ウィンドウの結果
/// </summary>
public enum enTicketKoukanConfYesNo
{
	enYes,		// はい
	enNo,		// いいえ
}
