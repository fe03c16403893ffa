using UnityEngine;

/// <summary>
/// システムテキスト( シート0 )の文言番号
/// SystemGlobalText.GetText( 0, 番号 ) で引く
/// </summary>
public class SystemTextDef
{
	public static class EMsgKind
	{
		public const int eMsg_Theme01	= 1700;		// お題一覧の下部メッセージ
		public const int eMsg_Timing01	= 1710;		// タイミング調整の説明 1
		public const int eMsg_Timing02	= 1711;		// タイミング調整の説明 2
		public const int eMsg_Timing03	= 1712;		// タイミング調整の説明 3
		public const int eMsg_Timing04	= 1713;		// タイミング調整の説明 4
		public const int eMsg_Timing05	= 1714;		// タイミング調整の説明 5
	}
}
