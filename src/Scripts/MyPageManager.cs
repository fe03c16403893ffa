/*
 * Drives the my-page scene as a per-frame state machine keyed on m_step. On entry it waits for a
 * group-change access, then fetches the user's info and profile comment, builds the profile window
 * and badges, and settles in enWait. Button handlers act only in the steps they check and move
 * m_step into a wait state; Update finishes the work when a network manager reports its access has
 * ended. Profile windows form a chain linked by m_next_profile and m_before_profile, and handlers
 * walk m_profil to the newest one before acting. Scene changes play out-animations and load once
 * these end.
 */
using UnityEngine;
using System.Collections.Generic;	// 配列クラスを使うのに必要

public class MyPageManager : BaseManager
{
	/// <summary>
	/// Steps of the Update state machine; enWait is the idle step in which the handlers below
	/// accept input, and the other steps either poll a network or animation result or mark a popup
	/// or window as open.
	/// </summary>
	enum MyPageStep
	{
		enInit,
		enProfileAPI,
		enCommentListAPI,
		enCommentListPagingAPI,
		enWaitAPI,
		enWaitEventAPI,
		enWait,
		enDetailWindow,
		enReviewPopUp,
		enReviewAPI,
		enReviewEndPopUp,
		enOshimenPopUp,
		eOUT_ANIMATION_WAIT,

		DATA_RECIEVE,
		eGROUPCHANGE,
		eGROUPCHANGE_Access_Wait,
		eGROUPCHANGE_End_Wait,

		eGET_GROUPCHANGE_NW,//最初のアクセス
		eWAIT_GROUPCHANGE_NW,
	}

	public GameObject m_mainUI;
	public GameObject[] m_ActiveOff;
	public GameObject m_commonObj;
	public GameObject[] m_outAnimObjects;
	public string m_nextSceneName;

	private enEventReviewVotoID m_voteNum = enEventReviewVotoID.eIIne;
	private MyPageInfo m_mypageInfo;

	/// <summary>
	/// Starting here rather than at enInit makes the group-change access finish before the my-page
	/// info request is sent.
	/// </summary>
	MyPageStep m_step = MyPageStep.eGET_GROUPCHANGE_NW;

	public UIToggle m_friendShipTab;
	public GameObject m_mypageAnim;

	public BadgeLeft m_badgeLeftManager;

	public GameObject m_detailPrefab;
	public GameObject m_detailObj;

	public GameObject m_groupchange_manager;
	public GameObject m_groupchange_UI;
	public GameObject m_groupchange_btn;

	/// <summary>
	/// Cursor into the chain of profile windows; handlers move it forward along m_next_profile to
	/// the newest window before using it, and PressReturn moves it back along m_before_profile.
	/// </summary>
	public ProfileWindowVer2 m_profil;	// プロフィール
	
	public GameObject m_commentListObj;		// 一言一覧オブジェクト

	public GameObject m_commentObj;

	// Use this for initialization
	void Start()
	{
		// Kept hidden until enWaitAPI has the info and comment to build it with.
		m_mainUI.SetActive (false);
		m_mainUI.GetComponent<ProfileWindowVer2> ().m_aol_id = GameStateManager.GetAolId ();

		foreach (GameObject obj in m_ActiveOff) {
			obj.SetActive(false);
		}
		// 共通

		GameStateManager.SetPageTitle (SystemGlobalText.Instance.GetText (0,150));			// マイページ
		GameStateManager.SetBottomMessage (SystemGlobalText.Instance.GetText (0,222));		// 戻るボタンを押すとメニューに戻ります

		m_commonObj.GetComponent<Common>().SetManagerObject(this.gameObject);

		// The flag is cleared right after use, so the friendship tab is preselected only on the
		// first entry after it was set.
		if (GameStateManager.m_myPageEventStart) {
			m_friendShipTab.value = true;
		}
		GameStateManager.m_myPageEventStart = false;
	}

	void OnDestroy(){
		AssetBundleCtrl.sInstance.UnloadModelData ();
	}

	// Update is called once per frame
	void Update()
	{
		//ボタンが押せるようにする条件
		if (GameStateManager.g_DispChangeGroupBtn) {
			// The group-change button is shown only while idle, so it can't be pressed during a
			// request, animation or popup; when g_DispChangeGroupBtn is false this block leaves
			// the button as it is.
			if (m_step == MyPageStep.enWait) {
				m_groupchange_btn.SetActiveRecursively (true);
			} else {
				m_groupchange_btn.SetActiveRecursively (false);
			}
		}

		switch (m_step)
		{
		case MyPageStep.eGET_GROUPCHANGE_NW:
			// The group-change UI stays hidden during this first access; OnGroupChangeButton is
			// what shows it.
			m_groupchange_UI.SetActive(false);
			GroupChange_NW_Manager.GetInst().RequestAccsessChangeGroupFirst();
			m_step = MyPageStep.eWAIT_GROUPCHANGE_NW;
			break;
		case MyPageStep.eWAIT_GROUPCHANGE_NW:
			if (GroupChange_NW_Manager.GetInst().IsAccessEnd()) {
				m_step = MyPageStep.enInit;
			}
			break;
		// 初期化
		case MyPageStep.enInit:
			// Info and profile comment are requested one after the other: the comment request goes
			// out only once the info access has ended, and enWaitAPI then waits for the comment.
			MyPage_NW_Manager.GetInst().GetInfoAPI();
			m_step = MyPageStep.enProfileAPI;
			break;
		case MyPageStep.enProfileAPI:
			if (MyPage_NW_Manager.GetInst().IsAccessEnd()) {
				MyPage_NW_Manager.GetInst().GetProfileCommentAPI(0);
				m_step = MyPageStep.enWaitAPI;
			}
			break;
		case MyPageStep.enCommentListAPI:
			// Serves both the first comment page and paged requests: the profile UI is hidden and
			// the list is deleted and rebuilt from the newly received page.
			if (MyPage_NW_Manager.GetInst().IsAccessEnd()) {
				m_mainUI.SetActive(false);
				m_commentListObj.SetActive(true);
				m_commentListObj.GetComponent<ProfileCommentList>().DeleteList();
				m_commentListObj.GetComponent<ProfileCommentList>().CreateList();
				m_step = MyPageStep.enWait;
			}
			break;
		case MyPageStep.enCommentListPagingAPI:
			if (MyPage_NW_Manager.GetInst().IsAccessEnd()) {
				m_step = MyPageStep.enWait;
			}
			break;
		// ボタン待ち状態
		case MyPageStep.enWaitAPI:
			// Reached on first load and again through GroupChangeEnd; on the group-change path no
			// comment request is sent, so the profile is rebuilt with the comment
			// MyPage_NW_Manager already holds.
			if (MyPage_NW_Manager.GetInst().IsAccessEnd()) {
				m_step = MyPageStep.enWait;
				m_mainUI.SetActive (true);
				m_mainUI.GetComponent<ProfileWindowVer2>().CreateMyProfile(MyPage_NW_Manager.GetInst().GetMyInfo(),MyPage_NW_Manager.GetInst().GetProfileComment(),this.gameObject);
				m_badgeLeftManager.SetManagerObj(this.gameObject);
				m_badgeLeftManager.SetBadgeInfo(MyPage_NW_Manager.GetInst().GetMyInfo().m_badgeInfo);

				m_mypageAnim.GetComponent<AnimationController>().PlayInAnimation();
				// The wipe is played only when the group-change manager object is active, as
				// OnGroupChangeButton leaves it after a group change.
				if (m_groupchange_manager.activeSelf) {
					//アニメーション関数を呼ぶ
					m_groupchange_manager.GetComponent<GroupChangeManager>().OutWipeAnim(GameStateManager.g_selectedGroup,false);
				}
			}
			break;
		case MyPageStep.enWait:
			break;

		case MyPageStep.enOshimenPopUp:
			// Any m_returnData of 0 or more ends the popup step; the value is not otherwise
			// inspected, so either button returns to idle.
			if(0 <= PopUpManager.Instance.m_returnData)
			{
				m_step = MyPageStep.enWait;
			}
			break;
		case MyPageStep.eOUT_ANIMATION_WAIT:
			bool animationEndFlag = true;
			// Every object in m_outAnimObjects must report its animation ended; a single
			// unfinished one postpones the load to a later frame.
			foreach (GameObject outAnimObj in m_outAnimObjects)
			{
				if( ! outAnimObj.GetComponent<AnimationController>().IsAnimationEnd())
				{
					animationEndFlag = false;
					break;
				}
			}
			if( ! animationEndFlag) break;
			
			GameStateManager.LoadLevel(m_nextSceneName);
			break;
		case MyPageStep.eGROUPCHANGE:
		{
			// Polled each frame; GroupChangeManager steps other than the two below leave m_step
			// unchanged.
			GROUP_CHANGE_STEP tmpStep = m_groupchange_manager.GetComponent<GroupChangeManager>().GetStep();
			switch(tmpStep)
			{
			case GROUP_CHANGE_STEP.eRES_SCENE_WAIT:
				m_step = MyPageStep.DATA_RECIEVE;
				break;
			case GROUP_CHANGE_STEP.eEND:
				// 切り替え演出が全て終了したので、マイページを描画を開始
				GroupChangeEnd();
				break;
			}
			break;
		}
		case MyPageStep.DATA_RECIEVE:
			// After eRES_SCENE_WAIT the group-change access is sent again and, once it ends, the
			// my-page info is re-requested before the page is rebuilt through GroupChangeEnd.
			GroupChange_NW_Manager.GetInst().RequestAccsessChangeGroupFirst();
			m_step = MyPageStep.eGROUPCHANGE_Access_Wait;
			break;
		case MyPageStep.eGROUPCHANGE_Access_Wait:
			if ( GroupChange_NW_Manager.GetInst().IsAccessEnd() )
			{
				//グループ切り替え後にAPIを送る
				MyPage_NW_Manager.GetInst().GetInfoAPI();
				//切り替え終了
				GroupChangeEnd();
			}
			break;
		}
	}

	void PressReturn()
	{
		// With the character detail open, Return closes it and shows the profile window that was
		// hidden when it opened.
		if (m_step == MyPageStep.enDetailWindow) {
			m_profil.gameObject.SetActive(true);
			Destroy(m_detailObj);
			m_detailObj = null;
			m_step = MyPageStep.enWait;
			SoundManager.Instance.PlaySE (2);
		}
		else if(m_step == MyPageStep.eGROUPCHANGE)
		{
			// During a group change the Return press is forwarded to the group-change manager
			// instead of being handled here.
			m_groupchange_manager.GetComponent<GroupChangeManager> ().SendMessage ("PressReturnButton");
		}
		else
		{
			while (m_profil.m_next_profile != null) {
				// 表示中の最新のプロフィールを辿る
				m_profil = m_profil.m_next_profile.GetComponent<ProfileWindowVer2>();
			}
			
			// Each profile window owns its own input and list objects, so these fields are
			// re-pointed at the newest window's before being checked.
			m_commentObj = m_profil.m_inputcommentObj;
			m_commentListObj = m_profil.m_commentListObj;
			// Closes the innermost open layer first: comment list, then comment input, then the
			// profile window itself; only when no earlier profile remains does Return leave for
			// the menu.
			if (m_commentListObj.activeSelf) {
				// 一言一覧表示ならプロフィールに戻す
				m_profil.gameObject.SetActive (true);
				m_commentListObj.SetActive (false);
			} else if(m_commentObj.activeSelf){
				m_commentObj.SetActive (false);
			}	else if(m_profil.gameObject.activeSelf){
				// 表示中のプロフィール削除
				if( m_profil.m_before_profile != null )
				{
					// The previous window is taken before the current one is destroyed, and its
					// forward link is cleared so later walks along m_next_profile stop there.
					ProfileWindowVer2 nextWindow = m_profil.m_before_profile.GetComponent<ProfileWindowVer2>();
					m_profil.DestroyProfileComment();
					Destroy (m_profil.gameObject);
					m_profil = nextWindow;
					m_profil.gameObject.SetActive(true);
					m_profil.m_next_profile = null;
				}else{
					// 自分のプロフィール前に立っているので、メニューに戻る
					ChangeScene("other_menu");
				}
			} else {
				ChangeScene("other_menu");
			}
			// The cancel sound plays on this path even when ChangeScene ignores the request
			// because the step is not idle.
			SoundManager.Instance.PlaySE (2);
		}
	}
	
	void PressOshihen()
	{
		// While the theater entry status is set, leaving for Oshihen is replaced by a two-button
		// popup that Update closes in enOshimenPopUp; no scene change follows on this branch.
		if(GameStateManager.GetTheaterStatus(E_THEATER_STATUS.e_ENTRY))
		{
			if(m_step == MyPageStep.enWait || m_step == MyPageStep.enDetailWindow)
			{
				PopUpManager.Instance.Create(PopUpManager.Window.ePopupMessage);
				PopUpManager.Instance.ChangeButtonType(PopUpManager.ButtonType.eTwoButton);
				PopUpManager.Instance.ChangeLabel(SystemGlobalText.Instance.GetText(SystemGlobalText.TextType.SmapleText, 553));
				m_step = MyPageStep.enOshimenPopUp;
			}
		}
		else
		{
			ChangeScene ("Oshihen");
		}
		SoundManager.Instance.PlaySE (0);
	}

	void PressPhotohen()
	{
		ChangeScene ("Fhotohen");
		SoundManager.Instance.PlaySE (0);
	}
	
	void PressEventDeteil()
	{
		ChangeScene ("Event");
		SoundManager.Instance.PlaySE (0);
	}
	
	void PressEventRanking()
	{
		ChangeScene ("EventRanking");
		SoundManager.Instance.PlaySE (0);
	}
	
	void PressRename()
	{
		ChangeScene ("Rename");
		SoundManager.Instance.PlaySE (0);
	}

	void PressComment()
	{
		ChangeScene ("oneword");
		SoundManager.Instance.PlaySE (0);
	}

	/// <summary>
	/// バッジリストシーン遷移
	/// </summary>
	void PressToBadgeListBottun()
	{
		ChangeScene("badgelist");
	}

	public override void ChangeScene(string sceneName)
	{
		// Requests outside enWait and enDetailWindow are dropped, so a second press can't restart
		// the out-animations or overwrite m_nextSceneName.
		if (m_step == MyPageStep.enWait || m_step == MyPageStep.enDetailWindow)
		{
			m_nextSceneName = sceneName;
			
			while (m_profil.m_next_profile != null) {
				// 表示中の最新のプロフィールを辿る
				m_profil = m_profil.m_next_profile.GetComponent<ProfileWindowVer2>();
			}
			
			// Slot 0 of m_outAnimObjects is overwritten with the newest profile window's animation
			// object, so the array needs at least one element and its first entry follows the
			// window currently shown.
			m_outAnimObjects [0] = m_profil.m_AnimationController.gameObject;
			foreach (GameObject outAnimeObj in m_outAnimObjects)
			{
				outAnimeObj.GetComponent<AnimationController>().PlayOutAnimation();
			}
			// 詳細ウィンドウ表示中は演出終了を待たずに遷移する
			if (m_step == MyPageStep.enDetailWindow) {
				GameStateManager.LoadLevel (m_nextSceneName);
			} else {
				// The load itself happens in Update's eOUT_ANIMATION_WAIT once every out-animation
				// reports ended.
				m_step = MyPageStep.eOUT_ANIMATION_WAIT;
			}
		}
	}
	
	/// <summary>
	/// アイコンタッチ処理
	/// プロフィールウィンドウのアイコン
	/// </summary>
	private void PressCharacterFaceSelectIconProfile(GameObject obj)
	{
		if (m_step == MyPageStep.enWait)
		{
			// The detail window is created with no parent, so the localPosition and localScale set
			// here are its world position and scale.
			m_detailObj = (GameObject)Instantiate(m_detailPrefab);
			m_detailObj.transform.localPosition = Vector3.zero;
			m_detailObj.transform.localScale = Vector3.one;
			m_detailObj.SetActive(true);
			
			SoundManager.Instance.PlaySE (1);
			
			m_detailObj.GetComponent<CharacterDeteilWindow>().CreateCharaDeteil(obj.GetComponent<CharacterFaceSelectIcon>().GetParam());
			
			while (m_profil.m_next_profile != null) {
				// 表示中の最新のプロフィールを辿る
				m_profil = m_profil.m_next_profile.GetComponent<ProfileWindowVer2>();
			}

			// The newest profile is hidden while the detail window is shown; PressReturn
			// reactivates m_profil, which still points at it.
			m_profil.gameObject.SetActive(false);
			
			m_step = MyPageStep.enDetailWindow;
		}
	}

	public void OnGroupChangeButton()
	{
		if (m_step == MyPageStep.enWait) {
			SoundManager.Instance.PlaySE(0);
			// Common is told the group-change view is opening, and Init is called only after the
			// manager and its UI are activated.
			m_commonObj.GetComponent<Common>().SendMessage("GroupChangeOpenButton");
			m_step = MyPageStep.eGROUPCHANGE;
			m_groupchange_manager.SetActive(true);
			m_groupchange_UI.SetActive(true);
			m_groupchange_manager.GetComponent<GroupChangeManager>().Init();
		}
	}
	
	public void GroupChangeEnd(){
		// When already idle this does nothing; otherwise it sends the page back through enWaitAPI
		// to rebuild the profile and hides the group-change UI.
		if (m_step != MyPageStep.enWait) {
			m_step = MyPageStep.enWaitAPI;
			m_groupchange_UI.SetActive(false);
		}
	}

	public void PushMyPRChangeButton(){
		// g_profCommentMode tells the two entries into the Mypage_comment scene apart: 0 from this
		// PR change button, 1 from PushCommentButton.
		GameStateManager.g_profCommentMode = 0;
		ChangeScene ("Mypage_comment");
		SoundManager.Instance.PlaySE (0);
	}

	public void PushMyIconChangeButton(){
		ChangeScene ("Mypage_icon_list");
		SoundManager.Instance.PlaySE (0);
	}
    
	public void PushCommentButton(){
		GameStateManager.g_profCommentMode = 1;
		ChangeScene ("Mypage_comment");
		SoundManager.Instance.PlaySE (0);
	}

	public void MoreCommentButton(){
		// The click sound plays even when the request is ignored because the page is not idle.
		if (m_step == MyPageStep.enWait) {
						// ボタンから押下後は待つ(連打防止)
						MyPage_NW_Manager.GetInst ().GetCommentListAPI (GameStateManager.GetAolId (), 1);
						m_step = MyPageStep.enCommentListAPI;
				}
		SoundManager.Instance.PlaySE (0);
	}
	
	public void PushCommentPageNext(){
		if (m_step == MyPageStep.enWait) {
						// 通信呼び出しが発生
						ProfileCommentList comList = m_commentListObj.GetComponent<ProfileCommentList> ();
						// Only when PageChange returns true is page comList.m_pageNo requested;
						// the result is shown through enCommentListAPI like the first page, and no
						// sound is played.
						if (comList.PageChange (1)) {
								MyPage_NW_Manager.GetInst ().GetCommentListAPI (GameStateManager.GetAolId (), comList.m_pageNo);
								m_step = MyPageStep.enCommentListAPI;
						}
				}
	}
    
	public void PushCommentPrev(){
		if (m_step == MyPageStep.enWait) {
						// 通信呼び出しが発生
						ProfileCommentList comList = m_commentListObj.GetComponent<ProfileCommentList> ();
						// Same as PushCommentPageNext with a step of -1.
						if (comList.PageChange (-1)) {
								MyPage_NW_Manager.GetInst ().GetCommentListAPI (GameStateManager.GetAolId (), comList.m_pageNo);
								m_step = MyPageStep.enCommentListAPI;
						}
				}
	}
}
