/*
 * Runs a paged avatar icon picker. Update is a step machine: it fetches page 1 at start, and again
 * for m_pageNo whenever the page buttons move. When each fetch finishes, it rebuilds the icon grid
 * from MyPage_NW_Manager.GetAvatarList. Icons report taps through SelectAvatar, which stores the
 * chosen id in m_selectAvatarID. That id survives page changes. Decide sends it with SetAvatarAPI
 * and then returns to MyPage once the access ends.
 */
using UnityEngine;

public class MyPageIconListManager : BaseManager
{
    private enum IconListStep
    {
        enInit,
        enIconListAPI,
        enWaitAPI,
        enWait,
        enIconSetAPI,
        enIconSetWaitAPI,
		eOUT_ANIMATION_WAIT,
    }
    private IconListStep m_step;

	public GameObject m_grid;
    public GameObject m_scrollPanel;
	public string m_nextSceneName;
	public GameObject[] m_outAnimObjects;

	public GameObject m_avatarItemPrefab;
	public GameObject[] m_avatarList;
    public int m_avatarNum;

    public UILabel m_pageLabel;

    //現在ページ数
    public	int	m_pageNo = 1;
    //表示可能最大ページ数
    public	int	m_pageMax = 1;

    public int m_selectAvatarID;

    //次ページボタン
    public GameObject m_nextPageBtn;
    //前ページボタン
    public GameObject m_beforePageBtn;

    void Start()
    {
        // enInit is also the enum's default, so the first Update always requests page 1.
        m_step = IconListStep.enInit;
        
    }

    void Update()
    {
		switch ( m_step )
		{
			case IconListStep.enInit:
                MyPage_NW_Manager.GetInst().GetAvatarListAPI( 1 );
                m_step = IconListStep.enWaitAPI;
			    break;

            case IconListStep.enIconListAPI:
                MyPage_NW_Manager.GetInst().GetAvatarListAPI(m_pageNo);
                m_step = IconListStep.enWaitAPI;
                break;

            case IconListStep.enWaitAPI:
                if( MyPage_NW_Manager.GetInst().IsAccessEnd() )
                {
                    // Resets the scroll position, then destroys the old icons before CreateList
                    // overwrites m_avatarNum and m_avatarList.
                    ScrollReseter reset =m_scrollPanel.GetComponent<ScrollReseter>();
                    reset.GetComponent<ScrollReseter>().ResetScroll();
                    DeleteList();
                    CreateList();
                    m_step = IconListStep.enWait;
                }
                break;

            // Idle state; every button handler only acts from here.
            case IconListStep.enWait:
                break;

            case IconListStep.enIconSetAPI:
                MyPage_NW_Manager.GetInst().SetAvatarAPI( m_selectAvatarID );
                m_step = IconListStep.enIconSetWaitAPI;
                break;

            case IconListStep.enIconSetWaitAPI:
                // The set call's result is not inspected; the scene changes as soon as the access
                // ends.
                if ( MyPage_NW_Manager.GetInst().IsAccessEnd() ) {
                    ChangeScene("MyPage");
                }

                break;

			case IconListStep.eOUT_ANIMATION_WAIT:
				// Loads on the first Update after ChangeScene; no out animation is waited for
				// here.
				GameStateManager.LoadLevel( m_nextSceneName );
				break;
		}
    }

	void PressDecide()
	{
		if ( m_step == IconListStep.enWait ) {
			m_step	=	IconListStep.enIconSetAPI;
		}
		SoundManager.Instance.PlaySE(EnSE.Tap);
	}

	void PressReturn()
	{
        if ( m_step == IconListStep.enWait) {
            ChangeScene("MyPage");
        }
		SoundManager.Instance.PlaySE(EnSE.Cancel);
	}

    /// <summary>
	/// シーン遷移
	/// </summary>
	public override void ChangeScene(string sceneName)
	{
		m_nextSceneName = sceneName;
		m_step = IconListStep.eOUT_ANIMATION_WAIT;
	}

    public void CreateList()
    {
        AvatarInfo avatarInfo = MyPage_NW_Manager.GetInst().GetAvatarList();

        m_avatarNum = avatarInfo.m_count;

        // The server's page number and page count replace the local ones, so the label and page
        // buttons reflect what was actually returned.
        m_pageNo = avatarInfo.m_index;
        m_pageMax = avatarInfo.m_totalIndex;

        PageActive();

        m_avatarList = new GameObject[m_avatarNum];
        for ( int i = 0; i < m_avatarNum; i++ ) {
			m_avatarList[i] = Instantiate(m_avatarItemPrefab) as GameObject;
            m_avatarList[i].transform.parent = m_grid.transform;
            m_avatarList[i].transform.localScale = new Vector3( 1.0f, 1.0f, 1.0f );
            // Lays icons out four per row at 160-unit spacing; for example, i = 5 sits at (160,
            // -160), the second column of the second row.
            m_avatarList[i].transform.localPosition = new Vector3( 160 * (i % 4 ), -160 * (i/4), 0 );

            int avatarID = avatarInfo.m_avatarId[i];
            bool flg = false;

            //プロフィール1画面から飛んできた場合
            if (m_selectAvatarID > 0)
            {
                if (m_selectAvatarID == avatarID)
                {
                    flg = true;
                }
            }
                //プロフィールトップから飛んできた場合
            else if (avatarID == avatarInfo.m_myAvatarId)
            {
                flg = true;
            }
            m_avatarList[i].GetComponent<IconItem>().SetData(gameObject, avatarID, flg);

            //次画面用ID
            if (m_selectAvatarID <= 0) m_selectAvatarID = avatarInfo.m_myAvatarId;
        }

    }

    public void DeleteList()
    {
        // Relies on m_avatarNum still holding the count from the previous CreateList.
        for ( int i = 0; i < m_avatarNum; i++ ) {
            Destroy( m_avatarList[i] );
        }
    }

    /// <summary>
    /// アバター選択
    /// </summary>
    public void SelectAvatar(  GameObject obj )
    {
        // Reached from IconItem through SendMessage; only icons on the current page are
        // re-highlighted.
        m_selectAvatarID = obj.GetComponent<IconItem>().m_id;

		for ( int i = 0; i < m_avatarNum; i++ ) {
			IconItem item = m_avatarList[i].GetComponent<IconItem>();
			if ( item.m_id == m_selectAvatarID ) {
				item.SetCurrent( true );
			} else {
				item.SetCurrent( false );
			}
		}
    }

    /// <summary>
    /// ページ送り
    /// </summary>
    /// <param name="add">増減数</param>
    /// <returns>成功：true失敗：false</returns>
    public bool PageChange( int add)
    {
        bool ret = true;

        // Clamps to 1..m_pageMax and returns false when clamped; for example, page 3 of 3 plus 1
        // gives 4, which is clamped back to 3 and returns false, so no refetch is queued.
        m_pageNo += add;

        if (m_pageNo < 1)
        {
            m_pageNo = 1;
            ret = false;
        }
        else if (m_pageNo > m_pageMax)
        {
            m_pageNo = m_pageMax;
            ret = false;
        }

        return ret;
    }

    /// <summary>
    /// 次ページ送りボタン
    /// </summary>
    public void PushCommentPageNext()
    {
        // The step test runs first, so PageChange never moves the page outside enWait.
        if (m_step == IconListStep.enWait && PageChange(1) == true)
        {
            m_step = IconListStep.enIconListAPI;
        }
    }

    /// <summary>
    /// 前ページ送りボタン
    /// </summary>
    public void PushCommentPrev()
    {
        if (m_step == IconListStep.enWait && PageChange(-1) == true)
        {
            m_step = IconListStep.enIconListAPI;
        }
    }

    /// <summary>
    /// ページ送りボタンのアクティブ
    /// </summary>
    public void PageActive()
    {
        //ページ数の変更
        m_pageLabel.text = m_pageNo.ToString( "D2" ) + "/" + m_pageMax.ToString( "D2" );
        
        //ページ送りActive処理
        {
            // Previous is usable from page 2 upward, and next while below the last page; both the
            // collider and the button are toggled.
            bool b = ( 2 <= m_pageNo );
            m_beforePageBtn.GetComponent<BoxCollider>().enabled = b;
			m_beforePageBtn.GetComponent<UIButton>().enabled = b;
        }
        {
            bool b = (m_pageNo < m_pageMax);
            m_nextPageBtn.GetComponent<BoxCollider>().enabled = b;
			m_nextPageBtn.GetComponent<UIButton>().enabled = b;
        }
    }
}
