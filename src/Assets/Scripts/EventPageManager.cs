/*
 * Event info page. Awake points the web view at the event URL, Start sets the page title and
 * bottom message, and the Return and Ranking handlers both go through ChangeScene. ChangeScene
 * records the target scene and starts every out-animation. Update then waits until all of those
 * animations report finished before loading the recorded scene.
 */
using UnityEngine;

public class EventPageManager : BaseManager
{
	enum ePageStep
	{
		eWait = 0,
		eOUT_ANIMATION_WAIT,
	};

	public GameObject[] m_ActiveOffObjects;
	public GameObject m_webView;
	public GameObject[] m_outAnimObjects;
	public string m_nextSceneName;

	ePageStep m_step;

	void Awake()
	{
		m_webView.GetComponent<Webview>().m_Url = DataBase.GetUrl( eTEXT_INFO.eEVENT_ANAI );
		m_webView.GetComponent<Webview>().SetBackBlack( false );
	}

	void Start()
	{
		GameStateManager.SetPageTitle( SystemGlobalText.Instance.GetText(0, 146) );
		GameStateManager.SetBottomMessage( SystemGlobalText.Instance.GetText(0, 216) );
	}

	void Update()
	{
		if( m_step == ePageStep.eOUT_ANIMATION_WAIT )
		{
			bool outAnimationEnd = true;
			foreach( GameObject obj in m_outAnimObjects )
			{
				if( !obj.GetComponent<AnimationController>().IsAnimationEnd() )
				{
					outAnimationEnd = false;
					break;
				}
			}

			if( outAnimationEnd )
			{
				GameStateManager.LoadLevel( m_nextSceneName, false );
			}
		}
	}

	public void PressReturn()
	{
		GameStateManager.m_myPageEventStart = true;
		ChangeScene("MyPage");
		SoundManager.Instance.PlaySE( 0 );
	}

	public void PressRanking()
	{
		ChangeScene("EventRanking");
		SoundManager.Instance.PlaySE( 2 );
	}

	public override void ChangeScene(string sceneName)
	{
		// Only the first request is taken; later calls leave the recorded target and the running
		// animations unchanged.
		if( m_step == ePageStep.eWait )
		{
			m_nextSceneName = sceneName;

			foreach( GameObject obj in m_outAnimObjects )
			{
				obj.GetComponent<AnimationController>().PlayOutAnimation();
			}

			m_step = ePageStep.eOUT_ANIMATION_WAIT;
		}
	}
}
