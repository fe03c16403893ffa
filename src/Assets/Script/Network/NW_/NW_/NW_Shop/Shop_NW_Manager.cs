/*
 * Holds one instance of each shop network request and runs them by kind. StartAccess sets the
 * access step and passes the request object at index (int)eKind to SetAccessDelegate. The Request
 * methods first copy their arguments into fields, which requests such as Shop_NW_GetItemDetail
 * read back through getters like GetCategoryId while building the form. Results are then read
 * either from values the requests push back, such as SetShopMenuInfo and SetShopDetail, or
 * straight from the request object through a cast. Awake stores the instance in g_srcInst, which
 * GetInst returns, so GetInst gives null before any Awake has run.
 */
using UnityEngine;

public class Shop_NW_Manager : Network_NW_ManagerBase
{
	//	アクセス種類
	public enum eAccessKind
	{
		/// <summary>
		/// Order matters: each value is cast to an index into m_scrNetworkList, so adding or moving
		/// a kind needs the same change in that array.
		/// </summary>
		eGetShopList,			//	ショップリスト
		ePurchaseGold,			//	購入処理（苦しの種）
		ePurchaseStat,			//	ステータス更新処理
		eGetEventShopFlag,		//	イベント商品表示フラグ

		//	シーン：otoishi ショップメニュー
		eGetMenuList,

		//	シーン：otoishi ショップ一覧
		eGetItemDetail,

		//	交換処理
		eItemExchange,

		//	記念品シーン：メンバー一覧取得
		eGetMemorialMemberList,

		//	記念品シーン：MemonyId一覧取得
		eGetMemorialVariationList,

		//	記念品シーン：交換処理
		eMemorialMemberExchange,
	}

	/// <summary>
	/// One reusable instance per eAccessKind, in enum order. The typed getters below cast the entry
	/// at a kind's index, so an order mismatch would make those casts throw InvalidCastException.
	/// </summary>
	private Network_NW_Base[] m_scrNetworkList = new Network_NW_Base[]{
		new Shop_NW_GetList(),
		new ShopList_NW_PurchaseGold(),
		new ShopList_NW_SendStatus(),
		new Shop_NW_GetEventFlag(),
		new Shop_NW_GetMenuList(),
		new Shop_NW_GetItemDetail(),
		new Shop_NW_ItemExchange(),
		new MemorialShop_NW_MemberList(),
		new MemorialShop_NW_VariationList(),
		new MemorialShop_NW_Exchange(),
	};

	public void Awake()
	{
		// Overwrites any earlier instance, so GetInst returns the most recently awakened manager.
		g_srcInst = this;
		
		InitAccess();
	}

	#region インスタンス取得
	public static Shop_NW_Manager GetInst()
	{
		return g_srcInst;
	}
	#endregion

	#region ショップリストセット
	public void SetShopList(stGoldShopInfo[] info)
	{
		m_Shopinfo = info;
	}
	#endregion

	#region ショップリスト取得
	public stGoldShopInfo[] GetShopInfoList()
	{
		return m_Shopinfo;
	}
	#endregion

	#region ProductIDの取得
	public string GetProductID()
	{
		return m_productID;
	}
	#endregion

	#region Receiptの取得
	public string GetReceipt()
	{
		return m_receipt;
	}
	#endregion

	#region Signatureの取得
	public string GetSignature()
	{
		return m_signature;
	}
	#endregion

	#region Priceの取得
	public string GetPrice()
	{
		return m_price;
	}
	#endregion

	#region Statusの取得
	public string GetStatus()
	{
		return m_status;
	}
	#endregion

	#region MenuIDの取得
	public int GetMenuID()
	{
		return m_menuId;
	}
	#endregion

	#region CategoryIDの取得
	public int GetCategoryId()
	{
		return m_categoryId;
	}
	#endregion

	#region ShopItemIDの取得
	public int GetShopItemId()
	{
		return m_shopItemId;
	}
	#endregion

	#region MemberId取得
	public int GetMemberId()
	{
		return m_memberId;
	}
	#endregion

	#region VariationId取得
	public int GetVariationId()
	{
		return m_variationId;
	}
	#endregion

	#region AccessoryId取得
	public int GetAccessoryId()
	{
		return m_accessoryId;
	}
	#endregion

	#region Rarity取得
	public int GetRarity()
	{
		return m_rarity;
	}
	#endregion

	#region Page取得
	public int GetPage()
	{
		return m_page;
	}
	#endregion

	#region 苦しの種ショップ結果取得
	public int GetPurchaseGoldResult()
	{
		// Reads from the purchase request object itself, so the value reflects the last completed
		// ePurchaseGold access.
		return ((ShopList_NW_PurchaseGold)m_scrNetworkList[(int)eAccessKind.ePurchaseGold]).GetResult();
	}

	public ThemeItemData[] GetPurchaseGoldDialog()
	{
		return ((ShopList_NW_PurchaseGold)m_scrNetworkList[(int)eAccessKind.ePurchaseGold]).m_dialogList;
	}
	#endregion

	#region ショップ購入可能フラグ
	public void SetShopEnable(bool flag)
	{
		m_enable = flag;
	}

	public bool IsShopEnable()
	{
		return m_enable;
	}
	#endregion

	#region ショップメニュー情報セット
	public void SetShopMenuInfo(stShopMenuInfo info)
	{
		m_shopMenuInfo = info;
	}
	#endregion

	#region ショップメニュー情報取得
	public stShopMenuInfo GetShopMenuInfo()
	{
		return m_shopMenuInfo;
	}
	#endregion

	#region ショップ商品一覧情報セット
	public void SetShopDetail(stShopItemDetailInfo info)
	{
		m_shopDetailInfo = info;
	}
	#endregion

	#region ショップ商品一覧情報取得
	public stShopItemDetailInfo GetShopItemDetailInfo()
	{
		return m_shopDetailInfo;
	}
	#endregion

	#region 初期化処理
	#region アクセス初期化
	private void InitAccess()
	{
		m_eAccessStep = eAccessStep.eInit;
	}
	#endregion
	#endregion
	#region アクセス開始
	//-------------------------------------
	//概要：アクセス開始
	//-------------------------------------
	public void StartAccess(eAccessKind eKind)
	{
		//	アクセス開始
		m_eAccessStep		= eAccessStep.eAccess;

		// Every defined kind takes the same path; only a value outside the enum reaches default,
		// which marks the access as failed without setting a delegate.
		m_eAccessKind_Now = eKind;
		switch (m_eAccessKind_Now)
		{
		//カテゴリアイテムリスト取得
		case eAccessKind.eGetShopList:
		case eAccessKind.ePurchaseGold:
		case eAccessKind.ePurchaseStat:
		case eAccessKind.eGetEventShopFlag:
		
		//	シーン：otoishi ショップメニュー
		case eAccessKind.eGetMenuList:
		
		//	シーン：otoishi ショップ一覧
		case eAccessKind.eGetItemDetail:
		
		//	交換処理
		case eAccessKind.eItemExchange:
		
		//	記念品シーン：メンバー一覧取得
		case eAccessKind.eGetMemorialMemberList:
		
		//	記念品シーン：MemonyId一覧取得
		case eAccessKind.eGetMemorialVariationList:
		
		//	記念品シーン：交換処理
		case eAccessKind.eMemorialMemberExchange:
			//	アクセス実行デリゲート設定
			SetAccessDelegate(m_scrNetworkList[(int)m_eAccessKind_Now]);
			break;

		default:
			m_eAccessStep		= eAccessStep.eEnd_Error;
			break;
		}
	}
	#endregion

	#region ショップリスト取得リクエスト
	public void RequestShopList()
	{
		StartAccess(eAccessKind.eGetShopList);
	}
	#endregion

	#region 苦しの種ショップリクエスト
	public void PurchaseGold(string product, string receipt, string signature, string price)
	{
		// Stored before StartAccess and exposed through GetProductID, GetReceipt, GetSignature and
		// GetPrice.
		m_productID = product;
		m_receipt = receipt;
		m_signature = signature;
		m_price = price;

		StartAccess(eAccessKind.ePurchaseGold);
	}
	#endregion

	#region ステータスリクエスト
	public void PurchaseStatus(string product, string receipt, string price, string stat)
	{
		// Unlike PurchaseGold, this sets m_status and leaves m_signature as the last purchase call
		// set it.
		m_productID = product;
		m_receipt = receipt;
		m_price = price;
		m_status = stat;

		StartAccess(eAccessKind.ePurchaseStat);
	}
	#endregion

	#region イベント商品表示フラグ
	public void RequsetEventShop()
	{
		StartAccess(eAccessKind.eGetEventShopFlag);
	}
	#endregion

	#region ショップメニュー一覧取得リクエスト
	public void RequestShopMenuList()
	{
		StartAccess(eAccessKind.eGetMenuList);
	}
	#endregion

	#region ショップ商品一覧取得リクエスト
	public void RequestShopItemDetail(int categoryId)
	{
		// Shop_NW_GetItemDetail reads this value through GetCategoryId while building its form, so
		// it must be set before StartAccess.
		m_categoryId = categoryId;
		
		StartAccess(eAccessKind.eGetItemDetail);
	}
	#endregion

	#region ショップ交換処理リクエスト
	public void RequestShopItemExchange(int categoryId, int shopItemId)
	{
		// Both IDs are read back by Shop_NW_ItemExchange in SetFormParam.
		m_categoryId = categoryId;
		m_shopItemId = shopItemId;
		
		StartAccess(eAccessKind.eItemExchange);
	}
	#endregion

	#region ショップ交換処理成功判定取得
	public bool GetItemExchangeResult()
	{
		// These exchange getters read the Shop_NW_ItemExchange instance directly and return its
		// last response. Before any exchange they return the property defaults, so this method
		// reports true.
		Shop_NW_ItemExchange scr_Shop_NW_ItemExchange = (Shop_NW_ItemExchange)m_scrNetworkList[(int)eAccessKind.eItemExchange];
		return !scr_Shop_NW_ItemExchange.IsError;
	}
	#endregion

	#region ショップ交換処理エラーメッセージ取得
	public string GetItemExchangeErrorMsg()
	{
		Shop_NW_ItemExchange scr_Shop_NW_ItemExchange = (Shop_NW_ItemExchange)m_scrNetworkList[(int)eAccessKind.eItemExchange];
		return scr_Shop_NW_ItemExchange.ErrorMessage;
	}
	#endregion

	#region ショップ交換処理遷移先名取得
	public string GetItemExchangeResumeSceneName()
	{
		Shop_NW_ItemExchange scr_Shop_NW_ItemExchange = (Shop_NW_ItemExchange)m_scrNetworkList[(int)eAccessKind.eItemExchange];
		return scr_Shop_NW_ItemExchange.ResumeSceneName;
	}
	#endregion

	#region ショップ交換処理通貨保持数取得
	public int GetItemExchangeAfterCurrencyNum()
	{
		Shop_NW_ItemExchange scr_Shop_NW_ItemExchange = (Shop_NW_ItemExchange)m_scrNetworkList[(int)eAccessKind.eItemExchange];
		return scr_Shop_NW_ItemExchange.AfterCurrencyNum;
	}
	#endregion

	#region ショップ交換処理完了時テキスト取得
	public string GetItemExchangeCompleteDialog()
	{
		Shop_NW_ItemExchange scr_Shop_NW_ItemExchange = (Shop_NW_ItemExchange)m_scrNetworkList[(int)eAccessKind.eItemExchange];
		return scr_Shop_NW_ItemExchange.CompleteDialog;
	}
	#endregion

	#region ショップ交換処理遷移先取得
	public string GetItemExchangeNextScene()
	{
		Shop_NW_ItemExchange scr_Shop_NW_ItemExchange = (Shop_NW_ItemExchange)m_scrNetworkList[(int)eAccessKind.eItemExchange];
		return scr_Shop_NW_ItemExchange.NextScene;
	}
	#endregion
	
	#region ショップ交換処理キャラ数取得
	public int GetItemExchangeCharacterCount()
	{
		Shop_NW_ItemExchange scr_Shop_NW_ItemExchange = (Shop_NW_ItemExchange)m_scrNetworkList[(int)eAccessKind.eItemExchange];
		return scr_Shop_NW_ItemExchange.CharacterCount;
	}
	#endregion
	
	#region ショップ交換処理保管上限取得
	public int GetItemExchangeWarehouseMax()
	{
		Shop_NW_ItemExchange scr_Shop_NW_ItemExchange = (Shop_NW_ItemExchange)m_scrNetworkList[(int)eAccessKind.eItemExchange];
		return scr_Shop_NW_ItemExchange.WarehouseMax;
	}
	#endregion

	
	#region 記念品シーン：メンバー一覧取得リクエスト
	public void RequestMemorialMemberList(int categoryId)
	{
		m_categoryId = categoryId;
		
		StartAccess(eAccessKind.eGetMemorialMemberList);
	}
	#endregion

	#region 記念品シーン：variation一覧取得リクエスト
	public void RequestMemorialVariationList(int categoryId, int memberId, int rarity, int page)
	{
		// Stores the filter and page for the variation list request; m_variationId and
		// m_accessoryId keep their previous values.
		m_categoryId = categoryId;
		m_memberId = memberId;
		m_rarity = rarity;
		m_page = page;
		
		StartAccess(eAccessKind.eGetMemorialVariationList);
	}
	#endregion

	#region 交換リクエスト
	public void RequestMemorialMemberExchange(int categoryId, int memberId, int variationId, int accessoryId)
	{
		// All four values are overwritten for the exchange; m_rarity and m_page are left as the
		// last list request set them.
		m_categoryId = categoryId;
		m_memberId = memberId;
		m_variationId = variationId;
		m_accessoryId = accessoryId;
		StartAccess(eAccessKind.eMemorialMemberExchange);
	}
	#endregion
	
	#region 記念品シーン：メンバー一覧取得情報取得
	public MemorialMemberData[] GetMemorialMemberList()
	{
		MemorialShop_NW_MemberList scr = (MemorialShop_NW_MemberList)m_scrNetworkList[(int)eAccessKind.eGetMemorialMemberList];
		return scr.m_memberList;
	}
	public int GetMemorialMemberListResult()
	{
		MemorialShop_NW_MemberList scr = (MemorialShop_NW_MemberList)m_scrNetworkList[(int)eAccessKind.eGetMemorialMemberList];
		return scr.m_result;
	}
	#endregion

	#region 記念品シーン：variation一覧取得情報取得
	public MemorialVariationData[] GetMemorialVariationList()
	{
		MemorialShop_NW_VariationList scr = (MemorialShop_NW_VariationList)m_scrNetworkList[(int)eAccessKind.eGetMemorialVariationList];
		return scr.m_variationList;
	}
	public int GetMemorialVariationMaxPage()
	{
		MemorialShop_NW_VariationList scr = (MemorialShop_NW_VariationList)m_scrNetworkList[(int)eAccessKind.eGetMemorialVariationList];
		return scr.m_maxPage;
	}
	public int GetMemorialVariationListResult()
	{
		MemorialShop_NW_VariationList scr = (MemorialShop_NW_VariationList)m_scrNetworkList[(int)eAccessKind.eGetMemorialVariationList];
		return scr.m_result;
	}
	public int GetPointBonusMemorial()
	{
		MemorialShop_NW_VariationList scr = (MemorialShop_NW_VariationList)m_scrNetworkList[(int)eAccessKind.eGetMemorialVariationList];
		// Point bonus values come from m_pointBonus of the last variation list response, for the
		// MemorialShop place.
		return scr.m_pointBonus.GetPointBonus( PointBonusClass.PointBonusPlace.MemorialShop );
	}
	public int GetAssumptionPointMemorial( bool isOnlyCharge, int stoneNum )
	{
		MemorialShop_NW_VariationList scr = (MemorialShop_NW_VariationList)m_scrNetworkList[(int)eAccessKind.eGetMemorialVariationList];
		return scr.m_pointBonus.GetAssumptionPoint( PointBonusClass.PointBonusPlace.MemorialShop, isOnlyCharge, stoneNum );
	}
	#endregion
	
	#region 記念品シーン：交換リクエスト
	public int GetMemorialExchangeResult()
	{
		MemorialShop_NW_Exchange scr = (MemorialShop_NW_Exchange)m_scrNetworkList[(int)eAccessKind.eMemorialMemberExchange];
		return scr.m_result;
	}
	public UnitParameter GetMemorialExchangeParam()
	{
		MemorialShop_NW_Exchange scr = (MemorialShop_NW_Exchange)m_scrNetworkList[(int)eAccessKind.eMemorialMemberExchange];
		return scr.m_param;
	}
	#endregion

	private Shop_NW_Manager.eAccessKind m_eAccessKind_Now;

	/// <summary>
	/// Starts true; only SetShopEnable changes it.
	/// </summary>
	private bool m_enable = true;

	private stGoldShopInfo[] m_Shopinfo;
	private string m_productID;
	private string m_receipt;
	private string m_signature;
	private string m_price;
	private string m_status;


	private stShopMenuInfo m_shopMenuInfo;				//	ショップメニュー情報
	private int m_menuId;								//	ショップメニューID

	/// <summary>
	/// Shared by the item detail, item exchange and memorial requests; each of their Request
	/// methods overwrites it.
	/// </summary>
	private int m_categoryId;							//	カテゴリID
	private int m_shopItemId;							//	ショップアイテム

	private stShopItemDetailInfo m_shopDetailInfo;		//	ショップ詳細情報
	
	private int m_memberId;								//	交換対象のメンバId
	private int m_variationId;							//	交換対象のバリエーションid
	private int m_accessoryId;							//	交換対象のアクセサリ
	private int m_rarity;								//	絞り込み
	private int m_page;									//	指定ページ
	
	/// <summary>
	/// Set only in Awake and returned by GetInst.
	/// </summary>
	private static Shop_NW_Manager g_srcInst;			//	自分自身のインスタンス
}
