/*
 * Asks the version check API for its settings by posting the API version, page, function and
 * platform, then reads DISABLE_CODE_INPUT from the reply; IsDispCode is true only when that value
 * came back as 0.
 */
using UnityEngine;



public class InitialInput_NW_CheckCodeDisp : Network_NW_Base {
	/// <summary>
	/// Starts at -1, so IsDispCode stays false until a reply without an error status stores the
	/// server value; an error status leaves -1 in place.
	/// </summary>
	private int m_Disable_Code_Input 	= -1;


	public bool IsDispCode()
	{
		return (m_Disable_Code_Input == 0);
	}


	protected override void InitNetwork() {
		SetApiName( "version_check" );
	}
	
	protected override void SetFormParam() {
		AddField( "api_ver", "" + GameDefine.sc_iAPIVersion );		//	api ios version
		AddField( "page", "version" );
		AddField( "func", "version_check" );
		AddField( "platform", GameDefine.GetPlatForm());
	}
	
	protected override void Analysis( stReceivedApiData stData ) {
		if( IsApiStatusError ( stData.iApiStatus ) ) {
			return;
		}
		
		SetMainJsonObj( stData.jsonApiData );
		
		m_Disable_Code_Input = GetInt( "DISABLE_CODE_INPUT" );
	}
}
