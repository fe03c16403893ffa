//*************************************************************************************
//
//システムメニュー( 通信マネージャから要求される画面 )
//
//*************************************************************************************

public class System_MenuManager
{
	//システムメニューの種類
	public enum eSystemMenuKind
	{
		eNone,
		eSessionOut,	//セッション切れ:タイトルに戻す
	}

	private	static	System_MenuManager	g_srcInst	=	new System_MenuManager();
	public	static	System_MenuManager	GetInst()	{	return	g_srcInst;	}

	//メニューの表示要求
	public	void	SetMenuRequest( eSystemMenuKind eKind )
	{
		if( eSystemMenuKind.eSessionOut == eKind )
		{
			GameStateManager.LoadLevel( "Title" );
		}
	}
}
