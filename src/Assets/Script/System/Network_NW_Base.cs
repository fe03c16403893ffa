using UnityEngine;

//*************************************************************************************
//
//API通信の基底クラス
//
//  SetFormParam()で積んだパラメータをjsonにしてGameDefine.GetServerPath_API()へPOSTし、
//  返ってきたjson( STATUS / DATA / PLUGIN / MESSAGE )を解析してAnalysis()に渡す
//
//*************************************************************************************

public class Network_NW_Base : Network_Message_Base
{
	//受信したAPIデータ
	public struct stReceivedApiData
	{
		public int			iApiStatus;		//APIの結果(EResCode)
		public JSONObject	jsonApiData;	//APIのデータ部
	}

	protected	JSONObject	m_jsonMain		=	null;			//GetInt等で参照するjson
	protected	string		m_strApiName	=	string.Empty;	//API名(ログ用)

	public Network_NW_Base()
	{
		m_eNetworkType	=	ENetworkType.eApi;
		InitNetwork();
	}

	//継承先で実装する関数
	protected	virtual	void	InitNetwork()							{}
	protected	virtual	void	SetFormParam()							{	DebugPrint_Normal( "SetFormParam" );	}
	protected	virtual	void	Analysis( stReceivedApiData stData )	{	DebugPrint_Normal( "Analysis" );	}
	protected	virtual	void	AnalysisResPlugin( JSONObject stJsonObject )	{	DebugPrint_Normal( "AnalysisResPlugin" );	}

	protected	void	SetApiName( string strApiName )		{	m_strApiName = strApiName;	}

	//送信情報のセット
	protected override void SetInfo()
	{
		m_strURL	=	GameDefine.GetServerPath_API();
		m_wwwForm	=	new WWWForm();
		m_jsonPost	=	new JSONObject( JSONObject.Type.OBJECT );

		SetFormParam();

		//ログイン後はセッションを送る
		if( false == string.IsNullOrEmpty( System_GlobalValue.GetNetworkInfo().iSessionID ) )
		{
			AddField( "sesid",	System_GlobalValue.GetNetworkInfo().iSessionID );
			AddField( "scnt",	System_GlobalValue.GetNetworkInfo().iSessionCount );
		}
	}

	//送信パラメータの追加( bEscapeは入力された文字列をURLエスケープして送る )
	protected	void	AddField( string strKey , string strValue , bool bEscape = false )
	{
		m_jsonPost.AddField( strKey , bEscape ? WWW.EscapeURL( strValue ?? string.Empty ) : strValue );
	}
	protected	void	AddField( string strKey , int iValue )
	{
		m_jsonPost.AddField( strKey , iValue );
	}

	//受信データの解析
	protected override void Receive( WWW wwwTemp )
	{
		m_stPacketInfo.iRecv	=	wwwTemp.bytes.Length;

		JSONObject	jsonRes	=	new JSONObject( wwwTemp.text );
		JSONObject	jsonStatus	=	jsonRes.GetField( "STATUS" );
		if( jsonStatus == null )
		{
			Network_Manager.GetInst().SetRecentError( ENetworkError.eWrongData , GetNetworkText( eText_Network.eError_WrongData ) );
			return;
		}

		stReceivedApiData	stData;
		stData.iApiStatus	=	(int)jsonStatus.n;
		stData.jsonApiData	=	jsonRes.GetField( "DATA" ) ?? new JSONObject( JSONObject.Type.OBJECT );

		//ユーザー情報( RES_USER )があればGameStateManagerへ
		LoadInfo.SetUserData( jsonRes );

		Analysis( stData );

		if( IsApiStatusError( stData.iApiStatus ) )
		{
			SetApiStatusError( (EResCode)stData.iApiStatus , Util_JSON.GetString( jsonRes , "MESSAGE" ) , stData.jsonApiData );
			return;
		}

		JSONObject	jsonPlugin	=	jsonRes.GetField( "PLUGIN" );
		if( false == Util_JSON.IsNull( jsonPlugin ) )
		{
			AnalysisResPlugin( jsonPlugin );
		}
		DebugPrint_Normal( m_strApiName + " : 正常終了" );
	}

	//APIの結果がエラーかどうか
	protected	bool	IsApiStatusError( int iApiStatus )
	{
		return	iApiStatus != (int)EResCode.eOK;
	}

	//APIのエラー結果を記録する( タイトルに戻すエラーだけを通信エラーとし、それ以外はAPIの処理側( Analysis )と画面が扱う )
	private	void	SetApiStatusError( EResCode eCode , string strMessage , JSONObject jsonData )
	{
		GameStateManager.m_errorCode	=	eCode;
		GameStateManager.g_errorMessage	=	strMessage;

		ENetworkError	eError	=	ENetworkError.eNone;
		switch( eCode )
		{
			case EResCode.eFAILED_USER_LOCKED:	eError	=	ENetworkError.eUserLock;	break;
			case EResCode.eFAILED_SESSION_OUT:	eError	=	ENetworkError.eSessionOut;	break;
			case EResCode.eFAILED_MAINTENANCE:	eError	=	ENetworkError.eMaintenance;	SetMaintenanceData( strMessage , jsonData );	break;
		}
		if( eError != ENetworkError.eNone )
		{
			Network_Manager.GetInst().SetRecentError( eError , strMessage , ( (int)eCode ).ToString() );
		}
	}

	//メンテナンス画面の表示内容( 文言・画像・URL )を記録する
	private	void	SetMaintenanceData( string strMessage , JSONObject jsonData )
	{
		SMaintenanceImagePass	stData	=	new SMaintenanceImagePass();
		stData.m_Message			=	strMessage;
		stData.m_passHead			=	Util_JSON.GetString( jsonData , "PASS_HEAD" );
		stData.m_bgTexPass			=	Util_JSON.GetString( jsonData , "BG" );
		stData.m_fingerTexPass		=	Util_JSON.GetString( jsonData , "FINGER" );
		stData.m_webButtonTexPass	=	Util_JSON.GetString( jsonData , "WEB_BUTTON" );
		stData.m_NextEventTexPass	=	Util_JSON.GetString( jsonData , "NEXT_EVENT" );
		stData.m_DecideTexPass		=	Util_JSON.GetString( jsonData , "DECIDE" );
		stData.m_EmergencyPass		=	Util_JSON.GetString( jsonData , "EMERGENCY" );
		stData.m_PhotoPass			=	Util_JSON.GetString( jsonData , "PHOTO" );
		stData.m_AnimationPass		=	Util_JSON.GetString( jsonData , "ANIMATION" );
		stData.m_WebURL				=	Util_JSON.GetString( jsonData , "WEB_URL" );
		DataBase.g_MaintenaceImageData	=	stData;
		GameStateManager.g_maintenanceURL	=	Util_JSON.GetString( jsonData , "URL" );
	}

	//GetInt等で参照するjsonの設定
	protected	void	SetMainJsonObj( JSONObject jsonObj )
	{
		m_jsonMain	=	jsonObj;
	}

	protected	int		GetInt( string strKey )		{	return	Util_JSON.GetNumber( m_jsonMain , strKey );	}
	protected	string	GetString( string strKey )	{	return	Util_JSON.GetString( m_jsonMain , strKey );	}

	//小数で取得( 文字列の数値も読む、無ければ0 )
	protected	float	GetFloat( string strKey )
	{
		JSONObject	field	=	m_jsonMain == null ? null : m_jsonMain.GetField( strKey );
		if( Util_JSON.IsNull( field ) )
		{
			return	0.0f;
		}
		if( field.type == JSONObject.Type.NUMBER )
		{
			return	field.n;
		}
		float	fValue;
		float.TryParse( field.str , System.Globalization.NumberStyles.Float , System.Globalization.CultureInfo.InvariantCulture , out fValue );
		return	fValue;
	}

	//真偽で取得( true / 0以外の数値 / "true" )
	protected	bool	GetBool( string strKey )
	{
		JSONObject	field	=	m_jsonMain == null ? null : m_jsonMain.GetField( strKey );
		if( Util_JSON.IsNull( field ) )
		{
			return	false;
		}
		if( field.type == JSONObject.Type.BOOL )
		{
			return	field.b;
		}
		return	GetInt( strKey ) != 0 || GetString( strKey ).ToLowerInvariant() == "true";
	}

	//キーがあるか
	protected	bool	IsExistKey( string strKey )
	{
		return	m_jsonMain != null && m_jsonMain.GetField( strKey ) != null;
	}

	protected	void	DebugPrint_Normal( string strMessage )
	{
		if( Network_Manager.GetInst() != null && Network_Manager.GetInst().OutputDebugLog )
		{
			Debug.Log( strMessage );
		}
	}
}
