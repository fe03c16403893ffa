/*
 * Sends the mail page's mail_admin_present_all request and totals the items in its reply.
 * SetFormParam takes the page, filter and sort from MailBox_NW_Manager. Analysis reads two failure
 * flags from the reply root and copies each LIST entry into an ITEM_DATA. It then sums the
 * successful entries by type and passes the sums and a text of named items back through
 * SetPresentAllNum. IsFallChara and IsFallHeart report the flags only after Analysis has run.
 */
using UnityEngine;
using System.Collections.Generic;

public class GetPresentAll_NW : Network_NW_Base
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
		base.AddField( "func", "mail_admin_present_all" );
		base.AddField( "aol_id", GameStateManager.GetAolId() );
		base.AddField( "page_id", MailBox_NW_Manager.GetInst().GetMailPage() );
		base.AddField( "mail_type", MailBox_NW_Manager.GetInst().GetFilterType() );
		// filter and sort are sent one above the manager's indexes, so filter type 0 goes out as
		// 1, while mail_type carries the same filter value unchanged.
		base.AddField( "filter", MailBox_NW_Manager.GetInst().GetFilterType() + 1 );
		base.AddField( "sort", MailBox_NW_Manager.GetInst().GetSortType() + 1 );
	}

	protected override void Analysis( stReceivedApiData stData )
	{
		// 親のjsonObjectをセット
		SetMainJsonObj( stData.jsonApiData );
        JSONObject jsonMail = stData.jsonApiData.GetField("LIST");

		// Without LIST the method returns before setting the flags or calling SetPresentAllNum, so
		// the manager keeps whatever totals it held before.
		if( jsonMail == null ){
			return;
		}
		// キャラ上限により取得できなかったキャラがあるかどうかフラグ格納
		m_bFallChara					= GetInt( "FAIL_CHARA" ) == 1;
		// キャラクター保持上限によりハート付与に失敗している場合
		m_bFallHeart                    = GetInt( "FAIL_CONSUME" ) == 1;

		// COUNT, not the length of LIST, sets how many entries are read, so LIST must hold at
		// least COUNT entries.
		int iNum						= GetInt( "COUNT" );
		ITEM_DATA[] items				= new ITEM_DATA[iNum];
		for(int i = 0; i < iNum; i++ )
		{
			ITEM_DATA setData			= new ITEM_DATA();
			// Each entry becomes the object GetInt and GetString read, so the item fields come
			// from that entry rather than from the reply root.
			SetMainJsonObj( jsonMail[i] );

			setData.ItemType			= GetInt( "ITEM_TYPE" );
			setData.ItemId1				= GetInt( "ITEM_ID1" );
			setData.ItemId2				= GetInt( "ITEM_ID2" );
			setData.ItemName			= GetString( "ITEM_NAME" );
			setData.Count				= GetInt( "ITEM_COUNT" );
			setData.Result				= GetInt( "RESULT" );
			items[i]					= setData;
		}
		int dissolvingNum = 0;	// 溶化値
		int xiStoneNum = 0;		// ハートの欠片
		int AMEStoneNum = 0;
		int heartNum = 0;		// ハート
		int itemNum = 0;		// その他アイテム
		int fruitNum = 0;		// 1000キャラかけら
		System.Collections.Generic.List<int> itemNums = new List<int>();
		System.Collections.Generic.List<string> itemNames = new List<string>();
		bool bIsNewItemName = true;
		string strItemCountText = string.Empty;

		for( int i = 0 ; i < iNum ; i ++ )
		{
			// Only RESULT 1 adds to the totals. RESULT 2 and 3 set the failure flags even when the
			// root flags were 0, and other values are ignored.
			if( items[i].Result == 1 )
			{	//成功
				if( items[i].ItemType == 1 )
				{	//巻物


					if(items[i].ItemId1 == 2)
					{	//AMEキャラ
						AMEStoneNum			+= items[i].Count;
					}
					else if(items[i].ItemId1 == 3)
					{	//ハート
						heartNum			+= items[i].Count;
					}
					else if(items[i].ItemId1 == 1 || items[i].ItemId1 == 60 )
					{	//溶化値
						xiStoneNum			+= items[i].Count;
					}
					else if(items[i].ItemId1 == 50  )
					{	// 1000キャラかけら
						fruitNum			+= items[i].Count;
					}
					else if( !string.IsNullOrEmpty( items[i].ItemName ) )
					{
						bIsNewItemName								= true;
						// Names are matched by exact text. Two successful entries named X with
						// counts 2 and 3 give one list slot holding 5, written below as "X5個".
						for( int j = 0 ; j < itemNames.Count ; j ++ )
						{
							if( items[i].ItemName == itemNames[ j ] )
							{
								itemNums[ j ]							+= items[i].Count;
								bIsNewItemName							= false;
							}
						}

						if( bIsNewItemName )
						{
							itemNames.Add( items[i].ItemName );
							itemNums.Add( items[i].Count );
						}
					}
					else if( items[i].ItemId1 >= 100 )
					{
						dissolvingNum		+= items[i].Count;	// キャラを出した場合の変換値
					}
				}
				else
				{	//キャラ巻物
					itemNum				+= items[i].Count;
				}
			}
			else if( items[i].Result == 2 )
			{
				m_bFallHeart	= true;
			}
			else if( items[i].Result == 3 )
			{
				m_bFallChara	= true;
			}
		}

		for( int i = 0 ; i < itemNames.Count ; i ++ )
		{
			strItemCountText	+= ( itemNames[ i ] + itemNums[ i ] + "個\n" );
		}
		MailBox_NW_Manager.GetInst().SetPresentAllNum( itemNum, dissolvingNum, heartNum, AMEStoneNum, xiStoneNum, fruitNum, strItemCountText );
	}

}
