/// <summary>
/// APIの値の定義.
/// </summary>
public class WebViewDefinition
{
	//	フラグの値( *_FLG : 1 が立っている )
	public enum OnOff
	{
		On	= 1,
	}
}
