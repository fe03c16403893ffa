/// <summary>
/// テキストファイル( シート )の呼び名( 番号は SystemGlobalText のシート番号 )
/// </summary>
public enum SYSTEM_TEXT_TYPE
{
	OTHER = 24,	// その他( タイトルなどの文言 )
}
