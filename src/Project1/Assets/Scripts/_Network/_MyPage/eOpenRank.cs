/// <summary>
/// タブの表示( FRIENDSHIP_TAB_DISP )
/// </summary>
public enum eOpenRank
{
	OPEN	= 1,	//	表示する
}
