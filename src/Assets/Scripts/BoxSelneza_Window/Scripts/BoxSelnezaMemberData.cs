/// <summary>
/// BOXダスの排出対象メンバー( gacha_box_material_list の MEMBER_INFO )
/// </summary>
public struct BoxSelnezaMemberData
{
	public int	member;		// メンバーID
	public int	seq;		// 選択順( 0以下は未選択 )
}
