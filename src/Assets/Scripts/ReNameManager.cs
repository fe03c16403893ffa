/*
 * Runs the rename screen as a per-frame state machine. Decide disables input; an empty name gets a
 * prompt, and otherwise a yes/no popup shows the name before InitialInput_NW_Manager.SetNameAPI
 * sends it with -1 as the adult value. Update polls the shared network manager, and on success it
 * copies the typed name into GameStateManager.g_userName. Either outcome ends in a popup whose
 * acknowledgement restores input. ChangeScene acts only from the idle input step: it plays every
 * out-animation, and the next scene loads once all of them report finished.
 */
using UnityEngine;

public class ReNameManager : BaseManager {


	/// <summary>
	/// m_step starts at enWait_Input, the first member, because Start never sets it.
	/// </summary>
	enum InputStep
	{
		enWait_Input,				//入力
		enWait_YesNo,				//入力確認
		enWait_UserCreate,			//名前変更通信終了待ち
		enWait_NotEnoughPopUp,		//メッセージ確認待ち

		eOUT_ANIMATION_WAIT,		//アニメーション終了待ち
	}
	
	private InputStep	m_step;

	private bool		m_pushDecide;		//決定ボタンを押したフラグ
	public GameObject	m_TextInput;		//入力の文字列がないかどうか判断するために使用

	public GameObject	m_InputLabel;		//冒険者名の表記ラベル
	public GameObject[]	m_offButtons;
	public GameObject		m_commonObj;
	public GameObject[]		m_outAnimObjects;
	public string			m_nextSceneName;

	public GameObject		m_SerialAnim;	// 入力画面の出現アニメ
	public GameObject[]		m_ActiveOff;	// 出現後に非アクティブにしたいオブジェクト

	/// <summary>
	/// Field and buttons are switched together so that nothing can be pressed while a popup or
	/// request is pending.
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
	/// Clearing the flag stops enWait_Input from resending on the frame after input is restored.
	/// </summary>
	void InitInput()
	{
		m_pushDecide = false;
	}
	
	void Start () {

		// 出現時に非アクティブにするアイテム
		for( int i=0; i<m_ActiveOff.Length; i++ ){
			m_ActiveOff[i].SetActive( false );
		}

		//入力欄の説明ラベルを設定
		m_InputLabel.GetComponent<UILabel>().text = SystemGlobalText.Instance.GetText(0, 40);

		//Commonスクリプトにこのスクリプトが貼られているオブジェクトをセットする
		m_commonObj.GetComponent<Common>().SetManagerObject(gameObject);

		// 名前を入力するアニメーションへ
		m_SerialAnim.GetComponent<AnimationController>().PlayInAnimation();

	}

	void Update () {

		switch( m_step ){
		//------------------------------------------------------------------------------
	
		case InputStep.enWait_Input:		//入力待ち

			if( m_pushDecide == true ){
				
				//決定を押した後の処理
				SetEnableInput( false );
				
				// Empty names are stopped here with a prompt and never sent.
				if( m_TextInput.GetComponent<UIInput>().value.Length == 0 ){
					
					PopUpManager.Instance.Create( 0, -1, false );
					PopUpManager.Instance.ChangeLabel( SystemGlobalText.Instance.GetText(3, 16) );
					PopUpManager.Instance.ChangeButtonType( 2 );
					m_step = InputStep.enWait_NotEnoughPopUp;
				}else{
					
					//Yes　or Noのポップアップ
					PopUpManager.Instance.Create( 0, -1, false );
					// The question text is appended directly after the name, with no space in
					// between.
					PopUpManager.Instance.ChangeLabel( m_TextInput.GetComponent<UIInput>().value + SystemGlobalText.Instance.GetText(3, 174) );// に変更しますがよろしいですか？
					m_step = InputStep.enWait_YesNo;
				}
				
			}
			break;

	//------------------------------------------------------------------------------
		case InputStep.enWait_YesNo:		//入力確認
			
			// 1 sends the name with -1 as the adult value and 0 returns to editing; any other
			// value, such as -1, keeps waiting.
			if( PopUpManager.Instance.IsPopUpData() == 1 ){
				//黄色いほうのボタンを押した場合
				
				// 名前変更NW開始
				InitialInput_NW_Manager.GetInst().SetNameAPI( m_TextInput.GetComponent<UIInput>().value, -1 );

				
				m_step = InputStep.enWait_UserCreate;
				
			}else if( PopUpManager.Instance.IsPopUpData() == 0 ){
				//赤いほうのボタンを押した場合
				m_step = InputStep.enWait_Input;
				InitInput();
				SetEnableInput( true );
			}
			
			break;
	//------------------------------------------------------------------------------
		case InputStep.enWait_UserCreate:	//名前変更通信終了待ち

			// The error flag is read only after the shared access reports that it has ended.
			if( InitialInput_NW_Manager.GetInst().IsAccessEnd() ){
				
				// IsNameError forwards the flag from the last parsed user_set_name reply. On
				// success the typed name is stored globally, and since input has been disabled
				// since decide, it is the name that was sent.
				if( InitialInput_NW_Manager.GetInst().IsNameError() ){
					//冒険名が利用不可の場合
					m_step = InputStep.enWait_NotEnoughPopUp;
					
					PopUpManager.Instance.Create( 0, -1, false );
					PopUpManager.Instance.ChangeLabel( SystemGlobalText.Instance.GetText(3, 18) );
					PopUpManager.Instance.ChangeButtonType( 2 );
					
					
				}else{

					// 名前を反映させる
					GameStateManager.g_userName = m_TextInput.GetComponent<UIInput>().value;

					//名前変更完了
					m_step = InputStep.enWait_NotEnoughPopUp;
					
					PopUpManager.Instance.Create( 0, -1, false );
					PopUpManager.Instance.ChangeLabel( SystemGlobalText.Instance.GetText(0, 317) );
					PopUpManager.Instance.ChangeButtonType( 2 );
				}
			}
			
			break;

		//------------------------------------------------------------------------------
		case InputStep.enWait_NotEnoughPopUp:
			
			// Any value other than -1 counts as the OK press and reopens input.
			if( PopUpManager.Instance.IsPopUpData() != -1 ){
				
				//OKを押した後の処理
				m_step = InputStep.enWait_Input;
				
				InitInput();
				SetEnableInput( true );
			}
			
			break;
			
			
		//------------------------------------------------------------------------------
		case InputStep.eOUT_ANIMATION_WAIT:
			
			// Starts true and is cleared by the first object whose out-animation is still running,
			// so the next scene loads only when every object has finished.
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
		// Requests made while a popup or request is pending are ignored, so a rename in progress
		// cannot be interrupted by leaving.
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
	/// Only raises the flag; Update validates and confirms the name on the next frame.
	/// </summary>
	void PressDecide(){
		m_pushDecide = true;
	}
	
	void PressReturn(){
		
		// The cancel sound plays even when ChangeScene ignores the request.
		SoundManager.Instance.PlaySE(EnSE.Cancel);
		ChangeScene( "MyPage" );
	}
}
