/*
 * Base class for one HTTP request run by Network_Manager. Subclasses supply SetInfo, to fill the
 * URL, form and JSON, and Receive, to parse the reply and record errors. PostStart builds the WWW
 * request, optionally adding the JSON with an MD5 check value and a version header. It polls the
 * request every frame against a stall timeout. The outcome is then reported through
 * Network_Manager's shared recent-error state, and the success or error target is called by
 * SendMessage. Because that error state is shared, IsError is only meaningful while this message
 * is the one being run.
 */
using UnityEngine;
using System;
using System.Collections;

[Serializable]
public class	Network_Message_Base
{
	//通信状態列挙
	protected		ENetworkKind	m_eNetworkKind;

	//送信フォーム
	protected		WWWForm			m_wwwForm			=	null;

	//JsonObject
	protected		JSONObject		m_jsonPost			=	null;

	//エラー発生時に再送信を試みる回数
	protected	static	readonly		int				sc_iRetry_OKCount				=	0;

	protected		string			m_strURL			=	string.Empty;					//送信先URL
	/// <summary>
	/// When true and an error occurs, Network_Manager shows its error popup after the run.
	/// </summary>
	protected		bool			m_bIgnoreErrorFlag	=	true;							//エラー発生時にエラーDelegateの呼び出すかのフラグ
	/// <summary>
	/// When true, Network_Manager pauses the queue on error instead of dropping this message.
	/// </summary>
	protected		bool			m_bErrorRetryOK		=	true;							//エラー発生時にリトライの判定を行うか

	protected		bool			m_bUseHttps			=	false;		//https通信を行うか

	protected		bool			m_bBackground		=	false;		//非同期で動作するか

	protected		bool			m_bRequest_Cancel	=	false;		//リクエストキャンセル

	//Delegateで設定されたGameObject
	protected		GameObject		m_goDelegateObject_Success		=	null;
	protected		GameObject		m_goDelegateObject_Error		=	null;

	//設定されたDelegateを呼び出すタイミングをずらすため一旦セットしておく
	protected		string			m_strDelegateMethod_Success		=	string.Empty;
	protected		string			m_strDelegateMethod_Error		=	string.Empty;

	//通信中断処理の判定用.直近のコルーチン内から再チェックして捨てるか否かを判定
	protected		float			m_fProgressPercent				=	0.0f;

	protected		ENetworkType	m_eNetworkType					=	ENetworkType.eAsset;	//通信タイプ( ローカル保存データ＆API＆アセット )

	protected	stPacketInfo			m_stPacketInfo				=	new stPacketInfo();

	//セットされたGameObjectのDelegateを呼び出す
	public	void	SetDelegate_Success( GameObject goTemp , string strMethodName )
	{
		m_goDelegateObject_Success		=	goTemp;
		m_strDelegateMethod_Success		=	strMethodName;
	}
	public	void	SetDelegate_Error( GameObject goTemp , string strMethodName )
	{
		m_goDelegateObject_Error		=	goTemp;
		m_strDelegateMethod_Error		=	strMethodName;
	}

	//継承先でデータを処理する関数
	protected	virtual	void	SetInfo()					{	DebugPrint_Error( "SetInfo"	);	}
	protected	virtual	void	Receive( WWW wwwTemp )		{	DebugPrint_Normal( "Receive"	);	}

	//送信中に発生したエラーがあるかどうか
	public	bool	IsError()
	{
		// True for any recorded error kind other than eNone, including errors recorded by other
		// code during this run.
		bool	bResult = true;

		if( ENetworkError.eNone == Network_Manager.GetInst().GetRecentErrorKind() )
		{
			bResult = false;
		}

		return	bResult;
	}
	//通信失敗時のポップ表示をするか判定
	public	bool	IsIgnoreError()			{	return	m_bIgnoreErrorFlag;	}
	//リトライするかどうか判定
	public	bool	IsRetryOK()				{	return	m_bErrorRetryOK;	}

	public	float	GetProgressPercent()	{	return	m_fProgressPercent;	}

	/// <summary>
	/// Checked in the polling loop, which disposes the request and shows the error popup. PostStart
	/// resets it, so a cancel made before the run starts is lost.
	/// </summary>
	public	void	RequestCancel()			{	m_bRequest_Cancel = true;	}

	public	void	RequestCancelForce()		{	m_wwwTemp.Dispose();	}

	//コルーチン処理
	protected	WWW	m_wwwTemp = null;
	public	IEnumerator	PostStart()
	{
		//送信情報を初期化しておく
		Network_Manager.GetInst().ResetRecentError();

		//通信開始前の中断フラグをリセット
		m_bRequest_Cancel = false;

		//送信先等のアクセス情報をセット、混雑時エラー時は再送信
		SetInfo();

		if( m_bUseHttps )
		{
			m_strURL	=	m_strURL.Replace( "http://" , "https://" );
		}

		//有効な通信が一度も成立しなかった場合は再送信する
		int iRestCount = sc_iRetry_OKCount;

		float	fWaitSec_TimeOut = 0.0f;	//進捗が止まっている時間(秒)
		float	fWaitSec_Total = 0.0f;		//通信開始からの経過時間(秒)
		do
		{
			// Strips tabs and line breaks before hashing, so the jchk value is taken over exactly
			// the JSON string that is sent. The check value is the MD5 of that JSON followed by a
			// fixed salt string.
			if( m_wwwForm != null  &&  null != m_jsonPost )
			{
				//MD5Chkの生成前にタブと改行を除外
				string strJson = m_jsonPost.print().Replace( "\t",string.Empty ).Replace( "\n",string.Empty ).Replace( "\r",string.Empty );
				m_wwwForm.AddField( "json",strJson );
				m_wwwForm.AddField( "jchk",MD5Convert( strJson + "YOUR_JSON_CHECK_SALT" ) );
			}

				System.Collections.Hashtable hsHeader = new System.Collections.Hashtable();
			if(false == String.IsNullOrEmpty(GameDefine.sc_strVersion)){
				hsHeader.Add("vername", GameDefine.sc_strVersion);	
			}
			// Without a form, a request that needs headers gets a one-field dummy form so it can
			// be sent as a POST with headers. Otherwise it is a plain GET.
			if( m_wwwForm == null )
			{
				if(hsHeader.Count > 0){
					m_wwwForm	=	new WWWForm();
					m_wwwForm.AddField("dummy","dummy");
					m_wwwTemp = new WWW( m_strURL, m_wwwForm.data, hsHeader);
				} else {
					m_wwwTemp = new WWW( m_strURL );
				}
			}
			else
			{
				if(hsHeader.Count > 0){
					m_wwwTemp = new WWW( m_strURL, m_wwwForm.data, hsHeader);
				} else {
					m_wwwTemp = new WWW( m_strURL, m_wwwForm );
				}
			}

			if( m_wwwForm != null )
			{
				m_stPacketInfo.iSend = m_wwwForm.data.Length;
			}

			//処理開始

			fWaitSec_TimeOut = 0.0f;
			fWaitSec_Total = 0.0f;
			do
			{
				//Indicator表示を有効化
				Network_Manager.GetInst().AddDrawIndicatorFrame();

				yield return true;

				// Stall time only grows while progress is unchanged. Any change resets it, so the
				// limit applies to inactivity, not total duration.
				if( m_wwwTemp.progress == m_fProgressPercent )
				{
					fWaitSec_TimeOut += System_TimeManager.GetDeltaTime();
				}
				else
				{
					fWaitSec_TimeOut = 0.0f;
				}

				fWaitSec_Total += System_TimeManager.GetDeltaTime();
				m_fProgressPercent = m_wwwTemp.progress;

				//タイムアウトまたはキャンセルの判定
				if( NetworkDefine.fTimeoutLimit <= fWaitSec_TimeOut || m_bRequest_Cancel )
				{
					m_wwwTemp.Dispose();
					Network_Manager.GetInst().DispErrorPopup();
					break;
				}
			//WWWが終了条件に達した時の処理に分岐
			} while ( m_wwwTemp.isDone == false );

			//通信エラーならば、WWW破棄して抜ける
			//主要ではない特定条件のエラーコード
			if( IsError() )
			{
				m_wwwTemp.Dispose();
				break;
			}

			//1:通信エラー
			//2:HTTP400エラー
			if( null != m_wwwTemp.error )
			{
				string strMessage = string.Empty + GetNetworkText( eText_Network.eError_UnityWWW ) + "\n";

				Network_Manager.GetInst().SetRecentError( ENetworkError.eOffline , strMessage , string.Empty , string.Empty );

				//エラー時にエラーポップを表示するか否かはIsIgnoreErrorでresurt.data.resultを参照してチェックする
				m_wwwTemp.Dispose();
				break;
			}

			//送信が成功する成功しないに関わらず成功結果を判別して、主要エラー判定へ引き継いで終了
			//通信終了直後であれば必要イベント判定を実行
			Receive( m_wwwTemp );

			//エラーがあればリトライ可能かどうか孔歩
			if( false == IsError() )
			{
				m_wwwTemp.Dispose();
				break;
			}
			else
			{
				m_wwwTemp.Dispose();
				// With sc_iRetry_OKCount at 0, this makes iRestCount -1, and the loop condition
				// then ends after one attempt.
				iRestCount--;
			}

		// リトライ残回数は0以上で再接続をする
		} while( 0 <= iRestCount );

		if( IsError() )
		{
			//タイトル戻し系の通信処理停止
			if( Network_Manager.GetInst().IsTitleBackError( Network_Manager.GetInst().GetRecentErrorKind() ) )
			{
				//パーシング処理終了
				yield break;
			}

			//エラーポップアップ作成
			if(    null != m_goDelegateObject_Error	)
			{
				// The target receives this message object as its argument.
				m_goDelegateObject_Error.SendMessage( m_strDelegateMethod_Error		,	this );
			}
		}
		else
		{
			//通常処理終了
			if(    null != m_goDelegateObject_Success	)
			{
				m_goDelegateObject_Success.SendMessage( m_strDelegateMethod_Success		,	this );
			}
		}

		//パーシング処理終了
	}

	/// <summary>
	/// Dropping both targets means no SendMessage callback is made after this.
	/// </summary>
	public	void	OnDestroy()
	{
		m_goDelegateObject_Success	=	null;
		m_goDelegateObject_Error	=	null;
	}

	//通信情報のゲッター. メソッド名かぶらない様に注意
	public	ENetworkType	GetNetworkType()	{  return m_eNetworkType;  }

	//通信用データ情報(送信バイトと受信バイト)
	public	stPacketInfo	GetPacketInfo()		{  return m_stPacketInfo;  }

	private	void	DebugPrint_Error( string strMessage )
	{
	}

	private	void	DebugPrint_Normal( string strMessage )
	{
	}

	//SystemTextを参照しての文書作成
	protected	string	GetNetworkText( eText_Network eLabel )
	{
		return string.Empty + System_TextManager.GetInst().GetText( ePAF_TextData.eNetwork , ( int )eLabel );
	}

	/// <summary> MD5暗号化するメソッド </summary>
	public string MD5Convert( string strInput )
	{
		System.Security.Cryptography.MD5CryptoServiceProvider md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
		byte[] bs = System.Text.Encoding.UTF8.GetBytes( strInput );
		bs = md5.ComputeHash( bs );
		md5.Clear();
		System.Text.StringBuilder builder = new System.Text.StringBuilder();
		foreach( byte item in bs )
		{
			// Two lowercase hex digits per byte, giving a 32-character string for the 16-byte MD5
			// digest.
			builder.Append( item.ToString( "x2" ) );
		}
		return builder.ToString();
	}
}
