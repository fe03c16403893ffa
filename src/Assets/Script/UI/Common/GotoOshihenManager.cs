/*
 * Picks a team-specific background sprite and opens the group event popup, first running a
 * tutorial when the PlayerPrefs key "GROUPEVENT_TUTORIAL_CHECK" is absent. Update then runs a
 * small step machine: in the tutorial step it waits for popup data before creating the window, and
 * in the wait step it loads the previous scene once the window reports it has ended.
 */
using UnityEngine;

public class GotoOshihenManager : MonoBehaviour {

	private enum e_STEP{
		e_NONE = 0,
		e_TUTORIAL,
		e_WAIT,
		e_END,
	};
	private e_STEP m_step			= e_STEP.e_NONE;
	
	public	GameObject	m_windowObject;
	public	UISprite	m_teamBG;

	// Use this for initialization
	void Start () 
	{
		string[] bgobj = { 
			"",
			"ske_",
			"nmb_",
			"hkt_",
			"",
		};
		// Index into bgobj; a group not matched below keeps 0, the empty prefix, so SKE gives
		// "ske_common_BG_02_txt" and AKB gives "common_BG_02_txt".
		int cnt = 0;
		switch( GameStateManager.g_selectedGroup ){
		case SELECTED_GROUP.SELECTED_GROUP_AKB:
			cnt = 0;
			break;
		case SELECTED_GROUP.SELECTED_GROUP_SKE:
			cnt = 1;
			break;
		case SELECTED_GROUP.SELECTED_GROUP_NMB:
			cnt = 2;
			break;
		case SELECTED_GROUP.SELECTED_GROUP_HKT:
			cnt = 3;
			break;
		}

		m_windowObject.SetActive(false);
		
		if(PlayerPrefs.HasKey("GROUPEVENT_TUTORIAL_CHECK") == false){
			// The key is written before the tutorial starts, so later visits skip straight to
			// CreateWindow.
			PlayerPrefs.SetInt("GROUPEVENT_TUTORIAL_CHECK", 1);
			TutorialManager.Instance.StartTutorial(eTUTORIAL_STEP.GROUP_EVENT, null);
			
			m_step	= e_STEP.e_TUTORIAL;
		}
		else{
			CreateWindow();
		}
		
		m_teamBG.spriteName = (string)bgobj.GetValue(cnt) + "common_BG_02_txt";
	}
	
	// Update is called once per frame
	void Update () 
	{
		switch( m_step ){
		case e_STEP.e_TUTORIAL:
			// The window is held back until IsPopUpData returns something other than -1.
			if(PopUpManager.Instance.IsPopUpData() != -1){
				CreateWindow();
				m_step	= e_STEP.e_WAIT;
			}
			break;
		case e_STEP.e_WAIT:
			if( m_windowObject.GetComponent<HomeGroupEventWindow>().IsEnd() ){
				Application.LoadLevel( GameStateManager.g_PrevSceneName );
			}
			break;
		
		case e_STEP.e_END:
			Application.LoadLevel("Oshihen");
			break;
		}
	}
	
	void CreateWindow()
	{
		m_windowObject.SetActive(true);
		// An unset e_NONE is replaced with e_NOTSET_OSHIMEN before the popup is built.
		if (GameStateManager.g_nextGroupEventScene == E_HOME_GROUPEVENT_TYPE.e_NONE)
		{
			GameStateManager.g_nextGroupEventScene = E_HOME_GROUPEVENT_TYPE.e_NOTSET_OSHIMEN;
		}
		m_windowObject.GetComponent<HomeGroupEventWindow>().CreatePopup(GameStateManager.g_nextGroupEventScene);
		m_step	= e_STEP.e_WAIT;
	}
}
