/*
 * Runs the event ranking screen as a per-frame state machine on m_step. Start builds 100 reusable
 * row objects under the grid, and Update requests the ranking, fills the rows and then waits for
 * input. The button handlers only set flags or the pushed row. The enWait step reads them and
 * either switches between the general list and the list around the player, or fetches and shows a
 * ranked player's profile. An empty result raises a popup and waits in enWaitPopUp; ChangeScene
 * plays out animations, and enWaitOut loads the next scene once every active animated object has
 * finished.
 */
using UnityEngine;

public class EventRankingManager : BaseManager {

	private enum enPushSortType{
		enNone,
		enSong,
		enStage,
	}

	/// <summary>
	/// Steps of the Update state machine; enInit is the default value of m_step, so the first frame
	/// after Start sends the ranking request.
	/// </summary>
	private enum enSongRankingStep
	{
		enInit,
		enWaitGetInfoAPI, 
		enWait,
		enWaitGetProfAPI,
		enWaitProfile,	
		enWaitOutProfile,
		enWaitGetInfoMySelfAPI,
		enWaitPopUp,
		enWaitOut,
	}
	
	//デフォルトでオフにしておくオブジェクト群
	public GameObject[] m_CommonactiveOff;
	
	//ランキングUI
	public GameObject m_rankingUIRoot;
	public GameObject m_rankingPanel;
	public GameObject m_rankingGrid;
	public GameObject m_RankingItemPref;
	public GameObject[] m_RankingItemObjs;


	//デバイス回転時保持用.ScrollPanelを巻き戻すため.
	enSongRankingStep m_step;
	/// <summary>
	/// Captured in Awake before any scrolling and written back by CreateRankingItems, so every
	/// refill of the list starts from the top.
	/// </summary>
	Vector3 m_panelInitPos;
	Vector4 m_panelClipInit;
	
	public GameObject m_ChoiceMySelfLabel;
	/// <summary>
	/// False requests the general event ranking, true the ranking by myself; flipped only in
	/// enWait, and flipped back when the new request returns an empty list.
	/// </summary>
	bool m_bMyself;
	/// <summary>
	/// Set by PressMySelf and read in enWait; it is cleared whenever a ranking response is handled,
	/// so a press made while a request is loading is dropped.
	/// </summary>
	bool m_bChangeMyself;

	
	/*	共通部分	*/
	public GameObject m_commonObj;
	public GameObject[] m_outAnimObjects;
	/// <summary>
	/// Written by ChangeScene and loaded by the enWaitOut step once all out animations have ended.
	/// </summary>
	public string m_nextSceneName;

	public GameObject m_profWindow;
	/// <summary>
	/// Row passed to PressRanking; a non-null value in enWait starts the profile requests, and it
	/// is cleared only after the profile window has finished closing.
	/// </summary>
	private GameObject m_pushitem;

	public AnimationController m_anim;
	/// <summary>
	/// Raised by PressReturn while the profile window is active; enWaitProfile responds by starting
	/// the window's close.
	/// </summary>
	bool m_boutProf;
    /*	共通部分	*/

	public GameObject m_comment_input_obj;
	public GameObject m_comment_list_obj;



	/// <summary>
	/// Awake runs before Start, so the panel's position and clip range are recorded before rows are
	/// added or the user drags the list.
	/// </summary>
	void Awake(){

		m_panelInitPos = m_rankingPanel.transform.localPosition;
		m_panelClipInit = m_rankingPanel.GetComponent<UIPanel>().clipRange;
	}


	void Start()
	{
		//一旦100リストは生成しておく.
		m_RankingItemObjs = new GameObject[100];
		
		// Rows are created once and reused by CreateRankingItems, which only walks these 100
		// objects, so entries past the 100th in a response are not shown.
		for (int i = 0; i < 100; ++i)
		{
			GameObject comScrollItem = Instantiate(m_RankingItemPref, Vector3.zero, Quaternion.identity) as GameObject;
			comScrollItem.transform.parent = m_rankingGrid.transform;
			m_RankingItemObjs[ i ] = comScrollItem;
		}
		
		GameStateManager.SetPageTitle( SystemGlobalText.Instance.GetText( 0, 147 ) );
		
		for(int i=0;i<m_CommonactiveOff.Length;i++){
			m_CommonactiveOff[i].SetActive(false);
		}
		
		
		// Kept hidden until the first response; CreateRankingItems activates it again.
		m_rankingUIRoot.SetActive(false);
		
		m_ChoiceMySelfLabel.GetComponent<UILabel>().text = SystemGlobalText.Instance.GetText( 0, 279 );

		
		// 汎用Objのセット.
		m_commonObj.GetComponent<Common>().SetManagerObject( gameObject );
	}
	
	void Update()
	{

		switch( m_step )
		{
		case enSongRankingStep.enInit:
			// m_bMyself is still false here, so the first view is always the general ranking.
			Ranking_NW_Manager.GetInst().GetEventRankingAPI(m_bMyself);
			m_step = enSongRankingStep.enWaitGetInfoAPI;
			break;
		case enSongRankingStep.enWaitGetInfoAPI:
			if( Ranking_NW_Manager.GetInst().IsAccessEnd() )
			{
				// Rows are rebuilt even for an empty or null list, which deactivates all 100 items
				// before the popup is shown.
				CreateRankingItems();
				if (Ranking_NW_Manager.GetInst().GetEventScoreRankingList() == null ||
				    Ranking_NW_Manager.GetInst().GetEventScoreRankingList().Length <= 0)
				{
					// The build state chooses a different message from the ordinary empty case;
					// both popups use button type 2 and the screen then waits in enWaitPopUp.
					if (Ranking_NW_Manager.GetInst().GetEventRankingState() == ERankingState.eBuild)
					{
						PopUpManager.Instance.Create(0);
						PopUpManager.Instance.ChangeLabel(SystemGlobalText.Instance.GetText(0, 455));
						PopUpManager.Instance.ChangeButtonType(2);
					}else{

						PopUpManager.Instance.Create(0);
						PopUpManager.Instance.ChangeLabel(SystemGlobalText.Instance.GetText(0, 456));
						PopUpManager.Instance.ChangeButtonType(2);
					}
					m_step = enSongRankingStep.enWaitPopUp;
				}else{
					m_step = enSongRankingStep.enWait;
				}
				m_bChangeMyself = false;
			}
			break;
		case enSongRankingStep.enWait:
			// A mode switch wins over a pushed row in the same frame; the row stays set and is
			// handled on a later enWait frame.
			if( m_bChangeMyself)
			{
				// Flipped before the request so the API is asked for the new mode;
				// enWaitGetInfoMySelfAPI flips it back if that mode has no entries.
				m_bMyself = !m_bMyself;
				Ranking_NW_Manager.GetInst().GetEventRankingAPI(m_bMyself);
				m_step	= enSongRankingStep.enWaitGetInfoMySelfAPI;
			}else {
				if( m_pushitem) {

					// The ranked player's profile and profile comment are requested with the row's
					// m_aolid, and the next step waits until both managers report the access has
					// ended.
					Ranking_NW_Manager.GetInst().GetRankinProfAPI(m_pushitem.GetComponent<ScoreRankingItem>().GetInfo().m_aolid);
					MyPage_NW_Manager.GetInst().GetProfileCommentAPI(m_pushitem.GetComponent<ScoreRankingItem>().GetInfo().m_aolid);
					m_step = enSongRankingStep.enWaitGetProfAPI;	
				}
			}
			break;
		case enSongRankingStep.enWaitGetProfAPI:
			if (Ranking_NW_Manager.GetInst().IsAccessEnd() && MyPage_NW_Manager.GetInst().IsAccessEnd())
			{
				m_profWindow.SetActive(true);
				m_rankingUIRoot.SetActive(false);
				
				m_profWindow.GetComponent<ProfileWindowVer2>().CreateFriendProfile(Ranking_NW_Manager.GetInst().GetRankinProf(), 
				                                                                   MyPage_NW_Manager.GetInst().GetProfileComment());
				m_profWindow.GetComponent<ProfileWindowVer2>().Open();
				// A camera with higher depth draws over lower ones, putting the profile window in
				// front of the ranking view.
				m_profWindow.GetComponentInChildren<Camera>().depth = 2;
				m_step = enSongRankingStep.enWaitProfile;
				// Cleared as the window opens, so only a return press made while it is shown
				// starts the close.
				m_boutProf = false;
			}
			break;

		case enSongRankingStep.enWaitProfile:
			if( m_boutProf)
			{
				m_profWindow.GetComponent<ProfileWindowVer2>().Close();
				m_step = enSongRankingStep.enWaitOutProfile;
			}
			break;
		case enSongRankingStep.enWaitOutProfile:

			// The ranking rows come back only after the close animation ends; the pushed row and
			// flags are reset so the same profile is not reopened on the next frame.
			if (m_profWindow.GetComponent<ProfileWindowVer2>().GetAnimationController().IsOutAnimationEnd())
			{
				m_profWindow.SetActive(false);
				m_rankingUIRoot.SetActive(true);

				m_step = enSongRankingStep.enWait;
				m_pushitem = null;
				m_bChangeMyself = false;
				m_boutProf = false;
				
			}

			break;
		case enSongRankingStep.enWaitGetInfoMySelfAPI:
			if( Ranking_NW_Manager.GetInst().IsAccessEnd() )
			{
				// An empty result for the new mode reverts m_bMyself without rebuilding the rows.
				// For example, switching to myself with no entry leaves the general ranking and
				// its label on screen.
				if ( Ranking_NW_Manager.GetInst().GetEventScoreRankingList().Length == 0)
				{
					m_bMyself = !m_bMyself;

					if (Ranking_NW_Manager.GetInst().GetEventRankingState() == ERankingState.eBuild)
					{ 
						PopUpManager.Instance.Create(0);
						PopUpManager.Instance.ChangeLabel(SystemGlobalText.Instance.GetText(0, 455));
						PopUpManager.Instance.ChangeButtonType(2);
					}else{
						
						PopUpManager.Instance.Create(0);
						PopUpManager.Instance.ChangeLabel(SystemGlobalText.Instance.GetText(0, 375));
						PopUpManager.Instance.ChangeButtonType(2);
					}

					m_step = enSongRankingStep.enWaitPopUp;
					m_bChangeMyself = false;
				}else{

					CreateRankingItems();
					m_step = enSongRankingStep.enWait;
					m_bChangeMyself = false;
					// The label follows the active mode: text 280 while showing myself, text 279
					// otherwise, the same text Start sets for the initial general view.
					if (m_bMyself)
					{
						m_ChoiceMySelfLabel.GetComponent<UILabel>().text = SystemGlobalText.Instance.GetText(0, 280);
					}else{
						m_ChoiceMySelfLabel.GetComponent<UILabel>().text = SystemGlobalText.Instance.GetText(0, 279);
					}
				}
				m_bChangeMyself = false;
			}
			break;
		case enSongRankingStep.enWaitPopUp:
			// Any value other than -1 means the popup was answered; the screen returns to enWait
			// with whatever rows are already built.
			if (PopUpManager.Instance.IsPopUpData() != -1)
			{
				m_step = enSongRankingStep.enWait;
			}
			break;
		case enSongRankingStep.enWaitOut:
			
			// Objects inactive in the hierarchy are skipped, matching ChangeScene, which starts
			// out animations only on active ones.
			bool allAnimEnd = true;
			foreach( GameObject anim in m_outAnimObjects ){
				if( anim.activeInHierarchy ){
					if( !anim.GetComponent<AnimationController>().IsAnimationEnd() ){
						allAnimEnd = false;
						break;
					}
				}
			}
			if( allAnimEnd ) {
				GameStateManager.LoadLevel( m_nextSceneName, false );
			}

			break;
		}

	
	}
	
	/// <summary>
	/// Shows the list, replays the in animation and places row i at y = -165 * i with entry i; for
	/// example, entry 3 sits at y = -495. Rows past the list length, or all rows when the list is
	/// null, are deactivated.
	/// </summary>
	void CreateRankingItems()
	{
		m_rankingUIRoot.SetActive(true);
		m_anim.PlayInAnimation();
		stScoreRankingInfo[] info = Ranking_NW_Manager.GetInst().GetEventScoreRankingList();
		
		UIDraggablePanel panel = m_rankingPanel.GetComponent<UIDraggablePanel>();
		for(int i = 0; i < m_RankingItemObjs.Length; ++i)
		{
			if (info != null && info.Length > i)
			{
				m_RankingItemObjs[ i ].SetActive(true);
				
				m_RankingItemObjs[ i ].transform.localScale = new Vector3(1, 1, 1);
				m_RankingItemObjs[ i ].transform.localPosition = Vector3.zero;
				m_RankingItemObjs[ i ].transform.localPosition = new Vector3(0f, -165 * i, 0f);
				// Each row receives this manager's GameObject and the draggable panel together
				// with its entry.
				m_RankingItemObjs[ i ].GetComponent<ScoreRankingItem>().CreateScoreRankItem(gameObject,info[ i ],panel);
				
			}else {
				m_RankingItemObjs[ i ].SetActive(false);
			}
		}
		
		//描画しなおすとき.DraggablePanelが一番上からになっているので、すべてのパネルを元に戻す.
		m_rankingPanel.transform.localPosition =  m_panelInitPos;
		m_rankingPanel.GetComponent<UIPanel>().clipRange =  m_panelClipInit;
	}


	//左上の戻るボタン.
	public override void ChangeScene(string sceneName){

		// Accepted only while idle on the list or while a profile is open; during loading, popups
		// or an exit already in progress the call does nothing.
		if( m_step == enSongRankingStep.enWait ||
		    m_step == enSongRankingStep.enWaitProfile){
			m_nextSceneName = sceneName;
			
			foreach( GameObject anim in m_outAnimObjects ){
				if( anim.activeInHierarchy ){
					anim.GetComponent<AnimationController>().PlayOutAnimation();
				}
			}
			m_step = enSongRankingStep.enWaitOut;
		}
		
	}	
	
	
	/// <summary>
	/// Only records the pressed row; the profile request is issued by Update once it reaches
	/// enWait.
	/// </summary>
	void PressRanking(GameObject obj)
	{
		m_pushitem =  obj;
		SoundManager.Instance.PlaySE( 0 );
	}

	/// <summary>
	/// Return closes the innermost open layer first: the comment input and list, then the profile
	/// window, and only then the screen itself.
	/// </summary>
	void PressReturn(){

		SoundManager.Instance.PlaySE( 2 );

		if (m_comment_input_obj.activeSelf || m_comment_list_obj.activeSelf)
		{
			m_comment_input_obj.SetActive(false);
			m_comment_list_obj.SetActive(false);
		}else if (m_profWindow.activeSelf)
		{
			m_boutProf = true;
		}else
		{
			ChangeScene( "MyPage" );
			// m_step is enWaitOut only if ChangeScene accepted the request, so the MyPage flag is
			// set only when leaving actually begins.
			if (m_step == enSongRankingStep.enWaitOut)
			{
				GameStateManager.m_myPageEventStart = true;
			}
		}
	}


	
	/// <summary>
	/// Only raises the flag; the switch and its request happen in enWait.
	/// </summary>
	void PressMySelf()
	{
		m_bChangeMyself = true;
		SoundManager.Instance.PlaySE( 0 );
	}
	

}
