using UnityEngine;

public class InitialInputManager : MonoBehaviour {
	
	enum InputStep
	{
		enWait_Init,	//初期化待ち
		enWait_Input,	//文字受付
		enWait_Pearent,	//親の確認
		enWait_YesNo,	//確認待ち
		enWait_UserCreate,	//ユーザ登録
		enWait_WelcomeMessage,	//よろしく
		enWait_NotEnoughPopUp,	//入力ウインドウ
		enWait_LoginWait,	//ログイン待機中
		enWait_TutorialSet,	//チュートリアルステップ通信中
		enWait_UnitSet,		//ユニットセット
	}

	InputStep	m_step;	//処理
	bool	m_pushDecide;

	public GameObject	m_TextInput;
	public GameObject	m_InputLabel;
	public GameObject	m_douiPolicyBox;
	public GameObject	m_TwentyBox;
	public GameObject[]	m_offButtons;
	public GameObject	m_UIMain;
	public GameObject	m_webViewRoot;


	private void SetEnableInput(bool enable)
	{
		m_TextInput.GetComponent<UIInput>().enabled = enable;
		m_douiPolicyBox.GetComponent<UIToggle>().enabled = enable;
		m_TwentyBox.GetComponent<UIToggle>().enabled = enable;
		for (int i = 0; i < m_offButtons.Length; ++i)
		{
			m_offButtons[i].GetComponent<UIButton>().isEnabled = enable;
		}
	}
	
	
	#region 入力欄
	
	private void InitInput()
	{
		m_pushDecide = false;
	}
	
	#endregion

	private void Start() {
		//招待コード枠は表示OFF
		if(GameStateManager.g_bInviteCodeOff)
		{
		}

		m_InputLabel.GetComponent<UILabel>().text = SystemGlobalText.Instance.GetText((int)eTEXT.eSYSTEM,40);

		//BGM再生
		if (!SoundManager.Instance.IsPlayingBGM())
		{
			SoundManager.Instance.PlayBGM( EnBgm.Tutorial );
		}
	}
	
	// Update is called once per frame
	private void Update () {
		switch(m_step){
		case InputStep.enWait_Init:
			m_step = InputStep.enWait_Input;
			m_UIMain.SetActive(true);
			break;

		case InputStep.enWait_Input:
			if (m_pushDecide == false)
			{
				break;
			}
			SetEnableInput(false);
			if (m_TextInput.GetComponent<UIInput>().value.Length == 0)
			{ // 文字数０
				PopUpManager.Instance.Create(0);

				PopUpManager.Instance.ChangeLabel(SystemGlobalText.Instance.GetText( (int)eTEXT.eMESSAGE,16 ));
				
				PopUpManager.Instance.ChangeButtonType(2);
				m_step = InputStep.enWait_NotEnoughPopUp;
			}
			else
			if (m_douiPolicyBox.GetComponent<UIToggle>().value == false)
			{ //ポリシー未チェック
				PopUpManager.Instance.Create(0);

				PopUpManager.Instance.ChangeLabel(SystemGlobalText.Instance.GetText( (int)eTEXT.eMESSAGE,17 ));
				
				PopUpManager.Instance.ChangeButtonType(2);
				m_step = InputStep.enWait_NotEnoughPopUp;			
			}
			else
			if (m_TwentyBox.GetComponent<UIToggle>().value == false)
			{
				PopUpManager.Instance.Create(0);

				PopUpManager.Instance.ChangeLabel(string.Format(SystemGlobalText.Instance.GetText((int)eTEXT.eMESSAGE,9), m_TextInput.GetComponent<UIInput>().value));
				
				m_step = InputStep.enWait_Pearent;
			}
			else
			{
				PopUpManager.Instance.Create(0);

				PopUpManager.Instance.ChangeLabel(m_TextInput.GetComponent<UIInput>().value + SystemGlobalText.Instance.GetText( (int)eTEXT.eMESSAGE,174 ));
				m_step = InputStep.enWait_YesNo;
			}
			break;

		case InputStep.enWait_Pearent:
			if( PopUpManager.Instance.IsPopUpData() == 1)
			{ //はい
				PopUpManager.Instance.Create(0);
				
				PopUpManager.Instance.ChangeLabel(m_TextInput.GetComponent<UIInput>().value + SystemGlobalText.Instance.GetText( (int)eTEXT.eMESSAGE,174 ));
				m_step = InputStep.enWait_YesNo;
			}else
			if( PopUpManager.Instance.IsPopUpData() == 0)
			{ //もどる
				m_step = InputStep.enWait_NotEnoughPopUp;

				PopUpManager.Instance.Create(0);
				
				PopUpManager.Instance.ChangeLabel(SystemGlobalText.Instance.GetText( (int)eTEXT.eMESSAGE,6 ));
				
				PopUpManager.Instance.ChangeButtonType(2);
			}
			break;

		case InputStep.enWait_YesNo:
			if( PopUpManager.Instance.IsPopUpData() == 1)
			{ //はい
				//通信してユーザ登録
				InitialInput_NW_Manager.GetInst().SetNameAPI(m_TextInput.GetComponent<UIInput>().value,(m_TwentyBox.GetComponent<UIToggle>().value == true)?1:0);
				m_step = InputStep.enWait_UserCreate;
			}else
			if( PopUpManager.Instance.IsPopUpData() == 0)
			{ //もどる
				m_step = InputStep.enWait_Input;
				InitInput();
				SetEnableInput(true);
			}
			break;

		case InputStep.enWait_UserCreate:
			if( InitialInput_NW_Manager.GetInst().IsAccessEnd() )
			{
				if( InitialInput_NW_Manager.GetInst().IsNameError() ) 
				{//使用不可文字
						m_step = InputStep.enWait_NotEnoughPopUp;
						PopUpManager.Instance.Create(0);
						PopUpManager.Instance.ChangeLabel(SystemGlobalText.Instance.GetText( (int)eTEXT.eMESSAGE,18 ));
						PopUpManager.Instance.ChangeButtonType(2);
				}else
				{
					GameStateManager.g_userName = m_TextInput.GetComponent<UIInput>().value;
					
					//1：ここまできたら次のページは「よろしく」のページです。
					GameStateManager.g_tutorial = 0;
					//2:TutorialをNameConfirmに変更
					//2015/3/27 変更：1を飛ばす現象が起こるので
					TutorialManager.Instance.StartTutorial( eTUTORIAL_STEP.NAME_CONFIRM );
					m_step = InputStep.enWait_WelcomeMessage;
				}
			}
			break;
					
		case InputStep.enWait_WelcomeMessage:
			if( PopUpManager.Instance.IsPopUpData() != -1)
			{
				Title_NW_Manager.GetInst().RequestLogin();
				m_step = InputStep.enWait_LoginWait;
			}
			break;
		case InputStep.enWait_NotEnoughPopUp:
			if( PopUpManager.Instance.IsPopUpData() != -1)
			{
				m_step = InputStep.enWait_Input;
				InitInput();
				SetEnableInput(true);
			}
			break;

		case InputStep.enWait_LoginWait:
			if ( Title_NW_Manager.GetInst().IsAccessEnd() ) {
				//スキップ時はチュートリアルステップ送信をしない
				if(GameStateManager.g_isSkipTutorial) 
				{
					
					GameStateManager.g_unitName[0] = SystemGlobalText.Instance.GetText((int)eTEXT.eSYSTEM,70);
					for(int i = 0; i < 5; ++i) {
						GameStateManager.g_UnitData[0,i].originalId = i + 1;
					}
					UnitChange_NW_Manager.GetInst().RequestUpdateCharaList(0);
					m_step = InputStep.enWait_UnitSet;
					break;
				}

				TutorialData tutorialData = new TutorialData();
				tutorialData.simpliyStep = ETutorialSimpliyStep.eEndNickname;
				tutorialData.type = ETutorialType.eSkip;
				Title_NW_Manager.GetInst().SetTutorialStepAPI(tutorialData);
				
				m_step = InputStep.enWait_TutorialSet;
			}
			break;

		case InputStep.enWait_TutorialSet:
			if( Title_NW_Manager.GetInst().IsAccessEnd() ) {
				GameStateManager.g_tutorial = (int)eTUTORIAL_STEP.GACHA;//定型アセット表示に変更
				GameStateManager.g_firstDLNextName = "HomeMenu";
				GameStateManager.g_firstDLTutorialMode = 2;
				GameStateManager.g_firstDownloadBit = 1;
				GameStateManager.g_firstDownloadGroupBit = DataBase.GetGroupDownloadBit();
				
				GameStateManager.LoadLevel("FirstDownload",false);
			}
			break;

		case InputStep.enWait_UnitSet:
			if( UnitChange_NW_Manager.GetInst().IsAccessEnd() ){
				TutorialData tutorialData = new TutorialData();
				tutorialData.simpliyStep = ETutorialSimpliyStep.eEndNickname;
				tutorialData.type = ETutorialType.eSkip;
				Title_NW_Manager.GetInst().SetTutorialStepAPI(tutorialData);
				
				m_step = InputStep.enWait_TutorialSet;
			}
			break;

		default:
			break;
		}
		
	}
	
	private void OpenPolicy() //プラットフォームごとに動作をかえる
	{
		m_webViewRoot.SetActive(true);
#if UNITY_IOS
		m_webViewRoot.GetComponent<Webview>().m_Url = DataBase.GetUrl(eTEXT_INFO.eSHOP_TERM_OF_USE_URL);
#else
		m_webViewRoot.GetComponent<Webview>().m_Url = DataBase.GetUrl( eTEXT_INFO.eKIYAKU );
#endif
	}

	private void PressDecide()
	{
		m_pushDecide = true;
	}
	
}
