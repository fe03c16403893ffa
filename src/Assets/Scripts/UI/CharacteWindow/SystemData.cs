/// <summary>
/// 並べ替え・絞り込みで使うシステムの定義
/// </summary>
public class SystemData
{
	// メンバーの属性( UnitParameter.attr: 赤・青・緑・黄・紫の順 )
	public enum enUnitBasisAttr
	{
		cute = 1,
		cool,
		passion,
		all,
		other,
	}
}
