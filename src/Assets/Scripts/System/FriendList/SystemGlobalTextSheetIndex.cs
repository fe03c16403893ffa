/// <summary>
/// SystemGlobalTextのシート番号.
/// </summary>
public enum SystemGlobalTextSheetIndex
{
	eTEXT_SHEET_SYSTEM	= 0,	//	システム
}
