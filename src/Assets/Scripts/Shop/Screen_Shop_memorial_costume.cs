/*
 * Shows the memorial costume variations for one member as a paged grid, with one toggle per
 * rarity. Init stores the category, member and rarity list and starts RequestVariationList. That
 * coroutine clears the grid, asks Shop_NW_Manager for the current rarity and page, and polls until
 * the access ends. It then builds the items, or shows an error and leaves for the home menu. Page
 * and rarity changes go through WaitRequestVariationList, so a new request starts only after any
 * running access ends. Costume items share the m_isProc lock through SingleControlProc, and
 * paging, rarity and back taps are ignored while the lock is held.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Screen_Shop_memorial_costume : ScreenBase
{
	public GameObject m_variationPrefab;
	public GameObject m_rarityPrefab;
	public UIGrid m_grid;
	public UIGrid m_rarityGrid;
	public UILabel m_pageLabel;
	public GameObject m_nextPageBtn;
	public GameObject m_BackPageBtn;
	public GameObject m_arrow;
	public GameObject m_bg;
	public UISprite m_windowObj;
	public Animation m_anim;
	
	/// <summary>
	/// Current page, counted from 1. Paging clamps it to the range 1 to m_maxPageNum.
	/// </summary>
	private int m_pageNum    = 1;  //ページング:開始ページ
	private int m_maxPageNum = 1;  //ページング:続きあり最終ページ想定値

	private int m_categoryId;
	private int m_memberId;
	/// <summary>
	/// Index into m_rarityList of the selected rarity, not the rarity value itself.
	/// </summary>
	private int m_listID;
	private int[] m_rarityList;
	
	private bool m_isAnim;
	/// <summary>
	/// True while WaitRequestVariationList is waiting. It stops a second wait from starting and
	/// keeps RequestVariationList from drawing a list that is about to be replaced.
	/// </summary>
	private bool m_isWaitRunning;
	/// <summary>
	/// Lock held by a costume item or by the back action. While it is set, page, rarity and back
	/// taps return at once.
	/// </summary>
	private bool m_isProc;
	
	//-----------------------------------------------------------------------------------
	public override void Dispose()
	{
		// Background sprites are made fully transparent, grid items are destroyed and loaded model
		// data is released before the base disposal runs.
		foreach( var a in m_bg.GetComponentsInChildren<UISprite>() )
		{
			a.color = new Color(0f,0f,0f,0f);
		}
		GameObjectEx.DestroyChildren(m_grid.gameObject);
		AssetBundleCtrl.sInstance.UnloadModelData();
		base.Dispose();
	}
	
	//-----------------------------------------------------------------------------------
	public void Init( System.Action<bool> didConnectEnd,int categoryId, int memberId,int[] rarityList)
	{
		// The list panel stays hidden until DispStart has data to show.
		m_anim.gameObject.SetActive(false);
		m_categoryId = categoryId;
		m_memberId   = memberId;
		m_rarityList = rarityList;
		m_pageNum   = 1;
		m_listID = 0;
		// Lets DispStart play the in animation once after each Init.
		m_isAnim =true;
		m_arrow.SetActive(false);
		
		// The request runs in the background, and the window color and rarity buttons below are
		// set up without waiting for its result.
		StartCoroutine( RequestVariationList( didConnectEnd ));
		//部屋の色(データが来る前に成功か失敗で分岐なし)
		switch( GameStateManager.g_selectedGroup ){
		case SELECTED_GROUP.SELECTED_GROUP_AKB:
			m_windowObj.color = new Color( 0.933333337f, 0.5333333373f, 0.733333349f );
			break;
		case SELECTED_GROUP.SELECTED_GROUP_SKE:
			m_windowObj.color = new Color( 1f, 0.733333349f, 0f );
			break;
		case SELECTED_GROUP.SELECTED_GROUP_NMB:
			m_windowObj.color = new Color( 0.6470588446f, 0.06666667014f, 0.1607843190f );
			break;
		case SELECTED_GROUP.SELECTED_GROUP_HKT:
			m_windowObj.color = new Color( 0f, 0f, 0f );
			break;			
		}		
		//レアリティーセレクトのボタン作成(データが来る前に成功か失敗で分岐なし)
		for( int i=0;i<m_rarityList.Length;i++){
			// One toggle is made per rarity. The first is switched on to match m_listID 0, and
			// each passes its index to ShowDesignatedRarity when chosen.
			GameObject rarityPrefabObj = Instantiate( m_rarityPrefab ) as GameObject;
			rarityPrefabObj.transform.parent = m_rarityGrid.transform;
			rarityPrefabObj.transform.localPosition = Vector3.zero;
			rarityPrefabObj.transform.localScale = Vector3.one;

			if(i==0){
				//最初は左を選んだ状態で
				rarityPrefabObj.GetComponent<UIToggle>().value = true;
			}
			
			Shop_memorial_btn raritySelectBtn = rarityPrefabObj.GetComponent<Shop_memorial_btn>();
			
			int listID = i;
			
			// The label is the format text with this rarity's value inserted.
			string rarityText = string.Format(SystemGlobalText.Instance.GetText( 0, 654 ) , m_rarityList[i].ToString() );
			raritySelectBtn.Init( listID , rarityText , ShowDesignatedRarity);
		}
		//生成したボタンを再配置
		m_rarityGrid.repositionNow = true;
		
		
		EventDelegate.Add(m_nextPageBtn .GetComponent<UIButton>().onClick, PushNextPage );
		EventDelegate.Add(m_BackPageBtn.GetComponent<UIButton>().onClick, PushBackPage );
	}
	
	//-----------------------------------------------------------------------------------
	private IEnumerator RequestVariationList( System.Action<bool> didConnectEnd = null )
	{
		// Existing items are removed first. The sprites under each item's loading root are made
		// transparent before the item is destroyed.
		foreach( var script in m_grid.GetComponentsInChildren<Shop_memorial_costume>() )
		{
			foreach( var deleter in GameObjectEx.GetAllCommponent<UISprite>(script.m_loadingRoot))
			{
				deleter.GetComponent<UISprite>().color	= new Color(0f,0f,0f,0f);
			}
			Destroy(script.gameObject);
		}
		
		m_arrow.SetActive(false);

		// The request uses the rarity value at m_listID and the current page.
		Shop_NW_Manager.GetInst().RequestMemorialVariationList( m_categoryId , m_memberId ,m_rarityList[m_listID] , m_pageNum );
		
		// Polled once per frame until Shop_NW_Manager reports that the access has ended.
		while( false == Shop_NW_Manager.GetInst().IsAccessEnd() )
		{
			yield return null;
		}

		// Any result other than 1 shows a popup and waits while m_returnData is below zero. It
		// then reports false and leaves for HomeMenu.
		if( Shop_NW_Manager.GetInst().GetMemorialVariationListResult() != 1 )
		{
			string ChangeText = SystemGlobalText.Instance.GetText( 0, 655 );
			PopUpManager.Instance.Create( 0, PopUpManager.ePopUpButtonType.Title );
			PopUpManager.Instance.ChangeLabel( ChangeText );
			PopUpManager.Instance.ChangeButtonType( PopUpManager.ePopUpButtonType.Ok );
			
			while( 0 > PopUpManager.Instance.m_returnData )
			{
				yield return null;
			}
			
			if( didConnectEnd != null ) didConnectEnd( false );
			ShopSController.SharedInstance.GoToNextScene("HomeMenu");
			yield break;
		}
		

		if( didConnectEnd != null ) didConnectEnd( true );

		// If a wait is running, a newer request will follow, so this list is not drawn.
		if( ! m_isWaitRunning ) DispStart();
	}
	
	
	private IEnumerator WaitRequestVariationList()
	{
		if( m_isWaitRunning ) yield break;
		m_isWaitRunning = true;
		while( ! Shop_NW_Manager.GetInst().IsAccessEnd() )
		{
			yield return null;
		}
		
		yield return null;
		
		m_isWaitRunning = false;

		StartCoroutine( RequestVariationList() );
	}
	
	private void DispStart()
	{
		MemorialVariationData[] list = Shop_NW_Manager.GetInst().GetMemorialVariationList();
		// On a null or empty list nothing is drawn, and the page count and animation stay as they
		// were.
		if( list == null || list.Length == 0 ) return;

		m_maxPageNum = Shop_NW_Manager.GetInst().GetMemorialVariationMaxPage();
		m_anim.gameObject.SetActive(true);
		CreateListItem();
		if(m_isAnim==true) {
			//一回目だけ読み込む
			m_isAnim =false;
			m_anim.Play("shop_memorial_costume_in");
		}
	}

	private void CreateListItem()
	{
		MemorialVariationData[] list = Shop_NW_Manager.GetInst().GetMemorialVariationList();
		// The arrow shows only when there are four or more items.
		m_arrow.SetActive(list.Length >= 4 );

		bool isPay = false;
		
		
		for( int i=0; i<list.Length; ++i )
		{
			GameObject costumePrefabObj = Instantiate( m_variationPrefab ) as GameObject;
			costumePrefabObj.transform.parent 		 = m_grid.transform;
			// Items are laid out in three columns 260 apart, with rows 500 apart going down. Item
			// 4 falls at column 1, row 1, which gives (260, -500).
			costumePrefabObj.transform.localPosition = new Vector3( 260 * (i%3) ,-500 *(i/3) ,0 );
			costumePrefabObj.transform.localScale 	 = Vector3.one;

			Shop_memorial_costume costume = costumePrefabObj.GetComponent<Shop_memorial_costume>();
			costume.Init( list[i] , m_categoryId,m_memberId,m_rarityList[m_listID], NewMemberAnimWait ,SingleControlProc);
			
			// isPay becomes true when any item has primary currency id 60 and no secondary
			// currency.
			if( list[i].m_currencyId == 60 && list[i].m_SecondaryCurrencyId==0 )
			{
				isPay = true;
			}
		}
		
		//ストーンが映ってなければストーンが必要かどうか
		if( isPay && ! View_Shop_HUD.SharedInstance.GetComponentInChildren<Common>().m_haveStone.activeSelf )
		{
			// The stone counter starts only when it is not already visible. StoneNumView makes it
			// visible, so a second coroutine is not started on later pages.
			StartCoroutine( StoneNumView() );
		}
		
		// The page label and page buttons are refreshed before the grid is repositioned and the
		// scroll panel is reset to its start.
		SetPage();
		m_grid.repositionNow = true;
		m_grid.transform.parent.GetComponent<UIDraggablePanel>().ResetPosition();
		
		AssetBundleCtrl.sInstance.UnloadModelData();
	}

	private void SetPage()
	{
		//ページ番号表示
		m_pageLabel.transform.parent.gameObject.SetActive( false );
		
		// Both numbers are padded to two digits, so page 3 of 12 shows 03/12.
		m_pageLabel.text = m_pageNum.ToString("d2") + "/" + m_maxPageNum.ToString("d2");
		
		// Next is tappable only below the last page, and Back only above page 1.
		m_nextPageBtn.GetComponent<BoxCollider>().enabled	= ( m_pageNum < m_maxPageNum );
		m_BackPageBtn.GetComponent<BoxCollider>().enabled	= ( m_pageNum > 1 );
		
		m_pageLabel.transform.parent.gameObject.SetActive( true );
	}
	
	public void NewMemberAnimWait( bool isAnim )
	{
		var common = View_Shop_HUD.SharedInstance.GetComponentInChildren<Common>();
		// While a member animation runs, the HUD camera and every costume model in the grid are
		// hidden. Passing false shows them again.
		common.transform.FindChild("Camera").gameObject.SetActive( ! isAnim );
		foreach(Shop_memorial_costume a in m_grid.GetComponentsInChildren<Shop_memorial_costume>())
		{
			a.m_modelObject.SetActive( ! isAnim );
		}
	}
	private bool SingleControlProc( bool ProcStart )
	{
		// With true, the lock is granted only when no wait is running and no one holds it, and
		// granting disables the buttons. With false, the lock is released and the buttons are
		// re-enabled. The method returns true when the call took effect.
		if( ProcStart && m_isWaitRunning )
		{
			return false;
		}
		if( ProcStart && m_isProc )
		{
			return false;
		}
		if( ProcStart && !m_isProc )
		{
			m_isProc = true;
			BtnEnabledChange( false );
			return true;
		}
		if( ! ProcStart )
		{
			m_isProc = false;
			BtnEnabledChange( true );
			return true;
		}
		
		return false;
	}
	
	
	private void BtnEnabledChange( bool enable )
	{
		var common = View_Shop_HUD.SharedInstance.GetComponentInChildren<Common>();
		
		// Every BoxCollider under the HUD and under this screen is switched. On enable, each HUD
		// collider's object is also turned off and on again.
		foreach(var anim in GameObjectEx.GetAllCommponent<BoxCollider>(common.gameObject))
		{
			anim.GetComponent<BoxCollider>().enabled = enable;
			if( enable )
			{
				anim.gameObject.SetActive(false);
				anim.gameObject.SetActive(true);
			}
		}
		
		foreach(var anim in GameObjectEx.GetAllCommponent<BoxCollider>(gameObject))
		{
			anim.GetComponent<BoxCollider>().enabled = enable;
		}
		
		// SetPage then sets the Next and Back colliders again from the page state, so enabling all
		// colliders does not leave an out-of-range page button active.
		SetPage();
	}

	//-----------------------------------------------------------------------------------
	public void PushNextPage()
	{
		if( m_isProc ) return;
		
		SoundManager.Instance.PlaySE(0);
		// Past the last page the number is clamped, but a new request is still started. For
		// example, page 5 of 5 stays 5 and reloads.
		m_pageNum++;
		if( m_pageNum > m_maxPageNum ) {
			m_pageNum = m_maxPageNum; }
		
		SetPage();
		
		// Goes through the wait coroutine so the request starts only after any current access
		// ends.
		StartCoroutine( WaitRequestVariationList() );
	}
	
	//-----------------------------------------------------------------------------------

	public void PushBackPage()
	{
		
		if( m_isProc ) return;
		
		SoundManager.Instance.PlaySE(0);
		//値をマイナスしてページを抜く
		m_pageNum--;
		//1番下より下はマイナスできないのでストップ
		if( m_pageNum < 1 ){
			m_pageNum = 1; }
		
		SetPage();
		
		StartCoroutine( WaitRequestVariationList() );
	}
	
	//-----------------------------------------------------------------------------------
	public void ShowDesignatedRarity(int listID)
	{
		if( m_isProc ) return;
		
		//呼ばれたら値を受け取る
		m_listID = listID;
		//初期値に
		m_pageNum   = 1;
		// Choosing a rarity always goes back to page 1 before the page display is refreshed.
		SetPage();
		//ページ関連のボタンを一旦触れないようにする
		m_pageLabel.transform.parent.gameObject.SetActive( false );
		// Both page buttons stay disabled until the new list arrives and CreateListItem calls
		// SetPage.
		m_nextPageBtn.GetComponent<BoxCollider>().enabled	= false;
		m_BackPageBtn.GetComponent<BoxCollider>().enabled	= false;
		m_pageLabel.transform.parent.gameObject.SetActive( true );
		
		StartCoroutine( WaitRequestVariationList() );
	}


	//-----------------------------------------------------------------------------------
	private void DidTapBack()
	{
		if( m_isProc ) return;
		
		// The lock is taken and not released here, since the screen is being left.
		m_isProc = true;
		
		StartCoroutine( CloseScreen( () => {
			ShopSController.GoToMemorialShopMemberSelect( ( bool bSuccess ) =>
			{
				if( bSuccess == false ) return;
				
			}, m_categoryId );
		} ) );
	}
	
	private IEnumerator CloseScreen( System.Action didClose )
	{
		m_anim.Play("shop_memorial_costume_out");
		
		var haveStoneAnim = View_Shop_HUD.SharedInstance.GetComponentInChildren<Common>().m_haveStone;
		//ストーンの数を表示していたらアニメーション出力
		if( haveStoneAnim.activeSelf ){
			haveStoneAnim.GetComponent< Animation >().Play("shop_crystal_out");
		}
		// The close animations have just been started, and one frame is yielded before
		// m_anim.isPlaying is polled.
		yield return null;
		
		while( m_anim.isPlaying )
		{
			yield return null;
		}

		//ストーンの数を表示していたら非表示にする
		if( haveStoneAnim.activeSelf ){
			haveStoneAnim.SetActive(false);
		}
		
		//強制初期化
		GameStateManager.SetPageTitle(string.Empty);
		
		// didClose runs only after the out animation ends and the stone counter is hidden.
		didClose();
	}
	//-----------------------------------------------------------------------------------
	IEnumerator StoneNumView()
	{
		// Each counter has five digit sprites, with index 0 being the rightmost digit.
		const int digit = 5;
		var haveStoneAnim = View_Shop_HUD.SharedInstance.GetComponentInChildren<Common>().m_haveStone;
		haveStoneAnim.SetActive(true);
		UISprite[] freeStoneSprite = new UISprite[digit];
		UISprite[] payStoneSprite = new UISprite[digit];
		UISprite freeStoneComma = View_Shop_HUD.SharedInstance.GetComponentInChildren<Common>().m_freeStoneNum.transform.FindChild("crystal_point_4_3_comma").gameObject.GetComponent< UISprite >();
		UISprite payStoneComma = View_Shop_HUD.SharedInstance.GetComponentInChildren<Common>().m_payStoneNum.transform.FindChild("crystal_point_4_3_comma").gameObject.GetComponent< UISprite >();
		for( int i = 0; i < digit; i++ ){
			freeStoneSprite[i] = View_Shop_HUD.SharedInstance.GetComponentInChildren<Common>().m_freeStoneNum.transform.FindChild("crystal_point_4_" + (i+1)).gameObject.GetComponent< UISprite >();
			payStoneSprite[i] = View_Shop_HUD.SharedInstance.GetComponentInChildren<Common>().m_payStoneNum.transform.FindChild("crystal_point_4_" + (i+1)).gameObject.GetComponent< UISprite >();
		}
		// The value -1 forces the first pass to draw both counters. After that, a counter is
		// redrawn only when its value changes.
		int prevFreeStone = -1;
		int prevPayStone = -1;
		haveStoneAnim.GetComponent< Animation >().Play("shop_crystal_in");
		// The loop never exits, so it runs until the coroutine is stopped or the object is
		// destroyed.
		while(true)
		{
			if( prevFreeStone != GameStateManager.g_freeStoneNum )
			{
				prevFreeStone = GameStateManager.g_freeStoneNum;
				string numStr = prevFreeStone.ToString();
				for( int i = 0; i < digit; i++ )
				{
					if( i < numStr.Length ){
						// Digits are taken from the right. For 987, sprites 0 to 2 show 7, 8 and
						// 9, and sprites 3 and 4 turn transparent. Values longer than five digits
						// show only their last five.
						var scoreCh = numStr[numStr.Length-i-1];
						freeStoneSprite[i].color = new Color( 1, 1, 1, 1 );
						freeStoneSprite[i].spriteName = "common_guage_numR_" + scoreCh;
					}
					else{
						freeStoneSprite[i].color = new Color( 1, 1, 1, 0 );
					}
				}
				// The comma shows from four digits up, for example 1234.
				freeStoneComma.gameObject.SetActive( numStr.Length >= 4 );
			}
			//有償ストーン
			if( prevPayStone != GameStateManager.g_PayStoneNum )
			{
				// Paid stones use the same digit and comma rules as free stones.
				prevPayStone = GameStateManager.g_PayStoneNum;
				string numStr = prevPayStone.ToString();
				for( int i = 0; i < digit; i++ )
				{
					if( i < numStr.Length ){
						var scoreCh = numStr[numStr.Length-i-1];
						payStoneSprite[i].color = new Color( 1, 1, 1, 1 );
						payStoneSprite[i].spriteName = "common_guage_numR_" + scoreCh;
					}
					else{
						payStoneSprite[i].color = new Color( 1, 1, 1, 0 );
					}
				}
				payStoneComma.gameObject.SetActive( numStr.Length >= 4 );
			}
			yield return null;
		}
	}

}
