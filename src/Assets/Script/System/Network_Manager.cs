/*
 * Keeps one persistent manager that runs network messages strictly one at a time. Request and
 * Interrupt queue Network_Message_Base objects, and the Exec coroutine runs each message's
 * PostStart in turn. The recent-error fields are reset before each message and filled in by it
 * through SetRecentError. After each message, Exec reads them to decide whether to drop the whole
 * queue, pause for a retry, or remove the finished entry. Messages ping AddDrawIndicatorFrame
 * every frame they poll, which keeps the loading indicator up through a short frame counter.
 * Title-back errors also start a session-out step, which SetSessionOut_Restart and
 * ClearSessionOutStep advance and clear.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

//*************************************************************************************
//
//通信管理マネージャ
//
//*************************************************************************************

public class Network_Manager : MonoBehaviour
{
//*****************************************************************
//プロパティ
//*****************************************************************

	//セッション切れ状態判定enum
	public enum eSessionOutStep
	{
		/// <summary>
		/// Non-idle steps make IsSessionOut return true.
		/// </summary>
		eIdle,						//独立状態(使われない)
		eSessionOut,				//セッション切れ発生ステップ
		eResetWait,					//セッション切れ後、ユーザーのリセット（ポップアップ）待ちステップ
	}

	/// <summary>
	/// Placeholder code held whenever no error code has been set.
	/// </summary>
	protected static readonly		string			sc_strDefaultErrorCode			=	"xxxxx-xxxx";
	protected static readonly		string			sc_strDefaultErrorText			=	string.Empty;

	private		static				Network_Manager		g_srcInst						=	null;
	/// <summary>
	/// Returns the instance set in Awake, or null before any Awake has run.
	/// </summary>
	public static					Network_Manager		GetInst() {  return g_srcInst;  }


	/// <summary>
	/// Set by messages during PostStart and read by Exec and Network_Message_Base.IsError; eNone
	/// means the last message succeeded.
	/// </summary>
	protected		ENetworkError	m_eRecentErrorKind				=	ENetworkError.eNone;					//最終通信エラー種別
	protected		string			m_strRecentErrorCode			=	sc_strDefaultErrorCode;					//最終通信エラーコード番号
	public			string			GetRecentErrorCode()			{  return m_strRecentErrorCode;  }
	protected		string			m_strRecentErrorMessage			=	string.Empty;							//最終通信エラーメッセージ
	public			string			GetRecentErrorMessage()			{  return m_strRecentErrorMessage;  }
	protected		string			m_strRecentErrorJumpURL			=	string.Empty;							//最終通信エラージャンプ先URL
	public			string			GetRecentErrorJumpURL()			{  return m_strRecentErrorJumpURL;  }
	public			ENetworkError	GetRecentErrorKind()			{  return m_eRecentErrorKind;  }

	public			bool			DispIndicator					{  get;  set;  }

	public			GameObject		m_goIndicator_Origin			=	null;			//LoadIndicator表示オブジェクト
	public			GameObject		m_goPopupPrefab				=	null;			//通信エラーポップアップ

	public bool m_bOutputDebugLog = false;
	public bool OutputDebugLog
	{
		get 
		{
			return m_bOutputDebugLog;
		}
		set
		{
			m_bOutputDebugLog = value;
		}
	}

	private DateTime		m_stDeltaTime					=	new DateTime();

	//現在処理中の通信処理
	private		Network_Message_Base	m_scrActiveMessage			=	null;
	//実行待ち通信処理リスト
	private		List< Network_Message_Base >	m_sMsgList				=	new List< Network_Message_Base >();

	//通信待機表示制御(LoadIndicator)
	private		GameObject		m_goIndicator_Main						=	null;
	private		bool			m_bIndicator_DrawFlag_Log				=	false;
	/// <summary>
	/// Frames left to keep the indicator visible; each poll from a message refills it to 10.
	/// </summary>
	private		int				m_iIndicator_DrawFrame					=	0;

	//セッション切れ状態判定用(通信マネージャからしか操作しない)
	private		eSessionOutStep	m_eSessionOutStep						=	eSessionOutStep.eIdle;

	public	void	ResetRecentError()
	{
		m_eRecentErrorKind		=	ENetworkError.eNone;

		m_strRecentErrorCode	=	string.Empty + sc_strDefaultErrorCode;
		m_strRecentErrorMessage	=	string.Empty + sc_strDefaultErrorText;
		// The jump URL is reset with the default text constant, not with the default code.
		m_strRecentErrorJumpURL	=	string.Empty + sc_strDefaultErrorText;
	}

	public	void	SetRecentError( ENetworkError eErrorKind , string strMessage , string strErrorCode=""  , string strJumpURL="" )
	{
		m_eRecentErrorKind		=	eErrorKind;

		m_strRecentErrorMessage	=	string.Empty + strMessage;

		// A non-empty code replaces the stored code and is appended to the message after two <br>
		// tags. With an empty code, the placeholder from ResetRecentError stays in place.
		if( string.Empty != strErrorCode )
		{
			m_strRecentErrorCode	=	string.Empty + strErrorCode;
			m_strRecentErrorMessage	+=	"<br><br>" + strErrorCode;
		}

		if( string.Empty != strJumpURL )
		{
			m_strRecentErrorJumpURL	=	string.Empty + strJumpURL;
		}

		DebugPrint_Normal( "通信エラー(" + eErrorKind + ")\n[" + strMessage + "]\n[" + strErrorCode + "]\n[" + strJumpURL + "]" );
	}

//*****************************************************************
//MonoBehaviour関数
//*****************************************************************

	public	void	Awake()
	{
		// Keeps the screen from sleeping while the game runs.
		Screen.sleepTimeout = (int) SleepTimeout.NeverSleep;

		//静的アクセス用インスタンスを保持
		g_srcInst									=	this;

		DispIndicator								=	true;

		//LoadIndicator表示オブジェクト
		m_goIndicator_Main							=	Instantiate( m_goIndicator_Origin ) as GameObject;
		// Parented under this object so it survives scene loads along with it.
		m_goIndicator_Main.transform.parent			=	transform;

		DontDestroyOnLoad( gameObject );

		// Needs m_goIndicator_Main to exist, so it must come after the instantiation above.
		SetDispIndicator( false );
	}

	//通信負荷の計測(アセットダウンロードのパケットは取得できないため手動で足し合わせ)
	private stPacketInfo m_sAssetPackets = new stPacketInfo();
	/// <summary>
	/// Asset downloads are not counted by the messages, so their byte totals are added here by
	/// hand.
	/// </summary>
	public	void	AddAssetPackets( int up, int down )
	{
		m_sAssetPackets.iSend += up;
		m_sAssetPackets.iRecv += down;
	}

	//ロード表示(Indicator)のセット
	private void SetDispIndicator( bool bDisp )
	{
		//ロード表示フラグがoffなら常時非表示
		bDisp		&=		DispIndicator;

		// Only touches SetActive when the state actually changes.
		if( bDisp != m_goIndicator_Main.activeSelf )
		{
			m_goIndicator_Main.SetActive( bDisp );
		}
	}

	//通信が処理中かどうか
	public	bool	IsActive()
	{
		bool	bResult = false;
		// Stays true after Exec pauses on a retryable error, because that path leaves
		// m_scrActiveMessage set.
		if( m_scrActiveMessage != null )
		{
			bResult = true;
		}
		return	bResult;
	}

	//通信処理の要求
	public	void	Request( Network_Message_Base scrMsgBase )
	{
		//リストから追加
		m_sMsgList.Add( scrMsgBase );

		//実行コルーチンがなければ
		if( m_scrActiveMessage == null )
		{
			//通信処理を開始
			StartCoroutine( "Exec" );
		}
	}

	public	void	Interrupt( Network_Message_Base scrMsgBase )
	{
		//リストから追加
		m_sMsgList.Insert( 0, scrMsgBase );

		//実行コルーチンがなければ
		if( m_scrActiveMessage == null )
		{
			//通信処理を開始
			StartCoroutine( "Exec" );
		}
	}

	//リスト中止後に残りの通信を再開する
	public	void	Restart()
	{
		//通信処理を開始
		StartCoroutine( "Exec" );
	}

	//リスト内の通信キャンセル
	public	void	Cancel()
	{
		// Stops the loop first so it cannot pick up the next message. The active request is then
		// disposed and the queue is emptied.
		StopCoroutine( "Exec" );
		if( m_scrActiveMessage != null )
		{
			m_scrActiveMessage.RequestCancelForce();
		}

		m_sMsgList.Clear();
		m_scrActiveMessage	= null;

		//通信indicatorを非表示
		SetDispIndicator( false );
	}

	public	void	AddDrawIndicatorFrame()
	{
		// Keeps the indicator visible for 10 more Update calls after the last poll.
		m_iIndicator_DrawFrame	=	10;

	}

	public	void	Update()
	{
		//表示フレームカウント
		bool	bFlg		=	false;
		if( m_iIndicator_DrawFrame > 0  )
		{
			--m_iIndicator_DrawFrame;
			bFlg	=	true;
		}

		//状態が更新されていたら再描画
		if( m_bIndicator_DrawFlag_Log != bFlg )
		{
			m_bIndicator_DrawFlag_Log = bFlg;
			if( "Title" != Application.loadedLevelName )
			{
				SetDispIndicator( bFlg );
			}
		}

	}


	//リスト内の通信処理実行
	private	IEnumerator	Exec()
	{
		while( 0 < m_sMsgList.Count )
		{
			//エラー情報を初期化
			ResetRecentError();

			//先頭から処理を順に実行
			m_scrActiveMessage	=	m_sMsgList[ 0 ];

			DebugPrint_Normal( "通信開始(" + m_scrActiveMessage + ")" );

			//通信処理開始
			yield return StartCoroutine( m_scrActiveMessage.PostStart() );

			//メンテナンス中ならリストすべてのリクエストをキャンセルしてメンテナンス画面へ
			if( ENetworkError.eMaintenance == GetRecentErrorKind() )
			{
				m_sMsgList.Clear();
				GameStateManager.LoadLevel( "Maintenance" );
			}

			//処理内でタイトルバック発生エラーに引っかかったらリストすべてのリクエストキャンセル確定
			else if( IsTitleBackError( GetRecentErrorKind() ) )
			{
				// A title-back error while a session-out is already in progress is only logged;
				// the step is set to eSessionOut regardless.
				if( eSessionOutStep.eIdle != m_eSessionOutStep )
				{
					DebugPrint_Error( "[SESSION OUT]\n想定していないステップからのセッション切れ(" + m_eSessionOutStep + ")" );
				}
				m_eSessionOutStep		=	eSessionOutStep.eSessionOut;
				m_sMsgList.Clear();
			}

			//基本エラー処理を無視する指定をしていたら、
			//予期されたエラーとしてポップアップを表示、おしりをリストから排除する
			// ※※　セッション終了は非常に強くて、ポップはしない代わりに無視不可に変更した
			else if(
				ENetworkError.eNone != GetRecentErrorKind() &&
				m_scrActiveMessage.IsIgnoreError() &&
				true
			  )
			{
				DispErrorPopup();

				//リトライ可能エラー
				if( m_scrActiveMessage.IsRetryOK() )
				{
					// Leaves the loop without removing the message or clearing m_scrActiveMessage.
					// Nothing more runs until Restart or Cancel is called.
					break;
				}
				else
				{
					//リトライ不可なのでメッセージキューをはきだしておしりのリクエストキャンセル確定
					m_sMsgList.RemoveAt( 0 );
				}
			}

			//エラーは無視して、リストから実行済みを排除する
			else
			{
				//失敗成功かかわらず、通信終了に失敗か成功かの値を持ちそれを元に処理する
				m_sMsgList.RemoveAt( 0 );
			}

			// Reached on every path except the retry pause; clearing it lets the next Request
			// start a fresh Exec.
			m_scrActiveMessage = null;
		}
	}

	//タイトルに戻される種類のエラーかどうかを返す
	public	bool	IsTitleBackError( ENetworkError eKind )
	{
		bool	bResult	=	false;
		switch( eKind )
		{
			// Wrong data, session out, user lock and maintenance return true; every other kind
			// returns false.
			case	ENetworkError.eWrongData:
			case	ENetworkError.eSessionOut:
			case	ENetworkError.eUserLock:
			case	ENetworkError.eMaintenance:
				bResult	=	true;
				break;
		}

		return	bResult;
	}

	//エラーポップ表示
	public	void	DispErrorPopup()
	{
		// Uses a fixed message and also stores it in GameStateManager.g_errorMessage.
		GameStateManager.g_errorMessage	=	"通信エラーが発生しました\n再送信します。";
		GameObject goTemp = Instantiate( m_goPopupPrefab ) as GameObject;
		goTemp.GetComponent<ReconnectPopUp>().SetLabel( GameStateManager.g_errorMessage );
	}

	//セッション切れ情報
	public	bool	IsSessionOut()
	{
		bool	bIsSessionOut = false;

		// True for both eSessionOut and eResetWait.
		if( eSessionOutStep.eIdle != m_eSessionOutStep )
		{
			bIsSessionOut = true;
		}

		return	bIsSessionOut;
	}

	//セッション切れからのリスタート制御
	public	void	SetSessionOut_Restart()
	{
		// Acts only from eSessionOut, so repeated calls open the session-out menu once.
		if( eSessionOutStep.eSessionOut == m_eSessionOutStep )
		{
			m_eSessionOutStep		=	eSessionOutStep.eResetWait;

			System_MenuManager.GetInst().SetMenuRequest( System_MenuManager.eSystemMenuKind.eSessionOut );
		}
	}
	public	void	ClearSessionOutStep()
	{
		m_eSessionOutStep	=	eSessionOutStep.eIdle;
	}

	private	void	DebugPrint_Error( string strMessage )
	{
	}

	private	void	DebugPrint_Normal( string strMessage )
	{
	}
}
