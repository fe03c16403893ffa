/*
 * Runs a gold purchase screen as a per-frame state machine driven by m_step. Start and InitList
 * request the shop list and play the open animation, and Update waits for both before asking
 * InAppPurchase for store prices; the price callback builds the item grid. Item buttons call Buy,
 * which only records the tap, and Update then calls PurchaseRequest to start a store purchase.
 * Store callbacks subscribed in OnEnable push receipts into m_vTransactionList, which Update sends
 * one at a time to Shop_NW_Manager for verification before consuming the product, reporting status
 * and showing a popup. Callbacks mostly set fields and m_step, and a later Update acts on them.
 */
using System;

public class GoldShopMenu : UnityEngine.MonoBehaviour
{
  public UnityEngine.GameObject m_pLoadingPrefab;
  /// <summary>
  /// Loading icon instance made in Awake, toggled by DispLoadingIcon and destroyed in OnDestroy.
  /// </summary>
  private UnityEngine.GameObject m_pLoadingObject;
  public DialogWindowManager m_dialog;
  /// <summary>
  /// Dialog made from the m_dialog prefab in the ePOPUP step; destroyed when the eDIALOG step sees
  /// it end, or in OnDestroy.
  /// </summary>
  private DialogWindowManager m_dialogObject;
  /// <summary>
  /// Read from GetPurchaseGoldDialog after every verification result, passed to the dialog in
  /// ePOPUP, and cleared once that dialog ends.
  /// </summary>
  private ThemeItemData[] m_dialogList;
  public UnityEngine.GameObject m_sList;
  public GoldShopMenu.SHOP_STEP m_step;
  public AnimationController m_animCon;
  public UnityEngine.GameObject m_goListItemPrefab;
  public UnityEngine.GameObject m_goSpecialListItemPrefab;
  public UnityEngine.GameObject m_goTicketListItemPrefab;
  public UnityEngine.GameObject m_goTicketSpecialListItemPrefab;
  /// <summary>
  /// Blocking colliders: DontTouch(true) activates them to stop input, and DontTouch(false) hides
  /// them.
  /// </summary>
  public UnityEngine.GameObject[] m_goFrontColider;
  public GoldShopPopup m_sPopup;
  public UIGrid m_goGrid;
  /// <summary>
  /// Item chosen through Buy. Pending purchase handling can also overwrite its sProductID, so
  /// consumeProduct and the status report name the product that was actually bought.
  /// </summary>
  protected stGoldShopInfo m_sBuyItemInfo;
  /// <summary>
  /// List from the server; QueryInventorySuccess overwrites sPrice with the store's price where the
  /// product ids match.
  /// </summary>
  protected stGoldShopInfo[] m_sItemInfoList;
  protected string m_sTransactionID;
  /// <summary>
  /// Transaction now being verified; PurchaseComplete puts it back in the queue on a retryable
  /// result, and eSEND_STATUS reports it.
  /// </summary>
  protected GoldShopMenu.stTransactionData m_sTransaction;
  /// <summary>
  /// Queue of receipts waiting for server verification. eWAIT moves to ePURCHASE_REQ whenever it is
  /// not empty, and ePURCHASE_REQ takes items from the front.
  /// </summary>
  protected System.Collections.Generic.List<GoldShopMenu.stTransactionData> m_vTransactionList = new System.Collections.Generic.List<GoldShopMenu.stTransactionData>();
  /// <summary>
  /// Text sent to the server with PurchaseStatus.
  /// </summary>
  protected string m_sResponseContent;
  /// <summary>
  /// Text shown in the popup at the end of a purchase flow.
  /// </summary>
  protected string m_sPopupContent;
  /// <summary>
  /// True only while Start runs InitList. Start clears it before any Update, so the eWAIT branch
  /// that checks it is reached only if it is set again.
  /// </summary>
  private bool m_bRequestInit;
  /// <summary>
  /// Set by Dismiss; the eWAIT step turns it into the close animation.
  /// </summary>
  private bool m_bRequestClose;
  /// <summary>
  /// eBuyButton from Buy until PurchaseRequest, or the shop-disabled branch in eWAIT, resets it to
  /// eNone. Buy ignores taps until then.
  /// </summary>
  private GoldShopMenu.PurchaseState m_PurchaseStete;
  public bool m_bRequestError;
  /// <summary>
  /// Set by the law link buttons; eWAIT opens the web view and clears it.
  /// </summary>
  private bool m_bWebViewRequest;
  /// <summary>
  /// Chooses which shop URL the web view loads: true for URL 1, false for URL 2.
  /// </summary>
  private bool m_bPushWebViewL;
  public UnityEngine.GameObject m_WebViewEventObj;
  private UnityEngine.GameObject m_webView;
  public UILabel m_ButtonLabel;
  public UILabel m_ButtonLabel2;
  /// <summary>
  /// Set by Buy for items with sSaleNum of 1 or more.
  /// </summary>
  private bool m_saleItemFlag;

  /// <summary>
  /// Hashes the GetAolId value joined to the current Unix time in seconds with
  /// Util_Common.ToMD5HashString. The result is passed to purchaseProduct as the payload, so it
  /// changes from second to second.
  /// </summary>
  public static string GetDeveloperPayloar()
  {
    long unixTime1 = UnixTime.ToUnixTime(System.DateTime.Now);
    return Util_Common.ToMD5HashString(GameStateManager.GetAolId().ToString() + unixTime1.ToString());
  }

  public GoldShopMenu()
  {
  }

  private System.Action<stGoldShopInfo> m_didSuccessPayment;

  /// <summary>
  /// Add and remove use a compare-exchange loop: they read the field, build the combined or reduced
  /// delegate, and retry if another thread replaced the field in between, so concurrent
  /// subscriptions don't overwrite each other.
  /// </summary>
  public event System.Action<stGoldShopInfo> DidSuccessPayment
  {
    add
    {
      System.Action<stGoldShopInfo> action1 = this.m_didSuccessPayment;
      System.Action<stGoldShopInfo> b;
      System.Action<stGoldShopInfo> action2;
      do
      {
        action2 = action1;
        b = (System.Action<stGoldShopInfo>) System.Delegate.Combine((System.Delegate) action2, (System.Delegate) value);
        action1 = System.Threading.Interlocked.CompareExchange<System.Action<stGoldShopInfo>>(ref this.m_didSuccessPayment, b, action2);
      }
      while (action1 != action2);
    }
    remove
    {
      System.Action<stGoldShopInfo> action1 = this.m_didSuccessPayment;
      System.Action<stGoldShopInfo> b;
      System.Action<stGoldShopInfo> action2;
      do
      {
        action2 = action1;
        b = (System.Action<stGoldShopInfo>) System.Delegate.Remove((System.Delegate) action2, (System.Delegate) value);
        action1 = System.Threading.Interlocked.CompareExchange<System.Action<stGoldShopInfo>>(ref this.m_didSuccessPayment, b, action2);
      }
      while (action1 != action2);
    }
  }

  /// <summary>
  /// Relies on the order of SHOP_STEP: eWAIT and every step declared after it count as closable,
  /// while eINIT, eOPEN and eGETLIST do not.
  /// </summary>
  public bool IsCanClose()
  {
    return this.m_step >= GoldShopMenu.SHOP_STEP.eWAIT;
  }

  /// <summary>
  /// Does what the eWAIT close branch does, but at once and in any step. The eCLOSE step then waits
  /// for the out animation and the RequsetEventShop access before deactivating the menu.
  /// </summary>
  public void Close()
  {
    this.DontTouch(true);
    this.m_animCon.PlayOutAnimation();
    Shop_NW_Manager.GetInst().RequsetEventShop();
    this.m_step = GoldShopMenu.SHOP_STEP.eCLOSE;
  }

  private void Awake()
  {
    // Made in Awake so that the DispLoadingIcon call inside Start's InitList already has an
    // object.
    this.m_pLoadingObject = UnityEngine.Object.Instantiate((UnityEngine.Object) this.m_pLoadingPrefab) as UnityEngine.GameObject;
  }

  private void Start()
  {
    this.m_bRequestInit = true;
    ((InAppPurchase) UnityEngine.Object.FindObjectOfType<InAppPurchase>()).init();
    this.InitList();
    this.m_step = GoldShopMenu.SHOP_STEP.eOPEN;
    this.m_bRequestInit = false;
    this.m_ButtonLabel.text = SystemGlobalText.Instance.GetText(0, 349);
    this.m_ButtonLabel2.text = SystemGlobalText.Instance.GetText(0, 350);
  }

  /// <summary>
  /// Looks the component up in the scene on every read.
  /// </summary>
  private InAppPurchase sInAppPurchase
  {
    get
    {
      return (InAppPurchase) UnityEngine.Object.FindObjectOfType<InAppPurchase>();
    }
  }

  /// <summary>
  /// Unblocks input and subscribes to the static InAppPurchase events. OnDisable removes the same
  /// handlers, which compare equal by target and method, so a disabled menu gets no store
  /// callbacks.
  /// </summary>
  private void OnEnable()
  {
    this.DontTouch(false);
    InAppPurchase.queryInventorySuccess += new System.Action<System.Collections.Generic.List<GoodsData>, System.Collections.Generic.List<GoodsData>>(this.QueryInventorySuccess);
    InAppPurchase.queryInventoryFailed += new System.Action<string>(this.QueryInventoryFailed);
    InAppPurchase.paymentSuccess += new System.Action<string, string>(this.PaymentSuccess);
    InAppPurchase.paymentFailed += new System.Action<string>(this.FailedPurchase);
    InAppPurchase.paymentCancelled += new System.Action<string>(this.CancelledPurchase);
    InAppPurchase.paymentCompleteAwaitVerify += new System.Action<string, string, string>(this.PaymentCompleteAwaitVerify);
    InAppPurchase.consumeSuccess += new System.Action<GoodsData>(this.ConsumeSuccess);
    InAppPurchase.consumeFailed += new System.Action<string>(this.ConsumeFailed);
  }

  private void OnDisable()
  {
    this.DontTouch(false);
    InAppPurchase.queryInventorySuccess -= new System.Action<System.Collections.Generic.List<GoodsData>, System.Collections.Generic.List<GoodsData>>(this.QueryInventorySuccess);
    InAppPurchase.queryInventoryFailed -= new System.Action<string>(this.QueryInventoryFailed);
    InAppPurchase.paymentSuccess -= new System.Action<string, string>(this.PaymentSuccess);
    InAppPurchase.paymentFailed -= new System.Action<string>(this.FailedPurchase);
    InAppPurchase.paymentCancelled -= new System.Action<string>(this.CancelledPurchase);
    InAppPurchase.paymentCompleteAwaitVerify -= new System.Action<string, string, string>(this.PaymentCompleteAwaitVerify);
    InAppPurchase.consumeSuccess -= new System.Action<GoodsData>(this.ConsumeSuccess);
    InAppPurchase.consumeFailed -= new System.Action<string>(this.ConsumeFailed);
  }

  private void Update()
  {
    switch (this.m_step)
    {
      case GoldShopMenu.SHOP_STEP.eINIT:
        break;
      // Waits for both the open animation and the shop list request. CreateList only asks the
      // store for prices; the grid is built later in QueryInventorySuccess.
      case GoldShopMenu.SHOP_STEP.eOPEN:
        if (!this.m_animCon.IsAnimationEnd() || !Shop_NW_Manager.GetInst().IsAccessEnd())
          break;
        this.m_pLoadingObject.SetActive(false);
        this.CreateList(Shop_NW_Manager.GetInst().GetShopInfoList());
        this.m_step = GoldShopMenu.SHOP_STEP.eWAIT;
        this.OnActive();
        break;
      case GoldShopMenu.SHOP_STEP.eWAIT:
        // Queued receipts come before buy taps, closing, reloading and web view requests.
        if (0 < this.m_vTransactionList.Count)
        {
          this.DontTouch(true);
          this.DispLoadingIcon(true);
          this.m_step = GoldShopMenu.SHOP_STEP.ePURCHASE_REQ;
          break;
        }
        // The buy tap is acted on here rather than in Buy, so a purchase starts only from eWAIT
        // and only when the server reports the shop enabled.
        if (this.m_PurchaseStete == GoldShopMenu.PurchaseState.eBuyButton && Shop_NW_Manager.GetInst().IsShopEnable())
        {
          this.PurchaseRequest();
          break;
        }
        if (this.m_PurchaseStete == GoldShopMenu.PurchaseState.eBuyButton && !Shop_NW_Manager.GetInst().IsShopEnable())
        {
          this.m_sPopupContent = SystemGlobalText.Instance.GetText(0, 347);
          this.DispPopup(this.m_sPopupContent, true, GoldShopMenu.SHOP_STEP.ePOPUP);
          this.m_PurchaseStete = GoldShopMenu.PurchaseState.eNone;
          break;
        }
        if (this.m_bRequestClose)
        {
          this.DontTouch(true);
          this.m_animCon.PlayOutAnimation();
          Shop_NW_Manager.GetInst().RequsetEventShop();
          this.m_step = GoldShopMenu.SHOP_STEP.eCLOSE;
          break;
        }
        if (this.m_bRequestInit)
        {
          this.InitList();
          this.m_step = GoldShopMenu.SHOP_STEP.eOPEN;
          this.m_bRequestInit = false;
          break;
        }
        if (!this.m_bWebViewRequest)
          break;
        // The web view is made once and reused. eWEBVIEW waits until it deactivates itself.
        if ((UnityEngine.Object) this.m_webView == (UnityEngine.Object) null)
          this.m_webView = UnityEngine.Object.Instantiate((UnityEngine.Object) this.m_WebViewEventObj) as UnityEngine.GameObject;
        this.m_webView.SetActive(true);
        if (this.m_bPushWebViewL)
          this.m_webView.GetComponent<Webview>().m_Url = DataBase.GetUrl(eTEXT_INFO.eSHOP_URL_1);
        else
          this.m_webView.GetComponent<Webview>().m_Url = DataBase.GetUrl(eTEXT_INFO.eSHOP_URL_2);
        this.m_step = GoldShopMenu.SHOP_STEP.eWEBVIEW;
        this.m_bWebViewRequest = false;
        break;
      case GoldShopMenu.SHOP_STEP.ePURCHASE_REQ:
        // With an empty queue this step idles. After PurchaseRequest it waits for
        // PaymentCompleteAwaitVerify to queue a receipt, or for a failure or cancel callback to
        // move to eSEND_STATUS.
        if (0 >= this.m_vTransactionList.Count)
          break;
        Shop_NW_Manager.GetInst().PurchaseGold(this.m_vTransactionList[0].sProductID, this.m_vTransactionList[0].sReceipt, this.m_vTransactionList[0].sSignature, this.m_vTransactionList[0].sPrice);
        // Keeps a copy after removing it from the queue, so PurchaseComplete can queue it again
        // and eSEND_STATUS can report it.
        this.m_sTransaction = this.m_vTransactionList[0];
        this.m_vTransactionList.RemoveAt(0);
        this.m_step = GoldShopMenu.SHOP_STEP.ePURCHASE;
        break;
      case GoldShopMenu.SHOP_STEP.ePURCHASE:
        if (!Shop_NW_Manager.GetInst().IsAccessEnd())
          break;
        // PurchaseComplete picks the next step from the server's result.
        this.PurchaseComplete();
        break;
      // Waits here for ConsumeSuccess or ConsumeFailed to set eSEND_STATUS.
      case GoldShopMenu.SHOP_STEP.ePURCHASE_END:
        break;
      case GoldShopMenu.SHOP_STEP.eSEND_STATUS:
        // A transaction with a product id is reported with its receipt and tracking. Otherwise the
        // chosen item is reported with no receipt and its raw price formatted to two decimals, so
        // 1.5 becomes "1.50".
        if (!string.IsNullOrEmpty(this.m_sTransaction.sProductID))
        {
          Shop_NW_Manager.GetInst().PurchaseStatus(this.m_sTransaction.sProductID, this.m_sTransaction.sReceipt, this.m_sTransaction.sPrice, this.m_sResponseContent);
          Tracking.SendEarnings(this.m_sTransaction.sProductID, this.m_sTransaction.sPrice);
          Tracking.Send(ETrackActionType.eCHARGES);
        }
        else
          Shop_NW_Manager.GetInst().PurchaseStatus(this.m_sBuyItemInfo.sProductID, string.Empty, this.m_sBuyItemInfo.fRawPrice.ToString("F2"), this.m_sResponseContent);
        this.m_step = GoldShopMenu.SHOP_STEP.eSEND_STATUS_WAIT;
        break;
      case GoldShopMenu.SHOP_STEP.eSEND_STATUS_WAIT:
        if (!Shop_NW_Manager.GetInst().IsAccessEnd())
          break;
        // Subscribers are called on every path through eSEND_STATUS, success or not, and get
        // m_sBuyItemInfo.
        if (this.m_didSuccessPayment != null)
          this.m_didSuccessPayment(this.m_sBuyItemInfo);
        this.DispPopup(this.m_sPopupContent, true, GoldShopMenu.SHOP_STEP.ePOPUP);
        break;
      case GoldShopMenu.SHOP_STEP.eCLOSE:
        if (!this.m_animCon.IsAnimationEnd() || !Shop_NW_Manager.GetInst().IsAccessEnd())
          break;
        this.m_step = GoldShopMenu.SHOP_STEP.eEND;
        this.OnFinish();
        break;
      case GoldShopMenu.SHOP_STEP.eRETRY:
        // Resends the queued transaction only after the user closes the retry popup.
        if (this.m_sPopup.gameObject.activeSelf)
          break;
        this.DontTouch(true);
        this.DispLoadingIcon(true);
        this.m_step = GoldShopMenu.SHOP_STEP.ePURCHASE_REQ;
        break;
      case GoldShopMenu.SHOP_STEP.ePOPUP:
        if (this.m_sPopup.gameObject.activeSelf)
          break;
        // When the popup closes, a new dialog is made from the m_dialog prefab with m_dialogList,
        // and any earlier instance is destroyed first.
        this.DontTouch(false);
        if (this.m_dialogList != null || (UnityEngine.Object) this.m_dialog != (UnityEngine.Object) null)
        {
          if ((UnityEngine.Object) this.m_dialogObject != (UnityEngine.Object) null)
            UnityEngine.Object.Destroy((UnityEngine.Object) this.m_dialogObject.gameObject);
          UnityEngine.GameObject gameObject = UnityEngine.Object.Instantiate((UnityEngine.Object) this.m_dialog.gameObject) as UnityEngine.GameObject;
          this.m_dialogObject = gameObject.GetComponent<DialogWindowManager>();
          this.m_dialogObject.SetList(this.m_dialogList);
          this.m_step = GoldShopMenu.SHOP_STEP.eDIALOG;
          break;
        }
        if (this.m_saleItemFlag)
          this.m_step = GoldShopMenu.SHOP_STEP.eRELOAD;
        this.m_step = GoldShopMenu.SHOP_STEP.eWAIT;
        break;
      case GoldShopMenu.SHOP_STEP.eWEBVIEW:
        // Returns to eWAIT once the web view has hidden itself.
        if (this.m_webView.activeSelf)
          break;
        this.m_step = GoldShopMenu.SHOP_STEP.eWAIT;
        break;
      case GoldShopMenu.SHOP_STEP.eRELOAD:
        // Reloads the list once the popup has closed; eOPEN then waits again for the animation and
        // the network.
        if (this.m_sPopup.gameObject.activeSelf)
          break;
        this.InitList();
        this.m_step = GoldShopMenu.SHOP_STEP.eOPEN;
        this.m_bRequestInit = false;
        break;
      case GoldShopMenu.SHOP_STEP.eDIALOG:
        // Once the dialog reports it is done, the list is cleared so the next popup does not show
        // it again.
        if (!this.m_dialogObject.IsEnd())
          break;
        this.m_dialogList = (ThemeItemData[]) null;
        UnityEngine.Object.Destroy((UnityEngine.Object) this.m_dialogObject.gameObject);
        if (this.m_saleItemFlag)
          this.m_step = GoldShopMenu.SHOP_STEP.eRELOAD;
        this.m_step = GoldShopMenu.SHOP_STEP.eWAIT;
        break;
    }
  }

  private void InitList()
  {
    // Order: clear the grid and block input, request the list, play the open animation, show
    // loading. The eOPEN step waits for the last two to finish.
    this.ClearList();
    this.DownloadStart();
    this.Bringin();
    this.DispLoadingIcon(true);
  }

  public void DownloadStart()
  {
    Shop_NW_Manager.GetInst().RequestShopList();
  }

  private void Bringin()
  {
    this.DontTouch(true);
    this.m_animCon.PlayInAnimation();
  }

  private void Dismiss()
  {
    // Closing is honoured only in eWAIT; Update runs the close itself.
    if (this.m_step != GoldShopMenu.SHOP_STEP.eWAIT)
      return;
    this.m_bRequestClose = true;
  }

  protected void OnActive()
  {
    this.DontTouch(false);
  }

  protected void OnFinish()
  {
    this.gameObject.SetActive(false);
  }

  public void ClickLawLinkL()
  {
    // Ignored outside eWAIT; Update opens the web view on its next eWAIT frame.
    if (this.m_step != GoldShopMenu.SHOP_STEP.eWAIT)
      return;
    this.m_bWebViewRequest = true;
    this.m_bPushWebViewL = true;
  }

  public void ClickLawLinkR()
  {
    if (this.m_step != GoldShopMenu.SHOP_STEP.eWAIT)
      return;
    this.m_bWebViewRequest = true;
    this.m_bPushWebViewL = false;
  }

  private void OnDestroy()
  {
    if ((UnityEngine.Object) this.m_dialogObject != (UnityEngine.Object) null)
      UnityEngine.Object.Destroy((UnityEngine.Object) this.m_dialogObject);
    if ((UnityEngine.Object) null != (UnityEngine.Object) this.m_pLoadingObject)
    {
      UnityEngine.Object.Destroy((UnityEngine.Object) this.m_pLoadingObject);
      this.m_pLoadingObject = (UnityEngine.GameObject) null;
    }
    // Drops all DidSuccessPayment subscribers so none are called after the menu is gone.
    this.m_didSuccessPayment = (System.Action<stGoldShopInfo>) null;
  }

  public void CreateList(stGoldShopInfo[] list)
  {
    // Stored so the store price callback can fill in prices and build the grid from the same
    // array.
    this.m_sItemInfoList = list;
    this.RequestItemList(this.m_sItemInfoList);
  }

  /// <summary>
  /// A null list only unblocks input and hides loading. Otherwise one row is made per item:
  /// sSaleNum of 0 or less uses the normal prefabs and more than 0 the special ones; sCurrencyId
  /// 100 or more uses the ticket prefab, 1 or 60 the gold prefab, and any other id gets no row.
  /// </summary>
  private void Create(stGoldShopInfo[] list)
  {
    if (list == null)
    {
      this.DontTouch(false);
      this.DispLoadingIcon(false);
    }
    else
    {
      UnityEngine.Vector3 zero = UnityEngine.Vector3.zero;
      // Cell height resets to 180 and rises to 200 for the whole grid if any special ticket row is
      // made.
      this.m_goGrid.cellHeight = 180f;
      for (int index = 0; index < list.Length; ++index)
      {
        UnityEngine.GameObject original = (UnityEngine.GameObject) null;
        if (list[index].sSaleNum <= 0)
        {
          if (list[index].sCurrencyId >= (short) 100)
            original = UnityEngine.Object.Instantiate((UnityEngine.Object) this.m_goTicketListItemPrefab) as UnityEngine.GameObject;
          else if (list[index].sCurrencyId == (short) 1)
            original = UnityEngine.Object.Instantiate((UnityEngine.Object) this.m_goListItemPrefab) as UnityEngine.GameObject;
          else if (list[index].sCurrencyId == (short) 60)
            original = UnityEngine.Object.Instantiate((UnityEngine.Object) this.m_goListItemPrefab) as UnityEngine.GameObject;
        }
        else if (list[index].sCurrencyId >= (short) 100)
        {
          original = UnityEngine.Object.Instantiate((UnityEngine.Object) this.m_goTicketSpecialListItemPrefab) as UnityEngine.GameObject;
          this.m_goGrid.cellHeight = 200f;
        }
        else if (list[index].sCurrencyId == (short) 1)
          original = UnityEngine.Object.Instantiate((UnityEngine.Object) this.m_goSpecialListItemPrefab) as UnityEngine.GameObject;
        else if (list[index].sCurrencyId == (short) 60)
          original = UnityEngine.Object.Instantiate((UnityEngine.Object) this.m_goSpecialListItemPrefab) as UnityEngine.GameObject;
        if ((UnityEngine.Object) original != (UnityEngine.Object) null)
        {
          // Connects the row to this menu's draggable panel so dragging a row scrolls the list.
          original.GetComponent<UIDragPanelContents>().draggablePanel = this.GetComponent<UIDraggablePanel>();
          original.transform.parent = this.m_goGrid.transform;
          original.transform.localScale = UnityEngine.Vector3.one;
          original.transform.localPosition = zero;
          // Names rows by id with at least two digits: iID 7 gives "item_07", and 123 gives
          // "item_123".
          original.name = "item_" + string.Format("{0:00}", (object) list[index].iID);
          GoldShopListItem component = original.GetComponent<GoldShopListItem>();
          if ((UnityEngine.Object) null != (UnityEngine.Object) component)
            component.Init(list[index], this);
        }
      }
      // Lays out all the new children of the grid in one pass.
      this.m_goGrid.Reposition();
      this.DontTouch(false);
      this.DispLoadingIcon(false);
    }
  }

  public void Buy(stGoldShopInfo item)
  {
    // Taps outside eWAIT, or while an earlier tap is still pending, are ignored.
    if (this.m_step != GoldShopMenu.SHOP_STEP.eWAIT || this.m_PurchaseStete != GoldShopMenu.PurchaseState.eNone)
      return;
    this.m_PurchaseStete = GoldShopMenu.PurchaseState.eBuyButton;
    this.m_sBuyItemInfo = item;
    if (item.sSaleNum < (short) 1)
      return;
    this.m_saleItemFlag = true;
  }

  /// <summary>
  /// Blocks input even when there is no grid. Unity destroys objects at the end of the frame, so
  /// the children can be destroyed while they are being enumerated.
  /// </summary>
  public void ClearList()
  {
    this.DontTouch(true);
    if (!((UnityEngine.Object) null != (UnityEngine.Object) this.m_goGrid))
      return;
    UnityEngine.Transform transform1 = this.m_goGrid.transform;
    foreach (UnityEngine.Transform transform2 in transform1)
      UnityEngine.Object.Destroy((UnityEngine.Object) transform2.gameObject);
  }

  /// <summary>
  /// Maps the server result. -7 and -4 to 0 are retryable network errors: the transaction goes back
  /// in the queue and a popup leads to eRETRY. -6, -5 and 1 are final: the product is consumed and
  /// the flow waits in ePURCHASE_END. Any other value goes back in the queue with no popup and is
  /// resent on the next frame.
  /// </summary>
  private void PurchaseComplete()
  {
    bool flag1 = false;
    bool flag2 = false;
    switch (Shop_NW_Manager.GetInst().GetPurchaseGoldResult())
    {
      case -7:
        this.m_sPopupContent = "通信に失敗しました\n通信環境の良い場所で再度実行してください";
        flag1 = true;
        break;
      case -6:
        flag2 = true;
        this.m_sResponseContent = "FAILED Duplicate Receipt";
        this.m_sPopupContent = "商品情報が正しくないため正常に処理を完了できませんでした";
        this.m_step = GoldShopMenu.SHOP_STEP.ePURCHASE_END;
        break;
      case -5:
        flag2 = true;
        this.m_sResponseContent = "FAILED Receipt is invalid";
        this.m_sPopupContent = "商品情報が正しくないため正常に処理を完了できませんでした";
        this.m_step = GoldShopMenu.SHOP_STEP.ePURCHASE_END;
        break;
      case -4:
        this.m_sPopupContent = "Storeに接続できませんでした\n通信環境の良い場所で再度実行してください";
        flag1 = true;
        break;
      case -3:
        this.m_sPopupContent = "通信に失敗しました\n通信環境の良い場所で再度実行してください";
        flag1 = true;
        break;
      case -2:
        this.m_sPopupContent = "通信に失敗しました\n通信環境の良い場所で再度実行してください";
        flag1 = true;
        break;
      case -1:
        this.m_sPopupContent = "通信に失敗しました\n通信環境の良い場所で再度実行してください";
        flag1 = true;
        break;
      case 0:
        this.m_sPopupContent = "通信に失敗しました\n通信環境の良い場所で再度実行してください";
        flag1 = true;
        break;
      case 1:
        flag2 = true;
        this.m_sResponseContent = "SUCCSESS";
        this.m_sPopupContent = SystemGlobalText.Instance.GetText(0, 347);
        break;
    }
    // Read for every result; ePOPUP shows it after the popup closes.
    this.m_dialogList = Shop_NW_Manager.GetInst().GetPurchaseGoldDialog();
    if (flag2)
    {
      ((InAppPurchase) UnityEngine.Object.FindObjectOfType<InAppPurchase>()).consumeProduct(this.m_sBuyItemInfo.sProductID);
      this.m_step = GoldShopMenu.SHOP_STEP.ePURCHASE_END;
    }
    else
    {
      // Goes back in the queue so ePURCHASE_REQ or eRETRY sends the same receipt again.
      this.m_vTransactionList.Add(this.m_sTransaction);
      this.m_step = GoldShopMenu.SHOP_STEP.ePURCHASE_REQ;
      if (!flag1)
        return;
      this.DispPopup(this.m_sPopupContent, true, GoldShopMenu.SHOP_STEP.eRETRY);
    }
  }

  /// <summary>
  /// True activates every blocking collider and stops input; false hides them.
  /// </summary>
  private void DontTouch(bool enable)
  {
    for (int index = 0; index < this.m_goFrontColider.Length; ++index)
      this.m_goFrontColider[index].SetActive(enable);
  }

  private void DispLoadingIcon(bool enable)
  {
    this.m_pLoadingObject.SetActive(enable);
  }

  private void DispPopup(string text, bool dispButton = true, GoldShopMenu.SHOP_STEP next = GoldShopMenu.SHOP_STEP.ePOPUP)
  {
    // Sets the next step before showing the popup. ePOPUP and eRETRY wait for the popup to
    // deactivate, and input is unblocked so its buttons work.
    this.m_step = next;
    this.m_sPopup.Bllingin(dispButton);
    this.m_sPopup.Text = text;
    this.DontTouch(false);
    this.DispLoadingIcon(false);
  }

  protected void PurchaseRequest()
  {
    this.m_PurchaseStete = GoldShopMenu.PurchaseState.eNone;
    // Two caps: paid stones plus the gain must not pass sc_iGOLD_MAX, and all stones plus the gain
    // must not pass twice that. With a cap of 1000, 950 paid stones and a gain of 100, 1050 is
    // over the cap, so only a popup is shown.
    if (GameDefine.sc_iGOLD_MAX < GameStateManager.g_PayStoneNum + this.m_sBuyItemInfo.iGain)
    {
      this.DispPopup("所持最大量(" + (object) GameDefine.sc_iGOLD_MAX + ")を超えるため購入できません", true, GoldShopMenu.SHOP_STEP.ePOPUP);
    }
    else
    {
      if (GameDefine.sc_iGOLD_MAX * 2 < GameStateManager.g_stoneNum + this.m_sBuyItemInfo.iGain)
      {
        this.DispPopup("所持最大量(" + (object) (GameDefine.sc_iGOLD_MAX * 2) + ")を超えるため購入できません", true, GoldShopMenu.SHOP_STEP.ePOPUP);
      }
      else
      {
        // ePURCHASE_REQ idles with an empty queue until a store callback queues a receipt or moves
        // the flow to eSEND_STATUS.
        this.m_step = GoldShopMenu.SHOP_STEP.ePURCHASE_REQ;
        ((InAppPurchase) UnityEngine.Object.FindObjectOfType<InAppPurchase>()).purchaseProduct(this.m_sBuyItemInfo.sProductID, GoldShopMenu.GetDeveloperPayloar());
        this.m_sResponseContent = string.Empty;
        this.DontTouch(true);
        this.DispLoadingIcon(true);
      }
    }
  }

  public void RequestItemList(stGoldShopInfo[] list)
  {
    // Product ids are collected in list order and passed to the store query.
    string[] skus = new string[list.Length];
    for (int index = 0; index < skus.Length; ++index)
      skus[index] = list[index].sProductID;
    ((InAppPurchase) UnityEngine.Object.FindObjectOfType<InAppPurchase>()).getProductList(skus);
  }

  protected void QueryInventorySuccess(System.Collections.Generic.List<GoodsData> availableList, System.Collections.Generic.List<GoodsData> unConsumeItemList)
  {
    // Copies the store price onto each item with a matching productId. Items the store does not
    // return keep the server's sPrice.
    for (int index1 = 0; index1 < this.m_sItemInfoList.Length; ++index1)
    {
      for (int index2 = 0; index2 < availableList.Count; ++index2)
      {
        if (this.m_sItemInfoList[index1].sProductID.CompareTo(availableList[index2].productId) == 0)
        {
          this.m_sItemInfoList[index1].sPrice = availableList[index2].price;
          break;
        }
      }
    }
    this.Create(this.m_sItemInfoList);
    // Any purchases the store still lists as unconsumed are queued for verification, and eWAIT
    // picks them up on its next frame.
    if (0 >= unConsumeItemList.Count)
      return;
    for (int index1 = 0; index1 < unConsumeItemList.Count; ++index1)
    {
      GoldShopMenu.stTransactionData stTransactionData = new GoldShopMenu.stTransactionData();
      stTransactionData.sProductID = unConsumeItemList[index1].productId;
      stTransactionData.sReceipt = unConsumeItemList[index1].json;
      stTransactionData.sSignature = unConsumeItemList[index1].signature;
      foreach (stGoldShopInfo itemInfo in this.m_sItemInfoList)
      {
        // There is no break, so if ids repeat the last match sets the price; with no match the
        // price falls back to "unknown".
        if (itemInfo.sProductID.CompareTo(unConsumeItemList[index1].productId) == 0)
          stTransactionData.sPrice = itemInfo.sPrice;
      }
      if (string.IsNullOrEmpty(stTransactionData.sPrice))
        stTransactionData.sPrice = "unknown";
      this.m_vTransactionList.Add(stTransactionData);
    }
    // Points the consume step at the first unconsumed product. With A and B pending, both are
    // queued and sProductID becomes A.
    this.m_sBuyItemInfo.sProductID = unConsumeItemList[0].productId;
  }

  protected void QueryInventoryFailed(string message)
  {
    // Shows the error popup; ePOPUP then returns to eWAIT with an empty grid.
    this.DispPopup("リストの取得に失敗しました\nGoogleアカウントにサインインしているかご確認ください", true, GoldShopMenu.SHOP_STEP.ePOPUP);
  }

  /// <summary>
  /// Left empty: receipts arrive through PaymentCompleteAwaitVerify instead.
  /// </summary>
  protected void PaymentSuccess(string productId, string orderId)
  {
  }

  protected void ConsumeSuccess(GoodsData goodsData)
  {
    // After a successful consume the flow reports status, then shows the success popup.
    this.m_sResponseContent = "Consume Success. productID" + goodsData.productId;
    this.m_sPopupContent = SystemGlobalText.Instance.GetText(0, 347);
    this.m_step = GoldShopMenu.SHOP_STEP.eSEND_STATUS;
  }

  protected void ConsumeFailed(string message)
  {
    // A failed consume is still reported to the server, with the store's message as the response.
    this.m_sPopupContent = "決済に失敗しました";
    this.m_sResponseContent = message;
    this.m_step = GoldShopMenu.SHOP_STEP.eSEND_STATUS;
  }

  protected void FailedPurchase(string message)
  {
    this.m_sResponseContent = message;
    // Case-sensitive search: "user cancelled" gets the cancel text, but "Cancelled" gets the
    // general failure text.
    if (0 <= message.IndexOf("cancel"))
      this.m_sPopupContent = "キャンセルしました";
    else
      this.m_sPopupContent = "購入に失敗しました";
    this.m_step = GoldShopMenu.SHOP_STEP.eSEND_STATUS;
  }

  protected void CancelledPurchase(string message)
  {
    this.m_sResponseContent = message;
    this.m_sPopupContent = "キャンセルしました";
    this.m_step = GoldShopMenu.SHOP_STEP.eSEND_STATUS;
  }

  /// <summary>
  /// Builds a transaction from the store receipt and queues it for ePURCHASE_REQ. If a product is
  /// already chosen, its price is used. Otherwise the price is looked up by productId, falling back
  /// to "unknown", and the product id becomes the chosen item so the later consume targets it.
  /// </summary>
  protected void PaymentCompleteAwaitVerify(string productId, string receiptId, string signature)
  {
    GoldShopMenu.stTransactionData stTransactionData = new GoldShopMenu.stTransactionData();
    stTransactionData.sProductID = productId;
    stTransactionData.sReceipt = receiptId;
    stTransactionData.sSignature = signature;
    if (!string.IsNullOrEmpty(this.m_sBuyItemInfo.sProductID))
    {
      stTransactionData.sPrice = this.m_sBuyItemInfo.sPrice;
    }
    else
    {
      foreach (stGoldShopInfo itemInfo in this.m_sItemInfoList)
      {
        if (itemInfo.sProductID.CompareTo(productId) == 0)
          stTransactionData.sPrice = itemInfo.sPrice;
      }
      if (string.IsNullOrEmpty(stTransactionData.sPrice))
        stTransactionData.sPrice = "unknown";
      this.m_sBuyItemInfo.sProductID = productId;
    }
    this.m_vTransactionList.Add(stTransactionData);
  }

  /// <summary>
  /// Records whether a buy tap is waiting for the next eWAIT frame.
  /// </summary>
  public enum PurchaseState
  {
    eNone,
    eBuyButton,
  }

  /// <summary>
  /// Declaration order matters: IsCanClose compares steps with &gt;= eWAIT.
  /// </summary>
  public enum SHOP_STEP
  {
    eINIT,
    eOPEN,
    eGETLIST,
    eWAIT,
    ePURCHASE_REQ,
    ePURCHASE,
    ePURCHASE_END,
    eSEND_STATUS,
    eSEND_STATUS_WAIT,
    eWEBVIEW,
    eCLOSE,
    eEND,
    eRETRY,
    ePOPUP,
    eRELOAD,
    eDIALOG,
  }

  /// <summary>
  /// One store receipt waiting for server verification. sPrice is the store's price text, or
  /// "unknown" when no matching item was found.
  /// </summary>
  public struct stTransactionData
  {
    public string sProductID;
    public string sReceipt;
    public string sSignature;
    public string sPrice;
  }
}
