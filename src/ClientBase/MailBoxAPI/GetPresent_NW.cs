/*
 * Sends the mail page's mail_admin_present request for the mail id that MailBox_NW_Manager
 * currently holds. It then copies ITEM_TYPE, both item ids, ITEM_COUNT, RESULT and EXT_1 from the
 * reply into a new ITEM_DATA passed to SetPresentData.
 */
using UnityEngine;

public class GetPresent_NW : Network_NW_Base
{
	private bool					m_bFallChara			= false;		//!< キャラ上限により取得できなかったキャラがあるかどうかフラグ格納
	private bool					m_bFallHeart			= false;		//!< 最大ハートに達していたかどうか

	public bool IsFallChara()
	{
		return m_bFallChara;
	}
	public bool IsFallHeart()
	{
		return m_bFallHeart;
	}

	protected override void InitNetwork() {}

	protected override void SetFormParam()
	{
		DebugPrint_Normal( "GetPresent_NW : START" );
		base.AddField( "api_ver", "" + GameDefine.sc_iAPIVersion );
		base.AddField( "page", "mail" );
		base.AddField( "func", "mail_admin_present" );
		base.AddField( "aol_id", GameStateManager.GetAolId() );
		base.AddField( "mail_id", MailBox_NW_Manager.GetInst().GetMailId() );
	}

	protected override void Analysis( stReceivedApiData stData )
	{
		// 親のjsonObjectをセット
		SetMainJsonObj( stData.jsonApiData );
	
		ITEM_DATA setData		= new ITEM_DATA();

		// Fields are read from the reply root, since SetMainJsonObj just above made it the object
		// these getters read.
		setData.ItemType		= GetInt( "ITEM_TYPE" );
		setData.ItemId1			= GetInt( "ITEM_ID1" );
		setData.ItemId2			= GetInt( "ITEM_ID2" );
		setData.Count			= GetInt( "ITEM_COUNT" );
		setData.Result			= GetInt( "RESULT" );
		setData.Ext_01			= GetString( "EXT_1" );

		MailBox_NW_Manager.GetInst().SetPresentData( setData );
	}
		
}
