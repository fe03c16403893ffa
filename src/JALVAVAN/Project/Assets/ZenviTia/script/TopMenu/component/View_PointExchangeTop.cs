/*
 * Runs a paged point-exchange screen backed by GachaMenu_NW_Manager. Init requests the category
 * list and then the first category's item or member list, and CreateView and CreateListItem build
 * up to 20 rows per page under a UIGrid. Every request runs as a coroutine that polls IsAccessEnd
 * and records a connection state, which the IsAccessEnd, IsExist and IsProc properties expose to
 * the owner. Tap handlers share the m_isTap guard, which TapFlagProc holds for a frame or until a
 * popup closes. An exchange goes through a confirmation popup and a trade request, and the result
 * code then picks a message, a character detail callback or a screen transition.
 */
using System;
using System.Collections;
using UnityEngine;

public class View_PointExchangeTop : ViewBase
{
	private const int m_listNum = 20;

	public GameObject m_anim;

	public GameObject m_categoryBtnPrefab;

	public GameObject m_itemListItemPrefab;

	public GameObject m_memberListItemPrefab;

	public GameObject m_ExchangePopUp;

	public GameObject m_itemDetailPopupPrefub;

	private GameObject m_listRoot;

	/// <summary>
	/// Each Request* method sets this to Running. It becomes NotExist when a fetched list is empty
	/// and Success when a request finishes with data.
	/// </summary>
	private View_PointExchangeTop.ConnectionState m_connectState;

	/// <summary>
	/// This is the category picked from the category list. It stays set while a member's sub-list
	/// is shown, so DidTapBackMemberList can request it again.
	/// </summary>
	private PointTradeCategory m_SelectCategory;

	/// <summary>
	/// Chooses which manager list, banner and row prefab CreateView and CreateListItem use.
	/// </summary>
	private View_PointExchangeTop.TradeType m_viewType;

	/// <summary>
	/// This trade id is sent with RequestPointTrade. After a member row is tapped it holds that
	/// member's id, not the category's.
	/// </summary>
	private int m_viewTradeId;

	private bool m_isOpenCategorySelect;

	/// <summary>
	/// Shared re-entry guard for all tap handlers. TapFlagProc, CharaDetail, WaitProc and OnDisable
	/// set or clear it.
	/// </summary>
	private bool m_isTap;

	/// <summary>
	/// Marks an exchange in progress from the tap until the result is handled, and is reported
	/// through IsProc.
	/// </summary>
	private bool m_isProcess;

	/// <summary>
	/// Set by CreateView to the page count. It is at least 1 in practice, because CreateView only
	/// runs after a non-empty list was fetched.
	/// </summary>
	private int m_pageMax;

	/// <summary>
	/// Cached point balance. DidTapExchange checks item costs against it before asking the server.
	/// </summary>
	private int m_pointNum;

	private Action<UnitParameter, Action> m_charaDetail;

	private Action<UnitParameter, Action> m_newCharaDetail;

	private Action<string> m_goToPath;

	private Action<stHaveTicketData[]> m_updateSpecialTikcet;

	/// <summary>
	/// One-based page index. Row indices for the page start at (m_pageNum - 1) * 20.
	/// </summary>
	private int m_pageNum = 1;

	/// <summary>
	/// An empty link makes a banner tap do nothing beyond the usual tap guard.
	/// </summary>
	private string m_bannerLink = string.Empty;

	public enum TradeType
	{
		eNormal,
		eMember
	}

	/// <summary>
	/// None holds only until Init starts the first request.
	/// </summary>
	private enum ConnectionState
	{
		None,
		Running,
		NotExist,
		Success
	}

	public bool IsAccessEnd
	{
		get
		{
			// Running, NotExist and None all read as false here.
			return this.m_connectState == View_PointExchangeTop.ConnectionState.Success;
		}
	}

	public bool IsExist
	{
		get
		{
			// True before any request is made as well, because only an empty fetched list sets
			// NotExist.
			return this.m_connectState != View_PointExchangeTop.ConnectionState.NotExist;
		}
	}

	public bool IsProc
	{
		get
		{
			// Busy while a request is in flight or while an exchange or WaitProc has marked
			// processing.
			return this.m_connectState == View_PointExchangeTop.ConnectionState.Running || this.m_isProcess;
		}
	}

	public override void Dispose()
	{
		base.Dispose();
		GameObjectEx.DestroyChildren(this.m_listRoot);
		GC.Collect();
	}

	/// <summary>
	/// Lets the owner block every tap handler and report IsProc while it runs its own work.
	/// </summary>
	public void WaitProc(bool isProc)
	{
		this.m_isProcess = isProc;
		this.m_isTap = isProc;
	}

	public void Init(Action<UnitParameter, Action> charaDetail = null, Action<UnitParameter, Action> newCharaDetail = null, Action<string> goToPath = null, Action<stHaveTicketData[]> updateSpecialTikcet = null)
	{
		this.m_charaDetail = charaDetail;
		this.m_newCharaDetail = newCharaDetail;
		this.m_goToPath = goToPath;
		this.m_updateSpecialTikcet = updateSpecialTikcet;
		this.m_connectState = View_PointExchangeTop.ConnectionState.None;
		this.m_listRoot = base.GetScript<UIGrid>("UIGrid").gameObject;
		this.m_anim = base.GetScript<AnimationController>("pivot").gameObject;
		EventDelegate.Add(base.GetScript<UIButton>("category_btn").onClick, new EventDelegate.Callback(this.DidTapCategoryList));
		EventDelegate.Add(base.GetScript<UIButton>("point_deta_btn").onClick, new EventDelegate.Callback(this.DidTapDetailPotins));
		EventDelegate.Add(base.GetScript<UIButton>("next_100ken").onClick, new EventDelegate.Callback(this.DidTapNextPage));
		EventDelegate.Add(base.GetScript<UIButton>("before_100ken").onClick, new EventDelegate.Callback(this.DidTapBackPage));
		EventDelegate.Add(base.GetScript<UIButton>("member_choice_btn").onClick, new EventDelegate.Callback(this.DidTapBackMemberList));
		EventDelegate.Add(base.GetScript<UIButton>("banner_set").onClick, new EventDelegate.Callback(this.DidTapBanner));
		// Runs only after both the category list and the first category's list arrive non-empty.
		// On failure the view stays unbuilt and the state stays NotExist.
		this.RequestStartPointExchange(delegate(bool bSuccess)
		{
			if (!bSuccess)
			{
				return;
			}
			// Index 0 is present here because RequestCategoryList reports failure when the list is
			// empty. It is the same category RequestCategoryList fetched.
			this.m_SelectCategory = GachaMenu_NW_Manager.GetInst().GetPointClassList()[0];
			this.m_viewType = this.m_SelectCategory.tradeType;
			this.m_viewTradeId = this.m_SelectCategory.tradeId;
			this.CreateCategoryBtn();
			UITexture script = base.GetScript<UITexture>("texture_category_name");
			AttachAssetBundleTexture attachAssetBundleTexture = base.gameObject.AddComponent<AttachAssetBundleTexture>();
			attachAssetBundleTexture.SetInfo(script, DataBase.GetPointExchangeCategoryName(this.m_SelectCategory.tradeClass), true);
			this.m_pointNum = GachaMenu_NW_Manager.GetInst().GetPoint();
			// Formats with group separators: 12345 shows as 12,345 under a culture that uses
			// commas.
			base.GetScript<UILabel>("point_number").text = this.m_pointNum.ToString("#,0");
			this.CreateView();
		});
	}

	/// <summary>
	/// Rebuilds the view for the current m_viewType: it takes the list length and banner, resets to
	/// page 1, loads the banner texture, and fills the first page.
	/// </summary>
	private void CreateView()
	{
		int num = 0;
		string text = string.Empty;
		switch (this.m_viewType)
		{
		case View_PointExchangeTop.TradeType.eNormal:
			num = GachaMenu_NW_Manager.GetInst().GetPointTradeList().Length;
			text = GachaMenu_NW_Manager.GetInst().GetPointTradeBanner().m_imagePass;
			this.m_bannerLink = GachaMenu_NW_Manager.GetInst().GetPointTradeBanner().m_linkPass;
			break;
		case View_PointExchangeTop.TradeType.eMember:
			num = GachaMenu_NW_Manager.GetInst().GetPointTradeMemberList().Length;
			text = GachaMenu_NW_Manager.GetInst().GetPointTradeMemberBanner().m_imagePass;
			this.m_bannerLink = GachaMenu_NW_Manager.GetInst().GetPointTradeMemberBanner().m_linkPass;
			break;
		}
		this.m_pageNum = 1;
		// Rounds up: 45 entries give ceil(2.25) = 3 pages, and 40 entries give exactly 2.
		this.m_pageMax = (int)Mathf.Ceil((float)((float)num / 20f));
		UITexture script = base.GetScript<UITexture>("UItexture_banner");
		AttachAssetBundleTexture attachAssetBundleTexture = base.gameObject.AddComponent<AttachAssetBundleTexture>();
		attachAssetBundleTexture.SetInfo(script, text, true);
		this.CreateListItem();
	}

	/// <summary>
	/// Clears the previous rows, unloads character face assets, and instantiates one row for each
	/// index on the current page. Indices past the end of the list are skipped, so the last page
	/// can be short.
	/// </summary>
	private void CreateListItem()
	{
		GameObjectEx.DestroyChildren(this.m_listRoot);
		float cellHeight = this.m_listRoot.GetComponent<UIGrid>().cellHeight;
		AssetBundleCtrl.sInstance.UnloadCharaFace();
		for (int i = 0; i < 20; i++)
		{
			// For example, page 3 with i = 5 gives index (3 - 1) * 20 + 5 = 45.
			int num = (this.m_pageNum - 1) * 20 + i;
			switch (this.m_viewType)
			{
			case View_PointExchangeTop.TradeType.eNormal:
				if (num < GachaMenu_NW_Manager.GetInst().GetPointTradeList().Length)
				{
					GameObject gameObject = UnityEngine.Object.Instantiate(this.m_itemListItemPrefab) as GameObject;
					gameObject.transform.parent = this.m_listRoot.transform;
					gameObject.transform.localScale = Vector3.one;
					// Rows are first placed by hand at -cellHeight * i. The grid is laid out
					// properly later in Reposition.
					gameObject.transform.localPosition = new Vector3(0f, -cellHeight * (float)i, 0f);
					ListItem_PointExchange component = gameObject.GetComponent<ListItem_PointExchange>();
					PointTradeItem item = GachaMenu_NW_Manager.GetInst().GetPointTradeList()[num];
					// Each item row reports taps back to DidTapExchange, CharaDetail and
					// ItemDetail.
					component.Init(item, new Action<PointTradeItem>(this.DidTapExchange), new Action<UnitParameter, string>(this.CharaDetail), new Action<PointTradeItem>(this.ItemDetail));
				}
				break;
			case View_PointExchangeTop.TradeType.eMember:
				if (num < GachaMenu_NW_Manager.GetInst().GetPointTradeMemberList().Length)
				{
					GameObject gameObject2 = UnityEngine.Object.Instantiate(this.m_memberListItemPrefab) as GameObject;
					gameObject2.transform.parent = this.m_listRoot.transform;
					gameObject2.transform.localScale = Vector3.one;
					gameObject2.transform.localPosition = new Vector3(0f, -cellHeight * (float)i, 0f);
					ListItem_Point_MemberList component2 = gameObject2.GetComponent<ListItem_Point_MemberList>();
					PointMemberData groupInfo = GachaMenu_NW_Manager.GetInst().GetPointTradeMemberList()[num];
					// Member rows report only a trade id, which DidTapMemberListItem uses to open
					// that member's item list.
					component2.Init(groupInfo, new Action<int>(this.DidTapMemberListItem));
				}
				break;
			}
		}
		base.StartCoroutine(this.Reposition());
		// The page buttons are enabled only when a next or previous page exists. That keeps the
		// clamps in DidTapNextPage and DidTapBackPage from being reached normally.
		base.GetScript<UIButton>("next_100ken").isEnabled = (this.m_pageNum < this.m_pageMax);
		base.GetScript<UIButton>("next_100ken").UpdateColor(this.m_pageNum < this.m_pageMax, false);
		base.GetScript<UIButton>("before_100ken").isEnabled = (this.m_pageNum > 1);
		base.GetScript<UIButton>("before_100ken").UpdateColor(this.m_pageNum > 1, false);
		// Zero-padded page counter: page 3 of 5 shows as 03/05.
		base.GetScript<UILabel>("purchase_history_date_count").text = string.Format("{0:00}", this.m_pageNum) + "/" + string.Format("{0:00}", this.m_pageMax);
	}

	/// <summary>
	/// Scrolls the list back to the top right away, then repositions the grid one frame later,
	/// after this frame's row changes.
	/// </summary>
	private IEnumerator Reposition()
	{
		base.GetScript<UIDraggablePanel>("point_exchange_scroll_set/scroll_view").SetDragAmount(0f, 0f, false);
		base.GetScript<ScrollReseter>("point_exchange_scroll_set/scroll_view").ResetScroll();
		yield return null;
		this.m_listRoot.GetComponent<UIGrid>().Reposition();
		yield break;
	}

	private void CreateCategoryBtn()
	{
		// Adds one toggle button per category. The first starts active, which matches the category
		// Init selects at index 0.
		UIGrid script = base.GetScript<UIGrid>("grid");
		PointTradeCategory[] pointClassList = GachaMenu_NW_Manager.GetInst().GetPointClassList();
		for (int i = 0; i < pointClassList.Length; i++)
		{
			GameObject gameObject = UnityEngine.Object.Instantiate(this.m_categoryBtnPrefab) as GameObject;
			gameObject.transform.parent = script.transform;
			gameObject.transform.localScale = Vector3.one;
			ListItem_Point_CategoryList component = gameObject.GetComponent<ListItem_Point_CategoryList>();
			component.Init(pointClassList[i], new Action<PointTradeCategory, GameObject>(this.DidTapChangeCategoty));
			if (i == 0)
			{
				gameObject.GetComponent<UIToggle>().startsActive = true;
			}
		}
		script.repositionNow = true;
	}

	/// <summary>
	/// Plays the close animation unless it is already playing. If the open animation starts at any
	/// point (the list was reopened), it stops without hiding the panel; otherwise it hides the
	/// panel once the animation ends.
	/// </summary>
	private IEnumerator WaitCategoryListCloseAnim()
	{
		Animation anim = base.GetScript<Animation>("category_list_set");
		if (anim.IsPlaying("point_category_out"))
		{
			yield break;
		}
		anim.Play("point_category_out");
		yield return null;
		if (anim.IsPlaying("point_category_in"))
		{
			yield break;
		}
		this.m_isOpenCategorySelect = false;
		while (anim.isPlaying)
		{
			if (anim.IsPlaying("point_category_in"))
			{
				yield break;
			}
			yield return null;
		}
		anim.gameObject.SetActive(false);
		yield break;
	}

	/// <summary>
	/// Blocks taps and disables the buttons while the host shows character details. When the host
	/// calls back, it re-enables the buttons, resets the page buttons from the page bounds, shows
	/// any pending message, and clears both flags.
	/// </summary>
	private void CharaDetail(UnitParameter param, string afterPopupText)
	{
		if (this.m_isTap)
		{
			return;
		}
		this.m_isTap = true;
		base.IsEnableButton = false;
		this.m_charaDetail(param, delegate
		{
			base.IsEnableButton = true;
			base.GetScript<UIButton>("next_100ken").isEnabled = (this.m_pageNum < this.m_pageMax);
			base.GetScript<UIButton>("before_100ken").isEnabled = (this.m_pageNum > 1);
			if (!string.IsNullOrEmpty(afterPopupText))
			{
				PopUpManager.Instance.Create(0, -1, false);
				PopUpManager.Instance.ChangeLabel(afterPopupText);
				PopUpManager.Instance.ChangeButtonType(2);
			}
			this.m_isProcess = false;
			this.m_isTap = false;
		});
	}

	/// <summary>
	/// Unlike CharaDetail, this does not set m_isTap or button enablement. On completion it only
	/// shows the message and clears m_isProcess.
	/// </summary>
	private void NewCharaDetail(UnitParameter param, string afterPopupText)
	{
		this.m_newCharaDetail(param, delegate
		{
			if (!string.IsNullOrEmpty(afterPopupText))
			{
				PopUpManager.Instance.Create(0, -1, false);
				PopUpManager.Instance.ChangeLabel(afterPopupText);
				PopUpManager.Instance.ChangeButtonType(2);
			}
			this.m_isProcess = false;
		});
	}

	/// <summary>
	/// Opens the item detail popup. TapFlagProc then keeps taps blocked until the popup is
	/// deactivated or destroyed.
	/// </summary>
	private void ItemDetail(PointTradeItem item)
	{
		if (this.m_isTap)
		{
			return;
		}
		GameObject gameObject = UnityEngine.Object.Instantiate(this.m_itemDetailPopupPrefub) as GameObject;
		gameObject.transform.localScale = Vector3.one;
		gameObject.transform.localPosition = Vector3.zero;
		ItemDetailPopup component = gameObject.GetComponent<ItemDetailPopup>();
		component.Init(item);
		base.StartCoroutine(this.TapFlagProc(gameObject));
	}

	/// <summary>
	/// While the category list is open, it closes the list on any touch end or mouse release
	/// anywhere. It yields before the first check, so the release that opened the list is not
	/// counted.
	/// </summary>
	private IEnumerator TapCheckDisplayingCategoryList()
	{
		Animation anim = base.GetScript<Animation>("category_list_set");
		while (anim.gameObject.activeSelf)
		{
			yield return null;
			if (!this.m_isOpenCategorySelect)
			{
				yield break;
			}
			if ((Input.touchCount == 1 && Input.GetTouch(0).phase == TouchPhase.Ended) || Input.GetMouseButtonUp(0))
			{
				base.StartCoroutine(this.WaitCategoryListCloseAnim());
				yield break;
			}
		}
		yield break;
	}

	/// <summary>
	/// With no object, m_isTap is held for exactly one frame. With an object, it stays set until
	/// that object is destroyed or inactive.
	/// </summary>
	private IEnumerator TapFlagProc(GameObject obj = null)
	{
		this.m_isTap = true;
		yield return null;
		while (obj != null && obj.activeSelf)
		{
			yield return null;
		}
		this.m_isTap = false;
		yield break;
	}

	/// <summary>
	/// Stopping the coroutines also drops any pending request callbacks, so a view disabled
	/// mid-request does not rebuild itself.
	/// </summary>
	private void OnDisable()
	{
		base.StopAllCoroutines();
		Animation component = base.GetScript<Animation>("category_list_set");
		component.gameObject.SetActive(false);
		this.m_isOpenCategorySelect = false;
		this.m_isTap = false;
	}

	/// <summary>
	/// Waits for PopUpManager.m_returnData to stop being negative before navigating. An empty path
	/// ends at once with no transition.
	/// </summary>
	private IEnumerator TransitionAfterError(string nextPath)
	{
		if (!string.IsNullOrEmpty(nextPath))
		{
			while (PopUpManager.Instance.m_returnData < 0)
			{
				yield return null;
			}
			this.m_goToPath(nextPath);
		}
		yield break;
	}

	private IEnumerator OneFrameWait(Action action)
	{
		yield return null;
		action();
		yield break;
	}

	/// <summary>
	/// Updates the name texture and starts closing the list before the request goes out. The view
	/// data changes only after the new category's list arrives non-empty. The member back button is
	/// hidden because a category choice leaves any member sub-list.
	/// </summary>
	private void DidTapChangeCategoty(PointTradeCategory category, GameObject obj)
	{
		if (this.m_isTap)
		{
			return;
		}
		base.StartCoroutine(this.TapFlagProc(null));
		SoundManager.Instance.PlaySE(0, false, 1f, -1, 0uL, 0f);
		base.GetScript<UIButton>("member_choice_btn").gameObject.SetActive(false);
		this.m_SelectCategory = category;
		UITexture script = base.GetScript<UITexture>("texture_category_name");
		AttachAssetBundleTexture attachAssetBundleTexture = base.gameObject.AddComponent<AttachAssetBundleTexture>();
		attachAssetBundleTexture.SetInfo(script, DataBase.GetPointExchangeCategoryName(category.tradeClass), true);
		base.StartCoroutine(this.WaitCategoryListCloseAnim());
		base.StartCoroutine(this.OneFrameWait(delegate
		{
			obj.GetComponent<UIToggle>().value = true;
		}));
		this.RequestChangeCategory(category.tradeId, category.tradeType, delegate(bool bSuccess)
		{
			if (!bSuccess)
			{
				return;
			}
			this.m_viewType = this.m_SelectCategory.tradeType;
			this.m_viewTradeId = category.tradeId;
			this.CreateView();
		});
	}

	/// <summary>
	/// Activates the list object before choosing a branch, so the open animation can play on it. A
	/// second tap while the list is open closes it instead.
	/// </summary>
	private void DidTapCategoryList()
	{
		if (this.m_isTap)
		{
			return;
		}
		base.StartCoroutine(this.TapFlagProc(null));
		SoundManager.Instance.PlaySE(0, false, 1f, -1, 0uL, 0f);
		Animation script = base.GetScript<Animation>("category_list_set");
		script.gameObject.SetActive(true);
		if (this.m_isOpenCategorySelect)
		{
			this.m_isOpenCategorySelect = false;
			base.StartCoroutine(this.WaitCategoryListCloseAnim());
		}
		else
		{
			this.m_isOpenCategorySelect = true;
			script.Play("point_category_in");
			base.StartCoroutine(this.TapCheckDisplayingCategoryList());
		}
	}

	/// <summary>
	/// Opens the tapped member's items as a normal trade list under that member's trade id.
	/// m_SelectCategory is not changed, so the back button shown on success can return to the
	/// member list.
	/// </summary>
	private void DidTapMemberListItem(int tradeId)
	{
		if (this.m_isTap)
		{
			return;
		}
		base.StartCoroutine(this.TapFlagProc(null));
		SoundManager.Instance.PlaySE(0, false, 1f, -1, 0uL, 0f);
		this.RequestChangeCategory(tradeId, View_PointExchangeTop.TradeType.eNormal, delegate(bool bSuccess)
		{
			if (!bSuccess)
			{
				return;
			}
			base.GetScript<UIButton>("member_choice_btn").gameObject.SetActive(true);
			this.m_viewType = View_PointExchangeTop.TradeType.eNormal;
			this.m_viewTradeId = tradeId;
			this.CreateView();
		});
	}

	/// <summary>
	/// Requests the stored category again and restores its type and id, which returns from a
	/// member's item list to the member list.
	/// </summary>
	private void DidTapBackMemberList()
	{
		if (this.m_isTap)
		{
			return;
		}
		base.StartCoroutine(this.TapFlagProc(null));
		SoundManager.Instance.PlaySE(0, false, 1f, -1, 0uL, 0f);
		base.GetScript<UIButton>("member_choice_btn").gameObject.SetActive(false);
		this.RequestChangeCategory(this.m_SelectCategory.tradeId, this.m_SelectCategory.tradeType, delegate(bool bSuccess)
		{
			if (!bSuccess)
			{
				return;
			}
			this.m_viewType = this.m_SelectCategory.tradeType;
			this.m_viewTradeId = this.m_SelectCategory.tradeId;
			this.CreateView();
		});
	}

	private void DidTapDetailPotins()
	{
		if (this.m_isTap)
		{
			return;
		}
		base.StartCoroutine(this.TapFlagProc(null));
		SoundManager.Instance.PlaySE(0, false, 1f, -1, 0uL, 0f);
		View_PointDetail.Create();
	}

	private void DidTapNextPage()
	{
		if (this.m_isTap)
		{
			return;
		}
		base.StartCoroutine(this.TapFlagProc(null));
		SoundManager.Instance.PlaySE(0, false, 1f, -1, 0uL, 0f);
		// Clamps to m_pageMax, so extra taps stay on the last page.
		this.m_pageNum++;
		if (this.m_pageNum >= this.m_pageMax)
		{
			this.m_pageNum = this.m_pageMax;
		}
		this.CreateListItem();
	}

	private void DidTapBackPage()
	{
		if (this.m_isTap)
		{
			return;
		}
		base.StartCoroutine(this.TapFlagProc(null));
		SoundManager.Instance.PlaySE(0, false, 1f, -1, 0uL, 0f);
		// Clamps at page 1, the lowest valid page.
		this.m_pageNum--;
		if (this.m_pageNum <= 1)
		{
			this.m_pageNum = 1;
		}
		this.CreateListItem();
	}

	/// <summary>
	/// Unlike the other handlers, this plays no sound.
	/// </summary>
	private void DidTapBanner()
	{
		if (this.m_isTap)
		{
			return;
		}
		base.StartCoroutine(this.TapFlagProc(null));
		if (string.IsNullOrEmpty(this.m_bannerLink))
		{
			return;
		}
		this.m_goToPath(this.m_bannerLink);
	}

	/// <summary>
	/// Cost is checked against the cached balance, and an equal cost is allowed. Failing the check
	/// shows a message without contacting the server.
	/// </summary>
	private void DidTapExchange(PointTradeItem item)
	{
		if (this.m_isTap)
		{
			return;
		}
		this.m_isProcess = true;
		base.StartCoroutine(this.TapFlagProc(null));
		SoundManager.Instance.PlaySE(0, false, 1f, -1, 0uL, 0f);
		if (item.m_cost > this.m_pointNum)
		{
			PopUpManager.Instance.Create(0, -1, false);
			PopUpManager.Instance.ChangeLabel(SystemGlobalText.Instance.GetText(0, 0x292));
			PopUpManager.Instance.ChangeButtonType(2);
			this.m_isProcess = false;
			return;
		}
		GameObject gameObject = UnityEngine.Object.Instantiate(this.m_ExchangePopUp) as GameObject;
		gameObject.transform.localScale = Vector3.one;
		gameObject.transform.localPosition = Vector3.zero;
		PointExchangeConfirmationPopup exchangePopup = gameObject.GetComponent<PointExchangeConfirmationPopup>();
		exchangePopup.Init(item, delegate(bool bTapYes)
		{
			// Declining closes the popup and ends processing with no request.
			if (!bTapYes)
			{
				exchangePopup.Dispose();
				this.m_isProcess = false;
				return;
			}
			// The request uses m_viewTradeId, which is the member's id when a member's item list
			// is open.
			this.RequestPointExchange(this.m_viewTradeId, item, delegate(bool bDidEnd)
			{
				exchangePopup.Dispose();
				// The balance is refreshed from the manager whatever the result code turns out to
				// be.
				this.m_pointNum = GachaMenu_NW_Manager.GetInst().GetAfterPoint();
				base.GetScript<UILabel>("point_number").text = this.m_pointNum.ToString("#,0");
				bool flag = false;
				string text = string.Empty;
				string text2 = string.Empty;
				int num = GachaMenu_NW_Manager.GetInst().ResultPointTrade();
				// Negative codes and unknown codes pick an error text, and only -1 also sets a
				// transition path. Code 0 yields neither a message nor success. Codes 1 and 2
				// count as success, and code 1 shows text only for ItemType 1.
				switch (num)
				{
				case -3:
					text2 = SystemGlobalText.Instance.GetText(0, 0x299);
					break;
				case -2:
					text2 = SystemGlobalText.Instance.GetText(0, 0x295);
					break;
				case -1:
					text = "gacha_pointExchange";
					text2 = SystemGlobalText.Instance.GetText(0, 0x294);
					break;
				case 0:
					break;
				case 1:
					flag = true;
					if (item.m_item.ItemType == 1)
					{
						text2 = SystemGlobalText.Instance.GetText(0, 0x298);
					}
					break;
				case 2:
					flag = true;
					text2 = SystemGlobalText.Instance.GetText(0, 0x158);
					break;
				default:
					text2 = SystemGlobalText.Instance.GetText(0, 0x29A);
					break;
				}
				// The ticket callback runs for every result, including failures.
				this.m_updateSpecialTikcet(GachaMenu_NW_Manager.GetInst().GetTicketListAfterPointExchange());
				// Successful ItemType 2 results open character details. The manager's new flag
				// picks NewCharaDetail or CharaDetail, and the result text is shown after the
				// detail closes.
				if (flag && item.m_item.ItemType == 2)
				{
					bool flag2 = GachaMenu_NW_Manager.GetInst().IsNewPointTrade() == 1;
					if (flag2)
					{
						this.NewCharaDetail(item.m_item.Param, text2);
					}
					else
					{
						this.CharaDetail(item.m_item.Param, text2);
					}
				}
				else
				{
					if (!string.IsNullOrEmpty(text2))
					{
						PopUpManager.Instance.Create(0, -1, false);
						PopUpManager.Instance.ChangeLabel(text2);
						PopUpManager.Instance.ChangeButtonType(2);
					}
					// All non-success results start TransitionAfterError. Only code -1 carries a
					// path, so the others end there with no transition.
					if (!flag)
					{
						base.StartCoroutine(this.TransitionAfterError(text));
					}
					this.m_isProcess = false;
				}
			});
		});
	}

	/// <summary>
	/// Marks the state Running before the coroutine starts, so IsProc is true from this call
	/// onward.
	/// </summary>
	private void RequestStartPointExchange(Action<bool> didEnd)
	{
		this.m_connectState = View_PointExchangeTop.ConnectionState.Running;
		base.StartCoroutine(this.RequestCategoryList(didEnd));
	}

	private void RequestChangeCategory(int categoryId, View_PointExchangeTop.TradeType categoryType, Action<bool> didEnd)
	{
		this.m_connectState = View_PointExchangeTop.ConnectionState.Running;
		base.StartCoroutine(this.RequestCategory(categoryId, categoryType, didEnd));
	}

	private void RequestPointExchange(int tradeId, PointTradeItem item, Action<bool> didEnd)
	{
		this.m_connectState = View_PointExchangeTop.ConnectionState.Running;
		base.StartCoroutine(this.RequestExchange(tradeId, item.m_tradeItemId, didEnd));
	}

	/// <summary>
	/// Fetches the category list. If it is empty, it reports failure with NotExist; otherwise it
	/// chains RequestCategory for the first category, which sets the final state and invokes
	/// didEnd.
	/// </summary>
	private IEnumerator RequestCategoryList(Action<bool> didEnd)
	{
		GachaMenu_NW_Manager.GetInst().RequestPointTradeClassList();
		while (!GachaMenu_NW_Manager.GetInst().IsAccessEnd())
		{
			yield return null;
		}
		if (GachaMenu_NW_Manager.GetInst().GetPointClassList().Length == 0)
		{
			this.m_connectState = View_PointExchangeTop.ConnectionState.NotExist;
			if (didEnd != null)
			{
				didEnd(false);
			}
			yield break;
		}
		PointTradeCategory categoryInfo = GachaMenu_NW_Manager.GetInst().GetPointClassList()[0];
		base.StartCoroutine(this.RequestCategory(categoryInfo.tradeId, categoryInfo.tradeType, didEnd));
		yield break;
	}

	/// <summary>
	/// Sends the list request that matches the category type and polls until the manager finishes.
	/// An empty result sets NotExist and reports false; otherwise it sets Success and reports true.
	/// </summary>
	private IEnumerator RequestCategory(int categoryId, View_PointExchangeTop.TradeType categoryType, Action<bool> didEnd)
	{
		switch (categoryType)
		{
		case View_PointExchangeTop.TradeType.eNormal:
			GachaMenu_NW_Manager.GetInst().RequestPointTradeList(categoryId);
			break;
		case View_PointExchangeTop.TradeType.eMember:
			GachaMenu_NW_Manager.GetInst().RequestPointTradeMemberList(categoryId);
			break;
		}
		while (!GachaMenu_NW_Manager.GetInst().IsAccessEnd())
		{
			yield return null;
		}
		switch (categoryType)
		{
		case View_PointExchangeTop.TradeType.eNormal:
			if (GachaMenu_NW_Manager.GetInst().GetPointTradeList().Length == 0)
			{
				this.m_connectState = View_PointExchangeTop.ConnectionState.NotExist;
				if (didEnd != null)
				{
					didEnd(false);
				}
				yield break;
			}
			break;
		case View_PointExchangeTop.TradeType.eMember:
			if (GachaMenu_NW_Manager.GetInst().GetPointTradeMemberList().Length == 0)
			{
				this.m_connectState = View_PointExchangeTop.ConnectionState.NotExist;
				if (didEnd != null)
				{
					didEnd(false);
				}
				yield break;
			}
			break;
		}
		this.m_connectState = View_PointExchangeTop.ConnectionState.Success;
		if (didEnd != null)
		{
			didEnd(true);
		}
		yield break;
	}

	/// <summary>
	/// Reports success once the request completes, whatever the outcome. The caller reads the real
	/// outcome from ResultPointTrade.
	/// </summary>
	private IEnumerator RequestExchange(int tradeId, int itemId, Action<bool> didEnd)
	{
		GachaMenu_NW_Manager.GetInst().RequestPointTrade(tradeId, itemId);
		while (!GachaMenu_NW_Manager.GetInst().IsAccessEnd())
		{
			yield return null;
		}
		this.m_connectState = View_PointExchangeTop.ConnectionState.Success;
		if (didEnd != null)
		{
			didEnd(true);
		}
		yield break;
	}
}
