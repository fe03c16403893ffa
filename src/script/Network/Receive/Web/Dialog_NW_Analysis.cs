//*************************************************************************************
//
//APIのDIALOG( 通知ダイアログの配列 )の解析
//
//  ライブ終了・ガチャ・課金・シリアルコード・ホーム情報等のAPIが返すDIALOGを
//  ThemeItemDataの配列にする( 表示はDialogWindowManager )
//  並びは login_bonus_check の DIALOG_LIST と同じ
//
//*************************************************************************************

public class Dialog_NW_Analysis
{
	static Dialog_NW_Analysis g_srcInst = null;

	public static Dialog_NW_Analysis GetInst()
	{
		if( g_srcInst == null )
		{
			g_srcInst = new Dialog_NW_Analysis();
		}
		return g_srcInst;
	}

	//DIALOGの解析( 配列でなければ1件として読む、無ければnull )
	public ThemeItemData[] AnalysisDialog( JSONObject jsonDialog )
	{
		if( Util_JSON.IsNull( jsonDialog ) )
		{
			return null;
		}

		if( jsonDialog.type != JSONObject.Type.ARRAY )
		{
			return new ThemeItemData[]{ AnalysisDialogItem( jsonDialog ) };
		}

		ThemeItemData[] dialogList = new ThemeItemData[jsonDialog.Count];
		for( int i = 0 ; i < dialogList.Length ; i++ )
		{
			dialogList[i] = AnalysisDialogItem( jsonDialog[i] );
		}
		return dialogList;
	}

	//ダイアログ1件の解析
	private ThemeItemData AnalysisDialogItem( JSONObject jsonItem )
	{
		ThemeItemData item = new ThemeItemData();

		item.title		= Util_JSON.GetString( jsonItem , "TITLE" );
		item.text		= Util_JSON.GetString( jsonItem , "MESSAGE" );
		item.type		= (E_ITEMTYPE)Util_JSON.GetNumber( jsonItem , "TYPE" );
		item.badgeType	= (E_BADGETYPE)Util_JSON.GetNumber( jsonItem , "SUBTYPE" );
		item.get_id		= Util_JSON.GetNumber( jsonItem , "GET_ID" );
		item.sub_id		= Util_JSON.GetNumber( jsonItem , "SUB_ID" );

		switch( item.type )
		{
		//報酬( アイテム・キャラ )
		case E_ITEMTYPE.e_MISSON:
		case E_ITEMTYPE.e_ITEM:
		case E_ITEMTYPE.e_CHARA:
		case E_ITEMTYPE.e_PHOTO:
		case E_ITEMTYPE.e_BACKGROUND:
			{
				JSONObject jsonInfo = jsonItem.GetField( "ITEM_INFO" );
				if( Util_JSON.IsNull( jsonInfo ) )
				{
					break;
				}
				item.presentData.ItemId1		= Util_JSON.GetNumber( jsonInfo , "ITEM_ID1" );
				item.presentData.ItemId2		= Util_JSON.GetNumber( jsonInfo , "ITEM_ID2" );
				item.presentData.ItemId3		= Util_JSON.GetNumber( jsonInfo , "ITEM_ID3" );
				item.presentData.ItemType		= Util_JSON.GetNumber( jsonInfo , "ITEM_TYPE" );
				item.presentData.Count			= Util_JSON.GetNumber( jsonInfo , "ITEM_COUNT" );
				item.presentData.ImageFlag		= Util_JSON.GetNumber( jsonInfo , "ITEM_IMAGE_FLG" );
				item.presentData.ItemImagePath	= Util_JSON.GetString( jsonInfo , "ITEM_IMAGE_PATH" );
				item.presentData.Param.rarity	= Util_JSON.GetNumber( jsonInfo , "ITEM_RARITY" );
				item.presentData.Param.attr		= Util_JSON.GetNumber( jsonInfo , "ITEM_ATTRIBUTE" );
			}
			break;

		//バッジ
		case E_ITEMTYPE.e_BADGE:
			{
				JSONObject jsonInfo = jsonItem.GetField( "BADGE_INFO" );
				if( Util_JSON.IsNull( jsonInfo ) )
				{
					break;
				}
				item.badgeData.category01	= Util_JSON.GetNumber( jsonInfo , "CATEGORY1_1" );
				item.badgeData.category02	= Util_JSON.GetNumber( jsonInfo , "CATEGORY1_2" );
				item.badgeData.category03	= Util_JSON.GetNumber( jsonInfo , "CATEGORY1_3" );
				item.badgeData.category01Ch	= Util_JSON.GetNumber( jsonInfo , "CATEGORY2_1" );
				item.badgeData.category02Ch	= Util_JSON.GetNumber( jsonInfo , "CATEGORY2_2" );
				item.badgeData.category03Ch	= Util_JSON.GetNumber( jsonInfo , "CATEGORY2_3" );
				item.badgeData.seqId		= Util_JSON.GetNumber( jsonInfo , "SEQ_ID1" );
				item.badgeData.seqIdCh		= Util_JSON.GetNumber( jsonInfo , "SEQ_ID2" );
				item.badgeData.name			= Util_JSON.GetString( jsonInfo , "NAME1" );
				item.badgeData.nameCh		= Util_JSON.GetString( jsonInfo , "NAME2" );
			}
			break;

		//サーバーメッセージ・特殊レッスンは本文だけ
		default:
			break;
		}

		return item;
	}
}
