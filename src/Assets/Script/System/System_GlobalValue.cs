//*************************************************************************************
//
//ゲーム全体で保持する値
//
//*************************************************************************************

public static class System_GlobalValue
{
	//通信情報
	public class NetworkInfo
	{
		public	string	iSessionID		=	string.Empty;	//セッションID(SID)
		public	int		iSessionCount	=	0;				//セッションカウント(SCNT)
	}

	private	static	NetworkInfo	g_networkInfo	=	new NetworkInfo();

	public	static	NetworkInfo	GetNetworkInfo()	{	return	g_networkInfo;	}
}
