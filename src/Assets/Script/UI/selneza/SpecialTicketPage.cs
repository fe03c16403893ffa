/*
 * Paged list of special ticket exchange items, twenty per page. Init stores the manager and page
 * id, builds the rows, then reads the currency, ticket count and banner for that id from
 * GachaMenu_NW_Manager. CreateSpecialTicketItem instantiates up to twenty row objects. The next
 * and previous handlers reuse those rows through SetSpecialTicketItemInfo, which refills them from
 * the matching slice of the list and hides unused slots. The page label reads current/max as
 * two-digit numbers.
 */
using UnityEngine;

public class SpecialTicketPage : MonoBehaviour 
{
    /// <summary>
    /// Rows per page and the length of m_specialTicketItems.
    /// </summary>
    const	int		scSpecialListNum = 20;

	private		GameObject	m_manager;
	public		GameObject	m_pageAnim;
    public		GameObject	m_specialTicketPrefab;
	public		GameObject	m_specialTicketGrid;
	public		UILabel		m_specialTicketText;
	public		int			m_specialTicketNum;
	public		UIDraggablePanel m_specialDraggablePanel;
    /// <summary>
    /// Slot i is null when the list had fewer than i+1 items at build time.
    /// </summary>
    private		GameObject[]	m_specialTicketItems;      // 特別交換券交換リスト
    public		GameObject	m_specialTicketBanner;
    private		int			m_specialListPage = 0;
    private		int			m_specialListPageMax;
    public		UIButton	m_specialListPrev;  // 特別チケット交換リスト前へボタン
	public		UIButton	m_specialListNext;  // 特別チケット交換リスト次へボタン
	public		GameObject	m_specialscrollReseter;
    public		UILabel		m_specialListPageNum;  // 特別チケット交換リストページ数
	public		int			m_pageID = 0;
	public		int			m_currencyID;	// 交換対象の通貨（１ＡＰ・２チケット）

	public void Awake()
	{
		
	}
	
	// Use this for initialization
	public void Start () 
	{
	}

	// Update is called once per frame
    public void Update()
    {
    }

	// 初期化
	public void Init(GameObject manager, int id = 0)
	{
		m_manager = manager;
		m_pageID = id;
		// m_pageID must be set before this call because the item list is fetched by page id.
		CreateSpecialTicketItem(m_manager);
		// 通貨
		m_currencyID = GachaMenu_NW_Manager.GetInst().GetCurrencyID(m_pageID);
		// 交換用　特別チケット枚数
		SetSpecialTicketNum( GachaMenu_NW_Manager.GetInst().GetSpecialTicketNum(m_pageID) );
		// バナー
		gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo(m_specialTicketBanner.GetComponent<UITexture>(), GachaMenu_NW_Manager.GetInst().GetSpecialTicketBannerURL(m_pageID), true);
	}

	public void CreateSpecialTicketItem(GameObject m_manager)
	{
		stTicketItemInfo[]	info = GachaMenu_NW_Manager.GetInst().GetSpecialTicketItemList((int)GameStateManager.g_selectedGroup, m_pageID);
		// Page count rounds up, so 45 items give ceil(2.25) = 3 pages and a label of "01/03".
		m_specialListPageMax = (int)Mathf.Ceil(info.Length / (float)scSpecialListNum);
		m_specialListPage = 0;
		m_specialListPageNum.text = string.Format("{0:00}", 1) + "/" + string.Format("{0:00}", m_specialListPageMax);

		// 以前のページを削除
		if( m_specialTicketItems != null ){
			for( int i = 0; i < scSpecialListNum; i ++ ){
				if( m_specialTicketItems[i] != null ){
					GameObject.Destroy(m_specialTicketItems[i]);
					m_specialTicketItems[i] = null;
				}
			}
		}
		else{
			m_specialTicketItems = new GameObject[scSpecialListNum];
		}

		for( int i = 0; i < scSpecialListNum; i ++ ){
			if( i >= info.Length ){
				break;
			}
			GameObject obj = GameObject.Instantiate(m_specialTicketPrefab, Vector3.zero, Quaternion.identity) as GameObject;
			obj.transform.parent = m_specialTicketGrid.transform;
			obj.transform.localScale = Vector3.one;
			obj.transform.localPosition = Vector3.zero;

			// Row i is placed 98 units below the previous one, so row 5 sits at y -490.
			obj.transform.localPosition = new Vector3( 0.0f , -98 * i, 0.0f );

			obj.GetComponent<SpecialTicketKoukanItem>().SetParam( m_manager , info[i] );

			m_specialTicketItems[i] = obj;
		}
		// The list starts on page 0, so Previous starts disabled; Next is enabled only when there
		// is more than one page.
		m_specialListPrev.isEnabled = false;
		m_specialListPrev.UpdateColor(false, false);
		if (m_specialListPageMax > 1)
		{
			m_specialListNext.isEnabled = true;
		}
		else
		{
			m_specialListNext.UpdateColor(false, false);
			m_specialListNext.isEnabled = false;
		}
		m_specialscrollReseter.GetComponent<ScrollReseter>().ResetScroll();
	}

	public void SetSpecialTicketItemInfo(int page = 0)
	{
		stTicketItemInfo[]	info = GachaMenu_NW_Manager.GetInst().GetSpecialTicketItemList((int)GameStateManager.g_selectedGroup, m_pageID);
		for( int i = 0 ; i < scSpecialListNum ; i ++ )
        {
			// Page 2 of 45 items maps row i to item i+40, so rows 0 to 4 show items 40 to 44 and
			// rows 5 to 19 are hidden.
			if (i + page*scSpecialListNum >= info.Length)
			{
				if( m_specialTicketItems[i] != null ){
					m_specialTicketItems[i].SetActive(false);
				}
			}
			else
			{
				// No null check here: every slot exists once there is more than one page, given
				// that the list length has not changed since the rows were built.
				m_specialTicketItems[i].SetActive(true);
				m_specialTicketItems[i].GetComponent<SpecialTicketKoukanItem>().SetParam(m_manager, info[i + page * scSpecialListNum], true);
			}
        }

        // Returns the scroll to the top of the refilled page.
        m_specialDraggablePanel.SetDragAmount(0.0f, 0.0f, false);
		m_specialscrollReseter.GetComponent<ScrollReseter>().ResetScroll();
    }
	private void PushSpecialTicketNextPage()
    {
        // No upper bound check here; Next is disabled once page+1 reaches the max, so with 3 pages
        // it turns off on page index 2.
        m_specialListPage++;
        SetSpecialTicketItemInfo(m_specialListPage);
        m_specialListPrev.isEnabled = true;
        if (m_specialListPageMax <= (m_specialListPage + 1))
        {
            m_specialListNext.isEnabled = false;
        }
        m_specialListPageNum.text = string.Format("{0:00}", m_specialListPage + 1) + "/" + string.Format("{0:00}", m_specialListPageMax);
    }

	private void PushSpecialTicketPrevPage()
    {
        // Ignores the tap on the first page.
        if (0 >= m_specialListPage)
        {
            return;
        }
        m_specialListPage--;
        SetSpecialTicketItemInfo(m_specialListPage);
        if(m_specialListPage <= 0)
        {
            m_specialListPrev.isEnabled = false;
        }
        if(m_specialListPageMax >= 1)
        {
            // Stepping back always leaves a later page, so Next is turned back on.
            m_specialListNext.isEnabled = true;
        }
        m_specialListPageNum.text = string.Format("{0:00}", m_specialListPage + 1) + "/" + string.Format("{0:00}", m_specialListPageMax);
    }
	
	// 渡された値をセット（外部からここの値を変更してはならない）
	public void SetSpecialTicketNum(int num)
	{
		// The field and the label are updated together.
		m_specialTicketNum = num;
		m_specialTicketText.text = m_specialTicketNum.ToString();
	}
}
