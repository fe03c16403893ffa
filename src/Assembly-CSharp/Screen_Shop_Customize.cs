/*
 * Shows the item detail screen for one shop category and handles exchanging an item for currency.
 * Init subscribes to payment events and starts a coroutine that requests the category detail from
 * Shop_NW_Manager and polls until the access ends. It then either shows an error popup or fills
 * the screen. DispStart builds one icon per item and selects the first; each icon calls
 * ItemChange, which redraws the panel through ItemSet. m_detailInfo holds the selected item and
 * m_haveCurrencyNum a locally tracked balance, which the purchase flow, exchange results and
 * payment events all update. A purchase goes from DidTapDecideProc through a confirm popup, a
 * local balance check and ConnectExchange, then refreshes the counts and shows the completion
 * dialog.
 */
using System;
using System.Collections;
using UnityEngine;

public class Screen_Shop_Customize : ScreenBase
{
	public GameObject m_iconPrefab;
    public UIGrid m_iconGrid;
    public UILabel m_itemNameLabel;
    public UILabel m_memberNameLabel;
    public UILabel[] m_itemDetailLabel;
    public UILabel m_memberCountLabel;
    public GameObject m_memberCountObj;
	public UITexture[] m_image;
    public UISprite m_bgWaku;
    public UILabel m_ticketLabel;
	public GameObject m_ticketObj;
	public UILabel m_needTicketLabel;
	public GameObject m_needTicketObj;
	public UILabel m_needOtoishiLabel;
	public GameObject m_needOtoishiObj;
	public GameObject m_customizeRoot;
	
	/// <summary>
	/// Category passed to Init; it is sent with both the detail request and the exchange request.
	/// </summary>
	private int m_categoryId;
	/// <summary>
	/// Item currently on screen: it starts as the first item when the list is built and is replaced
	/// by ItemChange. Price, currency id and item id for a purchase are all read from here.
	/// </summary>
	private stShopItemDetailData m_detailInfo;
    /// <summary>
    /// Balance seeded from the detail response's m_restTicketCount, raised by matching payment
    /// events and replaced by the post-exchange count; it is compared with the price before an
    /// exchange is sent.
    /// </summary>
    private int m_haveCurrencyNum;

	/// <summary>
	/// Removes the payment handler added in Init so the event no longer points at this screen, and
	/// clears the HUD loading flag in case disposal happens before the list finishes building.
	/// </summary>
	public override void Dispose()
	{
		Common.DidSuccessPayment -= new Action<stGoldShopInfo>(DidSuccessPaymentProc);
		View_Shop_HUD.SharedInstance.IsLoading = false;
		base.Dispose();
        System.GC.WaitForPendingFinalizers();
        System.GC.Collect();
    }
	
	/// <summary>
	/// The content root stays hidden until data arrives; didConnectEnd receives true once the
	/// detail request succeeds, and false after the error popup is answered.
	/// </summary>
	public void Init( Action<bool> didConnectEnd, int categoryId )
	{
		m_customizeRoot.SetActive(false);
		m_categoryId = categoryId;
		Common.DidSuccessPayment += new Action<stGoldShopInfo>(DidSuccessPaymentProc);
		StartCoroutine(InitInteranlProc(didConnectEnd));
    }

    private IEnumerator InitInteranlProc(Action<bool> didConnectEnd)
    {
		// The loading flag stays set until CreateListItem has finished waiting for the item
		// textures.
		View_Shop_HUD.SharedInstance.IsLoading = true;

		Shop_NW_Manager mng = Shop_NW_Manager.GetInst();
        mng.RequestShopItemDetail(m_categoryId);
        // Polls once per frame; the detail info is read only after the access has ended.
        while (!mng.IsAccessEnd())
        {
            yield return null;
        }
		
		stShopItemDetailInfo info = mng.GetShopItemDetailInfo();
        if (info.m_bError)
        {
            // The popup callback loads the resume scene when one is given and otherwise closes the
            // shop, then reports failure to the caller.
            ShopSController.SharedInstance.CreatePopup(info.m_errorMsg, eBUTTON_TYPE.CONFIRM, delegate(bool bTapYes)
            {
                if (!string.IsNullOrEmpty(info.m_resumeSceneName))
                {
                    GameStateManager.LoadLevel(info.m_resumeSceneName, false);
                }
                else
                {
                    ShopSController.SharedInstance.CloseShop();
                }
                didConnectEnd(false);
            });
            yield break;
        }
        // Success is reported before the display is built.
        if (didConnectEnd != null)
        {
            didConnectEnd(true);
        }
        DispStart();
		yield break;
    }
	
	private void DispStart()
	{
	    stShopItemDetailInfo info = Shop_NW_Manager.GetInst().GetShopItemDetailInfo();
		m_ticketLabel.text = info.m_restTicketCount.ToString();
        m_haveCurrencyNum = info.m_restTicketCount;
		// The member counter reads "count/max" only when both values are non-zero, so 12 and 50
		// give "12/50"; otherwise the whole counter object is hidden.
		if( info.m_characterCount != 0 && info.m_warehouseMax != 0 ){
			m_memberCountLabel.text = info.m_characterCount.ToString() + "/" + info.m_warehouseMax;
			m_memberCountObj.SetActive(true);
		} else {
			m_memberCountObj.SetActive(false);
		}
        ChangeWakuColor();
        // The root is shown in the same frame while the list keeps building inside the coroutine.
        StartCoroutine(CreateListItem(info));
        m_customizeRoot.SetActive(true);
    }

    private IEnumerator CreateListItem(stShopItemDetailInfo data)
    {
		// The grid stays hidden while icons are added, and is shown and repositioned only after
		// the textures have loaded.
		m_iconGrid.gameObject.SetActive(false);
		for(int i=0;i<data.m_Items.Length;i++)
		{
			// Each icon gets ItemChange as its selection callback; only the first icon's toggle is
			// switched on.
			GameObject obj = ObjectGenerator.SharedInstance.InstantiatePrefab(m_iconGrid.gameObject, "member_face_btn");
            obj.GetComponent<ShopDetailIcon>().SetData(data.m_Items[i], ItemChange);
			if( i == 0 )
			{
				obj.GetComponent<UIToggle>().value = true;
			}
		}
		// Draws the first item so the panel matches the toggled icon before the textures are
		// awaited.
		m_detailInfo = data.m_Items[0];
		ItemSet();
		yield return StartCoroutine(WaitItemTextureDownLoad());
		m_iconGrid.gameObject.SetActive(true);
		m_iconGrid.repositionNow = true;
		View_Shop_HUD.SharedInstance.IsLoading = false;
	}
	
	/// <summary>
	/// The old member name and textures are cleared first, so an item with no member id, or with no
	/// image for a slot, leaves that part blank.
	/// </summary>
	private void ItemSet()
	{
		ItemReset();
		m_itemNameLabel.text = m_detailInfo.m_shopItemName;
		SetItemDetailText();
		SetPrice();
		// The member name is looked up only for positive ids.
		if(0 < m_detailInfo.m_memberId)
		{
			m_memberNameLabel.text = SystemGlobalText.Instance.GetText(4, m_detailInfo.m_memberId);
		}
		for(int i=0;i<m_detailInfo.m_imageData.Length;i++)
		{
			// m_position is one-based: position 1 fills m_image[0], and positions outside
			// 1..m_image.Length are skipped. Each call adds a new AttachAssetBundleTexture
			// component to this object.
			if(0 < m_detailInfo.m_imageData[i].m_position && m_detailInfo.m_imageData[i].m_position <= m_image.Length)
			{
				gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo(m_image[m_detailInfo.m_imageData[i].m_position-1], m_detailInfo.m_imageData[i].m_image, true);
			}
		}
	}
	
	/// <summary>
	/// Waits image by image until every in-range bundle of the current item reports loaded. It uses
	/// the same position filter as ItemSet, so out-of-range entries are never waited on.
	/// </summary>
	private IEnumerator WaitItemTextureDownLoad()
	{
		for(int i=0;i<m_detailInfo.m_imageData.Length;i++)
		{
			if(0 < m_detailInfo.m_imageData[i].m_position && m_detailInfo.m_imageData[i].m_position <= m_image.Length)
			{
				while(AssetBundleCtrl.sInstance.IsLoadedResource(m_detailInfo.m_imageData[i].m_image) == false)
        		{
        		    yield return null;
        		}
			}
		}
		yield break;
	}
	
	private void ItemReset()
	{
		m_memberNameLabel.text = string.Empty;
		for(int i=0;i<m_image.Length;i++)
		{
			m_image[i].mainTexture = null;
		}
	}

	private void SetItemDetailText()
	{
		// Line i of the detail text goes to label i. Labels beyond the line count are hidden and
		// lines beyond the label count are dropped: "a\nb" with three labels shows two and hides
		// the third.
		string[] val = m_detailInfo.m_shopItemDetail.Split('\n');
		for(int i=0;i<m_itemDetailLabel.Length;i++)
		{
			if(val.Length > i){
				m_itemDetailLabel[i].gameObject.SetActive(true);
				m_itemDetailLabel[i].text = val[i];
			} else {
				m_itemDetailLabel[i].gameObject.SetActive(false);
			}
		}
	}
	
	private void SetPrice()
	{
		// Currency 1 shows the Otoishi price and hides both ticket objects; currency 3, or any id
		// of 100 or more, shows the ticket price and the ticket balance. Other ids change no
		// visibility and keep whatever the previous item set.
		if(m_detailInfo.m_currrencyId == 1)
		{
			m_needOtoishiObj.SetActive(true);
			m_needOtoishiLabel.text = m_detailInfo.m_price.ToString();
			m_needTicketObj.SetActive(false);
			m_ticketObj.SetActive(false);
		} else if (m_detailInfo.m_currrencyId == 3 || 100 <= m_detailInfo.m_currrencyId)
		{
			m_needOtoishiObj.SetActive(false);
			m_needTicketLabel.text = m_detailInfo.m_price.ToString();
			m_needTicketObj.SetActive(true);
			m_ticketObj.SetActive(true);
		}
	}
	
	/// <summary>
	/// Selection callback from the icons: replaces the shown item and redraws the panel.
	/// </summary>
	public void ItemChange(stShopItemDetailData t_data)
	{
		m_detailInfo = t_data;
		ItemSet();
	}

    private void ChangeWakuColor()
    {
        // The frame is tinted by the selected group; any other group keeps its existing color.
        switch (GameStateManager.g_selectedGroup)
        {
            case SELECTED_GROUP.SELECTED_GROUP_PRIDELOR:
                this.m_bgWaku.color = new Color(1f, 0.92156863f, 0.92941177f);
                break;
            case SELECTED_GROUP.SELECTED_GROUP_ALBETOR:
                this.m_bgWaku.color = new Color(1f, 0.9607843f, 0.8666667f);
                break;
            case SELECTED_GROUP.SELECTED_GROUP_TELREVIO:
                this.m_bgWaku.color = new Color(1f, 0.80784315f, 0.8509804f);
                break;
            case SELECTED_GROUP.SELECTED_GROUP_TELNORA:
                this.m_bgWaku.color = new Color(0.8156863f, 0.9372549f, 1f);
                break;
            default:
                break;
        }
    }

    private void DidTapDecide()
    {
        StartCoroutine("DidTapDecideProc");
    }

    private void DidTapDecideProc()
    {
        // The confirm text is the currency's label plus the price, added only when the price is
        // positive, followed by a formatted line with the item name. Any other currency id returns
        // without a popup.
        string txt = string.Empty;
        string txtNotEnough = string.Empty;
        if (m_detailInfo.m_currrencyId == 1)
        {
            txtNotEnough = SystemGlobalText.Instance.GetText(0, 277);
            txt = SystemGlobalText.Instance.GetText(0, 177);
            if (0 < m_detailInfo.m_price)
            {
                txt += " " + m_detailInfo.m_price.ToString() + "個";
            }
        }
        else if (m_detailInfo.m_currrencyId == 3 || 100 <= m_detailInfo.m_currrencyId)
        {
            txtNotEnough = SystemGlobalText.Instance.GetText(0, 323);
            txt = SystemGlobalText.Instance.GetText(0, 178);
            if (0 < m_detailInfo.m_price)
            {
                txt += " " + m_detailInfo.m_price.ToString() + "枚";
            }
        }
        else
        {
            return;
        }

        txt += string.Format(SystemGlobalText.Instance.GetText(0, 611), m_detailInfo.m_shopItemName);
        ShopSController.SharedInstance.CreatePopup(txt, eBUTTON_TYPE.SELECT, delegate(bool bTapYes)
        {
            if (!bTapYes)
            {
                return;
            }
            // After the user confirms, the check uses the local m_haveCurrencyNum rather than a
            // fresh server value.
            if (m_haveCurrencyNum < m_detailInfo.m_price)
            {
                ShopSController.SharedInstance.CreatePopup(txtNotEnough, eBUTTON_TYPE.CONFIRM, null);
                return;
            }

            ExecuteExchangeProc();
        });
    }
	
    private void ExecuteExchangeProc()
    {
        // On success the member count is refreshed by the same rule as DispStart. With a next
        // scene, Yes moves there and No stays and refreshes the balance; with no next scene,
        // confirming refreshes the balance.
        RequestExchange(delegate(bool bSuccess)
        {
            if (!bSuccess)
            {
                return;
            }

            int num = Shop_NW_Manager.GetInst().GetItemExchangeCharacterCount();
            int num2 = Shop_NW_Manager.GetInst().GetItemExchangeWarehouseMax();
            if (num != 0 && num2 != 0)
            {
                m_memberCountLabel.text = num.ToString() + "/" + num2;
                m_memberCountObj.SetActive(true);
            }
            else
            {
                m_memberCountObj.SetActive(false);
            }
            string itemExchangeCompleteDialog = Shop_NW_Manager.GetInst().GetItemExchangeCompleteDialog();
            if (!string.IsNullOrEmpty(Shop_NW_Manager.GetInst().GetItemExchangeNextScene()))
            {
                ShopSController.SharedInstance.CreatePopup(itemExchangeCompleteDialog, eBUTTON_TYPE.SELECT, delegate(bool bTapYes3)
                {
                    if (!bTapYes3)
                    {
                        m_haveCurrencyNum = Shop_NW_Manager.GetInst().GetItemExchangeAfterCurrencyNum();
                        m_ticketLabel.text = m_haveCurrencyNum.ToString();
                        return;
                    }

                    ShopSController.SharedInstance.GoToNextScene(Shop_NW_Manager.GetInst().GetItemExchangeNextScene());
                });
            }
            else
            {
                ShopSController.SharedInstance.CreatePopup(itemExchangeCompleteDialog, eBUTTON_TYPE.CONFIRM, delegate(bool bTapYes3)
                {
                    m_haveCurrencyNum = Shop_NW_Manager.GetInst().GetItemExchangeAfterCurrencyNum();
                    m_ticketLabel.text = m_haveCurrencyNum.ToString();
                });
            }
        });
    }
	
    private void RequestExchange(Action<bool> didConnectEnd)
    {
        StartCoroutine(ConnectExchange(didConnectEnd));
    }

    private IEnumerator ConnectExchange(Action<bool> didConnectEnd)
    {
		Shop_NW_Manager mng = Shop_NW_Manager.GetInst();
        // Sends the exchange for the current category and item, then polls each frame until the
        // access ends.
        mng.RequestShopItemExchange(m_categoryId, m_detailInfo.m_shopItemId);
        while (!mng.IsAccessEnd())
        {
            yield return null;
        }
		
        string txt = string.Empty;
        if (!mng.GetItemExchangeResult())
        {
            txt = mng.GetItemExchangeErrorMsg();
            // On failure the popup callback reports false and then loads the resume scene from the
            // exchange response.
            ShopSController.SharedInstance.CreatePopup(txt, eBUTTON_TYPE.CONFIRM, delegate(bool bTapYes)
            {
                if (didConnectEnd != null)
                {
                    didConnectEnd(false);
                }
                GameStateManager.LoadLevel(mng.GetItemExchangeResumeSceneName(), false);
            });
            yield break;
        }
        if (didConnectEnd != null)
        {
            didConnectEnd(true);
        }
        yield break;
    }
	
    /// <summary>
    /// Adds the purchased quantity only when the payment's currency matches the shown item's
    /// currency, so a balance of 5 plus a quantity of 10 shows 15.
    /// </summary>
    private void DidSuccessPaymentProc(stGoldShopInfo st)
    {
        if (st.sCurrencyId == m_detailInfo.m_currrencyId)
        {
            m_haveCurrencyNum += st.sQuantity;
            m_ticketLabel.text = m_haveCurrencyNum.ToString();
        }
    }
}
