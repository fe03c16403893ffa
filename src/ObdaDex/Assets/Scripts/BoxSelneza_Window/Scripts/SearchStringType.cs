/// <summary>
/// SystemGlobalText.GetText で引くテキストのシート( ファイル番号 )
/// </summary>
public enum SearchStringType
{
	TYPE_COMMON_WORD = 0,	// システム( 共通の文言 )
}
