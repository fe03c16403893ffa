/*
 * Sends the mail page's mail_admin_all_delete request with the API version and aol id. It then
 * reads COUNT from the reply root and stores it in MailBox_NW_Manager through SetDeleteMailCount.
 */
using UnityEngine;

public class DeleteAllMail_NW : Network_NW_Base
{
	public	int		deleteCount;

	protected override void InitNetwork() {}

	protected override void SetFormParam()
	{
		DebugPrint_Normal( "DeleteAllMail_NW : START" );
		base.AddField( "api_ver", "" + GameDefine.sc_iAPIVersion );
		base.AddField( "page", "mail" );
		base.AddField( "func", "mail_admin_all_delete" );
		base.AddField( "aol_id", GameStateManager.GetAolId() );
	}

	protected override void Analysis( stReceivedApiData stData )
	{
		// 親のjsonObjectをセット
		SetMainJsonObj( stData.jsonApiData );
		// 削除したメール数
		int			iNowEventId			= 0;
		iNowEventId						= GetInt( "COUNT" );

		// データ登録
		MailBox_NW_Manager.GetInst().SetDeleteMailCount( iNowEventId );
	}
		
}
