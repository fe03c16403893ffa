/// <summary>
/// 推しメンの表示情報( メンバー・写真・衣装・アクセサリ・背景 )
/// </summary>
public class OshimenParam
{
	public int id;			// メンバーID
	public int photo;		// 写真ID
	public int kind;		// 衣装( バリエーション )ID
	public int accessory;	// アクセサリID
	public int bg;			// 背景画像ID

	public void Set(int memberId, int photoId, int variationId, int accessoryId, int bgId)
	{
		id = memberId;
		photo = photoId;
		kind = variationId;
		accessory = accessoryId;
		bg = bgId;
	}
}
