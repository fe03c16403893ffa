/*
 * Drives the invite-code entry screen as a per-frame state machine. Start fills the labels from
 * the global text table and shows the player's own code. PressDecide raises a flag that Update
 * picks up: it checks the field, sends the code through Invite_Code_NW_Manager and then polls for
 * the result. Each outcome ends in a popup, and acknowledging it returns the screen to input.
 * Input and buttons stay disabled from the decide press until that popup is answered. ChangeScene
 * starts the exit animation only while the screen is idle in input, and Update loads the next
 * scene once every out-animation object reports its animation finished.
 */
using UnityEngine;

public class InviteCodeManager : BaseManager {	
	 
	
	/// <summary>
	/// Update runs one case per frame; m_step starts at enWait_Input because that is the first
	/// member and Start never assigns the field.
	/// </summary>
	enum InputStep
	{
		enWait_Input,				//入力
		enWait_CheckCode,	//入力確認
		enWait_Messag,		//結果ﾒｯｾｰｼﾞ

		eOUT_ANIMATION_WAIT,		//アニメーション終了待ち
	}
	
	private InputStep	m_step;

	private bool		m_pushDecide;		//決定ボタンを押したフラグ
	public GameObject	m_TextInput;		//入力の文字列がないかどうか判断するために使用

	
	public GameObject	m_copyButtonObj = null;					// コピーボタン（OSバージョン3未満のみ表示）

	/// <summary>
	/// Buttons that are disabled together with the text field while a code is being checked or a
	/// message is shown.
	/// </summary>
	public GameObject[]	m_offButtons;
	public GameObject[]	m_ActiveOffObj;			// 表示後に非アクティブにしたいオブジェクト
	public GameObject	m_titleLabel;			// タイトル
	public GameObject	m_infoLabel;
	public GameObject	m_inviteCodeTitleLabel;
	public GameObject	m_inviteCodeViewLabel;

	public GameObject		m_commonObj;
	public GameObject[]		m_outAnimObjects;
	public string			m_nextSceneName;

	/// <summary>
	/// Switches the text field and every button in m_offButtons together, so no second decide or
	/// return can be pressed while a request or popup is pending.
	/// </summary>
	void SetEnableInput( bool enable )
	{
		// 入力エリアの有効無効設定
		m_TextInput.GetComponent<UIInput>().enabled = enable;

		int i;
		for( i = 0; i < m_offButtons.Length; i++ ){
			// ボタンの有効無効設定
			m_offButtons[i].GetComponent<UIButton>().isEnabled = enable;
		}
	}
	
	/// <summary>
	/// Clears the decide flag; without this the enWait_Input case would resend the code on the
	/// frame after a popup is closed.
	/// </summary>
	void InitInput()
	{
		m_pushDecide = false;
	}
	
	public AnimationController m_anim;


	void Start () {

		// 出現時に非アクティブにするアイテム
		for( int i=0; i<m_ActiveOffObj.Length; i++ ){
			m_ActiveOffObj[i].SetActive( false );
		}

		// GetVersion takes the major number from the system version string, e.g. "4.2.1" gives 4,
		// so the copy button stays visible only below 3.
		int nVersion = GetVersion();
		if( nVersion >= 3 )
		{
			m_copyButtonObj.SetActive( false );
		}

		GameStateManager.SetPageTitle( SystemGlobalText.Instance.GetText(0, 159) );//招待コードの登録
		GameStateManager.SetBottomMessage( SystemGlobalText.Instance.GetText(0, 237) );//招待コードの入力を行って下さい
		
		//Commonスクリプトにこのスクリプトが貼られているオブジェクトをセットする
		m_commonObj.GetComponent<Common>().SetManagerObject(gameObject);

		m_titleLabel.GetComponent<UILabel>().text = SystemGlobalText.Instance.GetText(0, 240);//あなたの招待コードを登録してプレゼントをもらいましょう
		m_infoLabel.GetComponent<UILabel>().text = SystemGlobalText.Instance.GetText(0, 241);//お連れの方がまだ招待コードを入力しておりません。登録を済ましていない方は招待コードをお伝えして登録してもらいましょう。
		m_inviteCodeTitleLabel.GetComponent<UILabel>().text = SystemGlobalText.Instance.GetText(0, 245);//あなたの招待コード
		// Shows the player's own code from GameStateManager; PressCopy copies this same value.
		m_inviteCodeViewLabel.GetComponent<UILabel>().text = GameStateManager.g_inviteCode;

		m_anim.PlayInAnimation();

	}


	void Update () {

		switch( m_step ){
		//------------------------------------------------------------------------------
	
		case InputStep.enWait_Input:		//入力待ち

			// The flag stays true until InitInput runs after the popup, but this branch acts once
			// per press because the step changes in the same frame.
			if( m_pushDecide == true ){
				
				//決定を押した後の処理
				SetEnableInput( false );
				
				// An empty field never reaches the server; it goes straight to the message step
				// with a prompt.
				if( m_TextInput.GetComponent<UIInput>().value.Length == 0 ){
					
					PopUpManager.Instance.Create( 0, -1, false );
					PopUpManager.Instance.ChangeLabel( SystemGlobalText.Instance.GetText(0, 242) );//招待コードを入力しよう！
					PopUpManager.Instance.ChangeButtonType( 2 );
					m_step = InputStep.enWait_Messag;
				}else{
					
					//招待コードを送信してチェックする

					Invite_Code_NW_Manager.GetInst().CodeInputAPI( m_TextInput.GetComponent<UIInput>().value );

					m_step = InputStep.enWait_CheckCode;
				}
				
			}
			break;

		case InputStep.enWait_CheckCode:	//招待コード通信終了待ち

			// Polled every frame; nothing happens until the network manager reports that the
			// access has finished.
			if( Invite_Code_NW_Manager.GetInst().IsAccessEnd() ){
				
				// eOK and eAlreadyInput each get their own text; any other result value falls to
				// the unusable-code message.
				if( Invite_Code_NW_Manager.GetInst().GetResult() == ECheckInviteCode.eOK ){
					//招待コードが利用可能の場合
					m_step = InputStep.enWait_Messag;

					//登録完了メッセージ出す
					PopUpManager.Instance.Create( 0, -1, false );
					PopUpManager.Instance.ChangeLabel( SystemGlobalText.Instance.GetText(0, 244) );//招待コードを受け付けました！
					PopUpManager.Instance.ChangeButtonType( 2 );
				}
				else if ( Invite_Code_NW_Manager.GetInst().GetResult() == ECheckInviteCode.eAlreadyInput ){
					//既に入力済みだった（ｴﾗｰﾒｯｾｰｼﾞを表示して次へ）
					m_step = InputStep.enWait_Messag;

					PopUpManager.Instance.Create( 0, -1, false );
					PopUpManager.Instance.ChangeLabel( SystemGlobalText.Instance.GetText(0, 482) );
					PopUpManager.Instance.ChangeButtonType( 2 );
				}
				else{
					//招待コード利用できなかった（ｴﾗｰﾒｯｾｰｼﾞを表示して次へ）
					m_step = InputStep.enWait_Messag;

					//受け取った招待コードは使用できませんでした。
					PopUpManager.Instance.Create( 0, -1, false );
					PopUpManager.Instance.ChangeLabel( SystemGlobalText.Instance.GetText(0, 243) );
					PopUpManager.Instance.ChangeButtonType( 2 );
				}
			}
			
			break;

		//------------------------------------------------------------------------------
		case InputStep.enWait_Messag:
			
			// The code treats -1 as no answer yet; any other popup value counts as the OK press
			// and reopens input.
			if( PopUpManager.Instance.IsPopUpData() != -1 ){
				
				//OKを押した後の処理
				m_step = InputStep.enWait_Input;

				InitInput();
				SetEnableInput( true );
			}
			
			break;
			
			
		//------------------------------------------------------------------------------
		case InputStep.eOUT_ANIMATION_WAIT:
			
			// Starts true and is cleared by the first object still animating, e.g. with three
			// objects and the second unfinished, the scene waits another frame.
			bool bAnimFlg = true;
			
			foreach( GameObject inst in m_outAnimObjects ){
				if( inst.GetComponent<AnimationController>().IsAnimationEnd() == false ){
					bAnimFlg = false;
					break;
				}
			}
			
			if( bAnimFlg == true ){
				GameStateManager.LoadLevel( m_nextSceneName, false );
			}
			
			break;
		//------------------------------------------------------------------------------
		}
	}
	
	
	public override void ChangeScene( string sceneName ){
		// Scene changes requested while a code is being checked or a popup is open are ignored, so
		// the exit animation cannot start in the middle of a request.
		if( m_step == InputStep.enWait_Input ){
			//終了アニメーションへ変更
			m_nextSceneName = sceneName;
			
			
			foreach( GameObject inst in m_outAnimObjects ){
				inst.GetComponent<AnimationController>().PlayOutAnimation();
			}
			
			//ステップ更新
			m_step = InputStep.eOUT_ANIMATION_WAIT;
		}
	}
	

	/// <summary>
	/// Only raises the flag and plays the sound; the check and the send happen in the next Update.
	/// </summary>
	void PressDecide(){
		m_pushDecide = true;

		SoundManager.Instance.PlaySE( EnSE.Decide );
	}
	
	/// <summary>
	/// Goes through ChangeScene, so outside enWait_Input only the cancel sound plays and the screen
	/// stays.
	/// </summary>
	void PressReturn(){

		ChangeScene( "other_menu" );

		SoundManager.Instance.PlaySE( EnSE.Cancel );
	}

	/// <summary>
	/// Copies through the Android helper, which does nothing on other platforms, and shows the
	/// confirmation popup either way.
	/// </summary>
	void PressCopy(){
		// コードをクリップボードにペーストする
		AndroidClipboardHelper.SetClipBoard( GameStateManager.g_inviteCode );

		PopUpManager.Instance.Create( 0, -1, false );
		
		PopUpManager.Instance.ChangeLabel( "コピーしました" );
		PopUpManager.Instance.ChangeButtonType( 2 );

	}



	public static int GetVersion(){
		// Splits on dots and parses the first part; int.Parse throws a FormatException if that
		// part is not a plain number.
		string[] versionStrings = iPhoneSettings.systemVersion.Split(new char[]{'.'}); 			
		int majorVersion = int.Parse(versionStrings[0]);
		return majorVersion;
	}
}
