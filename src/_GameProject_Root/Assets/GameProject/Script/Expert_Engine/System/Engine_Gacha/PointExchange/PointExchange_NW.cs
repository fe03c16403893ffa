/*
 * Handles the requests and replies for the point-exchange server calls: trade classes, items per
 * trade, members per trade, the exchange itself, and the user's point list. Each class follows the
 * Network_NW_Base pattern: InitNetwork names the API, SetFormParam builds the form, and Analysis
 * parses the reply into public members. Analysis returns early on an error status and leaves
 * earlier results in place; these stay null if no reply has succeeded. Callers must set m_tradeId
 * and m_tradeItemId before sending, because SetFormParam reads them at that point.
 */
using UnityEngine;
using LitJson;
using CommonCalc;

//ポイント交換NW
public class PointExchange_NW_PointTradeClassList : Network_NW_Base
{
	public PointTradeCategory[] m_pointTradeList { get; private set; }
	public int 		m_haveNum			{ get; private set; }
	
	public PointExchange_NW_PointTradeClassList()
	{
	}
	
	protected override void InitNetwork()
	{
		SetApiName( "point_trade_class_list" );
	}

	protected override void SetFormParam()
	{
		DebugPrint_Normal( "PointExchange_NW_PointTradeClassList : START" );
		AddField( "api_ver",	""+GameDefine.sc_iAPIVersion,	false );
		AddField( "page",		"trade",						false );
		AddField( "func",		"point_trade_class_list",		false );
		AddField( "platform",	GameDefine.GetPlatForm()					);
		AddField( "aol_id",		GameStateManager.GetAolId()					);
	}

	protected override void Analysis( stReceivedApiData stData )
	{
		if(IsApiStatusError(stData.iApiStatus) == true)
		{
			return;
		}

		SetMainJsonObj(stData.jsonApiData);

		// Top-level fields are read before the loop, because SetMainJsonObj then repoints the
		// reader at each list element.
		m_haveNum		= GetInt	( "TICKET_COUNT" );

		JSONObject getTradeList = stData.jsonApiData.GetField("LIST");
		if(Util_JSON.IsNull(getTradeList) == false)
		{
			// An absent LIST gives an empty array, so once a reply has succeeded, callers can
			// iterate without a null check.
			m_pointTradeList = new PointTradeCategory[getTradeList.Count];
			for (int cnt = 0; cnt < getTradeList.Count; cnt++)
			{
				SetMainJsonObj(getTradeList[cnt]);
				
				m_pointTradeList[cnt].tradeId		= GetInt( "TRADE_ID" );
				m_pointTradeList[cnt].tradeClass	= GetInt( "TRADE_CLASS_TYPE" );
				// OBJECT_TYPE is cast straight to TradeType, so server values with no enum name
				// pass through as unnamed enum values.
				m_pointTradeList[cnt].tradeType		= (View_PointExchangeTop.TradeType)GetInt( "OBJECT_TYPE" );
			}
		}
		else
		{
			m_pointTradeList = new PointTradeCategory[0];
		}
	}
}

//ポイント交換NW
public class PointExchange_NW_PointTradeList : Network_NW_Base
{
	public SAnnounceInfo		m_banner;												//  広告配信情報
	public PointTradeItem[] 	m_pointTradeItemList 	{ get; private set; }
	public int 					m_tradeId;
	
	public PointExchange_NW_PointTradeList()
	{
	}
	
	protected override void InitNetwork()
	{
		SetApiName( "point_trade_item_list" );
	}

	protected override void SetFormParam()
	{
		DebugPrint_Normal( "PointExchange_NW_PointTradeList : START" );
		AddField( "api_ver",	""+GameDefine.sc_iAPIVersion,	false );
		AddField( "page",		"trade",						false );
		AddField( "func",		"point_trade_item_list",		false );
		AddField( "platform",	GameDefine.GetPlatForm()					);
		AddField( "aol_id",		GameStateManager.GetAolId()					);
		AddField( "trade_id",	m_tradeId									);
	}

	protected override void Analysis( stReceivedApiData stData )
	{
		if(IsApiStatusError(stData.iApiStatus) == true)
		{
			return;
		}

		SetMainJsonObj(stData.jsonApiData);

		// Banner paths are read from the top level before the list loop switches the reader.
		m_banner.m_imagePass	= GetString("IMAGE_PATH");
		m_banner.m_linkPass		= GetString("SCENE_PATH");

		JSONObject getTradeList = stData.jsonApiData.GetField("LIST");
		if(Util_JSON.IsNull(getTradeList) == false)
		{
			m_pointTradeItemList = new PointTradeItem[getTradeList.Count];
			for (int cnt = 0; cnt < getTradeList.Count; cnt++)
			{
				SetMainJsonObj(getTradeList[cnt]);

				// Each entry fills both the generic item fields and a character parameter set.
				// ITEM_ID1 to ITEM_ID3 feed ItemId1 to ItemId3 and also Param id, kind and
				// accessory.
				m_pointTradeItemList[cnt].m_tradeItemId 			= GetInt( "TRADE_ITEM_ID" );
				m_pointTradeItemList[cnt].m_cost 					= GetInt( "TICKET_COST" );
				m_pointTradeItemList[cnt].m_item.ItemId1 			= GetInt( "ITEM_ID1" );
				m_pointTradeItemList[cnt].m_item.ItemId2 			= GetInt( "ITEM_ID2" );
				m_pointTradeItemList[cnt].m_item.ItemId3 			= GetInt( "ITEM_ID3" );
				m_pointTradeItemList[cnt].m_item.ItemType 			= GetInt( "ITEM_TYPE" );
				m_pointTradeItemList[cnt].m_item.ImageFlag 			= GetInt( "ITEM_IMAGE_FLG" );
				m_pointTradeItemList[cnt].m_item.ItemImagePath 		= GetString( "ITEM_IMAGE_PATH" );
				m_pointTradeItemList[cnt].m_item.Count				= GetInt( "ITEM_COUNT" );
				m_pointTradeItemList[cnt].m_item.ItemName			= GetString( "ITEM_NAME" );
				m_pointTradeItemList[cnt].m_item.Param.id 			= GetInt( "ITEM_ID1" );
				m_pointTradeItemList[cnt].m_item.Param.kind 		= GetInt( "ITEM_ID2" );
				m_pointTradeItemList[cnt].m_item.Param.accessory 	= GetInt( "ITEM_ID3" );
				m_pointTradeItemList[cnt].m_item.Param.rarity 		= GetInt( "RARITY" );
				m_pointTradeItemList[cnt].m_item.Param.attr 		= GetInt( "ATTRIBUTE" );
				// These flags are true only when the value is exactly 1.
				m_pointTradeItemList[cnt].m_item.Param.akbFlag 		= GetInt( "AKB_FLG" ) == 1 ? true : false;
				m_pointTradeItemList[cnt].m_item.Param.skeFlag 		= GetInt( "SKE_FLG" ) == 1 ? true : false;
				m_pointTradeItemList[cnt].m_item.Param.nmbFlag 		= GetInt( "NMB_FLG" ) == 1 ? true : false;
				m_pointTradeItemList[cnt].m_item.Param.hktFlag 		= GetInt( "HKT_FLG" ) == 1 ? true : false;
				m_pointTradeItemList[cnt].m_item.Param.perf 		= GetInt( "PERFORMANCE" );
				m_pointTradeItemList[cnt].m_item.Param.ment 		= GetInt( "MENTAL" );
				// Lock and unit state are set to false here regardless of the reply.
				m_pointTradeItemList[cnt].m_item.Param.isLock 		= false;
				m_pointTradeItemList[cnt].m_item.Param.isUnit 		= false;
				m_pointTradeItemList[cnt].m_item.Param.uniqSkilID 	= GetInt( "SKILL_NAME" );
				m_pointTradeItemList[cnt].m_item.Param.skillEffect 	= GetInt( "SKILL_EFFECT" );
				m_pointTradeItemList[cnt].m_item.Param.skillTrigger = GetInt( "SKILL_TRIGGER" );
				m_pointTradeItemList[cnt].m_item.Param.evoNum 		= GetInt( "EVOL_COUNT" );
				m_pointTradeItemList[cnt].m_item.Param.growth_average 	= GetInt( "GROWTH_AVERAGE" );

				// Only ITEM_TYPE 2 gets a display name, looked up in text table 4 by ITEM_ID1. The
				// popup uses the same table for a character's name.
				if( GetInt( "ITEM_TYPE" ) == 2 )
				{
					m_pointTradeItemList[cnt].m_item.Param.name 	= SystemGlobalText.Instance.GetText(4,GetInt("ITEM_ID1"));
				}

				m_pointTradeItemList[cnt].m_photoId 				= GetInt( "PHOTO_ID" );
				m_pointTradeItemList[cnt].m_coler 					= GetInt( "COLOR" );
				m_pointTradeItemList[cnt].m_isNew 					= GetInt( "IS_NEW" );
				m_pointTradeItemList[cnt].m_textDetail 				= GetString( "TEXT_DETAIL" );
			}
		}
		else
		{
			m_pointTradeItemList = new PointTradeItem[0];
		}
	}
}

//ポイント交換NW
public class PointExchange_NW_PointTradeMemberList : Network_NW_Base
{
	public SAnnounceInfo		m_banner;											//  広告配信情報
	public PointMemberData[] 	m_memberList 		{ get; private set; }
	public int 					m_tradeId;
	
	public PointExchange_NW_PointTradeMemberList()
	{
	}
	
	protected override void InitNetwork()
	{
		SetApiName( "point_trade_object_list" );
	}

	protected override void SetFormParam()
	{
		DebugPrint_Normal( "PointExchange_NW_PointTradeMemberList : START" );
		AddField( "api_ver",	""+GameDefine.sc_iAPIVersion,	false );
		AddField( "page",		"trade",						false );
		AddField( "func",		"point_trade_object_list",		false );
		AddField( "platform",	GameDefine.GetPlatForm()					);
		AddField( "aol_id",		GameStateManager.GetAolId()					);
		AddField( "trade_id",	m_tradeId									);
	}

	protected override void Analysis( stReceivedApiData stData )
	{
		if(IsApiStatusError(stData.iApiStatus) == true)
		{
			return;
		}


		SetMainJsonObj(stData.jsonApiData);

		// As in the item list, banner paths are read before the loop repoints the reader.
		m_banner.m_imagePass	= GetString("IMAGE_PATH");
		m_banner.m_linkPass		= GetString("SCENE_PATH");

		JSONObject getTradeList = stData.jsonApiData.GetField("LIST");
		if(Util_JSON.IsNull(getTradeList) == false)
		{
			m_memberList = new PointMemberData[getTradeList.Count];
			for (int cnt = 0; cnt < getTradeList.Count; cnt++)
			{
				SetMainJsonObj(getTradeList[cnt]);

				m_memberList[cnt].m_memberId 			= GetInt( "OBJECT_ID" );
				m_memberList[cnt].m_photoId				= GetInt( "ICON_ID" );
				m_memberList[cnt].m_tradeId 			= GetInt( "TRADE_ID" );
			}
		}
		else
		{
			m_memberList = new PointMemberData[0];
		}
	}
}

//ポイント交換NW
public class PointExchange_NW_PointTrade : Network_NW_Base
{
	public int 					m_result			{ get; private set; }		// 結果
	public int                  m_isNew             { get; private set; }       // NEWフラグ
	public int					m_haveNum			{ get; private set; }
	public stHaveTicketData[] 	m_ticketList		{ get; private set; }

	public int 				m_tradeId;
	public int 				m_tradeItemId;
	
	protected override void InitNetwork()
	{
		SetApiName( "point_trade_exchange" );
	}

	protected override void SetFormParam()
	{
		DebugPrint_Normal( "PointExchange_NW_PointTradeList : START" );
		AddField( "api_ver",		""+GameDefine.sc_iAPIVersion,	false );
		AddField( "page",			"trade",						false );
		AddField( "func",			"point_trade_exchange",			false );
		AddField( "platform",		GameDefine.GetPlatForm()					);
		AddField( "aol_id",			GameStateManager.GetAolId()					);
		AddField( "trade_id",		m_tradeId									);
		AddField( "trade_item_id",	m_tradeItemId								);
	}

	protected override void Analysis( stReceivedApiData stData )
	{
		if(IsApiStatusError(stData.iApiStatus) == true)
		{
			return;
		}

		SetMainJsonObj(stData.jsonApiData);

		// Result, NEW flag and ticket count are read before the currency loop repoints the reader.
		m_result		= GetInt	( "RESULT" );
		m_isNew         = GetInt    ( "IS_NEW" );
		m_haveNum		= GetInt	( "TICKET_COUNT" );

		JSONObject getTicketList = stData.jsonApiData.GetField("CURRENCY_LIST");

		// The list is reset to empty first, so a reply without CURRENCY_LIST never keeps the list
		// from a previous exchange.
		m_ticketList = new stHaveTicketData[0];

		if(Util_JSON.IsNull(getTicketList) == false)
		{
			m_ticketList = new stHaveTicketData[getTicketList.Count];

			for (int cnt = 0; cnt < getTicketList.Count; cnt++)
			{
				SetMainJsonObj(getTicketList[cnt]);

				m_ticketList[cnt].m_currencyId 	= GetInt( "CURRENCY_ID" );
				m_ticketList[cnt].m_haveNum 	= GetInt( "NUM" );
			}
		}
	}
}

//	ポイント詳細情報.
public class PointExchange_NW_UserPointList : Network_NW_Base 
{
	public PointData	PointData;
	
	public PointExchange_NW_UserPointList()
	{
	}
	
	protected override void InitNetwork()
	{
		SetApiName( "user_point_list" );
	}
	
	protected override void SetFormParam()
	{
		DebugPrint_Normal( "pointExchange_NW_UserPointList : START" );
		AddField( "api_ver", 	""+GameDefine.sc_iAPIVersion,					false );
		AddField( "page",		"user",											false );
		AddField( "func",		"user_point_list",								false );
		AddField( "platform",	GameDefine.GetPlatForm() );
		AddField( "aol_id",		GameStateManager.GetAolId() );
	}
	
	protected override void Analysis( stReceivedApiData stData )
	{
		if( IsApiStatusError( stData.iApiStatus ) == true )
		{
			return;
		}
		
		SetMainJsonObj( stData.jsonApiData );

		// A fresh PointData is created for each successful reply, so totals from earlier replies
		// never accumulate. Without LIST, its List stays null and the total stays 0.
		PointData = new PointData();

		JSONObject contentListJson = stData.jsonApiData.GetField( "LIST" );
		if( Util_JSON.IsNull( contentListJson ) == false )
		{
			for( int cnt = 0; cnt < contentListJson.Count; cnt++ )
			{
				SetMainJsonObj( contentListJson[ cnt ] );
				PointData.AddList( GetInt("COUNT"), GetInt("END_TIME") );
			}
		}
	}
}
