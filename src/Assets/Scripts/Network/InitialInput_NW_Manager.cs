/*
 * Routes the setup and profile requests through one shared access sequence. Each public API method
 * stores its arguments in the matching request object and calls StartAccess, which marks the
 * access as running and passes that object to SetAccessDelegate. Callers then poll IsAccessEnd and
 * read results through the getters. The getters forward to the request objects, so each one shows
 * the last parsed value until a new response replaces it. The instance registers itself as a
 * static singleton in Awake, so GetInst returns null until some instance has woken.
 */
using UnityEngine;

/// <summary>
/// 初期入力画面でのNetwork状態管理クラス
/// </summary>
public class InitialInput_NW_Manager : Network_NW_ManagerBase
{
	/// <summary>
	/// アクセス種類
	/// </summary>
	public enum eAccessKind{
		/// <summary>
		/// Each kind maps to exactly one request object in StartAccess.
		/// </summary>
		eUserCreatet,	//ユーザー作成
		eCheckInvite,	//招待コードチェックAPI
		eTakeOver,		//引き継ぎコードで引き継ぎ
		eCheckDispCode,	//招待コード表示チェック

		eSetName, //名前設定

		ePublishCode,					//引き継ぎコード発行
		eSetOneWord,					//一言設定
	};
	/// <summary>
	/// Set in Awake; a later instance's Awake replaces it.
	/// </summary>
	private static InitialInput_NW_Manager	g_srcInst;			//自分自身

	private InitialInput_NW_Manager.eAccessKind m_eAccessKind_Now;	//アクセス中のアクセスの種類

	/// <summary>
	/// Each request object is created once with the manager and reused, so its parameters and
	/// results carry over between calls.
	/// </summary>
	InitialInput_NW_UserCreate				m_userCreateAPI = new InitialInput_NW_UserCreate();		//ユーザー作成
	InitialInput_NW_Check_Invite_Code		m_checkIviteAPI = new InitialInput_NW_Check_Invite_Code();//招待コードチェックAPI
	InitialInput_NW_TakeOver				m_takeOverAPI = new InitialInput_NW_TakeOver();		//引き継ぎ
	InitialInput_NW_CheckCodeDisp			m_checkCodeDispAPI = new InitialInput_NW_CheckCodeDisp();//コードを表示するかどうかチェック

	InitialInput_NW_SetName					m_setNameAPI = new InitialInput_NW_SetName();			//名前設定

	InitialInput_NW_TakeOver_Publish		m_codePublish  = new InitialInput_NW_TakeOver_Publish();//引き継ぎコード発行
	InitialInput_NW_SetOneWord				m_setOneWordAPI = new InitialInput_NW_SetOneWord();		//一言設定


	/// <summary>
	/// 初期化
	/// </summary>
	public void Awake()
	{
		g_srcInst = this;
		InitAccess();
	}

	/// <summary>
	/// Puts the shared access sequence in its initial step before any request has been started.
	/// </summary>
	private void InitAccess()
	{
		m_eAccessStep = eAccessStep.eInit;
	}

	/// <summary>
	/// インスタンス取得
	/// </summary>
	public static InitialInput_NW_Manager GetInst()
	{
		return g_srcInst;
	}

	/// <summary>
	/// 表示コードの取得フラグチェック
	/// </summary>
	public bool IsDispCode()
	{
		return m_checkCodeDispAPI.IsDispCode();
	}

	/// <summary>
	/// 作成したAOLIDの取得
	/// </summary>
	public int GetAolId()
	{
		return m_userCreateAPI.GetCreatedAolID();
	}

	/// <summary>
	/// 招待コードが不正かどうかを返す
	/// </summary>
	public bool IsInviteError()
	{
		return m_checkIviteAPI.IsErrorInviteCode();
	}

	/// <summary>
	/// 引き継ぎによって変更されるかもしれないAOLIDを返す
	/// </summary>
	public int GetTakeOverAolID()
	{
		return m_takeOverAPI.GetTakeOverAolID();
	}

	/// <summary>
	/// 名前設定エラーかどうかを返す。
	/// </summary>
	public bool IsNameError()
	{
		return m_setNameAPI.GetError();
	}

	/// <summary>
	/// 引き継ぎコードを取得する。
	/// </summary>
	public string GetTakeOverCode()
	{
		return m_codePublish.GetTakeOverCode();
	}

	/// <summary>
	/// 引き継ぎコードの有効期間有効期間を取得する。
	/// </summary>
	public string GetTakeOverLimit()
	{
		return m_codePublish.GetTakeOverLimit();
	}

	/// <summary>
	/// 一言設定エラーかどうかを返す。
	/// </summary>
	public bool GetOneWordError()
	{
		return m_setOneWordAPI.GetError();
	}

	/// <summary>
	/// アクセス開始
	/// </summary>
	public void StartAccess( InitialInput_NW_Manager.eAccessKind eKind )
	{
		// The step is set before the switch so that the default branch can overwrite it with the
		// error end.
		m_eAccessStep = eAccessStep.eAccess;
		m_eAccessKind_Now = eKind;
		
		switch( m_eAccessKind_Now ){
		case eAccessKind.eUserCreatet:
			SetAccessDelegate( m_userCreateAPI );//ユーザー作成
			break;

		case eAccessKind.eCheckInvite:
			SetAccessDelegate( m_checkIviteAPI );//招待コードチェック用API
			break;

		case eAccessKind.eTakeOver:
			SetAccessDelegate( m_takeOverAPI );	//引き継ぎ
			break;

		case eAccessKind.eCheckDispCode:
			SetAccessDelegate( m_checkCodeDispAPI ); //コードを表示するかどうかチェック
			break;

		case eAccessKind.eSetName:
			SetAccessDelegate( m_setNameAPI );	//名前設定
			break;

		case eAccessKind.ePublishCode:			//引き継ぎコード発行
			SetAccessDelegate( m_codePublish );
			break;

		case eAccessKind.eSetOneWord:			//一言設定
			SetAccessDelegate( m_setOneWordAPI );
			break;

		// Reached only for a value outside the seven declared kinds, e.g. an integer cast to
		// eAccessKind; the access then ends as an error and no request object is chosen.
		default:
			m_eAccessStep = eAccessStep.eEnd_Error;	//エラー終了
			break;
		}

	}

	/// <summary>
	/// ユーザー作成
	/// </summary>
	public void UserCreate( string guid, SELECTED_GROUP GroupID )
	{
		// Parameters are stored first so they are already in place when the access starts.
		m_userCreateAPI.SetParams( guid, GroupID );
		StartAccess( InitialInput_NW_Manager.eAccessKind.eUserCreatet );

	}

	/// <summary>
	/// 招待コードチェック
	/// </summary>
	public void CheckInviteAPI( string code )
	{
		m_checkIviteAPI.SetParams( code );
		StartAccess( InitialInput_NW_Manager.eAccessKind.eCheckInvite );

	}

	/// <summary>
	/// 引き継ぎ使用
	/// </summary>
	public void TakeOverAPI( string code, string guid )
	{
		m_takeOverAPI.SetParams( code, guid );
		StartAccess( InitialInput_NW_Manager.eAccessKind.eTakeOver );
	}
	
	/// <summary>
	/// コード表示チェック
	/// </summary>
	public void CheckDispCodeAPI()
	{
		// The display check and the code publish take no parameters and send only the common
		// fields.
		StartAccess( InitialInput_NW_Manager.eAccessKind.eCheckDispCode );

	}

	/// <summary>
	/// 名前設定API
	/// </summary>
	public void SetNameAPI( string name, int adalt )
	{
		m_setNameAPI.SetParams( name, adalt );
		StartAccess( InitialInput_NW_Manager.eAccessKind.eSetName );
		
	}

	/// <summary>
	/// 引き継ぎコード発行API
	/// </summary>
	public void PublishTakeOverCodeAPI()
	{
		StartAccess( InitialInput_NW_Manager.eAccessKind.ePublishCode );

	}

	/// <summary>
	/// 一言設定API
	/// </summary>
	public void SetOneWordAPI( string word )
	{
		m_setOneWordAPI.SetParams( word );
		StartAccess( InitialInput_NW_Manager.eAccessKind.eSetOneWord );

	}
}
