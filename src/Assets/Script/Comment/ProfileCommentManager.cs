/*
 * Runs a comment entry window in one of two modes, profile comment (0) or avatar comment (1),
 * taken from GameStateManager.g_profCommentMode. Every per-mode array is indexed by m_commentType.
 * Update drives a step machine: a decide press is validated, confirmed through a PopUpManager
 * popup, and sent through MyPage_NW_Manager. The result is then shown in a popup. Closing that
 * popup returns to input and either hides the window, when it is embedded in a page through
 * m_mypage, or leaves for MyPage after a post. Scene changes play the mode's out animation and
 * load the level only when it ends.
 */
using UnityEngine;

/// <summary>
/// ProfileCommentManager
/// コメント系Window管理
/// </summary>
public class ProfileCommentManager : BaseManager
{
	/// <summary>
	/// States of the Update machine; eOUT_ANIMATION_WAIT is only left by loading a new scene.
	/// </summary>
	private enum InputStep
	{
		enWait_Input,
		enWait_YesNo,
		enWait_UserCreate,
		enWait_NotEnoughPopUp,
		enWait_PostedPopUp,
		eOUT_ANIMATION_WAIT,
	}

	private InputStep m_step;
    /// <summary>
    /// Set by PressDecide only while waiting for input, then consumed by the next Update of
    /// enWait_Input.
    /// </summary>
    private	bool m_pushDecide;

	public	GameObject[]	m_TextInput;
	public	GameObject[]	m_InputLabel;	
	public	GameObject[]	m_offButtons;

	public	GameObject	m_commonObj;

	public	GameObject[]	m_outAnimObjects;

	public string 			m_nextSceneName;

	public	GameObject[]	m_SerialAnim;

	public	GameObject[]	m_ActiveOff;

	//モード	0:プロフィールコメント	1:アバターコメント
	public	int				m_commentType;

	public	GameObject[]	m_commentWindowObj;

	/// <summary>
	/// When assigned, the window lives inside a page: closing hides this object instead of changing
	/// scene, and a successful post flags ProfileWindowVer2 to reload.
	/// </summary>
	public GameObject	m_mypage;


    /// <summary>
    /// Target id for avatar comments and for the follow-up comment fetch; 0 means fall back to
    /// GameStateManager.g_profAolID.
    /// </summary>
    public int m_aolid;

    /// <summary>
    /// Locks the current mode's text field and every button in m_offButtons while a popup or
    /// request is pending, so no second decide or edit can slip in.
    /// </summary>
    private void SetEnableInput( bool enable )
    {
        m_TextInput[m_commentType].GetComponent<UIInput>().enabled = enable;

		for ( int i = 0; i < m_offButtons.Length; i++ ) {
			m_offButtons[i].GetComponent<UIButton>().isEnabled = enable;
		}
		
    }

    /// <summary>
    /// Only clears the decide flag; the typed text is kept.
    /// </summary>
    private void InitInput()
    {
        m_pushDecide = false;
    }

	//戻るボタン押したとき
	public	void	Restart()
	{
		// Re-reads the mode and shows only the matching window. Only the avatar comment field
		// (index 1) is cleared, whatever the mode.
		m_commentType = GameStateManager.g_profCommentMode;
		for ( int i = 0; i < m_commentWindowObj.Length; i++ ) {
			if ( i == m_commentType ) {
				m_commentWindowObj[i].SetActive( true );
			} else {
				m_commentWindowObj[i].SetActive( false );
			}
		}
		m_TextInput[1].GetComponent<UIInput>().value = "";
	}

	void	Awake()
	{
		// Runs the mode selection before Start, because Start indexes the per-mode arrays with
		// m_commentType.
		m_commentType = GameStateManager.g_profCommentMode;
		for ( int i = 0; i < m_commentWindowObj.Length; i++ ) {
			if ( i == m_commentType ) {
				m_commentWindowObj[i].SetActive( true );
			} else {
				m_commentWindowObj[i].SetActive( false );
			}
		}
	}

    void Start()
    {
		for ( int i = 0; i < m_ActiveOff.Length; i++ ) {
			m_ActiveOff[i].SetActive( false );
		}
        // Sets the current mode's input label to system text 0/525.
        m_InputLabel[m_commentType].GetComponent<UILabel>().text = SystemGlobalText.Instance.GetText(0, 525);

		m_commonObj.GetComponent<Common>().SetManagerObject( gameObject );

		m_SerialAnim[m_commentType].GetComponent<AnimationController>().PlayInAnimation();

    }

    void Update()
    {
        switch (m_step)
        {
            case InputStep.enWait_Input:
                if (m_pushDecide)
                {
                    SetEnableInput(false);
                    // An empty field skips the confirmation and shows message 0/528 with button
                    // type 2. Any answer to that popup then only returns to input.
                    if (m_TextInput[m_commentType].GetComponent<UIInput>().value.Length == 0)
                    {
                        PopUpManager.Instance.Create(0, -1, false);
                        PopUpManager.Instance.ChangeLabel(SystemGlobalText.Instance.GetText(0, 528));
                        PopUpManager.Instance.ChangeButtonType(2);
                        m_step = InputStep.enWait_NotEnoughPopUp;
                    }
                    else
                    {
                        PopUpManager.Instance.Create(0, -1, false);
                        // The confirmation shows the typed text followed by message 0/523. The
                        // popup is left at its default button type, and its answer is read in
                        // enWait_YesNo.
                        PopUpManager.Instance.ChangeLabel(m_TextInput[m_commentType].GetComponent<UIInput>().value + " " + SystemGlobalText.Instance.GetText(0, 523));
                        m_step = InputStep.enWait_YesNo;
                    }
                }
                break;

            case InputStep.enWait_YesNo:

				// Answer 1 sends the comment and 0 returns to editing. Any other value, such as -1
				// while unanswered, keeps waiting.
				if ( PopUpManager.Instance.IsPopUpData() == 1 ) {
					switch ( m_commentType ) {
					case 0:
						MyPage_NW_Manager.GetInst().SetProfCommentAPI( m_TextInput[m_commentType].GetComponent<UIInput>().value );
						break;
					case 1:
						if ( m_aolid == 0 ) {
							m_aolid = GameStateManager.g_profAolID;
						}
						MyPage_NW_Manager.GetInst().SendCommentAPI( m_aolid, m_TextInput[m_commentType].GetComponent<UIInput>().value );
						break;
					}
					m_step	=	InputStep.enWait_UserCreate;
				} else if ( PopUpManager.Instance.IsPopUpData() == 0 ) {
					m_step = InputStep.enWait_Input;
					InitInput();
					SetEnableInput(true);
				}
                break;
			case InputStep.enWait_UserCreate:
				if ( MyPage_NW_Manager.GetInst().IsAccessEnd() ) {

					// Starts as true, so a mode other than 0 or 1 is treated as a failed post.
					bool isErr = true;
					switch ( m_commentType ) {
					case 0:
						isErr = MyPage_NW_Manager.GetInst().IsProfCommentError();
						break;
					case 1:
						isErr = MyPage_NW_Manager.GetInst().IsSendCommentError();
						break;
					}

					if ( isErr ) {
						m_step = InputStep.enWait_NotEnoughPopUp;
						PopUpManager.Instance.Create(0, -1, false);
						PopUpManager.Instance.ChangeLabel(SystemGlobalText.Instance.GetText(3, 18));
						PopUpManager.Instance.ChangeButtonType(2);
					} else {

						if ( m_aolid == 0 ) {
							m_aolid = GameStateManager.g_profAolID;
						}
						// After a successful post, requests the comment list for the same target
						// so the shown comments can refresh.
						MyPage_NW_Manager.GetInst().GetProfileCommentAPI( m_aolid );

						if ( m_mypage != null ) {
							m_mypage.GetComponent<ProfileWindowVer2>().m_reloadprof = true;
						}
						
						// Checks the post error flags again after issuing the fetch. If one is now
						// set, message 0/524 is shown instead of the success text.
						if ( ( m_commentType == 0 && MyPage_NW_Manager.GetInst().IsProfCommentError() ) || 
							( m_commentType == 1 && MyPage_NW_Manager.GetInst().IsSendCommentError() ) ) {
							m_step = InputStep.enWait_NotEnoughPopUp;
							PopUpManager.Instance.Create(0, -1, false);
							PopUpManager.Instance.ChangeLabel(SystemGlobalText.Instance.GetText(0, 524));
							PopUpManager.Instance.ChangeButtonType(2);
						} else {
							m_step	=	InputStep.enWait_PostedPopUp;
							PopUpManager.Instance.Create(0, -1, false);
							switch ( m_commentType ) {
							case 0:
								PopUpManager.Instance.ChangeLabel(SystemGlobalText.Instance.GetText(0, 526));
								break;
							case 1:
								PopUpManager.Instance.ChangeLabel(SystemGlobalText.Instance.GetText(0, 527));
								break;
							}
							PopUpManager.Instance.ChangeButtonType(2);
						}
					}
				}
				break;

            case InputStep.enWait_NotEnoughPopUp:
            case InputStep.enWait_PostedPopUp:
                if (PopUpManager.Instance.IsPopUpData() != -1)
                {
					// Captured before m_step is reset, since the reset erases which popup was
					// open.
					bool posted = m_step == InputStep.enWait_PostedPopUp;
                    // The step must be back at enWait_Input before ChangeScene on a later line,
                    // because ChangeScene ignores calls from any other step.
                    m_step = InputStep.enWait_Input;
                    InitInput();
                    SetEnableInput(true);
					//マイページ内のウィンドウは閉じる、シーンは投稿後にマイページへ戻る
					if ( m_mypage != null ) {
						gameObject.SetActive( false );
					} else if ( posted ) {
						ChangeScene( "MyPage" );
					}
                    // Clears the popup answer so the next popup is not read as already answered.
                    PopUpManager.Instance.m_returnData = -1;
                }
                break;

			case InputStep.eOUT_ANIMATION_WAIT:
				bool isEnd = true;
				// Polls only the current mode's out animation. The level is loaded on the first
				// frame it reports finished.
				if ( !m_outAnimObjects[m_commentType].GetComponent<AnimationController>().IsAnimationEnd() ) {
					isEnd = false;
				}
				
				if ( isEnd == true ) {
					GameStateManager.LoadLevel( m_nextSceneName );
				}
				break;
        }
    }
	
    /// <summary>
    /// シーン遷移
    /// </summary>
	/// <param name="sceneName">次に表示するシーン名</param>
    public override void ChangeScene(string sceneName)
    {
        // Only honoured while idle at input, so a scene change cannot cut into a pending popup or
        // request.
        if (m_step == InputStep.enWait_Input)
        {
			m_nextSceneName = sceneName;
			m_outAnimObjects[m_commentType].GetComponent<AnimationController>().PlayOutAnimation();
			m_step	=	InputStep.eOUT_ANIMATION_WAIT;
		}
    }

    public void PressDecide()
    {
		// The tap sound plays even when the press is ignored.
		SoundManager.Instance.PlaySE( EnSE.Tap );
        if (m_step == InputStep.enWait_Input)
        {
            m_pushDecide = true;
        }
    }

	public void PressReturn()
	{
		SoundManager.Instance.PlaySE( EnSE.Cancel );
		if (m_step == InputStep.enWait_Input)
		{
			ChangeScene("MyPage");
		}
	}

}
