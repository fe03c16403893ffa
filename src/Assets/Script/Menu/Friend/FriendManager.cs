/*
 * Drives the friend screen as a per-frame state machine. Update moves m_step from a group-access
 * request to a load request, then waits for the network manager, then reaches a MAIN step that
 * reacts to popup answers. At each step, m_mode decides which request is sent and which view is
 * built. UI callbacks such as DeleteFriend, PressApply or PressNextPage only set m_mode, m_step
 * and a few target fields, and the next Update does the work. PressReturn closes views in reverse
 * order: character detail, comment panes, stacked profiles, the list, then the menu scene.
 */
using UnityEngine;


public class FriendManager : MonoBehaviour {

	const int FRIEND_MAX_NUM = 30;
	const int APPLY_MAX_NUM = 50;

	/// <summary>
	/// Horizontal gap between list cards. Card i sits at x = 250 * i under its parent panel, so the
	/// fourth card (i = 3) sits at x = 750.
	/// </summary>
	const float FRIEND_SPACE_SIZE_X = 250.0f;
	
	/// <summary>
	/// The declaration order matters because LOAD and LOAD_WAIT advance with m_step++. LOAD goes to
	/// LOAD_WAIT and LOAD_WAIT goes to MAIN, so inserting a value between them would change where
	/// those increments land.
	/// </summary>
	public enum MAIN_STEP
	{
		GROUPCHANGE,
		WAIT_GROUPCHANGE,
		LOAD,
		LOAD_WAIT,
		MAIN,
		GroupSelect,
		GroupWipeOut,
	}

	public MAIN_STEP m_step;

	/// <summary>
	/// Decides which request LOAD sends and how LOAD_WAIT and MAIN treat the result. DELETE,
	/// REQUEST, REJECT, SEARCH and FRIEND_PAGE are passing modes that lead back to a list, DISP_ID
	/// or VIEW.
	/// </summary>
	public enum MODE
	{
		FRIEND_LIST,
		DELETE,
		APPLY_LIST,
		REQUEST,
		REJECT,
		DISP_ID,
		SEARCH,
		VIEW,
		CHARA_PAGE,
		FRIEND_PAGE
	}
	public MODE m_mode;
	/// <summary>
	/// The mode in force when the character detail opened; PressReturn restores it when leaving
	/// CHARA_PAGE.
	/// </summary>
	private MODE m_nextMode;



	/// <summary>
	/// Page of friends last returned by the network manager; m_friendObj is filled from it by
	/// index.
	/// </summary>
	private MyPageInfo[] m_friendList;
	public GameObject m_friendPrefab;
	public GameObject m_friendParentPanel;

	private MyPageInfo[] m_applyList;
	public GameObject m_applyParentPanel;

	/// <summary>
	/// Card instances for the current page, indexed like their list; they are destroyed before each
	/// reload of that list. The arrays are sized in Start, so a page longer than its array throws
	/// in the fill loop.
	/// </summary>
	private GameObject[] m_friendObj;
	private GameObject[] m_applyObj;

	public GameObject m_idLabelObj;
	public GameObject m_myPageObj;
	public GameObject m_rootObj;
	public GameObject m_friendCodeObj;

	//------------------------------
	// ボタン
	//------------------------------
	private int m_listId;
	/// <summary>
	/// Profile action buttons. DeleteFriend, RequestFriend and the search path each show only the
	/// set that fits where the profile was opened from.
	/// </summary>
	public GameObject m_deleteFriendButton;
	public GameObject m_rejectFriendButton;
	public GameObject m_applyFriendButton;
	public GameObject m_requestFriendButton;
	//------------------------------

	//------------------------------
	// キャラクター詳細
	//------------------------------
	public GameObject m_detailPrefab;
	public GameObject m_detailObj;
	//------------------------------

	private bool m_isApplyRequest;	// false = 拒否
	/// <summary>
	/// Set while a confirmation popup is open, so PressApply, PressReject, PressDelete and
	/// PressRequest ignore further presses. It is cleared on any other answer or when a list
	/// reloads.
	/// </summary>
	private bool m_isRequest;		// 要求中か？

	//------------------------------
	// 遷移システム
	//------------------------------
	// ページ・一覧
	public GameObject m_friendCount;
	public GameObject m_friendPage;
	/// <summary>
	/// 1-based page number sent with list requests; switching to either list sets it back to 1.
	/// </summary>
	private int m_pageNum;
	/// <summary>
	/// Page count reported after each list load; it decides whether the next button is enabled.
	/// </summary>
	private int m_maxPageNum;
	private int m_totalFriendNum;
	public GameObject m_nextPageButton;
	public GameObject m_prevPageButton;
	public UILabel m_pageLabel;
	//------------------------------

	// ドラッグシステム
	public UIDraggablePanel m_friendDraggablePanel;
	public UIDraggablePanel m_applyDraggablePanel;


	// フレンドシステム画面遷移制御
	private MODE m_retMode;

	// 対象プレイヤーのAOLID
	private int m_targetAolId;

	/// <summary>
	/// Group-change overlay; OnGroupChange shows it and the GroupSelect step polls its
	/// GroupChangeManager.
	/// </summary>
	public GameObject m_groupChangeManager;
	public GameObject m_groupChangeUI;
	public GameObject m_groupChangeButton;
	/// <summary>
	/// Set by PressReturn when nothing else is open to close. The next Update then reshows the list
	/// view and clears it, and PressReturn does nothing while it is set.
	/// </summary>
	public bool m_profileBackFlg;

	/// <summary>
	/// Marks that the comment request for a search hit has gone out. The SEARCH wait sends it once,
	/// then waits for it, and resets the flag when the profile is shown.
	/// </summary>
	public bool m_GetProfileCommentAPI;
	public GameObject m_comment_input_obj;
	public GameObject m_comment_list_obj;
	/// <summary>
	/// Player ID copied into the profile window by DisplayFriendPage; it is set just before each
	/// call.
	/// </summary>
	public int m_mypage_aol_id;
	/// <summary>
	/// Guards PressReturn against running twice in one frame; Update clears it at the end of every
	/// frame.
	/// </summary>
	private bool m_isPressReturn;
	
	/// <summary>
	/// Starts at GROUPCHANGE so the group access finishes before the first list load.
	/// </summary>
	void Start () {

		m_step = MAIN_STEP.GROUPCHANGE;
		m_mode = MODE.FRIEND_LIST;
		GameStateManager.SetPageTitle("フレンド");

		GameStateManager.SetBottomMessage( SystemGlobalText.Instance.GetText( 0, 217 ) );
		m_friendObj = new GameObject[ GameStateManager.MAX_FRIEND_NUM ];
		m_applyObj = new GameObject[APPLY_MAX_NUM];
		m_pageNum = 1;


		// 戻りフラグの初期化
		m_profileBackFlg = false;
	}

	/// <summary>
	/// Releases model data that profiles or details loaded while the screen was open.
	/// </summary>
	void OnDestroy(){
		// CM読み込み分
		AssetBundleCtrl.sInstance.UnloadModelData();
	}
	
	// Update is called once per frame
	void Update () {
		//----------------------------------------------------
		// 施設ボタン制御
		//----------------------------------------------------
		if( GameStateManager.g_DispChangeGroupBtn == true ) {
			// The button is touched only when the global flag allows it, and is hidden only while
			// the group picker itself is open.
			if (m_step == MAIN_STEP.GroupSelect ) {
				m_groupChangeButton.SetActive( false );
			} else {
				m_groupChangeButton.SetActive( true );
			}
		}


		// Second half of a return from a profile: PressReturn only sets the flag, and the list
		// view is restored here on the following frame.
		if (m_profileBackFlg) { 
				m_rootObj.SetActive(true);
				m_friendPage.SetActive(true); 
				m_myPageObj.SetActive(false);
				m_profileBackFlg = false; 
		}

		switch(m_step){

			// Every load cycle begins by asking the group network manager for access and waiting
			// for it before LOAD.
			case MAIN_STEP.GROUPCHANGE:
				GroupChange_NW_Manager.GetInst().RequestAccsessChangeGroupFirst();
				m_step = MAIN_STEP.WAIT_GROUPCHANGE;
				break;
			case MAIN_STEP.WAIT_GROUPCHANGE:
				if (GroupChange_NW_Manager.GetInst().IsAccessEnd()) {
					m_step = MAIN_STEP.LOAD;
				}
				break;

			case MAIN_STEP.LOAD:
				// The page controls stay hidden while a request is in flight; the list cases of
				// LOAD_WAIT show them again.
				m_friendPage.SetActive(false);

				switch(m_mode){
					case MODE.FRIEND_LIST:
						// Old cards go before the new page is requested; array slots that were
						// never filled hold null.
						foreach(GameObject friend in m_friendObj){
							Destroy(friend);
						}
						Friend_NW_Manager.GetInst().RequestFriendList(m_pageNum);
						m_isRequest = false;
						m_step++;
						break;
					case MODE.DELETE:
						// m_listId and m_targetAolId were stored by DeleteFriend when the profile
						// opened.
						Friend_NW_Manager.GetInst().RequestDeleteFriendList(m_listId, m_targetAolId);
						m_step++;
						break;
					case MODE.APPLY_LIST:
						foreach(GameObject apply in m_applyObj){
							Destroy(apply);
						}
						Friend_NW_Manager.GetInst().RequestApplyFriendList(m_pageNum);
						m_isRequest = false;
						m_step++;
						break;
					case MODE.DISP_ID:
						// The ID screen sends no request; it only shows the player's own friend
						// code.
						m_friendCodeObj.GetComponent<UILabel>().text = GameStateManager.g_friendCode;
						m_step++;
						break;
					case MODE.VIEW:
						// Reached after the request popup on a searched profile is confirmed; the
						// target is the first entry of the last search result.
						m_isRequest = false;
						Friend_NW_Manager.GetInst().RequestFriend(Friend_NW_Manager.GetInst().GetFriendInfo()[0].m_aolId);
						m_step++;
						break;
					case MODE.FRIEND_PAGE:
						// The profile comment was already requested by DeleteFriend or
						// RequestFriend, so only the profile is asked for here.
						Friend_NW_Manager.GetInst().RequestFriendProfile(m_targetAolId);
						m_step++;
						break;
					// REQUEST, REJECT and SEARCH sent their call from MAIN, so like CHARA_PAGE
					// they only advance to LOAD_WAIT.
					default:
						m_step++;
						break;
				}
				break;
			case MAIN_STEP.LOAD_WAIT:
				// Nothing happens until the friend network manager reports its access done. Each
				// mode then builds its view and moves on, though some wait further inside.
				if(Friend_NW_Manager.GetInst().IsAccessEnd()){
					switch(m_mode){
						case MODE.FRIEND_LIST:
							m_friendList = Friend_NW_Manager.GetInst().GetFriendInfo();

							for(int i=0; i<m_friendList.Length; i++){
								m_friendObj[i] = Instantiate(m_friendPrefab, Vector3.zero, Quaternion.identity) as GameObject;
								m_friendObj[i].transform.parent = m_friendParentPanel.transform;
								m_friendObj[i].transform.localScale = Vector3.one;
								m_friendObj[i].transform.localPosition = new Vector3(FRIEND_SPACE_SIZE_X * (float)i, 0f, 0f);
								m_friendObj[i].GetComponent<FriendItem>().SetMyPageInfo(m_friendList[i], false, false, 0, false);
								m_friendObj[i].GetComponent<FriendItem>().SetMyListId(i);	// リストの番号じゃない
								m_friendObj[i].GetComponent<FriendItem>().SetDeleteManager(gameObject);
								m_friendObj[i].SetActive(true);
							}
							// Scrolls the panel back to its start for the new page.
							m_friendDraggablePanel.SetDragAmount(0,0f,false);

							m_totalFriendNum = Friend_NW_Manager.GetInst().GetFriendNum();
							m_maxPageNum = Friend_NW_Manager.GetInst().GetViewPageNum();

							// Both numbers are zero-padded to two digits, so page 3 of 12 reads
							// 03/12.
							m_pageLabel.text = m_pageNum.ToString("D2") + "/" + m_maxPageNum.ToString("D2");

							// Prev is off on page 1 and next is off on the last page, so page 1 of
							// 1 leaves both off. Both the collider and the UIButton component are
							// switched.
							m_prevPageButton.GetComponent<BoxCollider>().enabled = (m_pageNum <= 1)? false : true;
							m_nextPageButton.GetComponent<BoxCollider>().enabled = (m_maxPageNum <= m_pageNum)? false : true;
							m_prevPageButton.GetComponent<UIButton>().enabled = (m_pageNum <= 1)? false : true;
							m_nextPageButton.GetComponent<UIButton>().enabled = (m_maxPageNum <= m_pageNum)? false : true;

							m_rootObj.SetActive(true);	// バック用ボタン
							m_friendPage.SetActive(true);	// フレンドページ用ボタン

							// Total count and cap, each padded to three digits, so 7 friends reads
							// 007/ followed by the cap.
							m_friendCount.GetComponent<UILabel>().text = m_totalFriendNum.ToString("D3") + "/" + GameStateManager.MAX_FRIEND_NUM.ToString("D3");

							m_step = MAIN_STEP.MAIN;	// メインへ
							break;
						// The server's reply is shown with button type 2; MAIN in DELETE mode
						// reloads the friend list once it is answered.
						case MODE.DELETE:
							//-------------------------------
							// 画面制御切り替える
							//-------------------------------
							if(Friend_NW_Manager.GetInst().IsAccessEnd()){
								m_rootObj.SetActive(false);
								m_myPageObj.SetActive(false);
								m_step = MAIN_STEP.MAIN;
								PopUpManager.Instance.Create(0, -1, false);
								PopUpManager.Instance.ChangeLabel(Friend_NW_Manager.GetInst().GetReturnMessage());
								PopUpManager.Instance.ChangeButtonType(2);
							}
							break;
						case MODE.APPLY_LIST:
							// Apply cards use the same prefab and layout as friend cards, but are
							// wired with SetFriendManager and SetFriendTag(false) instead of
							// SetDeleteManager.
							m_applyList = Friend_NW_Manager.GetInst().GetApplyInfo();
							
							for(int i=0; i<m_applyList.Length; i++){
								m_applyObj[i] = Instantiate(m_friendPrefab, Vector3.zero, Quaternion.identity) as GameObject;
								m_applyObj[i].SetActive(true);
								m_applyObj[i].transform.parent = m_applyParentPanel.transform;
								m_applyObj[i].transform.localScale = Vector3.one;
								m_applyObj[i].transform.localPosition = new Vector3(FRIEND_SPACE_SIZE_X * (float)i, 0f, 0f);
								m_applyObj[i].GetComponent<FriendItem>().SetMyPageInfo(m_applyList[i], false, false, 0, false);
								m_applyObj[i].GetComponent<FriendItem>().SetMyListId(i);	// リストの番号じゃない
								m_applyObj[i].GetComponent<FriendItem>().SetFriendManager(gameObject);
								m_applyObj[i].GetComponent<FriendItem>().SetFriendTag(false);
							}
							m_applyDraggablePanel.SetDragAmount(0,0f,false);
							
							m_totalFriendNum = Friend_NW_Manager.GetInst().GetFriendNum();
							// The page total read here decides whether next is enabled on the
							// apply list.
							m_maxPageNum = Friend_NW_Manager.GetInst().GetViewPageNum();
							
							m_pageLabel.text = m_pageNum.ToString("D2") + "/" + m_maxPageNum.ToString("D2");
							
							m_prevPageButton.GetComponent<BoxCollider>().enabled = (m_pageNum <= 1)? false : true;
							m_nextPageButton.GetComponent<BoxCollider>().enabled = (m_maxPageNum <= m_pageNum)? false : true;
							m_prevPageButton.GetComponent<UIButton>().enabled = (m_pageNum <= 1)? false : true;
							m_nextPageButton.GetComponent<UIButton>().enabled = (m_maxPageNum <= m_pageNum)? false : true;

							m_rootObj.SetActive(true);
							m_friendPage.SetActive(true);
							//-------------------------------
							// 画面制御切り替える
							//-------------------------------
							
							m_step = MAIN_STEP.MAIN;	// メインへ
							break;
						// The apply call was sent from MAIN. Its reply is shown here, and MAIN in
						// REQUEST mode reloads the apply list on an answer of 1.
						case MODE.REQUEST:
							//-------------------------------
							// 画面制御切り替える
							//-------------------------------
							if(Friend_NW_Manager.GetInst().IsAccessEnd()){
								m_rootObj.SetActive(false);
								m_myPageObj.SetActive(false);
								m_step = MAIN_STEP.MAIN;
								PopUpManager.Instance.Create(0, -1, false);
								PopUpManager.Instance.ChangeLabel(Friend_NW_Manager.GetInst().GetReturnMessage());
								PopUpManager.Instance.ChangeButtonType(2);
							}
							break;
						case MODE.REJECT:
							//-------------------------------
							// 画面制御切り替える
							//-------------------------------
							if(Friend_NW_Manager.GetInst().IsAccessEnd()){
								m_rootObj.SetActive(false);
								m_myPageObj.SetActive(false);
								m_step = MAIN_STEP.MAIN;
								PopUpManager.Instance.Create(0, -1, false);
								PopUpManager.Instance.ChangeLabel(Friend_NW_Manager.GetInst().GetReturnMessage());
								PopUpManager.Instance.ChangeButtonType(2);
							}
							break;
						case MODE.DISP_ID:
							// DISP_ID needs no reply and goes straight to MAIN.
							m_step++;
							break;
						case MODE.SEARCH:
						  {
							//--------------------------------
							// フレンド検索
							//--------------------------------
							if(Friend_NW_Manager.GetInst().IsAccessEnd()){
								// A return id above zero leads to the found player's profile;
								// anything else shows the server message and drops back to the ID
								// screen.
								if(Friend_NW_Manager.GetInst().GetReturnId()>0){
									// Two-phase wait: the first frame sends the comment request
									// for the found player. Later frames wait until it completes
									// and the player ID is not -1 before showing the profile.
									if(!m_GetProfileCommentAPI){
										MyPage_NW_Manager.GetInst().GetProfileCommentAPI(Friend_NW_Manager.GetInst().GetFriendInfo()[0].m_aolId);
										m_GetProfileCommentAPI = true;
									}
									else{
										if(MyPage_NW_Manager.GetInst().IsAccessEnd() && Friend_NW_Manager.GetInst().GetFriendInfo()[0].m_aolId !=-1){
											m_mypage_aol_id = Friend_NW_Manager.GetInst().GetFriendInfo()[0].m_aolId;
											DisplayFriendPage(Friend_NW_Manager.GetInst().GetFriendInfo()[0], true);
											//--------------------
											// 画面制御切り替える
											//-------------------------------
											m_deleteFriendButton.SetActive(false);
											m_rejectFriendButton.SetActive(false);
											m_applyFriendButton.SetActive(false);
											// A searched profile offers only the request button.
											// Clearing m_returnData stops a stale popup answer
											// from setting off the VIEW confirm in MAIN.
											m_requestFriendButton.SetActive(true);
											PopUpManager.Instance.m_returnData = -1;
											m_step = MAIN_STEP.MAIN;	// メインへ;
											m_mode = MODE.VIEW;
											m_GetProfileCommentAPI = false;
										}
									}
								}else{
									PopUpManager.Instance.Create(0, -1, false);
									PopUpManager.Instance.ChangeLabel(Friend_NW_Manager.GetInst().GetReturnMessage());
									PopUpManager.Instance.ChangeButtonType(2);
									m_step = MAIN_STEP.MAIN;	// メインへ
									m_mode = MODE.DISP_ID;
								}
							}
							break;
						  }
						// Reached after the friend request for a searched player is sent. Once the
						// comment input is closed and the reply is in, the reply is shown and
						// PressReturn is called to leave the profile.
						case MODE.VIEW:
							//-------------------------------
							// 画面制御切り替える
							//-------------------------------
							if(!m_comment_input_obj.activeSelf && Friend_NW_Manager.GetInst().IsAccessEnd()){
								PopUpManager.Instance.Create(0, -1, false);
								PopUpManager.Instance.ChangeLabel(Friend_NW_Manager.GetInst().GetReturnMessage());
								PopUpManager.Instance.ChangeButtonType(2);
								PressReturn();
								m_step = MAIN_STEP.MAIN;	// メインへ
								m_mode = MODE.DISP_ID;
							}
							break;
						case MODE.FRIEND_PAGE:
							//-------------------------------
							// 画面制御切り替える
							//-------------------------------
							if(Friend_NW_Manager.GetInst().IsAccessEnd() && MyPage_NW_Manager.GetInst().IsAccessEnd()){
								MyPageInfo ret_info = Friend_NW_Manager.GetInst().GetProfileData();
								if(ret_info.m_aolId!=-1){
									m_mypage_aol_id = Friend_NW_Manager.GetInst().GetProfileData().m_aolId;
									DisplayFriendPage(Friend_NW_Manager.GetInst().GetProfileData());
									// Restores the list mode the profile was opened from, which
									// the Press handlers check before they accept a press.
									m_mode = m_retMode;
									//-------------------------------
									// 画面制御切り替える
									//-------------------------------
									m_step++;
								}
							}
							break;
						default:
							m_step++;
							break;
					}

				}
				break;
			// MAIN reads popup answers from PopUpManager.m_returnData. A value of 0 or more is an
			// answer, 1 is the one that proceeds, and the value goes back to -1 after being read.
			case MAIN_STEP.MAIN:
				switch(m_mode){
					case MODE.FRIEND_LIST:
						// Only while a delete confirmation is open. Answer 1 switches to DELETE so
						// LOAD sends the deletion; any other answer just allows a new press.
						if(m_isRequest){
							if(PopUpManager.Instance.m_returnData>=0){
								if(PopUpManager.Instance.m_returnData==1){
									m_mode = MODE.DELETE;
									m_step = MAIN_STEP.LOAD;
								}else{
									m_isRequest = false;
								}
							}
							PopUpManager.Instance.m_returnData = -1;
						}
						break;
					case MODE.APPLY_LIST:
						if(m_isRequest){
							if(PopUpManager.Instance.m_returnData>=0){
								if(PopUpManager.Instance.m_returnData==1){
									// The apply or reject call is sent here, because LOAD only
									// advances for REQUEST and REJECT.
									if(m_isApplyRequest){
										Friend_NW_Manager.GetInst().RequestApplyFriend(m_listId, m_targetAolId);
										m_mode = MODE.REQUEST;
									}else{
										Friend_NW_Manager.GetInst().RequestRejectFriend(m_listId, m_targetAolId);
										m_mode = MODE.REJECT;
									}
									m_step = MAIN_STEP.LOAD;
								}else{
									m_isRequest = false;
								}
							}
							PopUpManager.Instance.m_returnData = -1;
						}
						break;
					case MODE.DELETE:
						// Whatever the answer to the deletion reply popup, the friend list is
						// reloaded.
						if(PopUpManager.Instance.m_returnData>=0){
							if(PopUpManager.Instance.m_returnData==1){
								m_step = MAIN_STEP.LOAD;
								m_mode = MODE.FRIEND_LIST;
							}else{
								m_step = MAIN_STEP.LOAD;
								m_mode = MODE.FRIEND_LIST;
							}
							PopUpManager.Instance.m_returnData = -1;
						}
						break;

					case MODE.REQUEST:
						// Answer 1 reloads the apply list; other answers return to APPLY_LIST
						// without reloading.
						if(PopUpManager.Instance.m_returnData>=0){
							if(PopUpManager.Instance.m_returnData==1){
								m_step = MAIN_STEP.LOAD;
								m_mode = MODE.APPLY_LIST;
							}else{
								m_mode = MODE.APPLY_LIST;
							}
							PopUpManager.Instance.m_returnData = -1;
						}
						break;
					case MODE.REJECT:
						if(PopUpManager.Instance.m_returnData>=0){
							if(PopUpManager.Instance.m_returnData==1){
								m_step = MAIN_STEP.LOAD;
								m_mode = MODE.APPLY_LIST;
							}else{
								m_mode = MODE.APPLY_LIST;
							}
							PopUpManager.Instance.m_returnData = -1;
						}
						break;
					case MODE.DISP_ID:
						// 何もしない
						break;
					case MODE.SEARCH:
						// Sends the typed ID and goes back to LOAD; SEARCH in LOAD_WAIT handles
						// the reply.
						if(m_idLabelObj.GetComponent<UILabel>().text != null){
							Friend_NW_Manager.GetInst().RequestSearchFriend(m_idLabelObj.GetComponent<UILabel>().text);
							m_step = MAIN_STEP.LOAD;
						}else{
							PopUpManager.Instance.Create(0, -1, false);
							PopUpManager.Instance.ChangeLabel(SystemGlobalText.Instance.GetText(0, 204));
							PopUpManager.Instance.ChangeButtonType(2);
						}
						break;
					case MODE.VIEW:
						// Answer 1 to the popup from PressRequest moves to LOAD, where VIEW sends
						// the friend request. Answers are ignored while the comment input is open.
						if(!m_comment_input_obj.activeSelf && PopUpManager.Instance.m_returnData>=0){
							if(PopUpManager.Instance.m_returnData==1){
								m_step = MAIN_STEP.LOAD;
							}else{
								m_isRequest = false;
							}
							PopUpManager.Instance.m_returnData = -1;
						}
						
						break;
					default:
						break;
				}

				break;
			case MAIN_STEP.GroupSelect:
				// Polls the group picker: eRES_SCENE_WAIT moves to the wipe-out step, and eEND
				// closes the picker and returns to MAIN.
				if (m_groupChangeManager.GetComponent<GroupChangeManager>().GetStep() == GROUP_CHANGE_STEP.eRES_SCENE_WAIT) {
					m_step = MAIN_STEP.GroupWipeOut;
				}

				if (m_groupChangeManager.GetComponent<GroupChangeManager>().GetStep() == GROUP_CHANGE_STEP.eEND) {
					CloseGroupChange();
				}
				break;
			case MAIN_STEP.GroupWipeOut:
				// Runs for one frame only, because ReloadFriendList sets the step to GROUPCHANGE
				// and the load cycle restarts for the chosen group.
				ReloadFriendList();
				m_groupChangeUI.SetActive(false);
				m_groupChangeManager.GetComponent<GroupChangeManager>().OutWipeAnim(GameStateManager.g_selectedGroup, false);

				break;
		}

		// Clearing here keeps the PressReturn guard up until the end of this frame.
		m_isPressReturn = false;
	}


	/// <summary>
	/// Closes the top-most open view after the return sound: the group picker first, then the list
	/// screen (leaving for other_menu), the character detail, comment panes, a stacked profile or
	/// the bottom profile. If none of these is open, it sets m_profileBackFlg so Update restores
	/// the list.
	/// </summary>
	public void PressReturn(){
		// 同じフレームでの二重処理を防ぐ
		if(m_isPressReturn){
			return;
		}
		m_isPressReturn = true;

		//フレンドページから飛んできたらフレンドページに戻る
		if(m_profileBackFlg){
			return;
		}

		SoundManager.Instance.PlaySE(2);

		//実装、施設オープン制御
		if( m_step == MAIN_STEP.GroupSelect ) {
			CloseGroupChange();
			return;
		} else if (m_rootObj.activeSelf) {

			GameStateManager.LoadLevel( "other_menu", false );

		} else {
			//フレンド画面
			while(m_myPageObj.GetComponent<ProfileWindowVer2>().m_next_profile != null){
				m_myPageObj = m_myPageObj.GetComponent<ProfileWindowVer2>().m_next_profile;
			}

			if (m_mode == MODE.CHARA_PAGE) {  //戻るボタン:キャラクター使用画面だった場合
				// From FRIEND_LIST, APPLY_LIST or VIEW the profile window is shown again; from
				// other modes the list view and page controls are.
				if( m_nextMode == MODE.FRIEND_LIST || m_nextMode == MODE.APPLY_LIST || m_nextMode == MODE.VIEW )
				{
					m_detailObj.SetActive (false);
					m_myPageObj.SetActive (true);

					GameObject.Destroy (m_detailObj);
					m_detailObj = null;
					m_mode = m_nextMode;
				} else {
					m_rootObj.SetActive (true);
					m_friendPage.SetActive (true);
					m_detailObj.SetActive (false);
					GameObject.Destroy (m_detailObj);
					m_detailObj = null;
					m_mode = m_nextMode;
				}

			} else if (m_myPageObj.activeSelf) {
				m_comment_input_obj = m_myPageObj.GetComponent<ProfileWindowVer2>().m_inputcommentObj;
				m_comment_list_obj = m_myPageObj.GetComponent<ProfileWindowVer2>().m_commentListObj;

				// An open comment pane is closed first and the profile stays up.
				if (m_comment_input_obj.activeSelf || m_comment_list_obj.activeSelf) {
					m_comment_input_obj.SetActive(false);
					m_comment_list_obj.SetActive(false);
					m_myPageObj.SetActive (true);
					
				} else {
					GameObject before_profile = m_myPageObj.GetComponent<ProfileWindowVer2>().m_before_profile;
					// With no earlier profile, its IDs are cleared and the list comes back. VIEW
					// came from a search, so it returns to DISP_ID without the page controls.
					if(m_myPageObj.GetComponent<ProfileWindowVer2>().m_before_profile == null){
						SoundManager.Instance.PlaySE(2);
						m_myPageObj.GetComponent<ProfileWindowVer2>().m_aol_id = 0;
						m_comment_input_obj.GetComponent<ProfileCommentManager>().m_aolid = 0;
						m_myPageObj.SetActive(false);
						m_rootObj.SetActive (true);
						
						if(m_mode == MODE.VIEW){
							m_mode = MODE.DISP_ID;
						}else{
							m_friendPage.SetActive (true);
						}
					}else{
						// Destroy takes effect at the end of the frame, so the component is still
						// reachable on the next line. The earlier profile then becomes current and
						// drops its link to this one.
						GameObject.Destroy(m_myPageObj);
						m_myPageObj.GetComponent<ProfileWindowVer2>().DestroyProfileComment();
						m_myPageObj = before_profile;
						m_myPageObj.SetActive(true);
						m_myPageObj.GetComponent<ProfileWindowVer2>().m_next_profile = null;
					}

					AssetBundleCtrl.sInstance.UnloadModelData();
				}
			}else {
				m_profileBackFlg = true;
			}
		}
	}

	/// <summary>
	/// Switches to the friend list from page 1; pressing while already on it does nothing.
	/// </summary>
	private void PressFriendList()
	{
		if(m_mode != MODE.FRIEND_LIST){
			m_mode = MODE.FRIEND_LIST;
			m_step = MAIN_STEP.LOAD;
			m_pageNum = 1;
			SoundManager.Instance.PlaySE(0);
		}
	}

	private void PressApplyList()
	{
		if(m_mode != MODE.APPLY_LIST){
			m_mode = MODE.APPLY_LIST;
			m_step = MAIN_STEP.LOAD;
			m_pageNum = 1;
			SoundManager.Instance.PlaySE(0);
		}
	}
	
	/// <summary>
	/// Shows the ID screen; unlike the lists, the page number is kept.
	/// </summary>
	private void PressIDSearch()
	{
		if(m_mode != MODE.DISP_ID){
			m_mode = MODE.DISP_ID;
			m_step = MAIN_STEP.LOAD;
			SoundManager.Instance.PlaySE(0);
		}
	}
	//表示用関数
	public void DisplayFriendPage(MyPageInfo info, bool isSearch = false){
		m_myPageObj.GetComponent<ProfileWindowVer2>().CreateFriendProfile(info, MyPage_NW_Manager.GetInst().GetProfileComment(), gameObject, isSearch);
		m_myPageObj.SetActive(true);
		m_myPageObj.GetComponent<ProfileWindowVer2>().Open();
		m_myPageObj.GetComponent<ProfileWindowVer2>().m_aol_id = m_mypage_aol_id;
		m_rootObj.SetActive(false);
	}
	/// <summary>
	/// Opens the profile of an apply-list entry: it stores the target, requests its comment now,
	/// and lets LOAD fetch the profile. m_retMode brings the screen back to APPLY_LIST so
	/// PressApply and PressReject work from the profile.
	/// </summary>
	public void RequestFriend(MyPageInfo info, int id){
		if(m_step == MAIN_STEP.MAIN && m_mode == MODE.APPLY_LIST){
			SoundManager.Instance.PlaySE(0);
			m_retMode = MODE.APPLY_LIST;
			m_mode = MODE.FRIEND_PAGE;
			m_step = MAIN_STEP.LOAD;
			m_targetAolId = info.m_aolId;
			m_listId = id;

			MyPage_NW_Manager.GetInst().GetProfileCommentAPI(info.m_aolId);
			
			m_deleteFriendButton.SetActive(false);
			m_rejectFriendButton.SetActive(true);
			m_applyFriendButton.SetActive(true);
			m_requestFriendButton.SetActive(false);
		}
	}
	/// <summary>
	/// Same as RequestFriend for a friend-list entry, showing only the delete button; the stored
	/// IDs go into the later deletion request.
	/// </summary>
	public void DeleteFriend(MyPageInfo info, int id){
		if(m_step == MAIN_STEP.MAIN && m_mode == MODE.FRIEND_LIST){
			m_retMode = MODE.FRIEND_LIST;
			m_mode = MODE.FRIEND_PAGE;
			m_step = MAIN_STEP.LOAD;
			m_targetAolId = info.m_aolId;
			m_listId = id;
			MyPage_NW_Manager.GetInst().GetProfileCommentAPI(info.m_aolId);
			SoundManager.Instance.PlaySE(0);
			m_deleteFriendButton.SetActive(true);
			m_rejectFriendButton.SetActive(false);
			m_applyFriendButton.SetActive(false);
			m_requestFriendButton.SetActive(false);
		}
	}

	/// <summary>
	/// Only switches to SEARCH; the next Update in MAIN sends the search.
	/// </summary>
	public void SearchFriend(){
		if(m_step == MAIN_STEP.MAIN && m_mode == MODE.DISP_ID){
			SoundManager.Instance.PlaySE(0);
			m_mode = MODE.SEARCH;
		}
	}
	/// <summary>
	/// Only opens a confirmation popup with button type 1 and sets m_isRequest; MAIN acts on the
	/// answer and, with m_isApplyRequest true, sends an apply.
	/// </summary>
	public void PressApply(){
		if(m_step == MAIN_STEP.MAIN && m_mode == MODE.APPLY_LIST && !m_isRequest){
			m_isApplyRequest = true;
			m_isRequest = true;
			PopUpManager.Instance.Create(0, -1, false);
			PopUpManager.Instance.ChangeLabel(SystemGlobalText.Instance.GetText(0, 199));
			PopUpManager.Instance.ChangeButtonType(1);
			SoundManager.Instance.PlaySE(0);
		}
	}
	/// <summary>
	/// Same as PressApply, but m_isApplyRequest false makes MAIN send a rejection.
	/// </summary>
	public void PressReject(){
		if(m_step == MAIN_STEP.MAIN && m_mode == MODE.APPLY_LIST && !m_isRequest){
			m_isApplyRequest = false;
			m_isRequest = true;
			PopUpManager.Instance.Create(0, -1, false);
			PopUpManager.Instance.ChangeLabel(SystemGlobalText.Instance.GetText(0, 200));
			PopUpManager.Instance.ChangeButtonType(1);
			SoundManager.Instance.PlaySE(0);
		}
	}
	public void PressDelete(){		

		// Accepted once DeleteFriend's profile load has restored FRIEND_LIST mode.
		if(m_step == MAIN_STEP.MAIN && m_mode == MODE.FRIEND_LIST && !m_isRequest){
			m_isRequest = true;
			PopUpManager.Instance.Create(0, -1, false);
			PopUpManager.Instance.ChangeLabel(SystemGlobalText.Instance.GetText(0, 197));
			PopUpManager.Instance.ChangeButtonType(1);
			SoundManager.Instance.PlaySE(0);
		}
	}
	public void PressRequest(){
		// Valid only on a searched profile, where the mode is VIEW.
		if(m_step == MAIN_STEP.MAIN && m_mode == MODE.VIEW && !m_isRequest){
			m_isRequest = true;
			PopUpManager.Instance.Create(0, -1, false);
			PopUpManager.Instance.ChangeLabel(SystemGlobalText.Instance.GetText(0, 203));
			PopUpManager.Instance.ChangeButtonType(1);
			SoundManager.Instance.PlaySE(0);
		}
	}
	
	// キャラクター詳細の生成
	public void DisplayCharaDetail(UnitParameter param)
	{
		// A new detail window is built from the prefab each time, and PressReturn destroys it.
		// CHARA_PAGE falls to the default branch in MAIN, so no list or popup handling runs
		// meanwhile.
		if(m_step == MAIN_STEP.MAIN){
			SoundManager.Instance.PlaySE(0);
			
			// キャラクター詳細の生成
			m_detailObj = Instantiate(m_detailPrefab) as GameObject;
			m_detailObj.transform.localPosition = Vector3.zero;
			m_detailObj.transform.localScale = Vector3.one;
			m_detailObj.GetComponent<CharacterDeteilWindow>().CreateCharaDeteil(param);
			m_detailObj.SetActive(true);
			
			// これまで表示していた画面を非表示へ
			// friendまたはapplyのリスト画面の場合
			m_rootObj.SetActive(false);
			m_nextMode = m_mode;
			m_mode = MODE.CHARA_PAGE;
		}
	}

	public void PressNextPage(){
		// The page moves before the reload and the buttons update at once, so page 2 of 3 becomes
		// 3 and next turns off. LOAD_WAIT sets them again with the new page total.
		if(m_step == MAIN_STEP.MAIN){
			m_step = MAIN_STEP.LOAD;
			m_pageNum++;
			SoundManager.Instance.PlaySE(0);
			m_prevPageButton.GetComponent<BoxCollider>().enabled = (m_pageNum <= 1)? false : true;
			m_nextPageButton.GetComponent<BoxCollider>().enabled = (m_maxPageNum <= m_pageNum)? false : true;
			m_prevPageButton.GetComponent<UIButton>().enabled = (m_pageNum <= 1)? false : true;
			m_nextPageButton.GetComponent<UIButton>().enabled = (m_maxPageNum <= m_pageNum)? false : true;
		}
	}
	public void PressPrevPage(){
		// Mirror of PressNextPage: page 2 becomes page 1 and prev turns off.
		if(m_step == MAIN_STEP.MAIN){
			m_step = MAIN_STEP.LOAD;
			m_pageNum--;
			SoundManager.Instance.PlaySE(0);
			m_prevPageButton.GetComponent<BoxCollider>().enabled = (m_pageNum <= 1)? false : true;
			m_nextPageButton.GetComponent<BoxCollider>().enabled = (m_maxPageNum <= m_pageNum)? false : true;
			m_prevPageButton.GetComponent<UIButton>().enabled = (m_pageNum <= 1)? false : true;
			m_nextPageButton.GetComponent<UIButton>().enabled = (m_maxPageNum <= m_pageNum)? false : true;
		}
	}
	
	// リーダーが選択された時の処理
	private void PressCharacterFaceSelectIconProfile(GameObject obj)
	{
		// Opens the detail for the face icon's unit and hides the profile behind it.
		if(m_step == MAIN_STEP.MAIN){
			DisplayCharaDetail(obj.GetComponent<CharacterFaceSelectIcon>().GetParam());
			m_myPageObj.SetActive(false);
		}
	}

	public void OnGroupChange()
	{

		// Only from MAIN; the GroupSelect step then polls the picker.
		if(m_step == MAIN_STEP.MAIN ) {
			m_groupChangeUI.SetActive( true );
			m_groupChangeManager.SetActive( true );
			m_groupChangeManager.GetComponent<GroupChangeManager>().DispCursor();
			m_step = MAIN_STEP.GroupSelect;
		}
	}

	public void CloseGroupChange(){
		// Hides the picker and returns to MAIN without reloading.
		m_groupChangeUI.SetActive( false );
		m_groupChangeManager.SetActive( false );
		m_step = MAIN_STEP.MAIN;
	}

	public void ReloadFriendList(){

		// Clears every card under both parent panels and hides the profile. It then restarts from
		// GROUPCHANGE so the current mode's list loads again for the new group.
		foreach (Transform n in m_friendParentPanel.transform) {
			Destroy(n.gameObject);
		}

		foreach (Transform n in m_applyParentPanel.transform) {
			Destroy(n.gameObject);
		}

		m_myPageObj.SetActive(false);

		m_step = MAIN_STEP.GROUPCHANGE;

	}
}
