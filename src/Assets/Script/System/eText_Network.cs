//通信関連のシステム文字列( ePAF_TextData.eNetworkシートの番号 )
public enum eText_Network
{
	eError_UnityWWW = 1,	//通信できなかった
	eError_WrongData = 2,	//受信データが不正
}
