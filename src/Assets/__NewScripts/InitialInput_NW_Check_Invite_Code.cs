/*
 * Sends an invite code to the check_invite_code API and keeps the IS_ERROR value from the reply;
 * SetParams has to be called first, because SetFormParam reads m_CheckCode to build the request.
 */
using UnityEngine;




public class InitialInput_NW_Check_Invite_Code : Network_NW_Base {
	private string m_CheckCode;
	/// <summary>
	/// Starts at -1, so IsErrorInviteCode reports an error until a reply sets it to exactly 0; an
	/// error status returns before parsing and keeps -1.
	/// </summary>
	private int m_isError = -1;

	//コードIDを設定
	public void SetParams( string code )
	{
		m_CheckCode = code;
	}
	
	public bool IsErrorInviteCode()
	{
		return (m_isError != 0);
	}
	
	
	
	
	
	protected override void InitNetwork() {
		SetApiName( "check_invite_code" );
	}
	
	protected override void SetFormParam() {
		DebugPrint_Normal( "InitialInput_NW_Check_Invite_Code : START" + m_CheckCode.ToString() );
		AddField( "api_ver", "" + GameDefine.sc_iAPIVersion );	//	api ios version
		AddField( "page", "user" );
		AddField( "func", "check_invite_code" );
		AddField( "invite_code", m_CheckCode );
		AddField( "platform", GameDefine.GetPlatForm());
	}
	
	protected override void Analysis( stReceivedApiData stData ) {
		if( IsApiStatusError ( stData.iApiStatus ) ) {
			return;
		}
		
		SetMainJsonObj( stData.jsonApiData );
		
		m_isError = GetInt( "IS_ERROR" );
	}
}
