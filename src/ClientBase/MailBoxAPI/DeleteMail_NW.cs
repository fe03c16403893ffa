/*
 * @brief メールの削除
 */

using UnityEngine;

/// <summary>
/// Sends mail_admin_delete for the single mail id that MailBox_NW_Manager holds when the form is
/// built. Analysis sets the reply as the main JSON object and stores nothing from it, whether LIST
/// is present or not.
/// </summary>
public class DeleteMail_NW : Network_NW_Base
{
	protected override void InitNetwork() {}

	protected override void SetFormParam()
	{
		DebugPrint_Normal( "GetPresent_NW : START" );
		base.AddField( "api_ver", "" + GameDefine.sc_iAPIVersion );
		base.AddField( "page", "mail" );
		base.AddField( "func", "mail_admin_delete" );
		base.AddField( "aol_id", GameStateManager.GetAolId() );
		base.AddField( "mail_id", MailBox_NW_Manager.GetInst().GetMailId() );
	}

	protected override void Analysis( stReceivedApiData stData )
	{
		// 親のjsonObjectをセット
		SetMainJsonObj( stData.jsonApiData );

        JSONObject jsonMail = stData.jsonApiData.GetField("LIST");

		if( jsonMail == null ){
			return;
		}
	}
		
}
