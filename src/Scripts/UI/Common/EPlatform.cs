/// <summary>
/// プラットフォーム( GameDefine.GetPlatForm の番号 )
/// </summary>
public enum EPlatform
{
	ePLATFORM_UNKNOWN = 0,
	ePLATFORM_IOS = 1,
	ePLATFORM_ANDROID = 2,
}
