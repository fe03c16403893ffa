/// <summary>
/// お別れ( バイバイ )画面の文言( シートは SystemGlobalText.eCategoryId.SGT_Owakare )
/// </summary>
public class Event_Owakare
{
	// 番号は番号指定の文字列と重ならない 1500 から
	public enum SGT_Owakare
	{
		Confirm_Multi_Chara_Owakare = 1500,		// 複数メンバーとのお別れ確認
		Confirm_Protect_Chara_Owakare = 1501,	// 保護中のメンバーを含むお別れ確認
	}
}
