/*
 * Sends the gacha menu's and point exchange's server requests through one fixed table of access
 * objects, and hands their results to the UI. A Request method puts its parameters on the matching
 * access object and then calls StartAccess. StartAccess records the kind, sets the inherited
 * access step to eAccess and passes the object to SetAccessDelegate from the base class. The
 * getters later read fields straight from the same objects, so each returns whatever its object
 * holds at that moment. Every eAccessKind value is also used as an index into the table, so the
 * enum and the table must keep the same order.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class GachaMenu_NW_Manager : Network_NW_ManagerBase
{
	/// <summary>
	/// Shared instance used by GetInst. It is set in Awake, is null until some manager has awoken,
	/// and each later Awake overwrites it.
	/// </summary>
	static GachaMenu_NW_Manager g_srcInst = null;
	/// <summary>
	/// One access object per request kind, created with the manager and reused for every request of
	/// that kind. Each object keeps both its request parameters and its latest response. Entry n
	/// must match eAccessKind value n: for example, ePointTrade = 13 reads the fourteenth entry,
	/// PointExchange_NW_PointTrade.
	/// </summary>
	private Network_NW_Base[] m_scrNetworkList = new Network_NW_Base[]
	{
		new GachaMenu_NW_GetTicketItemList(),
		new GachaMenu_NW_ExchangeTicket(),
		new GachaMenu_NW_GetGachaList(),
		new GachaMenu_NW_GetJankenList(),
		new GachaMenu_NW_GetSpecialTicketItemList(),
		new GachaMenu_NW_ExchangeSpecialTicket(),
		new GachaMenu_NW_GetAnnounce(),
		new GachaMenu_NW_BoxSelnezaRemove(),
		new GachaMenu_NW_BoxSelnezaBonusList(),
		new GachaMenu_NW_GetAnnounceList(),
		new PointExchange_NW_PointTradeClassList(),
		new PointExchange_NW_PointTradeList(),
		new PointExchange_NW_PointTradeMemberList(),
		new PointExchange_NW_PointTrade(),
		new PointExchange_NW_UserPointList(),
	};
	/// <summary>
	/// Kind of the access most recently started. Only StartAccess writes it, and nothing here
	/// clears it afterwards.
	/// </summary>
	private GachaMenu_NW_Manager.eAccessKind m_eAccessKind_Now;

	/// <summary>
	/// Every cast in this class indexes the table with one of these values and assumes the entry
	/// there has the matching type. Inserting or reordering a value without doing the same in the
	/// table makes those casts throw InvalidCastException.
	/// </summary>
	public enum eAccessKind
	{
		eGetTicketItemList = 0,
		eExchange = 1,
		eGachaList = 2,
		eJankenList = 3,
		eGetSpecialTicketItemList = 4,
		eSpecialExchange = 5,
		eGetAnnounce = 6,
		eBoxSelnezaRemove = 7,
		eBoxSelnezaBonusList = 8,
		eGetAnnounceList = 9,
		ePointTradeClassList = 10,
		ePointTradeLise = 11,
		ePointTradeMemberList = 12,
		ePointTrade = 13,
		eUserPointList = 14,
	}

    /// <summary>
    /// Unity calls Awake when the component wakes. The manager registers itself as the shared
    /// instance and resets the access step to eInit before any request can start.
    /// </summary>
    public void Awake()
    {
        g_srcInst = this;
        
        this.InitAccess();
    }
    
    /// <summary>
    /// Returns null if no manager has run Awake yet.
    /// </summary>
    public static GachaMenu_NW_Manager GetInst()
    {
        return g_srcInst;
    }

	public stTicketItemInfo[] GetTicketItemList(int GroupID)
	{
		var _scrAccess = (GachaMenu_NW_GetTicketItemList)this.m_scrNetworkList[(int)GachaMenu_NW_Manager.eAccessKind.eGetTicketItemList];

		// GroupID is given to the access object before the list is read, so this getter changes
		// that object's state as well as reading it.
		_scrAccess.SetGroupID(GroupID);

		return _scrAccess.GetTicketItemList();
	}

	public SAnnounceWebViewInfo[] GetAnnounceInfoList()
	{
		var _scrAccess = (GachaMenu_NW_GetAnnounce)this.m_scrNetworkList[(int)GachaMenu_NW_Manager.eAccessKind.eGetAnnounce];
		
		return _scrAccess.GetAnnounceInfo();
	}

	/// <summary>
	/// Reads the flag from the same announce object that GetAnnounceInfoList uses.
	/// </summary>
	public bool GetAnnouceNoticed()
	{
		var _scrAccess = (GachaMenu_NW_GetAnnounce)this.m_scrNetworkList[(int)GachaMenu_NW_Manager.eAccessKind.eGetAnnounce];

		return _scrAccess.m_annouceNoticed;
	}

	public List<stGachaPageInfo> GetSelnezaPageInfoList()
	{
		var _scrAccess = (GachaMenu_NW_GetGachaList)this.m_scrNetworkList[(int)GachaMenu_NW_Manager.eAccessKind.eGachaList];

		return _scrAccess.GetSelnezaPageInfoList();
	}

	//BOXガチャ用チケットコスト取得
	public stSelnezaCostData GetCostWithTicket( int selnezaId )
	{
		// Reads the page list held by the gacha list object, so it reflects the last gacha list
		// access.
		List<stGachaPageInfo> pageInfoList = GetSelnezaPageInfoList();
		// List.Find returns the first page whose m_selnezaId matches.
		stGachaPageInfo pageInfo = pageInfoList.Find(i => i.m_selnezaId == selnezaId);
		// Returns the first cost entry whose primary currency id is 100 or above. GetCostWithStone
		// takes the first entry below 100, so each entry falls on exactly one side: with currency
		// ids 1 and 101, this method returns the 101 entry and the other returns the 1 entry.
		return Array.Find( pageInfo.m_selnezaCost,i =>
			i.m_primaryCurrencyId >= 100);
	}

	/// <summary>
	/// Same lookup as GetCostWithTicket, but it keeps cost entries whose primary currency id is
	/// below 100.
	/// </summary>
	public stSelnezaCostData GetCostWithStone( int selnezaId )
	{
		List<stGachaPageInfo> pageInfoList = GetSelnezaPageInfoList();
		stGachaPageInfo pageInfo = pageInfoList.Find(i => i.m_selnezaId == selnezaId);
		return Array.Find( pageInfo.m_selnezaCost, i => i.m_primaryCurrencyId < 100);
		
	}

	public int GetHaveCurrencyNum( int currencyId )
	{
		var _scrAccess = (GachaMenu_NW_GetGachaList)this.m_scrNetworkList[(int)GachaMenu_NW_Manager.eAccessKind.eGachaList];
		// Held-currency counts come from the gacha list object's last response.
		stHaveTicketData[] ticketData = _scrAccess.m_haveTicketList;

		// An empty list returns 0 without searching.
		if( ticketData.Length <= 0  ) return 0;
		
		// Array.Find returns the first entry whose currency id matches.
		stHaveTicketData data = Array.Find( ticketData, i => i.m_currencyId == currencyId );
		return data.m_haveNum;
	}

	public stSelnezaAddInfo[] GetSelnezaAddInfoList()
	{
		var _scrAccess = (GachaMenu_NW_GetGachaList)this.m_scrNetworkList[(int)GachaMenu_NW_Manager.eAccessKind.eGachaList];
		return _scrAccess.m_addInfo;
	}

	public stJankenPageInfo[] GetJankenPageInfo()
	{
		var _scrAccess = (GachaMenu_NW_GetJankenList)this.m_scrNetworkList[(int)GachaMenu_NW_Manager.eAccessKind.eJankenList];
		return _scrAccess.GetJankenPageInfo();
	}

	public EJoinMemberResult GetTicketJoinResult(GachaPageManager.ETicketType type)
	{
		// Any type other than eNORMAL or eSPECIAL matches neither case and returns eJoinNone
		// without reading either exchange object.
		EJoinMemberResult rVal = EJoinMemberResult.eJoinNone;
		switch( type )
		{
			case( GachaPageManager.ETicketType.eNORMAL ):
				 {
					// A normal exchange reads the eExchange object, and a special exchange reads
					// the eSpecialExchange object.
					var _scrAccess = (GachaMenu_NW_ExchangeTicket)this.m_scrNetworkList[(int)GachaMenu_NW_Manager.eAccessKind.eExchange];
					rVal = _scrAccess.GetJoinResult();
				}
				break;
			case( GachaPageManager.ETicketType.eSPECIAL ):
				{
					var _scrAccess = (GachaMenu_NW_ExchangeSpecialTicket)this.m_scrNetworkList[(int)GachaMenu_NW_Manager.eAccessKind.eSpecialExchange];
					rVal = _scrAccess.GetJoinResult();
				}
				break;
		}

		return rVal;
	}

	public string GetTicketBannerURL()
	{
		var _scrAccess = (GachaMenu_NW_GetTicketItemList)this.m_scrNetworkList[(int)GachaMenu_NW_Manager.eAccessKind.eGetTicketItemList];

		return _scrAccess.GetTicketBannerURL();
	}

	public int GetSpecialTicketPageNum()
	{
		var _scrAccess = (GachaMenu_NW_GetSpecialTicketItemList)this.m_scrNetworkList[(int)GachaMenu_NW_Manager.eAccessKind.eGetSpecialTicketItemList];

		return _scrAccess.GetSpecialTicketPageNum();
	}

	public stTicketPageInfo GetSpecialTicketPage(int id)
	{
		var _scrAccess = (GachaMenu_NW_GetSpecialTicketItemList)this.m_scrNetworkList[(int)GachaMenu_NW_Manager.eAccessKind.eGetSpecialTicketItemList];

		return _scrAccess.GetSpecialTicketPage(id);
	}

	public string GetSpecialTicketBannerURL(int id = 0 )
	{
		var _scrAccess = (GachaMenu_NW_GetSpecialTicketItemList)this.m_scrNetworkList[(int)GachaMenu_NW_Manager.eAccessKind.eGetSpecialTicketItemList];

		return _scrAccess.GetSpecialTicketBannerURL(id);
	}

	public bool GetTicketIsNew(GachaPageManager.ETicketType type)
	{
		// Any type other than eNORMAL or eSPECIAL returns false without reading either exchange
		// object.
		bool rVal = false;
		switch( type )
		{
			case( GachaPageManager.ETicketType.eNORMAL ):
				{
					var _scrAccess = (GachaMenu_NW_ExchangeTicket)this.m_scrNetworkList[(int)GachaMenu_NW_Manager.eAccessKind.eExchange];
				   rVal = _scrAccess.IsNew();
				}
				break;
			case( GachaPageManager.ETicketType.eSPECIAL ):
				{
					var _scrAccess = (GachaMenu_NW_ExchangeSpecialTicket)this.m_scrNetworkList[(int)GachaMenu_NW_Manager.eAccessKind.eSpecialExchange];
				   rVal = _scrAccess.IsNew();
				}
				break;
		}

		return rVal;
	}

	public NewCharacterInfo GetTicketNewCharacterInfo(GachaPageManager.ETicketType type)
	{
		switch( type )
		{
			case( GachaPageManager.ETicketType.eSPECIAL ):
			{
				var _scrAccess = (GachaMenu_NW_ExchangeSpecialTicket)this.m_scrNetworkList[(int)GachaMenu_NW_Manager.eAccessKind.eSpecialExchange];
				return _scrAccess.GetNewCharacterInfo();
			}
			// Unlike the two methods above, eNORMAL and every other value both fall through to the
			// normal exchange object.
			case( GachaPageManager.ETicketType.eNORMAL ):
			default:
			{
				var _scrAccess = (GachaMenu_NW_ExchangeTicket)this.m_scrNetworkList[(int)GachaMenu_NW_Manager.eAccessKind.eExchange];
				return _scrAccess.GetNewCharacterInfo();
			}
		}
	}

	public bool IsTicketChangeTab()
	{
		var _scrAccess = (GachaMenu_NW_GetTicketItemList)this.m_scrNetworkList[(int)GachaMenu_NW_Manager.eAccessKind.eGetTicketItemList];

		return _scrAccess.IsChangeTab();
	}

	public bool IsSpecialTicketChangeTab()
	{
		var _scrAccess = (GachaMenu_NW_GetSpecialTicketItemList)this.m_scrNetworkList[(int)GachaMenu_NW_Manager.eAccessKind.eGetSpecialTicketItemList];

		return _scrAccess.IsChangeTab();
	}

	public bool IsJankenEnable()
	{
		var _scrAccess = (GachaMenu_NW_GetJankenList)this.m_scrNetworkList[(int)GachaMenu_NW_Manager.eAccessKind.eJankenList];

		return _scrAccess.IsEnable();
		
	}

	public bool IsJankenChangeTab()
	{
		var _scrAccess = (GachaMenu_NW_GetJankenList)this.m_scrNetworkList[(int)GachaMenu_NW_Manager.eAccessKind.eJankenList];

		return _scrAccess.IsChangeTab();
	}

	public bool IsGachaEnable()
	{
		var _scrAccess = (GachaMenu_NW_GetGachaList)this.m_scrNetworkList[(int)GachaMenu_NW_Manager.eAccessKind.eGachaList];

		return _scrAccess.IsEnable();

	}

	/// <summary>
	/// This reads the special ticket item list object, not the eGetTicketItemList object.
	/// </summary>
	public bool IsTicketEnable()
	{
		var _scrAccess = (GachaMenu_NW_GetSpecialTicketItemList)this.m_scrNetworkList[(int)GachaMenu_NW_Manager.eAccessKind.eGetSpecialTicketItemList];

		return _scrAccess.IsEnable();
	}

	public bool IsGachaChangeTab()
	{
		var _scrAccess = (GachaMenu_NW_GetGachaList)this.m_scrNetworkList[(int)GachaMenu_NW_Manager.eAccessKind.eGachaList];

		return _scrAccess.IsChangeTab();
	}

	/// <summary>
	/// GroupID is given to the access object first. id defaults to 0 and is passed through
	/// unchanged.
	/// </summary>
	public stTicketItemInfo[] GetSpecialTicketItemList( int GroupID, int id = 0 )
	{
		var _scrAccess = (GachaMenu_NW_GetSpecialTicketItemList)this.m_scrNetworkList[(int)GachaMenu_NW_Manager.eAccessKind.eGetSpecialTicketItemList];

		_scrAccess.SetGroupID(GroupID);

		return _scrAccess.GetSpecialTicketItemList( id );
	}

	/// <summary>
	/// Reads the count from the special ticket item list object. GetSpecialTicketNumAfter reads the
	/// exchange object instead.
	/// </summary>
	public int GetSpecialTicketNum(int id)
	{
		var _scrAccess = (GachaMenu_NW_GetSpecialTicketItemList)this.m_scrNetworkList[(int)GachaMenu_NW_Manager.eAccessKind.eGetSpecialTicketItemList];

		return _scrAccess.GetSpecialTicketNum( id );		
	}

	public int GetCurrencyID( int id )
	{
		var _scrAccess = (GachaMenu_NW_GetSpecialTicketItemList)this.m_scrNetworkList[(int)GachaMenu_NW_Manager.eAccessKind.eGetSpecialTicketItemList];

		return _scrAccess.GetCurrencyID( id );		
	}

	public bool GetSpecialTicketDisp()
	{
		var _scrAccess = (GachaMenu_NW_GetSpecialTicketItemList)this.m_scrNetworkList[(int)GachaMenu_NW_Manager.eAccessKind.eGetSpecialTicketItemList];
		
		return _scrAccess.GetSpecialTicketDisp();
	}
	
	/// <summary>
	/// Reads the count held by the special exchange object, which is the object a special ticket
	/// exchange request uses.
	/// </summary>
	public int GetSpecialTicketNumAfter()
	{
		 var _scrAccess = (GachaMenu_NW_ExchangeSpecialTicket)this.m_scrNetworkList[(int)GachaMenu_NW_Manager.eAccessKind.eSpecialExchange];

		return _scrAccess.GetSpecialTicketNum();
	}
	
	/// <summary>
	/// Returns the array of counts held by the special exchange object.
	/// </summary>
	public int[] GetSpecialTicketNumsAfter()
	{
		 var _scrAccess = (GachaMenu_NW_ExchangeSpecialTicket)this.m_scrNetworkList[(int)GachaMenu_NW_Manager.eAccessKind.eSpecialExchange];

		return _scrAccess.GetSpecialTicketNums();
	}

	public BoxSelnezaBonusInfo[] GetBoxSelnezaBonusList()
	{
		var _scrAccess = (GachaMenu_NW_BoxSelnezaBonusList)this.m_scrNetworkList[(int)GachaMenu_NW_Manager.eAccessKind.eBoxSelnezaBonusList];
		return _scrAccess.m_bonusList;
	}

    /// <summary>
    /// Called only from Awake in this class. It puts the inherited step into eInit.
    /// </summary>
    void InitAccess(){
        this.m_eAccessStep = eAccessStep.eInit;
	}
	
	/// <summary>
	/// Entry point for every request. Request methods set the access object's parameters before
	/// calling it.
	/// </summary>
	public void StartAccess( GachaMenu_NW_Manager.eAccessKind eKind ){
        // The step is set to eAccess before the switch, so the default branch can overwrite it
        // with eEnd_Error.
        this.m_eAccessStep = eAccessStep.eAccess;
		this.m_eAccessKind_Now = eKind;

        switch( this.m_eAccessKind_Now ){
            case GachaMenu_NW_Manager.eAccessKind.eGetTicketItemList:	//ケータイチケット商品取得
            case GachaMenu_NW_Manager.eAccessKind.eExchange:					//ケータイチケット引き換え
			case GachaMenu_NW_Manager.eAccessKind.eGachaList:					//ガチャ一覧
			case GachaMenu_NW_Manager.eAccessKind.eJankenList:					//ジャンケン一覧
			case GachaMenu_NW_Manager.eAccessKind.eGetSpecialTicketItemList:	//チケットアイテム取得
			case GachaMenu_NW_Manager.eAccessKind.eSpecialExchange:				//チケット交換
			case GachaMenu_NW_Manager.eAccessKind.eGetAnnounce:					//お知らせ
			case GachaMenu_NW_Manager.eAccessKind.eBoxSelnezaRemove:				//BOXガチャ箱排出
			case GachaMenu_NW_Manager.eAccessKind.eBoxSelnezaBonusList:			//BOXガチャボーナス商品一覧
			case GachaMenu_NW_Manager.eAccessKind.eGetAnnounceList:				//お知らせ
			case GachaMenu_NW_Manager.eAccessKind.ePointTradeClassList:			//ポイント利用大項目一覧
			case GachaMenu_NW_Manager.eAccessKind.ePointTradeLise:				//ポイント利用アイテム一覧
			case GachaMenu_NW_Manager.eAccessKind.ePointTradeMemberList:		//ポイント利用アイテム配布会員一覧
			case GachaMenu_NW_Manager.eAccessKind.ePointTrade:					//ポイント利用アイテム配布
			case GachaMenu_NW_Manager.eAccessKind.eUserPointList:				//所持ポイント数
			// Hands the table entry at the stored kind's index to the base class.
			SetAccessDelegate((Network_NW_Base)this.m_scrNetworkList[(int)this.m_eAccessKind_Now]);
		    break;
            // Reached only for a value outside the enum, such as (eAccessKind)15. No delegate is
            // set and the step ends as eEnd_Error.
            default:
	            this.m_eAccessStep = eAccessStep.eEnd_Error;
		        break;
        }
	}

    /// <summary>
    /// GroupID defaults to 0 and is stored on the object before the access starts.
    /// </summary>
    public void RequestTicketItemListAPI(int GroupID = 0){

        var _scrAccess = (GachaMenu_NW_GetTicketItemList)this.m_scrNetworkList[(int)GachaMenu_NW_Manager.eAccessKind.eGetTicketItemList];

		_scrAccess.SetGroupID(GroupID);

        this.StartAccess( GachaMenu_NW_Manager.eAccessKind.eGetTicketItemList );
	}
	
	public void RequestAnnounceListAPI(int GroupID = 0)
	{
		var _scrAccess = (GachaMenu_NW_GetAnnounce)this.m_scrNetworkList[(int)GachaMenu_NW_Manager.eAccessKind.eGetAnnounce];

		// Starts the announce access. GetAnnounceInfoList and GetAnnouceNoticed read its results.
		this.StartAccess(GachaMenu_NW_Manager.eAccessKind.eGetAnnounce);
	}

	public void RequestBoxSelnezaRemove( int gachaId )
	{
		var _scrAccess = (GachaMenu_NW_BoxSelnezaRemove)this.m_scrNetworkList[(int)GachaMenu_NW_Manager.eAccessKind.eBoxSelnezaRemove];
		// The access object, not StartAccess, carries the request parameters, so the id is stored
		// before the start.
		_scrAccess.m_gachaId = gachaId;
		this.StartAccess(GachaMenu_NW_Manager.eAccessKind.eBoxSelnezaRemove);
	}

	public void RequestBoxSelnezaBonusList( int gachaId )
	{
		var _scrAccess = (GachaMenu_NW_BoxSelnezaBonusList)this.m_scrNetworkList[(int)GachaMenu_NW_Manager.eAccessKind.eBoxSelnezaBonusList];
		// Same pattern as the remove request, but the field on this object is named m_gacha_id.
		_scrAccess.m_gacha_id = gachaId;
		this.StartAccess(GachaMenu_NW_Manager.eAccessKind.eBoxSelnezaBonusList);
	}
	
	public void RequestExchangeTicketAPI(int id, GachaPageManager.ETicketType type, int GroupID = 0, int currencyID = 0)
	{
		// GroupID and currencyID only reach the special exchange object. A type other than the two
		// handled here starts nothing and leaves the step as it was.
		switch( type )
		{
			case( GachaPageManager.ETicketType.eNORMAL ):
				{
				var _scrAccess = (GachaMenu_NW_ExchangeTicket)this.m_scrNetworkList[(int)GachaMenu_NW_Manager.eAccessKind.eExchange];
				// The normal exchange receives only the id.
				_scrAccess.SetParam(id);

				this.StartAccess(GachaMenu_NW_Manager.eAccessKind.eExchange);
				}
				break;
			case( GachaPageManager.ETicketType.eSPECIAL ):
				{
				var _scrAccess = (GachaMenu_NW_ExchangeSpecialTicket)this.m_scrNetworkList[(int)GachaMenu_NW_Manager.eAccessKind.eSpecialExchange];
				_scrAccess.SetParam(id);
				_scrAccess.SetGroupID(GroupID);
				_scrAccess.SetCurrencyID( currencyID );

				this.StartAccess(GachaMenu_NW_Manager.eAccessKind.eSpecialExchange);
				}
				break;
		}
	}

	public void RequestGachaListAPI(int GroupID = 0)
	{
		// The group id is stored before the start. IsGachaEnable, GetSelnezaPageInfoList and the
		// other gacha getters later read this object's response.
		var _scrAccess = (GachaMenu_NW_GetGachaList)this.m_scrNetworkList[(int)GachaMenu_NW_Manager.eAccessKind.eGachaList];

		_scrAccess.SetGroupID(GroupID);

		this.StartAccess(GachaMenu_NW_Manager.eAccessKind.eGachaList);
	}

	public void RequestJankenListAPI(int GroupID = 0)
	{
		// Same pattern for the eJankenList object, which IsJankenEnable and GetJankenPageInfo
		// read.
		var _scrAccess = (GachaMenu_NW_GetJankenList)this.m_scrNetworkList[(int)GachaMenu_NW_Manager.eAccessKind.eJankenList];

		_scrAccess.SetGroupID(GroupID);

		this.StartAccess(GachaMenu_NW_Manager.eAccessKind.eJankenList);
	}

	public void RequestSpecialTicketItemListAPI( int GroupID = 0 )
	{
		// Same pattern for the special ticket item list object.
		var _scrAccess = (GachaMenu_NW_GetSpecialTicketItemList)this.m_scrNetworkList[(int)GachaMenu_NW_Manager.eAccessKind.eGetSpecialTicketItemList];

		_scrAccess.SetGroupID(GroupID);

		this.StartAccess(GachaMenu_NW_Manager.eAccessKind.eGetSpecialTicketItemList);
	}

	public void RequestMemorialShopBannerList()
	{
		var _scrAccess = (GachaMenu_NW_GetAnnounceList)this.m_scrNetworkList[(int)GachaMenu_NW_Manager.eAccessKind.eGetAnnounceList];
		// Uses the eGetAnnounceList object. GetMemorialShopId and GetMemorialShopBanner read its
		// results.
		this.StartAccess(GachaMenu_NW_Manager.eAccessKind.eGetAnnounceList);
	}

	public string[] GetAnnounceURL()
	{
		// These announce paths come from the gacha list response, not from either announce object.
		var _scrAccess = (GachaMenu_NW_GetGachaList)this.m_scrNetworkList[(int)GachaMenu_NW_Manager.eAccessKind.eGachaList];
		return _scrAccess.m_announce_path;
	}

	public bool GetAnnounceFlag()
	{
		var _scrAccess = (GachaMenu_NW_GetGachaList)this.m_scrNetworkList[(int)GachaMenu_NW_Manager.eAccessKind.eGachaList];
		return _scrAccess.m_announce_flag;
	}

	public string GetUpperInfoText( int selnezaId )
	{
		var accessScript = (GachaMenu_NW_GetGachaList)this.m_scrNetworkList[(int)GachaMenu_NW_Manager.eAccessKind.eGachaList];
		// Ticket UI entries come from the gacha list object's last response.
		stSelnezaTicketUIInfo[] ticketStat = accessScript.m_SelnezaTicketUIInfo;

		// A null or empty array returns null.
		if( ticketStat == null || ticketStat.Length == 0 ){ return null; }

		// Entries are checked in array order, and the first one whose id list contains selnezaId
		// wins. With entries {ids [3,5], "A"} and {ids [5], "B"}, id 5 returns "A".
		foreach( stSelnezaTicketUIInfo stat in ticketStat )
		{
			if( Array.IndexOf( stat.m_selnezaIDList, selnezaId ) >= 0 )
			{
				return stat.m_description;
			}
		} 

		// No entry lists the id, so null is returned.
		return null;
	}

	public string GetUpperInfoCountText( int selnezaId )
	{
		var accessScript = (GachaMenu_NW_GetGachaList)this.m_scrNetworkList[(int)GachaMenu_NW_Manager.eAccessKind.eGachaList];
		stSelnezaTicketUIInfo[] ticketStat = accessScript.m_SelnezaTicketUIInfo;
		// On a miss this returns the string "0" rather than null, so callers always get text to
		// show.
		if( ticketStat == null || ticketStat.Length == 0 ){ return "0"; }

		foreach( stSelnezaTicketUIInfo stat in ticketStat )
		{
			if( Array.IndexOf( stat.m_selnezaIDList, selnezaId ) >= 0 )
			{
				// The count is returned as text; a count of 3 gives "3".
				return stat.m_count.ToString();
			}
		} 

		return "0";
	}

	public int GetMemorialShopId()
	{
		var _scrAccess = (GachaMenu_NW_GetAnnounceList)this.m_scrNetworkList[(int)GachaMenu_NW_Manager.eAccessKind.eGetAnnounceList];
		return _scrAccess.m_memorialShopId;
	}

	public SAnnounceInfo[] GetMemorialShopBanner()
	{
		var _scrAccess = (GachaMenu_NW_GetAnnounceList)this.m_scrNetworkList[(int)GachaMenu_NW_Manager.eAccessKind.eGetAnnounceList];
		return _scrAccess.m_announceList;
	}

	public int GetPointBonusGacha()
	{
		var accessScript = (GachaMenu_NW_GetGachaList)this.m_scrNetworkList[(int)GachaMenu_NW_Manager.eAccessKind.eGachaList];
		// Asks the point bonus data from the gacha list response for the value at the Gacha place.
		return accessScript.m_pointBonus.GetPointBonus( PointBonusClass.PointBonusPlace.Gacha );
	}

	/// <summary>
	/// Passes both arguments through unchanged, along with the Gacha place, to the point bonus data
	/// from the last gacha list response.
	/// </summary>
	public int GetAssumptionPointGacha( bool isOnlyCharge, int stoneNum ){
		var accessScript = (GachaMenu_NW_GetGachaList)this.m_scrNetworkList[(int)GachaMenu_NW_Manager.eAccessKind.eGachaList];
		return accessScript.m_pointBonus.GetAssumptionPoint( PointBonusClass.PointBonusPlace.Gacha, isOnlyCharge, stoneNum );
	}
	
	/// <summary>
	/// ポイント大項目一覧　取得
	/// </summary>
	public void RequestPointTradeClassList()
	{
		var _scrAccess = (PointExchange_NW_PointTradeClassList)this.m_scrNetworkList[(int)GachaMenu_NW_Manager.eAccessKind.ePointTradeClassList];
		// Starts the class list access. GetPointClassList and GetPoint read its results.
		this.StartAccess(GachaMenu_NW_Manager.eAccessKind.ePointTradeClassList);
	}

	/// <summary>
	/// ポイントと交換できるもの一覧　取得
	/// </summary>
	public void RequestPointTradeList( int id ) 
	{
		// The enum member is spelled ePointTradeLise, and that spelling must be kept wherever this
		// kind is referenced.
		var _scrAccess = (PointExchange_NW_PointTradeList)this.m_scrNetworkList[(int)GachaMenu_NW_Manager.eAccessKind.ePointTradeLise];
		_scrAccess.m_tradeId = id; //ポイント交換大項目ID
		this.StartAccess(GachaMenu_NW_Manager.eAccessKind.ePointTradeLise);
	}

	/// <summary>
	/// ポイントと交換したことのある人一覧　取得
	/// </summary>
	public void RequestPointTradeMemberList( int id )
	{
		var _scrAccess = (PointExchange_NW_PointTradeMemberList)this.m_scrNetworkList[(int)GachaMenu_NW_Manager.eAccessKind.ePointTradeMemberList];
		// The members object has its own m_tradeId, separate from the one on the item list object.
		_scrAccess.m_tradeId = id; //ポイント交換大項目ID
		this.StartAccess(GachaMenu_NW_Manager.eAccessKind.ePointTradeMemberList);
	}

	/// <summary>
	/// ポイントと引き換える
	/// </summary>
	public void RequestPointTrade( int tradeId, int id )
	{
		var _scrAccess = (PointExchange_NW_PointTrade)this.m_scrNetworkList[(int)GachaMenu_NW_Manager.eAccessKind.ePointTrade];
		_scrAccess.m_tradeId = tradeId; //ポイント交換大項目ID
		// Both ids go onto the trade object before the start. ResultPointTrade, IsNewPointTrade,
		// GetAfterPoint and GetTicketListAfterPointExchange read its response.
		_scrAccess.m_tradeItemId = id;
		this.StartAccess(GachaMenu_NW_Manager.eAccessKind.ePointTrade);
	}

	/// <summary>
	/// ユーザーのポイントを取得
	/// </summary>
	public void RequestUserPointList()
	{
		var _scrAccess = (PointExchange_NW_UserPointList)this.m_scrNetworkList[(int)GachaMenu_NW_Manager.eAccessKind.eUserPointList];
		// Starts the user point access. GetUserPointData reads its result.
		this.StartAccess(GachaMenu_NW_Manager.eAccessKind.eUserPointList);
	}

	public PointTradeCategory[] GetPointClassList()
	{
		var accessScript = (PointExchange_NW_PointTradeClassList)this.m_scrNetworkList[(int)GachaMenu_NW_Manager.eAccessKind.ePointTradeClassList];
		return accessScript.m_pointTradeList;
	}

	public int GetPoint()
	{
		// This point count comes from the class list response. GetAfterPoint reads the trade
		// response instead, so the two can differ.
		var accessScript = (PointExchange_NW_PointTradeClassList)this.m_scrNetworkList[(int)GachaMenu_NW_Manager.eAccessKind.ePointTradeClassList];
		return accessScript.m_haveNum;
	}

	public PointTradeItem[] GetPointTradeList(){
		var accessScript = (PointExchange_NW_PointTradeList)this.m_scrNetworkList[(int)GachaMenu_NW_Manager.eAccessKind.ePointTradeLise];
		return accessScript.m_pointTradeItemList;
	}

	public SAnnounceInfo GetPointTradeBanner()
	{
		var accessScript = (PointExchange_NW_PointTradeList)this.m_scrNetworkList[(int)GachaMenu_NW_Manager.eAccessKind.ePointTradeLise];
		// The banner from the trade item list response, separate from the member list banner.
		return accessScript.m_banner;
	}

	public PointMemberData[] GetPointTradeMemberList()
	{
		var accessScript = (PointExchange_NW_PointTradeMemberList)this.m_scrNetworkList[(int)GachaMenu_NW_Manager.eAccessKind.ePointTradeMemberList];
		return accessScript.m_memberList;
	}

	public SAnnounceInfo GetPointTradeMemberBanner()
	{
		var accessScript = (PointExchange_NW_PointTradeMemberList)this.m_scrNetworkList[(int)GachaMenu_NW_Manager.eAccessKind.ePointTradeMemberList];
		// The banner from the member list response.
		return accessScript.m_banner;
	}

	public int ResultPointTrade()
	{
		var accessScript = (PointExchange_NW_PointTrade)this.m_scrNetworkList[(int)GachaMenu_NW_Manager.eAccessKind.ePointTrade];
		// Returns the raw integer result field of the trade response.
		return accessScript.m_result;
	}

	/// <summary>
	/// Returns an int, not a bool, and passes the trade object's m_isNew through unchanged.
	/// </summary>
	public int IsNewPointTrade()
	{
		var accessScript = (PointExchange_NW_PointTrade)this.m_scrNetworkList[(int)GachaMenu_NW_Manager.eAccessKind.ePointTrade];
		return accessScript.m_isNew;	
	}

	public int GetAfterPoint()
	{
		var accessScript = (PointExchange_NW_PointTrade)this.m_scrNetworkList[(int)GachaMenu_NW_Manager.eAccessKind.ePointTrade];
		// The point count held by the trade response, which is the object GetAfterPoint relies on
		// after an exchange.
		return accessScript.m_haveNum;
	}

	public stHaveTicketData[] GetTicketListAfterPointExchange()
	{
		var accessScript = (PointExchange_NW_PointTrade)this.m_scrNetworkList[(int)GachaMenu_NW_Manager.eAccessKind.ePointTrade];
		// The ticket list held by the trade response. It is separate from the gacha list object's
		// held tickets, which GetHaveCurrencyNum reads.
		return accessScript.m_ticketList;
	}

	public PointData GetUserPointData()
	{
		var accessScript = (PointExchange_NW_UserPointList)this.m_scrNetworkList[(int)GachaMenu_NW_Manager.eAccessKind.eUserPointList];
		// Reads the PointData property of the user point object, which RequestUserPointList fills.
		return accessScript.PointData;
	}
}
