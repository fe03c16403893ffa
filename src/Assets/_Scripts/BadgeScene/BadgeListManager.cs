/*
 * Runs the badge list screen as a per-frame step machine held in m_step. The steps run in order:
 * fetch the group, load the profile (equipped badges and count), load one page of the badge list,
 * then sit idle in enUpdate. Button handlers do nothing unless m_step is enUpdate; they only set
 * flags or move m_step, and Update does the network calls and rebuilding. Other flows branch from
 * enUpdate and come back to it or leave the scene: page turns, tab (mode) changes, equipping a
 * badge, group selection and scene exit. CreatePage and CreateList rebuild the visible panels from
 * the list data that Badge_NW_Manager holds.
 */
using UnityEngine;

public class BadgeListManager : BaseManager 
{
	/// <summary>
	/// Vertical gap between stacked panels, in the root panel's local units. CreateList applies it
	/// twice per step, as traced there.
	/// </summary>
	private const float SPACE_SIZE_Y = 5.0f; //リスト間のスペースサイズ

	//カスタムEnum
	private enum BadgeListStep
	{
		/// <summary>
		/// Several cases advance with m_step++, so each start step must stay directly before its
		/// wait step and the load steps must stay in this order.
		/// </summary>
		enGroupChange,
		enGroupChange_Wait,
		enStartProfLoad,		//プロフィールロード
		enWaitProfLoad,			//プロフィールロード待ち
		enStartListLoad,		//リストロード
		enWaitListLoad,			//リストロード待ち
		enUpdate,				//更新
		eOUT_ANIMATION_WAIT,    //アウトアニメーション待ち
		enStartSet,				//バッジの装着
		enWaitSet,				//バッジ装着待ち
        enGroupSelect,
        enGroupWipeOut
	};

	//メンバ変数

	BadgeListStep m_step;

	/// <summary>
	/// Filter passed to BadgeListAPI. Changing it through a tab handler also resets the page to 1.
	/// </summary>
	EBadgeType  m_mode;

	public UILabel					m_pageLabel;		//★ページラベル


	public GameObject				m_nextPageButton;	//★次頁ボタン
	public GameObject				m_prevPageButton;	//★前頁ボタン

	public UIToggle					m_allTab;			//★全て表示タブ
	public UIToggle					m_prgTab;			//★成長型表示タブ	
	public UIToggle					m_limTab;			//★限定型表示タブ

	/// <summary>
	/// Pages are 1-based. The maximum comes from the server's pageMax in CreatePage.
	/// </summary>
	private int						m_pageNum;			//ページ番号
	private int						m_maxPageNum;		//最大ページ番号
	private int						m_totalBadgeNum;	//リスト総数

	/// <summary>
	/// Set by PressNext or PressPrev, acted on in enUpdate, and cleared again in CreatePage when
	/// the new page is built.
	/// </summary>
	private bool					m_pushNext;			//次Pageに進むが押された
	private bool					m_pushPrev;			//前Pageに進むが押された

	/// <summary>
	/// Panels for the current page only. CreateList destroys them before building the next set.
	/// </summary>
	public GameObject[]				m_BadgePanelObj;	//表示するPanelのObj
	
	public GameObject				m_AllPanel;			//全バッジ用
	public GameObject				m_GrwPanel;			//成長バッジ用
	public GameObject				m_LimPanel;			//限定バッジ用
	/// <summary>
	/// The tab panel the list is built under. CreatePage also climbs from it to find the scroll
	/// bar.
	/// </summary>
	private GameObject				m_RootPanel;		//現在PanelのRootになる物

	public GameObject				m_BadgePrefab1dan;	//バッジPanelのプレハブ（１段）
	public GameObject				m_BadgePrefab2dan;	//バッジPanelのプレハブ（２段）

	public BadgeLeft				m_BadgeLeft;		//バッジ帯　Script参照用
	public GameObject				m_BadgePopup;		//バッジ詳細画面

	public GameObject[]				m_outAnimObjects;	//退場アニメーションするオブジェクトリスト
	public string					m_nextSceneName;	//遷移シーン

	public GameObject				m_BgObj;			//マイページBGオブジェクト

    public GameObject				m_groupChangeManager;	//グループ切り替えマネージャ
    public GameObject				m_groupChangeUI;		//グループ切り変える時のマスクオブジェクト

    public GameObject               m_groupChangeButton;    //おなまえボタン

    public GameObject               m_badge_get_bg;

    /// <summary>
    /// Equipped badges taken from the profile. SetBadge edits it and enStartSet sends its three ids
    /// to the server.
    /// </summary>
    public BadgeData m_BadgeLeftdata;
    public BadgeInfo[] m_BadgeItemList;
    private UILabel                 m_badgeLabel;
    private UILabel                 m_GROUP_BadgeLabel;
    private MyPageInfo              m_info;


	//=====================================================================================================

	//処理開始
	void Start()
	{
        GameStateManager.SetPageTitle(SystemGlobalText.Instance.GetText(SystemGlobalText.eSystemTextID.Mypage, 519));
        GameStateManager.SetBottomMessage(SystemGlobalText.Instance.GetText(SystemGlobalText.eSystemTextID.Mypage, 520));

		// The screen starts with the group fetch, in the all-badges mode, on page 1.
		m_step = BadgeListStep.enGroupChange;
		m_mode = EBadgeType.eAll;
		m_RootPanel = m_AllPanel;
		// The tabs' startsActive is turned on only after the first list load in enWaitListLoad.
		m_allTab.startsActive = false;
		m_prgTab.startsActive = false;
		m_limTab.startsActive = false;
		m_pageNum = 1;
		m_maxPageNum = 1;
		m_totalBadgeNum = 0;


        // Caches the count label now, because enWaitProfLoad writes to m_badgeLabel and would fail
        // if it were still null.
        badgepoint();
	}
	
	//毎フレーム更新処理
	void Update()
	{

        // When the global flag is on, the group button is hidden during group selection and shown
        // in every other step. When the flag is off, the button is left as it is.
        if( GameStateManager.g_DispChangeGroupBtn )
        {
            if( m_step == BadgeListStep.enGroupSelect)
            {
                m_groupChangeButton.SetActive(false);
            }
            else
                m_groupChangeButton.SetActive(true);
        }

		switch( m_step )
		{
        case BadgeListStep.enGroupChange:
            //  マイページに行く前にグループを取得
            GroupChange_NW_Manager.GetInst().RequestAccsessChangeGroupFirst();
            m_step = BadgeListStep.enGroupChange_Wait;
            break;
        
        case BadgeListStep.enGroupChange_Wait:
            if (GroupChange_NW_Manager.GetInst().IsAccessEnd())
            {
                m_step = BadgeListStep.enStartProfLoad;
            }
            break;

		case BadgeListStep.enStartProfLoad:
			//★プロフィールロード

			Badge_NW_Manager.GetInst().ProfileAPI();

			// Moves to enWaitProfLoad by enum order.
			m_step++;
			break;
			
		case BadgeListStep.enWaitProfLoad:
			//★プロフィールロード待ち
			
			if( Badge_NW_Manager.GetInst().IsAccessEnd() )
			{
				// The profile supplies both the equipped-badge set and the owned count. Both the
				// label and the badge strip are refreshed from it.
				m_info = Badge_NW_Manager.GetInst().GetMyInfo();
				m_BadgeLeftdata = m_info.m_badgeInfo;

				m_badgeLabel.text = m_info.m_badgeInfo.num.ToString();

				m_BadgeLeft.SetBadgeInfo( m_BadgeLeftdata );

                m_step++;
			}
			break;

		case BadgeListStep.enStartListLoad:
			//★リストロード

			Badge_NW_Manager.GetInst().BadgeListAPI( m_pageNum, m_mode);

			m_step++;
			break;

		case BadgeListStep.enWaitListLoad:
			//★リストロード待ち
			
			if( Badge_NW_Manager.GetInst().IsAccessEnd() )
			{		
				// Builds the page only after the list response has arrived.
				CreatePage();

				m_allTab.startsActive = true;
				m_prgTab.startsActive = true;
				m_limTab.startsActive = true;

				m_step++;
			}
			break;

		case BadgeListStep.enUpdate:
			//★更新

			if( PopUpManager.Instance.m_openPopUpNum <= 0 )
			{
				if( m_pushNext )
				{
					//次頁
					
					m_pageNum++;
					m_step = BadgeListStep.enStartListLoad;
				}
				else if( m_pushPrev )
				{
					//前頁
					
					m_pageNum--;
					m_step = BadgeListStep.enStartListLoad;
				}
			}
			break;

        // Leaves the scene only once every listed object reports its out animation finished. An
        // empty list leaves on the first frame.
        case BadgeListStep.eOUT_ANIMATION_WAIT:
            bool isAllAnimEnd = true;
            foreach( GameObject obj in m_outAnimObjects )
            {
				if( !obj.GetComponent<AnimationController>().IsAnimationEnd() )
				{
                    isAllAnimEnd = false;
                    break;
				}
            }

            if( isAllAnimEnd )
            {
				// Badge asset bundles are unloaded before the next scene is loaded.
				AssetBundleCtrl.sInstance.UnloadBadge(); // バッジ解放
				GameStateManager.LoadLevel(m_nextSceneName, false);
            }
            break;

		case BadgeListStep.enStartSet:
			//バッジを装着
		{
			// Null or empty ids are sent as "0", the same value the badge strip treats as an empty
			// slot. For example, ids {"5","","7"} are sent as ("5","0","7").
			string id_0 = "0";


			string id_1 = "0";


			string id_2 = "0";

			// Reads indices 0 to 2 directly, so the equipped list is expected to hold three
			// entries.
			if(m_BadgeLeftdata.badgeList[0].id != null && m_BadgeLeftdata.badgeList[0].id != "")
				id_0 = m_BadgeLeftdata.badgeList[0].id;

			if(m_BadgeLeftdata.badgeList[1].id != null && m_BadgeLeftdata.badgeList[1].id != "")
				id_1 = m_BadgeLeftdata.badgeList[1].id;

			if(m_BadgeLeftdata.badgeList[2].id != null && m_BadgeLeftdata.badgeList[2].id != "")
				id_2 = m_BadgeLeftdata.badgeList[2].id;

			Badge_NW_Manager.GetInst().BadgeSetAPI( id_0, id_1, id_2);
			
			m_step++;
			break;
		}
		case BadgeListStep.enWaitSet:
			//★バッジ装着待ち
			
			if( Badge_NW_Manager.GetInst().IsAccessEnd() )
			{
				// After the equip call ends, the page is rebuilt from the list data that
				// Badge_NW_Manager then holds, and the screen returns to idle.
				CreatePage();
				
				m_step = BadgeListStep.enUpdate;
			}
			break;

        case BadgeListStep.enGroupSelect:
            //グループ選択モード

            if( m_groupChangeManager.GetComponent<GroupChangeManager>().GetStep() == GROUP_CHANGE_STEP.eRES_SCENE_WAIT )
            {
                m_step = BadgeListStep.enGroupWipeOut;
            }
            else if( m_groupChangeManager.GetComponent<GroupChangeManager>().GetStep() == GROUP_CHANGE_STEP.eEND )
            {
                CloseGroupChange();
            }
            break;

        case BadgeListStep.enGroupWipeOut:
            // ReloadBadgeList moves m_step to enGroupChange, so this case runs once and the whole
            // load sequence repeats. badgepoint re-fetches the count label.
            ReloadBadgeList();
            badgepoint();
            break;
		}
	}

	//ページ作る
	public void CreatePage()
	{
		BadgeData info = Badge_NW_Manager.GetInst().GetBadgeListData();
		//★一頁の詳細

		m_BadgeItemList = info.badgeList;

		// pageMax from the response bounds both the next button and PressNext.
		m_maxPageNum = info.pageMax;

		m_pushNext = false;
		m_pushPrev = false;

		// Each button's collider and UIButton are switched together. Prev is enabled only above
		// page 1, and next only while pages remain.
		m_prevPageButton.GetComponent<BoxCollider>().enabled = m_pageNum > 1;
		m_nextPageButton.GetComponent<BoxCollider>().enabled = m_maxPageNum > m_pageNum;

		m_prevPageButton.GetComponent<UIButton>().enabled = m_pageNum > 1;
		m_nextPageButton.GetComponent<UIButton>().enabled = m_maxPageNum > m_pageNum;
		
		// "D2" pads to two digits, so page 3 of 12 shows "03/12".
		m_pageLabel.GetComponent<UILabel>().text = m_pageNum.ToString("D2") + "/" + m_maxPageNum.ToString("D2" ); //★ページ更新

		// Goes up two parents from the root panel and looks for a child named "sort_Scroll Bar".
		// This depends on that exact hierarchy.
		Transform t = m_RootPanel.transform.parent; //①バッジTag
		t = t.transform.parent; //②Scroll View(ss1へ)

		GameObject scrollBar = t.FindChild("sort_Scroll Bar").gameObject;

		UIScrollBar bar = scrollBar.GetComponent<UIScrollBar>();
		
		// The scroll bar goes back to value 0 whenever a new page is shown.
		bar.value = 0.0f;

		CreateList();
	}

	//リストを作る
	public void CreateList()
	{

		//前のオブジェクトを破棄
		if( m_BadgePanelObj.Length > 0 )
		{
			foreach( GameObject obj in m_BadgePanelObj )
			{ //★オブジェクト破棄
				Destroy(obj);
			}

			AssetBundleCtrl.sInstance.UnloadBadge();
		}


		//★表示するアイテム
		m_BadgePanelObj = new GameObject[m_BadgeItemList.Length];

		float posY = 0.0f;

		for( int i = 0; i < m_BadgeItemList.Length; ++i )
		{
			// Uses the one-row prefab when idCh is empty or "0", and the two-row prefab otherwise.
			if( m_BadgeItemList[i].idCh == "0" || string.IsNullOrEmpty(m_BadgeItemList[i].idCh))
			{ //★いずれかのバッジを外したバッジの場合
				m_BadgePanelObj[i] = Instantiate( m_BadgePrefab1dan, Vector3.zero, Quaternion.identity ) as GameObject;
			}
			else
			{ //★旧バッジと新バッジが有るバッジの場合
				m_BadgePanelObj[i] = Instantiate( m_BadgePrefab2dan, Vector3.zero, Quaternion.identity ) as GameObject;
			}
			
			
			m_BadgePanelObj[i].transform.parent = m_RootPanel.transform;
			m_BadgePanelObj[i].transform.localScale = Vector3.one;

			//Y位置
			if( i > 0 )
			{
				posY -= m_BadgePanelObj[i-1].GetComponent<BoxCollider>().size.y/2.0f 
					+ m_BadgePanelObj[i].GetComponent<BoxCollider>().size.y/2.0f
						+ SPACE_SIZE_Y;
			}

			m_BadgePanelObj[i].transform.localPosition = new Vector3( 0.0f, posY, 0.0f );

			posY -= SPACE_SIZE_Y;

			// Each item gets its data, this manager and the shared detail popup object.
			m_BadgePanelObj[i].GetComponent<BadgeItem>().SetBadgeItemData( m_BadgeItemList[i] );
			m_BadgePanelObj[i].GetComponent<BadgeItem>().SetManagerObj( gameObject );

			m_BadgePanelObj[i].GetComponent<BadgeItem>().SetBadgePopObj( m_BadgePopup );

			m_BadgePanelObj[i].SetActive( true );
		}
	}






    //--ボタン押下ハンドラ ここから---------

	//次Pageに進むボタン
	public void PressNext()
	{
		// Only records the request. Update turns the page, and only once no popup is open.
		if( m_step != BadgeListStep.enUpdate )
			return;

		if( m_pageNum < m_maxPageNum )
		{
			m_pushNext = true;
			SoundManager.Instance.PlaySE( 0 );
		}
	}

	//前Pageにもどるボタン
	public void PressPrev()
	{

		if( m_step != BadgeListStep.enUpdate )
			return;

		if( m_pageNum > 1 )
		{
			m_pushPrev = true;
			SoundManager.Instance.PlaySE( 0 );
		}
	}

	//All選択ボタン
	private void PressAll()
	{
		if( m_step != BadgeListStep.enUpdate )
			return;

		// Choosing the tab already shown does nothing. Otherwise the root panel, mode and page are
		// reset and the list reloads.
		if( m_mode != EBadgeType.eAll )
		{
			m_RootPanel = m_AllPanel;
			m_mode = EBadgeType.eAll;
			m_step = BadgeListStep.enStartListLoad;
			m_pageNum = 1;

			SoundManager.Instance.PlaySE( 0 );
		}
	}

	//成長型選択ボタン
	private void PressGrowth()
	{

		if( m_step != BadgeListStep.enUpdate )
			return;

		// Same switch as PressAll, using the growth panel and mode.
		if( m_mode != EBadgeType.eGrowth )
		{
			m_RootPanel = m_GrwPanel;
			m_mode = EBadgeType.eGrowth;
			m_step = BadgeListStep.enStartListLoad;
			m_pageNum = 1;

			SoundManager.Instance.PlaySE( 0 );
		}
	}

	//限定型選択ボタン
	private void PressLimited()
	{

		if( m_step != BadgeListStep.enUpdate )
			return;

		// Same switch as PressAll, using the limited panel and mode.
		if( m_mode != EBadgeType.eLimited )
		{
			m_RootPanel = m_LimPanel;
			m_mode = EBadgeType.eLimited;
			m_step = BadgeListStep.enStartListLoad;
			m_pageNum = 1;

			SoundManager.Instance.PlaySE( 0 );
		}
	}
	
	//もどるボタン
	private void PressReturn()
	{
        // During group selection, the return button closes selection instead of leaving the
        // screen.
        if (m_step == BadgeListStep.enGroupSelect)
        {
            CloseGroupChange();
            return;
        }

		if( m_step != BadgeListStep.enUpdate )
			return;
	
		// ChangeScene starts the out animations, and Update loads "other_menu" once they finish.
		ChangeScene( "other_menu" );
		SoundManager.Instance.PlaySE( EnSE.Cancel );
	}

	//シーン遷移は此のクラスから
    public override void ChangeScene(string sceneName)
    {
        // Ignored outside enUpdate, so a second request while leaving is dropped. The scene name
        // is stored for eOUT_ANIMATION_WAIT.
        if (m_step == BadgeListStep.enUpdate)
        {
            m_nextSceneName = sceneName;

            foreach (GameObject obj in m_outAnimObjects)
            {
                obj.GetComponent<AnimationController>().PlayOutAnimation();
            }

            m_step = BadgeListStep.eOUT_ANIMATION_WAIT;
        }
    }

	public bool IsCanOpen()
	{
		// True only while idle, which gates opening a badge detail.
		return m_step == BadgeListStep.enUpdate;
	}

	public void SetBadge(int index, BadgeInfo info)
	{

		//前の装着バッジは外す
		for(int i=0; i<3; i++)
		{
			if( m_BadgeLeftdata.badgeList[i].id == info.id )
			{
				// The cleared slot is a new BadgeInfo. If its id is null or empty, enStartSet
				// sends "0" for it.
				m_BadgeLeftdata.badgeList[i] = new BadgeInfo();
			}
		}

		m_BadgeLeftdata.badgeList[index] = info;
		// The server update happens on the next frame through enStartSet. The badge strip is
		// refreshed right away, before the reply.
		m_step = BadgeListStep.enStartSet;

		m_BadgeLeft.SetBadgeInfo( m_BadgeLeftdata );
	}

	public void SetBGObjectEnable( bool enable )
	{
		m_BgObj.SetActive( enable );
	}

    public void badgepoint()
    {
        // Throws if m_badge_get_bg has no child with this name or that child has no UILabel.
        m_badgeLabel = m_badge_get_bg.transform.Find("badge_txt_possessions_num_all").GetComponent<UILabel>();
    }

    public void OnGroupChange()
    {
        // Group selection opens only from idle. The enGroupSelect step then hides the group button
        // and routes the return button to CloseGroupChange.
        if( m_step == BadgeListStep.enUpdate )
        {
            m_groupChangeUI.SetActive( true );
            m_groupChangeManager.SetActive( true );
            m_groupChangeManager.GetComponent<GroupChangeManager>().DispCursor();
            m_step = BadgeListStep.enGroupSelect;
        }
    }

    public void CloseGroupChange()
    {
        // Returns to idle without reloading, keeping the current page and mode.
        m_groupChangeManager.SetActive( false );
        m_groupChangeUI.SetActive( false );
        m_step = BadgeListStep.enUpdate;
    }

    private void ReloadBadgeList()
    {
        // Plays the wipe for the selected group and restarts the full load from the group fetch.
        m_groupChangeManager.GetComponent<GroupChangeManager>().OutWipeAnim(GameStateManager.g_selectedGroup, false);
        m_step = BadgeListStep.enGroupChange;
    }
    //--ボタン押下ハンドラ ここまで---------

}
