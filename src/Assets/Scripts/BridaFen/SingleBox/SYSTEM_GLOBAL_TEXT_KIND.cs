/// <summary>
/// SystemGlobalText のシート番号( SystemGlobalText.TableKind と同じシート )
/// </summary>
public enum SYSTEM_GLOBAL_TEXT_KIND
{
	BOX_SELNEZA_TEXT	= 0,	// システム文言
	VARIATION_NAME		= 9,	// バリエーション名( TableKind.CHARACTER_TYPE )
	ACCESSORIES_NAME	= 10,	// アクセサリー名( TableKind.ACCESSORY_NAME )
}
