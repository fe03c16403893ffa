/// <summary>
/// メンバーの属性( UnitParameter.attr: DataBase.GetAttrColor3D2D と同じ番号 )
/// </summary>
public enum eUnitAttr
{
	eUNIT_ATTR_PASSION = 1,		// 赤
	eUNIT_ATTR_COOL,			// 青
	eUNIT_ATTR_PURE,			// 緑
	eUNIT_ATTR_SMILE,			// 黄
	eUNIT_ATTR_ELEGANCE,		// 紫
}
