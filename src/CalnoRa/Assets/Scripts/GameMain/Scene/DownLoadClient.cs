/// <summary>
/// ダウンロードの種類.
/// </summary>
public class DownLoadClient
{
	//	初回ダウンロードで落とすリソースのビット( GameStateManager.g_firstDownloadBit、アセットリストのDOWNLOADと照らす )
	//	4～32( 60 )はグループのビット( DataBase.GetGroupDownloadBit )
	public enum eDLBit
	{
		IMAGE	= 1,		//	画像
		MOVIE	= 2,		//	ムービー
		DATA	= 2048,		//	データ( 最低リソース )
	}
}
