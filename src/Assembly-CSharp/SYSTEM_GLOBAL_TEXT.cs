/// <summary>
/// SystemGlobalText のシート( メニューの文言はシステムシート )
/// </summary>
public enum SYSTEM_GLOBAL_TEXT
{
	MenuCategory = 0,
}
