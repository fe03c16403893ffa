/// <summary>
/// システムSEの呼び名( 番号は EnSE と同じ音 )
/// </summary>
public class SeScriptableObject
{
	public enum SystemSEType
	{
		WINDOW_OPEN = EnSE.Tap,		// ウィンドウの開閉
	}
}
