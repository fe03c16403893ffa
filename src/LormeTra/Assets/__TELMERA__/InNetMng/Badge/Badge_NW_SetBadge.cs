/*
 * バッジ変更
 */
public class Badge_NW_SetBadge : Network_NW_Base
{
	/// <summary>
	/// Filled by SetBadgeIds, which must run before the form is built, since SetFormParam reads
	/// these fields.
	/// </summary>
	private string m_badge1;
	private string m_badge2;
	private string m_badge3;

	//----------------------
	// 通信時の挙動(派生先でオーバーライドして変更)
	//----------------------
	protected override void InitNetwork()
	{
		SetApiName( "badge_change" );
	}

	//----------------------
	// FormにJsonで投げる情報の設定
	//----------------------
	protected override void SetFormParam()
	{
		// Concatenating with an empty string turns the numeric version into the text the form
		// field takes.
		AddField( "api_ver", GameDefine.sc_iAPIVersion + "" );		// バージョン
		AddField( "page", "badge");	// API従来の分類
		AddField( "func", "badge_change" );			// API従来の分類
		AddField( "aol_id", GameStateManager.GetAolId());			// ユーザーID
		AddField( "platform", GameDefine.GetPlatForm());			// プラットフォーム
		AddField( "badge1", m_badge1 );
		AddField( "badge2", m_badge2 );
		AddField( "badge3", m_badge3 );

	}

	// API解析、通信成功時処理
	protected override void Analysis( stReceivedApiData stData )
	{
		// Only the status is checked; a successful change stores no data.
		if ( IsApiStatusError( stData.iApiStatus) )
		{
			return;
		}
	}

	public void SetBadgeIds(string badge1, string badge2, string badge3)
	{
		m_badge1 = badge1;
		m_badge2 = badge2;
		m_badge3 = badge3;
	}
}
