/*
 * Shows one page of profile comments and moves between pages. A page button calls PageChange,
 * which clamps the page number and raises m_isCreate, then asks MyPage_NW_Manager for that page.
 * Update polls until the access ends and then runs CreateList, which swaps the item objects for
 * the fetched comments, refreshes the label and buttons, and resets the scroll.
 */
using UnityEngine;

public class ProfileCommentList : MonoBehaviour {
	public GameObject	m_grid;
	public GameObject	m_scrollPanel;
	public GameObject	m_commentItemPrefab;
	public GameObject[]	m_commentObj;
	public int			m_pageMax = 0;
	public int			m_commentNum;
	public int			m_pageNo = 1;
	public UILabel		m_pageLabel;
	public bool			m_isCreate = false;
	public GameObject	m_next_btn_obj = null;
	public GameObject	m_before_btn_obj = null;
	public ProfileWindowVer2 m_profile;

	void Start () {
		PageButtonActive();
		// PageButtonActive has just disabled both parts of the before button while m_pageNo is 1;
		// only the UIButton is switched back on here, so its BoxCollider stays off.
		m_before_btn_obj.GetComponent<UIButton>().enabled = true;
	}
	

	void Update () {
		if(m_isCreate && MyPage_NW_Manager.GetInst().IsAccessEnd()){
			m_isCreate = false;
			CreateList();
		}
	}

	public void CreateList(){
		CommentList commnetList = MyPage_NW_Manager.GetInst().GetCommentList();
		// Must run before m_commentNum is overwritten, since DeleteList destroys the first
		// m_commentNum objects of the previous page.
		DeleteList();

		m_commentNum = commnetList.m_count;
		m_pageNo     = commnetList.m_index;
		m_pageMax    = commnetList.m_totalIndex;
		PageButtonActive();
		// D2 pads to two digits: page 3 of 12 reads "03/12".
		m_pageLabel.text = m_pageNo.ToString("D2")  + "/" + m_pageMax.ToString("D2");

		m_commentObj = new GameObject[m_commentNum];
		for(int i=0; i<m_commentNum; i++){
			m_commentObj[i] = Instantiate(m_commentItemPrefab) as GameObject;
			m_commentObj[i].transform.parent = m_grid.transform;
			m_commentObj[i].transform.localScale = Vector3.one;
			// Items stack downward 100 units apart: item 2 sits at y = -200.
			m_commentObj[i].transform.localPosition = new Vector3(0.0f, (float)-100*i,0.0f);
			CommentItem commnet = commnetList.m_comment[i];
			m_commentObj[i].GetComponent<ProfileCommentItem>().SetData(commnet.m_aolId, commnet.m_avatarId, commnet.m_name, commnet.m_comment, m_profile.gameObject);
		}

		ScrollReseter reseter = m_scrollPanel.GetComponent<ScrollReseter>();
		reseter.GetComponent<ScrollReseter>().ResetScroll();
	}

	public void DeleteList(){
		for(int i=0; i<m_commentNum; i++){
			Destroy(m_commentObj[i]);
		}
	}

	public bool PageChange(int add){
		bool ret = true;
		m_pageNo += add;

		if(m_pageNo<1){
			m_pageNo = 1;
			ret = false;
		}else if(m_pageNo > m_pageMax){
			m_pageNo = m_pageMax;
			ret = false;
		}

		// Set even when the page was clamped, so Update rebuilds the list once MyPage_NW_Manager
		// reports the access ended, whether or not a new request was sent.
		m_isCreate = true;

		return ret;
	}

	public void PageButtonActive(){

		if(m_pageNo==1)
		{
			m_before_btn_obj.GetComponent<BoxCollider>().enabled = false;
			m_before_btn_obj.GetComponent<UIButton>().enabled = false;
		}
		else
		{
			m_before_btn_obj.GetComponent<UIButton>().enabled = true;
			m_before_btn_obj.GetComponent<BoxCollider>().enabled = true;
		}

		if(m_pageNo==m_pageMax)
		{
			m_next_btn_obj.GetComponent<BoxCollider>().enabled = false;
			m_next_btn_obj.GetComponent<UIButton>().enabled = false;
		}
		else	
		{
			m_next_btn_obj.GetComponent<UIButton>().enabled = true;
			m_next_btn_obj.GetComponent<BoxCollider>().enabled = true;
		}


		// Toggling each button inactive and active again makes Unity run OnDisable and OnEnable on
		// its components after the enabled flags change.
		m_before_btn_obj.SetActive(false);
		m_before_btn_obj.SetActive(true);
		m_next_btn_obj.SetActive(false);
		m_next_btn_obj.SetActive(true);

	}

	public void PushCommentPageNext()
	{
		if(PageChange(1))
		{
			MyPage_NW_Manager.GetInst().GetCommentListAPI(GameStateManager.g_profAolID, m_pageNo);
		}
	}

	public void PushCommentPrev()
	{
		if(PageChange(-1))
		{
			MyPage_NW_Manager.GetInst().GetCommentListAPI(GameStateManager.g_profAolID, m_pageNo);
		}
	}
}
