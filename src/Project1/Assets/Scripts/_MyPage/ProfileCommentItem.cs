/*
 * A list entry for one profile comment: SetData fills its icon, name and text and picks a
 * background that differs for the player's own comments, and OnItem starts a per-frame state
 * machine in Update. That machine first requests the commenter's friend profile and then that
 * person's profile comments. It waits for each manager's IsAccessEnd before moving on. When both
 * have finished, CreateProfileWindow builds a new profile window with its own comment list and
 * input and links it both ways to the window this item sits in, and the older window is then
 * hidden.
 */
using UnityEngine;

public class ProfileCommentItem : MonoBehaviour {
	
	public int m_aolID ;
    public UITexture m_icon;
    public UILabel m_name;
    public UILabel m_comment;
	public UISprite m_bg ;

	public GameObject m_now_friendProfileObject ;

	public GameObject m_friendProfilePrefab ;

	public GameObject m_friendProfileObject ;
	public GameObject m_comment_list ;
	public GameObject m_comment_input ;
	public GameObject m_comment_listPrefab ;
	public GameObject m_comment_inputPrefab ;

	public enum Create_STEP
	{
		eWAIT,
		eProfileAPI,
		eLodeWait,
		eLodeWaitMyProf,
	}
	
	/// <summary>
	/// Only Update advances this. eWAIT means idle, so a tap through OnItem is served once, and the
	/// item is back in eWAIT when the new window has been built.
	/// </summary>
	public Create_STEP m_createStep ;

    public void SetData(int id, int avatar, string name, string comment, GameObject obj)
    {
		m_aolID = id ;
        gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo(m_icon,DataBase.GetProfileIcon(avatar),true);
        m_name.text = name;
        m_comment.text = comment ;

        m_now_friendProfileObject = obj ;

		//背面を変更するかどうか

		if(m_aolID == GameStateManager.GetAolId())
		{
			m_bg.spriteName = "Mypage_mycomment_bg" ;
		}
		else
		{
			m_bg.spriteName = "Mypage_othercomment_bg" ;
		}
    }

	void Start()
	{
		m_createStep = Create_STEP.eWAIT ;
	}

	public void OnItem()
	{
		m_createStep = Create_STEP.eProfileAPI ;
	}

	// Update is called once per frame
	void Update () {

		switch( m_createStep )
		{
		case Create_STEP.eWAIT:
			break ;
		case Create_STEP.eProfileAPI:
			// This runs on the first frame after OnItem. Moving straight to eLodeWait keeps the
			// request from being sent again on later frames.
			Friend_NW_Manager.GetInst().RequestFriendProfile(m_aolID) ;
			GameStateManager.g_profAolID = m_aolID ;
			m_createStep = Create_STEP.eLodeWait ;
			break ;
		case Create_STEP.eLodeWait:
			// The comment request waits until the friend profile access has ended, so the profile
			// data read in eLodeWaitMyProf is already there.
			if (Friend_NW_Manager.GetInst().IsAccessEnd())
			{
				//ネットワークでプロフィール情報をとる
				MyPage_NW_Manager.GetInst().GetProfileCommentAPI(m_aolID);

				m_createStep = Create_STEP.eLodeWaitMyProf ;
			}
			break ;
		case Create_STEP.eLodeWaitMyProf:
			if (MyPage_NW_Manager.GetInst().IsAccessEnd())
			{
				//フレンドプロフィールの作成をする。
				CreateProfileWindow(Friend_NW_Manager.GetInst().GetProfileData()) ;
				m_createStep = Create_STEP.eWAIT ;

				//古い画面を消す
				m_now_friendProfileObject.GetComponent<ProfileWindowVer2>().m_commentListObj.SetActive(false);
				m_now_friendProfileObject.GetComponent<ProfileWindowVer2>().m_inputcommentObj.SetActive(false);

				m_now_friendProfileObject.SetActive(false);

			}
			break ;
		}
	}

		/// <summary>
		/// フレンドプロフィールの作り直し
		/// </summary>
		/// <param name="info">Info.</param>
	void CreateProfileWindow(MyPageInfo info)
	{
		// Only one window made by this item is kept: the one built on an earlier tap is destroyed
		// before a new one replaces it.
		Destroy(m_friendProfileObject);
		
		//情報を入れて画面を開く。フレンドプロフィールの表示へ
		m_friendProfileObject = Instantiate(m_friendProfilePrefab) as GameObject;
		m_friendProfileObject.transform.localPosition = Vector3.zero;
		m_friendProfileObject.transform.localScale = Vector3.one;

		ProfileComment profComm = MyPage_NW_Manager.GetInst().GetProfileComment();

		m_friendProfileObject.GetComponent<ProfileWindowVer2>().CreateFriendProfile(info, profComm , gameObject, false);
		m_friendProfileObject.SetActive(true);
		m_friendProfileObject.GetComponent<ProfileWindowVer2>().Open();

		// The list and input are new root objects handed to the window through its fields. The
		// input is also given the profile owner's id.
		m_comment_list = Instantiate(m_comment_listPrefab) as GameObject;
		m_comment_input = Instantiate(m_comment_inputPrefab) as GameObject;
		m_comment_input.GetComponent<ProfileCommentManager>().m_aolid = m_aolID;

		m_friendProfileObject.GetComponent<ProfileWindowVer2>().m_commentListObj = m_comment_list ;
		m_friendProfileObject.GetComponent<ProfileWindowVer2>().m_inputcommentObj = m_comment_input ;

		// These links join the new and old windows in both directions; the old window is only
		// deactivated in Update, not destroyed.
		m_friendProfileObject.GetComponent<ProfileWindowVer2>().m_before_profile = m_now_friendProfileObject;

		//人に捧げるボタンのために
		m_friendProfileObject.GetComponent<ProfileWindowVer2>().m_aol_id = m_aolID;
		m_friendProfileObject.GetComponent<ProfileWindowVer2>().m_NoBtnFlag = true;

		m_now_friendProfileObject.GetComponent<ProfileWindowVer2>().m_next_profile = m_friendProfileObject;

		m_createStep = Create_STEP.eWAIT ;
	}
}
