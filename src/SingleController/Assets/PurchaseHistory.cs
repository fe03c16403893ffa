/*
 * Shows the purchase history in pages of cItemMax entries. Start disables both paging buttons and
 * plays the in animations, and Update requests the list on the first frame. When the response
 * arrives, RefleshPage sets the button states and page label, and CreateInfoItems replaces the
 * shown rows with the current page's slice. PressNext and PressPrev only raise flags consumed in
 * the Wait step. ChangeScene starts out animations, and the scene loads once they all report
 * ended.
 */
using UnityEngine;



public class PurchaseHistory : BaseManager{

	private enum enPurchaseStep
	{
		Init,
		WaitGatInfoAPI,
		Wait,
		eOUT_ANIMATION_WAIT,
	}

	/// <summary>
	/// Entries per page, used both for the page count and for slicing the list in CreateInfoItems.
	/// </summary>
	private const int cItemMax = 20;
	public GameObject[] m_activeOffObj;
	public GameObject m_infoPref;
	public GameObject m_infogrid;
	public GameObject m_NextButton;
	public GameObject m_PrevButton;
	/// <summary>
	/// Both paging flags are cleared by RefleshPage, so each press moves exactly one page.
	/// </summary>
	private bool m_pushNext;
	private bool m_pushPrev;
	public GameObject m_PageLabel;
	private GameObject[] m_PurchaseItems;
	PurchaseHistory.enPurchaseStep m_step;
	/// <summary>
	/// Zero-based; the page label shows it plus one.
	/// </summary>
	int m_pageNum;//現在の表示ページ数
	public GameObject m_purchasePanel;



	public GameObject m_commonObj;
	public GameObject[] m_outAnimObjects;
	public string m_nextSceneName;
	
   

	// Use this for initialization
	void Start () {

		GameStateManager.SetBottomMessage(SystemGlobalText.Instance.GetText(0, 226));
		GameStateManager.SetPageTitle (SystemGlobalText.Instance.GetText(0,153));

		for (int i = 0; i < m_activeOffObj.Length; i++)
		{
			m_activeOffObj[i].SetActive(false);
		}

		// Paging stays fully disabled until the first response, so no page change can happen
		// before data exists.
		m_NextButton.GetComponent<UIButton>().isEnabled = false;
		m_PrevButton.GetComponent<UIButton>().isEnabled = false;
	    
		m_NextButton.GetComponent <UIButton>().UpdateColor(false , false);
		m_PrevButton.GetComponent <UIButton>().UpdateColor(false , false);
	    
		m_PrevButton.GetComponent<UIButtonMessage>().enabled = false;
		m_NextButton.GetComponent<UIButtonMessage>().enabled = false;


		// 汎用Objのセット.
		m_commonObj.GetComponent<Common>().SetManagerObject( gameObject );


		foreach (GameObject obj in m_outAnimObjects) {
			obj.GetComponent<AnimationController>().PlayInAnimation();
		}

	}
	
	// Update is called once per frame
	void Update () {
		switch (m_step) {
		case enPurchaseStep.Init:
			PurchaseHistory_NW_Manager.GetInst ().GetInfoAPI ();
			m_step = enPurchaseStep.WaitGatInfoAPI;
			break;
		case enPurchaseStep.WaitGatInfoAPI:
			if (PurchaseHistory_NW_Manager.GetInst ().IsAccessEnd ()) {
				RefleshPage ();
				m_step = enPurchaseStep.Wait;
			}
			break;
		case enPurchaseStep.Wait:
			// Bounds are not checked here; paging relies on RefleshPage disabling Prev on the
			// first page and Next on the last.
			if (m_pushNext) {
				m_pageNum++;
				RefleshPage ();
			} else if (m_pushPrev) {
				m_pageNum--;
				RefleshPage ();
			}
			break;
		case enPurchaseStep.eOUT_ANIMATION_WAIT:
			bool allEnd = true;
			foreach( GameObject obj in m_outAnimObjects){
				if( !obj.GetComponent<AnimationController>().IsAnimationEnd() ){
					allEnd = false;
					break;
				}
			}
			if (allEnd){
				GameStateManager.LoadLevel( m_nextSceneName ,false);
			}
			break;

		}
	}

	void RefleshPage()
	{

		// Page count by rounding up: 45 entries give 1 + 44 / 20 = 3 pages, and 40 give 1 + 39 /
		// 20 = 2. An empty list gives 1 + (-1) / 20 = 1 under C# truncating division, and the
		// check below also forces 1.
		int num = 1 + (PurchaseHistory_NW_Manager.GetInst().GetInfo().Length-1) / PurchaseHistory.cItemMax;

		if (PurchaseHistory_NW_Manager.GetInst().GetInfo().Length == 0) {
			num = 1;
		}

		m_pushNext = false;
		m_pushPrev = false;

		//ボタン初期化
		bool prev_f = false;
		bool next_f = false;
		// Prev is enabled past page 0 and Next while later pages exist; with 3 pages and m_pageNum
		// 1 both are enabled.
		if (m_pageNum > 0)
			prev_f = true;
		if (num - 1 > m_pageNum)
			next_f = true;

		m_PrevButton.GetComponent<UIButton>().isEnabled = prev_f;
		m_NextButton.GetComponent<UIButton>().isEnabled = next_f;

		m_PrevButton.GetComponent <UIButton>().UpdateColor(prev_f , true);
		m_NextButton.GetComponent <UIButton>().UpdateColor(next_f , true);

		m_NextButton.GetComponent<UIButtonMessage>().enabled = next_f;
		m_PrevButton.GetComponent<UIButtonMessage>().enabled = prev_f;

		//ページ数
		m_PageLabel.GetComponent<UILabel>().text = (m_pageNum + 1).ToString("D2") +"/"+ num.ToString("D2");
		CreateInfoItems();
	}

	/// <summary>
	/// Destroys the previous page's rows, then creates rows for entries start to end - 1, where
	/// start = m_pageNum * 20 and end is capped at the list length. For example, page index 2 of 45
	/// entries builds 5 rows for entries 40 to 44, placed from y = 0 down to y = -700 in steps of
	/// 175.
	/// </summary>
	void CreateInfoItems()
	{
		//前のページの情報表示消す
		if (m_PurchaseItems != null)
		{
			for (int i = 0; i < m_PurchaseItems.Length; i++)
			{
				if (m_PurchaseItems[i] != null)
				{
					Destroy(m_PurchaseItems[i]);
					m_PurchaseItems[i] = null;
				}
			}
		}

		PurchaseHistoryInfo[] infos = PurchaseHistory_NW_Manager.GetInst().GetInfo();

		int start = m_pageNum * PurchaseHistory.cItemMax;
		int end = start + PurchaseHistory.cItemMax;
		if (end > infos.Length)
		{
			end = infos.Length;
		}


		// Sized to the actual slice, so the next call destroys exactly the rows created here.
		m_PurchaseItems = new GameObject[end - start];

		for (int i = start; i < end; i++)
		{
			GameObject infoObj = Instantiate(m_infoPref, Vector3.zero, Quaternion.identity) as GameObject;
			infoObj.transform.parent = m_infogrid.transform;
			infoObj.transform.localScale = new Vector3(1, 1, 1);
			infoObj.transform.localPosition = Vector3.zero;
			infoObj.transform.localPosition = new Vector3(0f, -175 * (i - start), 0f);
			infoObj.GetComponent<PurchaseHistoryItem>().SetParam(infos[i]);
			m_PurchaseItems[i - start] = infoObj;
		}

		//ページをスクロールバーが戻ってくるように
		m_purchasePanel.GetComponent<ScrollReseter>().ResetScroll();
	}

	//ボタンが押された時の
	public void PressNext()
	{
		SoundManager.Instance.PlaySE( 0 );
		m_pushNext = true;
	}

	public void PressPrev()
	{
		SoundManager.Instance.PlaySE( 0 );
		m_pushPrev = true;
	}

	public void PressReturn()
	{
		SoundManager.Instance.PlaySE( 2 );
		ChangeScene( "other_menu" );
	}
	
	public override void ChangeScene(string sceneName) {
		// Ignored while the list is loading or an exit is already in progress.
		if( m_step == enPurchaseStep.Wait ){
			m_nextSceneName = sceneName;
			
			foreach( GameObject obj in m_outAnimObjects){
				obj.GetComponent<AnimationController>().PlayOutAnimation();
			}
			m_step = enPurchaseStep.eOUT_ANIMATION_WAIT;
		}
	}	
	

}
