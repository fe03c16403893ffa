using UnityEngine;

public class GetMailData_NW : Network_NW_Base
{
	public PointBonusClass m_pointBonus = new PointBonusClass();

	protected override void InitNetwork() {}

	protected override void SetFormParam()
	{
		DebugPrint_Normal( "GetMailData_NW : START" );
		base.AddField( "api_ver", "" + GameDefine.sc_iAPIVersion );
		base.AddField( "page", "mail" );
		base.AddField( "func", "mail_admin_receive" );
		base.AddField( "aol_id", GameStateManager.GetAolId() );
		base.AddField( "page_id", MailBox_NW_Manager.GetInst().GetMailPage() );
		base.AddField( "filter", MailBox_NW_Manager.GetInst().GetFilterType() );
		base.AddField( "sort", MailBox_NW_Manager.GetInst().GetSortType() );
	}

	protected override void Analysis( stReceivedApiData stData )
	{
		// 親のjsonObjectをセット
		SetMainJsonObj( stData.jsonApiData );
        // Without LIST nothing is stored, so the manager keeps its previous mail list and page
        // count.
        JSONObject jsonMail = stData.jsonApiData.GetField("LIST");

		if( jsonMail == null ){
			return;
		}

		//リストデータの個数を取得
		int iMaxPageNum						= GetInt( "TOTAL_INDEX" );
		// COUNT sizes the array and drives the loop, so LIST must hold at least COUNT entries.
		int iMailNum						= GetInt("COUNT");
		MailItemData[] mailDatas			= new MailItemData[iMailNum];
		for(int i = 0; i < iMailNum; i++ )
		{
			MailItemData							setData	= new MailItemData();

			// Points the Get* readers at entry i. After the loop they still point at the last
			// entry, which is why TOTAL_INDEX is read before the loop.
			SetMainJsonObj(jsonMail[i]);
			setData.id							= GetInt("MAIL_ID");
			setData.type						= GetInt("MAIL_TYPE");
			setData.timeData					= GetString("CREATE_DATE");
			// Turns a date such as "yyyy-mm-dd" into "yyyy/mm/dd".
			setData.timeData					= setData.timeData.Replace( "-" , "/" );	//文字列を変換（-から/へ）
			// A READ_FLAG of 0 or below marks the mail as unread.
			setData.isNew						= GetInt( "READ_FLAG" ) <= 0;		// 未読 / 既読
			setData.title						= GetString("TITLE");
			setData.saveLimit					= GetInt("EXPIRE_DATE");
			setData.text						= GetString("MESSAGE");
			setData.read						= GetBool("LOCKED");
			setData.imageFlag					= GetInt("IMAGE_FLG");
			setData.presentId					= GetInt("ITEM_ID1");
			setData.presentId2					= GetInt("ITEM_ID2");
			setData.presentId3					= GetInt("ITEM_ID3");

			setData.presentType					= GetInt("ITEM_TYPE");						// アイテム種類追加
			setData.presentName					= GetString("ITEM_NAME");					// アイテム名
			setData.presentImagePath			= GetString( "IMAGE_PATH" );
			setData.presentCount				= GetInt("ITEM_COUNT");
			setData.getFlag						= GetInt("GET_FLAG");
			setData.remainData					= GetInt("REMAIN_TIME");
			setData.presentRare					= GetInt( "ITEM_RARITY" );
			setData.presentAttr					= GetInt( "ITEM_ATTRIBUTE" );
			setData.PRIDELORFlag					= GetInt( "AKB_FLG" ) == 1 ? true : false;
			setData.ALBETORFlag					= GetInt( "SKE_FLG" ) == 1 ? true : false;
			setData.TELREVIOFlag					= GetInt( "NMB_FLG" ) == 1 ? true : false;
			setData.TELNORAFlag					= GetInt( "HKT_FLG" ) == 1 ? true : false;

			string		strText					= setData.text;
			// Each <br> in MESSAGE becomes a line break for display.
			setData.text						= strText.Replace( "<br>" , "\n" );
			
			mailDatas[i]						= setData;
		}

		// データ登録
		MailBox_NW_Manager.GetInst().SetMailList( mailDatas );
		MailBox_NW_Manager.GetInst().SetPageMaxNum( iMaxPageNum );
	}

	/// <summary>
	/// Point bonus data in the reply is handled here, apart from the mail list.
	/// </summary>
	protected override void AnalysisResPlugin( JSONObject stJsonObject )
	{
		m_pointBonus.AnalysisPointBonus( stJsonObject );
	}
}
