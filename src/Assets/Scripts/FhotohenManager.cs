/*
 * Runs the photo-choice screen as a step machine in Update. It requests the photo list, builds one
 * scroll item per photo ID, waits for the first tap, sends that photo ID in a change request and
 * returns to MyPage. Every exit goes through ChangeScene, which stores the target scene and starts
 * the out animations. Update loads the target once all those animations have ended. m_step is the
 * shared state: ChangeScene acts only in enWaitDecideOshimen or enWaitCanOutScene, so a back press
 * is ignored while a request is pending.
 */
using UnityEngine;


public class FhotohenManager : BaseManager {
	/// <summary>
	/// Steps appear in the order Update walks them. Only ChangeSceneForce sets enWaitCanOutScene,
	/// and it does so to let ChangeScene accept the move.
	/// </summary>
	public enum OshimenStep
	{
		enInit = 0,
		enWaitGetListAPI,
		enWaitDecideOshimen,
		enWaitChangeOshimenAPI,
		
		enWaitOutAnimation,
		enWaitCanOutScene
	}

	public GameObject m_MemberScrollPanel;

	public GameObject m_MemberScrollGrid;
	public GameObject m_MemberScrollPref;
	public GameObject m_MemberScrollRoot;
	
	/// <summary>
	/// Items from the last CreateMemberItem call, kept so that a rebuild can destroy them first.
	/// </summary>
	GameObject[] m_PhotoItems;
	
	public GameObject[] m_ActiveOffObjects;
	
	public OshimenStep m_step;
	
	/// <summary>
	/// Stays null until PushOshimenItem sets it. After that, later taps are ignored.
	/// </summary>
	GameObject m_choiceObj;
	
	public GameObject m_commonObj;
	
	public GameObject[] m_outAnimObjects;
	public string m_nextSceneName;

	void Awake () {
        GameStateManager.SetPageTitle(SystemGlobalText.Instance.GetText(0,151));
        GameStateManager.SetBottomMessage(SystemGlobalText.Instance.GetText(0,224));
	}

	// Use this for initialization
	void Start () {
		// Hidden until the photo list arrives; CreateMemberItem shows it again.
		m_MemberScrollRoot.SetActive(false);
		for(int i=0;i<m_ActiveOffObjects.Length;i++)
		{
			m_ActiveOffObjects[i].SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () {
		switch(m_step)
		{
			case OshimenStep.enInit:
				// The step advances right after the call, so the list request is sent only once.
				Oshihen_NW_Manager.GetInst().GetOshimenPhotoListAPI(1);
				m_step = OshimenStep.enWaitGetListAPI;
				break;
			
			case OshimenStep.enWaitGetListAPI:	//	メンバー一覧待ち
				if( Oshihen_NW_Manager.GetInst().IsAccessEnd() )
				{
					CreateMemberItem();
					m_step = OshimenStep.enWaitDecideOshimen;
				}
			break;
			
			case OshimenStep.enWaitDecideOshimen:	//	推しメン決め待ち.
				if( m_choiceObj != null)
				{	//	選択した先程のアイテムを取る.
					Oshihen_NW_Manager.GetInst().ChangeOshimenAPI(m_choiceObj.GetComponent<OshimenItem>().GetPhotoID(), false);
					m_step = OshimenStep.enWaitChangeOshimenAPI;
				}
			break;
			
			case OshimenStep.enWaitChangeOshimenAPI:
				if(Oshihen_NW_Manager.GetInst().IsAccessEnd())
				{
				    ChangeSceneForce("MyPage");
				}
			break;
			
			// Loads the stored scene only after every object in m_outAnimObjects reports that its
			// animation has ended.
			case OshimenStep.enWaitOutAnimation:
			{
				bool isEnd = true;
				foreach (GameObject animationObj in m_outAnimObjects) {
					if( !animationObj.GetComponent<AnimationController>().IsAnimationEnd() )
					{
						isEnd = false;
						break;
					}
				}
				
				if( isEnd )
				{
					GameStateManager.LoadLevel(m_nextSceneName);
				}
			}
			break;
		}
	}
	public void CreateMemberItem()
	{
		m_MemberScrollRoot.SetActive(true);
		if(m_PhotoItems!=null)
		{
			for(int i=0;i< m_PhotoItems.Length;i++)
			{
				if(m_PhotoItems[i]!=null)
				{	Destroy(m_PhotoItems[i]); m_PhotoItems[i] = null; }
			}
		}
		int[]  photoList = null;
		photoList = Oshihen_NW_Manager.GetInst().GetOshimenPhotoList();
		
		m_PhotoItems = new GameObject[photoList.Length];
		
		for(int i=0;i<m_PhotoItems.Length;i++)
		{
			GameObject item;	//	個人アイテム.
			item = Instantiate(m_MemberScrollPref, Vector3.zero , Quaternion.identity) as GameObject;
			item.transform.parent = m_MemberScrollGrid.transform;
			item.transform.localScale = Vector3.one;
			item.transform.localPosition = Vector3.zero;
			// Items sit 250 units apart on x; for example, index 2 is at x = 500.
			item.transform.localPosition = new Vector3(250.0f * i , 0 , 0);
			int memberId = 0;
			int photoId = 0;
			memberId = GameStateManager.g_oshimenId;	//	衣装変更の場合、直前までの推しメンバーのMemberIDを取得する(0で直前ではない場合はTitleで自動生成される).
			photoId = photoList[i];
			// Every item gets the same member ID and name text and differs only in index and photo
			// ID.
			item.GetComponent<OshimenItem>().CreateOshimenItem( this.gameObject , i , memberId , SystemGlobalText.Instance.GetText(4,memberId) ,photoId );
			m_PhotoItems[i] = item;
		}
		
	}
	
	public void PushOshimenItem(GameObject obj)
	{
		if(m_choiceObj == null)
		{
			m_choiceObj = obj;
			
	        SoundManager.Instance.PlaySE(EnSE.Push);		//	SE.
		}
	}
	
	public void PressReturn()
	{
		ChangeScene("MyPage");
		
        SoundManager.Instance.PlaySE(EnSE.Cancel);		//	SE.
	}
	
	/// <summary>
	/// Sets the step first, because ChangeScene does nothing in any step other than this one and
	/// enWaitDecideOshimen.
	/// </summary>
	public void ChangeSceneForce(string sceneName)
	{
		m_step = OshimenStep.enWaitCanOutScene;
		ChangeScene(sceneName);
	}
	
	public override void ChangeScene(string sceneName)
	{
		if(	
				m_step == OshimenStep.enWaitDecideOshimen
			||	m_step == OshimenStep.enWaitCanOutScene
			)
		{
			m_nextSceneName = sceneName;
			
			foreach (GameObject animationObj in m_outAnimObjects) {
				animationObj.GetComponent<AnimationController>().PlayOutAnimation();
			}
			
			m_step = OshimenStep.enWaitOutAnimation;
		}
	}
}
