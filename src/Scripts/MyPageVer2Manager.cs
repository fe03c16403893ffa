/*
 * Sets up a simpler my-page scene: Start hides the main UI and the m_ActiveOff objects, sets the
 * page title and bottom message, registers with Common and goes straight to enWait. Each button
 * handler passes a fixed scene name to ChangeScene and plays a sound.
 */
using UnityEngine;
using System.Collections.Generic;	// 配列クラスを使うのに必要

public class MyPageVer2Manager : BaseManager
{
	enum MyPageStep
	{
		enInit,
		enWaitAPI,
		enWaitEventAPI,
		enWait,
		enReviewPopUp,
		enReviewAPI,
		enReviewEndPopUp,
		eOUT_ANIMATION_WAIT,
	}

	public GameObject m_mainUI;
	public GameObject[] m_ActiveOff;
	public GameObject m_commonObj;
	public GameObject[] m_outAnimObjects;
	public string m_nextSceneName;

	public GameObject m_friendCodeName;
	
	public GameObject m_ReviewButton;	// レビューボタン

	
	private enEventReviewVotoID m_voteNum = enEventReviewVotoID.eIIne;
	private MyPageInfo m_mypageInfo;
	
	/// <summary>
	/// Set to enWait in Start; the only other step entered is eOUT_ANIMATION_WAIT, from
	/// ChangeScene.
	/// </summary>
	MyPageStep m_step;

	public GameObject m_mypageAnim;
	
	// Use this for initialization
	void Start()
	{
		m_mainUI.SetActive (false);
		foreach (GameObject obj in m_ActiveOff) {
			obj.SetActive(false);
		}
		// 共通
		
		GameStateManager.SetPageTitle (SystemGlobalText.Instance.GetText (0, 150));			// マイページ
		GameStateManager.SetBottomMessage (SystemGlobalText.Instance.GetText (0, 222));		// 戻るボタンを押すとメニューに戻ります
		
		m_commonObj.GetComponent<Common>().SetManagerObject(this.gameObject);
		m_step = MyPageStep.enWait;
	}

	// Update is called once per frame
	void Update()
	{

	}


	void PressReturn()
	{
				ChangeScene ("other_menu");			
				SoundManager.Instance.PlaySE (2);

	}
	
	void PressOshihen()
	{
		ChangeScene ("Oshihen");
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
	
	public override void ChangeScene(string sceneName)
	{
		// Only the first request while idle is taken: it records the scene name, starts every
		// out-animation and moves to eOUT_ANIMATION_WAIT, after which further calls are ignored.
		if (m_step == MyPageStep.enWait )
		{
			m_nextSceneName = sceneName;
			foreach (GameObject outAnimeObj in m_outAnimObjects)
			{
				outAnimeObj.GetComponent<AnimationController>().PlayOutAnimation();
			}
			m_step = MyPageStep.eOUT_ANIMATION_WAIT;
		}
	}
}
