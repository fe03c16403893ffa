/*
 * Runs the Other menu screen. Start builds one menu plate per entry, each wired to call a method
 * of this manager by name, then plays the in-animation and loads the main member image. Update is
 * a step machine: eInit waits for the in-animation, eWait accepts button presses,
 * eOUT_ANIMATION_WAIT waits for every out-animation before loading m_nextSceneName, and three
 * group-change steps drive GroupChangeManager and GroupChange_NW_Manager. Most handlers act only
 * in eWait, and the scene-changing ones go through ChangeScene. While a shop instance is active,
 * Update returns before the step machine.
 */
using UnityEngine;
using System.Collections.Generic;

//その他メニュー画面
public class OtherPageManager : BaseManager
{
	public GameObject[] m_ActiveOffObj;
    public GameObject m_Grid;
    public GameObject m_invitecodeButton;
    public GameObject m_codeButton;
    public GameObject m_BottomButton;
    public GameObject m_BottomButton2;
    public GameObject m_invitecodeButtonLabel;
    public GameObject m_codeButtonLabel;
    public GameObject m_BottomButtonLabel;
    public GameObject m_BottomButton2Label;

    public GameObject m_animControler;
    public GameObject m_memberImage;
    public GameObject m_commonObj;
    public GameObject[] m_outAnimObjects;
    public string m_nextSceneName;
    public GameObject m_webViewRoot;
    public GameObject m_shopPref;

    public UIDraggablePanel m_panel;

    /// <summary>
    /// Shop popup created by PushShop; Update destroys it once it has been deactivated, and while
    /// it exists PushShop creates no other.
    /// </summary>
    private GameObject m_shopObjectInstance;

	//グループ選択
	public GameObject	m_groupChangeManager;
	public GameObject	m_groupChangeUI;
	public GameObject	m_groupChangeButton;
	public GameObject 	m_otherMenu;

	#region SIアプリダッシュ対応
	public GameObject m_menuPlatePrefab;
	public GameObject[] m_animObj;
	public GameObject[] m_menuPlateObj;
	#endregion

    enum ePageStep
    {
        eInit = 0,          //初期化
        eWait,              //通常待ち
        eOUT_ANIMATION_WAIT,//シーンのOutアニメーション待ち
		eWAIT_GROUP_CHANGE, //グループチェンジUI出だし待ち
		eIN_GROUP_CHANGE,				//グループチェンジリクエスト前
		eWAIT_GROUP_CHANGE_ACCESS,		//グループチェンジリクエスト結果待ち
    };
    ePageStep m_step = ePageStep.eInit;


    // Use this for initialization
    void Start()
    {
        foreach (GameObject item in m_ActiveOffObj)
        {
            item.SetActive(false);
        }
				
		// Keys are handler method names that each plate's UIButtonMessage sends to this object,
		// and values are text ids passed to GetText(0, id) for the label; adding a key twice would
		// make Add throw.
		Dictionary<string, int> menuDic = new Dictionary<string, int>();
		menuDic.Add("PushProfile", 105);
		menuDic.Add("PushShop", 108);
		menuDic.Add("PushFriend", 106);
		if(GameStateManager.g_isCommunity)
		{
			menuDic.Add("OpenCommunity", 124);
		}
		menuDic.Add("PushOption", 109);
		menuDic.Add("PushBadge", 122);
		// When g_bInviteCodeOff is set, the serial code, take-over and invite code entries are
		// left out, so the plates after them move up into the earlier slots.
		if(GameStateManager.g_bInviteCodeOff == false)
		{
			menuDic.Add("PushSerialCode", 110);
		}
		menuDic.Add("PushParchaseHistory", 111);
		menuDic.Add("PushHelp", 112);
		menuDic.Add("PushFAQ", 113);
		menuDic.Add("PushHintSite", 114);
		if(GameStateManager.g_bInviteCodeOff == false)
		{
			menuDic.Add("PressTakeOverCodeCheck", 115);
		}
		if(GameStateManager.g_bInviteCodeOff == false)
		{
			menuDic.Add("PressInviteCode", 116);
		}
		menuDic.Add("PushKiyaku", 117);
		menuDic.Add("PushPrivacy", 118);
		menuDic.Add("PushSettlement", 119);
		menuDic.Add("PushDeal", 120);
		menuDic.Add("PushUneiPolicy", 121);
		
		List<GameObject> menuObjList = new List<GameObject>();

		// j is the slot index handed to CreateMenuPlate, counting only the entries actually added.
		int j = 0;		
		//開始前に作ってしまう
		foreach(KeyValuePair<string, int> kp in menuDic)
		{
			menuObjList.Add(CreateMenuPlate(j, kp.Key, SystemGlobalText.Instance.GetText(0, kp.Value)));
			j ++;
		}
		

		GameStateManager.SetPageTitle( SystemGlobalText.Instance.GetText(0, 152) );//その他
        //アニメーション
        m_animControler.GetComponent<AnimationController>().PlayInAnimation();

        //メインメンバー画像のセット
        gameObject.AddComponent<AttachAssetBundleTexture>().
            SetInfo(m_memberImage.GetComponent<UITexture>(), DataBase.GetMemberCont(GameStateManager.g_oshimenId, GameStateManager.g_oshimenPictureId), true);

        m_commonObj.GetComponent<Common>().SetManagerObject(gameObject);

        // Dragging stays off until eInit sees the in-animation end and re-enables the panel.
        m_panel.enabled = false;
    }

    // Update is called once per frame
    void Update()
    {
		// When the group button is to be shown, it is hidden only during eWAIT_GROUP_CHANGE and
		// shown in every other step, including the steps after the request starts.
		if(GameStateManager.g_DispChangeGroupBtn)
		{
			//グループチェンジの途中だったら消しておく
			if(m_step == ePageStep.eWAIT_GROUP_CHANGE)
			{
				m_groupChangeButton.SetActive(false);
			}
			else
			{
				m_groupChangeButton.SetActive(true);
			}
		}
		
        // An open shop blocks the whole step machine; once the shop object is deactivated, it is
        // destroyed here and the switch runs in the same frame.
        if (m_shopObjectInstance != null)
        {
            if (!m_shopObjectInstance.activeSelf)
            {
                Destroy(m_shopObjectInstance);
                m_shopObjectInstance = null;
            }
            else
            {
                return;
            }
        }

        switch (m_step)
        {
	        //初期化
	        case ePageStep.eInit:
	            //メインメンバー画像のセット
	            gameObject.AddComponent<AttachAssetBundleTexture>().
		            SetInfo(m_memberImage.GetComponent<UITexture>(), DataBase.GetMemberCont(GameStateManager.g_oshimenId, GameStateManager.g_oshimenPictureId), true);
				
	            // eInit is also re-entered after a finished group change request, so it repeats
	            // the image load and waits for the in-animation again.
	            if (m_animControler.GetComponent<AnimationController>().IsAnimationEnd())
	            {	//アニメーションが終了したら次ステップへ
	                m_step = ePageStep.eWait;
	                m_panel.enabled = true;
	            }

				//グループリセットがかかっていた場合はすり替えを戻す
				if(m_groupChangeManager.activeSelf)
				{
					//戻して表示を更新しておく
					m_groupChangeManager.GetComponent<GroupChangeManager>().OutWipeAnim(GameStateManager.g_selectedGroup, false);
					// Restarting the in-animation keeps eInit waiting until this replay ends.
					m_animControler.GetComponent<AnimationController>().PlayInAnimation();
				}
	            break;
	
	        //通常待ち
	        case ePageStep.eWait:
	            break;
	
	        //シーンアウトアニメーションへ
	        case ePageStep.eOUT_ANIMATION_WAIT:
	            // If m_outAnimObjects is empty, the flag stays true and the scene loads at once.
	            bool outanim_f = true;
	            foreach (GameObject item in m_outAnimObjects)
	            {	//全てのアニメーションが終了したらシーン変更
	                if (!item.GetComponent<AnimationController>().IsAnimationEnd())
	                {
	                    outanim_f = false; break;
	                }
	            }
	            if (outanim_f)
	            {	//LoadLeveで遷移している場合
	                GameStateManager.LoadLevel(m_nextSceneName, false);
	            }
	            break;
	
	
			//グループチェンジ画面の出だし待ち
			case ePageStep.eWAIT_GROUP_CHANGE:
				
				// Only two manager steps matter here; any other step leaves this page waiting.
				GROUP_CHANGE_STEP groupChangeStep = m_groupChangeManager.GetComponent<GroupChangeManager>().GetStep();
				switch(groupChangeStep)
				{
				//SG選択画面のリソース待ち
				case GROUP_CHANGE_STEP.eRES_SCENE_WAIT:

					// Moving on starts the group change request on the next frame.
					m_step = ePageStep.eIN_GROUP_CHANGE;

					break;
				// Reaching eEND without a request goes back to eWait through GroupChangeEnd.
				case GROUP_CHANGE_STEP.eEND:
					GroupChangeEnd();
					break;
				}
				

				
				break;
				
			//グループチェンジAPI通信開始 
			case ePageStep.eIN_GROUP_CHANGE:
				// Sent once, because the step moves on right away and the result is polled in
				// eWAIT_GROUP_CHANGE_ACCESS.
				GroupChange_NW_Manager.GetInst().RequestAccsessChangeGroupFirst();
				
				m_step = ePageStep.eWAIT_GROUP_CHANGE_ACCESS;
				
				break;

			//グループチェンジAPI通信結果待ち
			case ePageStep.eWAIT_GROUP_CHANGE_ACCESS:
				if(GroupChange_NW_Manager.GetInst().IsAccessEnd() == true)
				{
					// Called from the access step, GroupChangeEnd returns to eInit so the page
					// re-initialises.
					GroupChangeEnd();
				}
				break;
			
		}
    }

    void PushShop()
    {
        // Acts only from eWait and only when no shop is open, so repeated taps create a single
        // instance.
        if (m_step == ePageStep.eWait && m_shopObjectInstance == null)
        {
            m_shopObjectInstance = Instantiate(m_shopPref) as GameObject;
        }
    }

    //メニューボタンが押された処理
    void PushProfile()
    {
        // ChangeScene ignores the call outside eWait and eInit, but the sound effect plays either
        // way.
        ChangeScene("MyPage");
		SoundManager.Instance.PlaySE(0);
    }

    void PushOption()
    {
        ChangeScene("Option");
		SoundManager.Instance.PlaySE(0);
    }

    void PushSerialCode()
    {
        if (GameStateManager.g_bInviteCodeOff == false)
        {
            ChangeScene("SerialCode");
			SoundManager.Instance.PlaySE(0);
        }

    }

    void PushRanking()
    {
        ChangeScene("ScoreRanking");
		SoundManager.Instance.PlaySE(0);
    }

    void PushParchaseHistory()
    {
        ChangeScene("PurchaseHistory");
		SoundManager.Instance.PlaySE(0);
    }

    void PushFriend()
    {
        ChangeScene("Friend");
		SoundManager.Instance.PlaySE(0);
    }

    void PushHelp()
    {
        // Opens the in-app web view only when it is not already showing.
        if (m_step == ePageStep.eWait && m_step == ePageStep.eWait && m_webViewRoot.activeSelf == false)
        {
            m_webViewRoot.SetActive(true);
            m_webViewRoot.GetComponent<Webview>().m_Url = DataBase.GetUrl(eTEXT_INFO.eSETTING_HELP);

			SoundManager.Instance.PlaySE(0);
        }
    }

	void PushKiyaku()
	{
		// External links open with Application.OpenURL and only while the page is idle in eWait.
		if (m_step == ePageStep.eWait)
		{
			SoundManager.Instance.PlaySE(0);
			Application.OpenURL(DataBase.GetUrl(eTEXT_INFO.eOTHER_MENU_TERM_OF_USE));
		}
	}

    void PushPrivacy()
    {
        if (m_step == ePageStep.eWait)
        {
			SoundManager.Instance.PlaySE(0);
			Application.OpenURL(DataBase.GetUrl(eTEXT_INFO.eOTHER_MENU_PRIVACY));
		}
    }
    void PushSettlement()
    {
        if (m_step == ePageStep.eWait)
        {
			SoundManager.Instance.PlaySE(0);
			Application.OpenURL(DataBase.GetUrl(eTEXT_INFO.eOTHER_MENU_SETTLEMENT));
		}
    }

	void PushFAQ()
	{
		if (m_step == ePageStep.eWait)
		{
			SoundManager.Instance.PlaySE(0);
			Application.OpenURL(DataBase.GetUrl(eTEXT_INFO.eOTHER_MENU_FAQ));
		}
	}

    void PushDeal()
    {
        if (m_step == ePageStep.eWait)
        {
			SoundManager.Instance.PlaySE(0);
			Application.OpenURL(DataBase.GetUrl(eTEXT_INFO.eOTHER_MENU_DEAL));
		}
    }

	void PushUneiPolicy()
	{
		if (m_step == ePageStep.eWait)
		{
			SoundManager.Instance.PlaySE(0);
			Application.OpenURL(DataBase.GetUrl(eTEXT_INFO.eOTHER_MENU_MANAGEMENTPOLICY));
		}
	}
	
    void PushHintSite()
    {
        if (m_step == ePageStep.eWait)
        {
			SoundManager.Instance.PlaySE(0);
			Application.OpenURL(DataBase.GetUrl(eTEXT_INFO.eOTHER_MENU_KORYAKU));
        }
    }

    void PressInviteCode()
    {
		if (GameStateManager.g_bInviteCodeOff == false)
        {
        	ChangeScene("InviteCode");
			SoundManager.Instance.PlaySE(0);
        }
    }
    
	void PushBadge()
	{
		ChangeScene("badgelist");
		SoundManager.Instance.PlaySE(0);
	}

	void PressTakeOverCodeCheck()
    {
        // Stored before the scene change, so it is set even if ChangeScene ignores the request.
        GameStateManager.g_takeOverCheckNextName = "other_menu";        
        ChangeScene("takeover_code_check");
		SoundManager.Instance.PlaySE(0);
    }

    void PressReturn()
    {
		//グループ切り替え
		if(m_step == ePageStep.eWAIT_GROUP_CHANGE)
		{
			//グループ変更画面を戻す
			m_groupChangeManager.GetComponent<GroupChangeManager>().SendMessage("PressReturnButton");
		}
		else
		{
	        // The return sound uses effect 2 instead of the 0 used by the other buttons.
	        ChangeScene("HomeMenu");
			SoundManager.Instance.PlaySE(2);
		}
    }

	public void OpenCommunity()
	{
		if (m_step == ePageStep.eWait && m_step == ePageStep.eWait && m_webViewRoot.activeSelf == false)
		{
			m_webViewRoot.SetActive(true);
			m_webViewRoot.GetComponent<Webview>().m_Url = GameStateManager.g_communityUrl;

			SoundManager.Instance.PlaySE(0);
		}
	}
    /// <summary>
    /// シーン変更
    /// </summary>
    public override void ChangeScene(string sceneName)
    {
        // Accepts requests in eInit too, so a button pressed during the in-animation still leaves
        // the page; once in eOUT_ANIMATION_WAIT or a group change step, later calls are ignored.
        if (m_step == ePageStep.eWait || m_step == ePageStep.eInit)
        {
            m_nextSceneName = sceneName;
            //各アニメーションOut
            foreach (GameObject item in m_outAnimObjects)
            {
                item.GetComponent<AnimationController>().PlayOutAnimation();
            }
            m_step = ePageStep.eOUT_ANIMATION_WAIT;
        }
    }

	//グループチェンジ押下
	public void OnGroupChangeButton()
	{
		if(m_step == ePageStep.eWait)
		{
			SoundManager.Instance.PlaySE(0);

			//グループ選択画面のボタンを消す
			m_commonObj.SendMessage("GroupChangeOpenButton");

			// The step switches before the manager is activated, so Update hides the group button
			// and polls the manager's step from the next frame.
			m_step = ePageStep.eWAIT_GROUP_CHANGE;
			m_groupChangeManager.SetActive(true);
			m_groupChangeManager.GetComponent<GroupChangeManager>().Init();
		}
	}

	//グループ変更完了
	public void GroupChangeEnd()
	{
		m_otherMenu.SetActive(true);

		//グループ画面を戻す場合は変化が無くても初期化しておく
		if(m_step == ePageStep.eWAIT_GROUP_CHANGE_ACCESS)
		{
			// After an actual request the page goes back to eInit so the member image and
			// animations are reloaded; otherwise it goes straight to eWait.
			m_step = ePageStep.eInit;
		}
		else
		{
			m_step = ePageStep.eWait;
		}
	}



	public GameObject	CreateMenuPlate(int n, string func, string label)
	{
		GameObject menu = Instantiate(m_menuPlatePrefab) as GameObject;
		
		float size = m_Grid.GetComponent<UIGrid>().cellHeight;
		
		// The first m_animObj.Length plates are parented to those animated objects at y 0. Later
		// plates go under m_Grid at y = -(cellHeight * n), so with cellHeight 100 and n 5 the
		// plate sits at y -500, its spacing counted from index 0 rather than from the end of
		// m_animObj.
		if(n < m_animObj.Length)
		{
			menu.GetComponent<MenuPlate>().SetParam(0.0f, m_animObj[n].transform, gameObject, func, label);
		}
		else
		{
			menu.GetComponent<MenuPlate>().SetParam(-(size * n), m_Grid.transform, gameObject, func, label);
		}
		
		return menu;
	}
		
}
