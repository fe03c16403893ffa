/*
 * Runs one popup window. It shows a single message or pages through a text list with matching
 * images and names, chooses which button set is visible, and reports the player's choice to the
 * manager found by the PopUpManager tag. Presses arrive through ButtonFunction1 (result 1) and
 * ButtonFunction2 (result 0), or from a screen tap in Update when screen-select mode is on. Input
 * is ignored while the in or out animation plays. Once the out animation ends, Update hands the
 * result to PopUpManager.PushCallFunction, which destroys this popup. Tutorial progress markers
 * can be shown and animated on chosen pages.
 */
using UnityEngine;
using System;

public class PopUpScript : MonoBehaviour {
	/// <summary>
	/// Found by tag in Start and used to report the result.
	/// </summary>
	GameObject		m_managerObject;
	public
	GameObject		m_labelObject;		// ラベルオブジェクト(BMFont)
	public
	GameObject		m_confirmButtonObj;	// 確認ボタンオブジェクト
	public
	GameObject		m_yesButtonObj;		// 選択ボタンオブジェクト
	public
	GameObject		m_noButtonObj;		// 選択ボタンオブジェクト
	public
	GameObject		m_otherAtlasButton;	// アトラスの違うボタンオブジェクト(1)
	public
	UISprite		m_otherAtlasSprite;	// アトラスの違うボタンスプライト
	public
	GameObject		m_imageObject;		// イメージ画像オブジェクト
	public
	GameObject		m_nameLbelObject;	// 名前ラベルオブジェクト
	public
	GameObject		m_otherAtlasYesButton;	// アトラスの違うボタンオブジェクト(2)
	public
	UISprite		m_otherAtlasYesSprite;	// アトラスの違うボタンスプライト(Yes)
	public
	GameObject		m_otherAtlasNoButton;	// アトラスの違うボタンオブジェクト(2)
	public
	UISprite		m_otherAtlasNoSprite;	// アトラスの違うボタンスプライト(No)
	public
	GameObject m_animationController;

	/// <summary>
	/// Progress markers, one per tutorial step, switched on and off by SetTutorialProgress.
	/// </summary>
	public GameObject[] m_tutorialProgressColor;
	public GameObject[] m_tutorialProgressNumber;
	public GameObject[] m_tutorialProgressGray;
	public Animation m_tutorialProgressAnim;
	/// <summary>
	/// Page indices at which the progress animation plays; each entry becomes -1 once played, so it
	/// plays only once.
	/// </summary>
	public int[] m_TutorialProgressPage;

	public GameObject m_tutorialBG;

	string[]
	m_textList;			// 表示テキストリストポインタ
	string[]
	m_imageList;		// 表示イメージリストポインタ
	string[]
	m_nameList;			// 表示名前リストポインタ
	/// <summary>
	/// SINGLE after ChangeLabel(string), TEXT_LIST after ChangeLabel(string[]); only TEXT_LIST lets
	/// a press move to the next page.
	/// </summary>
	eMODE
	m_mode;				// 動作モード
	int
	m_textPage;			// 現在表示テキストのインデックス
	/// <summary>
	/// When true, Update treats any left mouse-button release as a ButtonFunction1 press.
	/// </summary>
	bool
	m_isScreenTouch;	// タッチ時のみ選択ボタン
	/// <summary>
	/// 1 from ButtonFunction1, 0 from ButtonFunction2.
	/// </summary>
	int
	m_returnData;		// 親オブジェクトに返す数値
	// ポップアップアニメーション待ち
	bool
	m_animInWait;		// インアニメーション
	bool
	m_animEndWait;		// アウトアニメーション
	float
	m_ignoreTouchTime;	// タッチ無効時間
	// タッチ無効タイマー
	float
	m_ignoreTimer;
	private
	bool m_isSpecial;	// 特殊ポップアップフラグ

	public GameObject m_pointIconPrefab;
	public GameObject m_pointIconPlace;
	GameObject m_pointIcon;
	/// <summary>
	/// Step numbers from the last SetTutorialProgress call, kept so later pages can reuse them.
	/// </summary>
	private int[] m_TutorialProgressNumber;

	/// <summary>
	/// Awake runs inside Instantiate, before the manager calls SetSpecial, so this reset does not
	/// overwrite the flag.
	/// </summary>
	void Awake () {
		m_isSpecial = false;
	}

	// Use this for initialization
	void Start () {
		// Start is deferred until just before the first Update, so the setup calls the manager
		// makes right after Instantiate have already run when these values are reset.
		m_textPage = 0;
		m_animInWait = false;
		m_animEndWait = false;
		 m_managerObject = GameObject.FindWithTag ("PopUpManager");

        // Without an animation controller the popup accepts input at once.
        if ( null != m_animationController )
		{
			m_animationController.GetComponent< AnimationController >().PlayInAnimation();
			m_animInWait = true;
		}
	}
	
	// Update is called once per frame
	void Update () {
		// All input is blocked until the in animation ends; then the progress animation plays if
		// page 0 is listed.
		if (m_animInWait)
		{
			// アニメーションが終了したらフラグを下す
			if (m_animationController.GetComponent<AnimationController>().IsAnimationEnd())
			{
				m_animInWait = false;
				if (m_TutorialProgressPage != null)
				{
				    // Page 0 is the one showing at this point, and its entry is set to -1 after
				    // playing.
				    int tutorialIndex = Array.FindIndex(m_TutorialProgressPage, a => a == 0);
				    if (-1 != tutorialIndex)
				    {
				        m_tutorialProgressAnim.gameObject.SetActive(true);
				        m_tutorialProgressAnim.Play("tutorial_progress");
				        m_TutorialProgressPage[tutorialIndex] = -1;
				    }
				}
			}
			return;
		}
		// Once the out animation ends, the result is pushed to the manager, whose PushCallFunction
		// destroys this popup.
		if (m_animEndWait)
		{
			// アニメーションが終了したら
			if (m_animationController.GetComponent<AnimationController>().IsAnimationEnd())
			{
                m_managerObject.GetComponent< PopUpManager >().PushCallFunction( m_returnData, m_isSpecial );
            }
			return;
		}
		
		if ( m_isScreenTouch ) {
			// タッチを無視する時間が過ぎているか
			if ( m_ignoreTimer < m_ignoreTouchTime ) {
				m_ignoreTimer += Time.deltaTime;
				if ( m_ignoreTimer <= m_ignoreTouchTime ) {
					return;
				}
			}
			
			// Taps are ignored while AssetBundleCtrl reports that it is loading.
			if ( !AssetBundleCtrl.sInstance.isLoading() ) {
				if(Input.GetMouseButtonUp(0))
				{
					ButtonFunction1();
				}
			}
		}
	}
	
	public
	void ButtonFunction1()
	{
		if (m_animEndWait || m_animInWait)
		{
			return;
		}
		
		SoundManager.Instance.PlaySE(0);
		// With a three-page list, the first two presses show pages 1 and 2, and the third press
		// closes the popup with result 1.
		if (m_mode == eMODE.TEXT_LIST && m_textPage < m_textList.Length - 1) 
		{
			m_textPage++;
			if (m_TutorialProgressPage != null)
			{
			    int tutorialIndex = Array.FindIndex(m_TutorialProgressPage, a => a == m_textPage);
			    if (-1 != tutorialIndex)
			    {
			        // Passes tutorialIndex so that num[tutorialIndex] picks the step marked for
			        // this page.
			        SetTutorialProgress(m_TutorialProgressNumber, m_TutorialProgressPage, tutorialIndex);
			        m_tutorialProgressAnim.gameObject.SetActive(true);
			        m_tutorialProgressAnim.Play("tutorial_progress");
			        m_TutorialProgressPage[tutorialIndex] = -1;
			    }
			}

			m_labelObject.GetComponent< UILabel >().text = m_textList[m_textPage];
			
			
			// Image and name arrays are indexed by the same page as the text, so when present they
			// need at least as many entries as the text list.
			if ( null != m_imageObject && null != m_imageList && m_imageList.Length > 0 ) {
				// Each page change adds a new AttachAssetBundleTexture component to load that
				// page's image.
				this.gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo(
					m_imageObject.GetComponent< UITexture>(),
					m_imageList[m_textPage], true );
			}
			
			if ( null != m_nameLbelObject && null != m_nameList && m_nameList.Length > 0 ) {
				m_nameLbelObject.GetComponent< UILabel >().text = m_nameList[m_textPage];
			}
			
			// Restarts the tap-ignore delay for every new page.
			m_ignoreTimer = 0;
		}
		else 
		{
			m_returnData = 1;
			// With a controller, closing waits for the out animation and Update pushes the result;
			// without one, the result is pushed at once.
			if ( null != m_animationController ) {
				m_animEndWait = true;
				m_animationController.GetComponent< AnimationController >().PlayOutAnimation();
			} else {
                m_managerObject.GetComponent< PopUpManager >().PushCallFunction( m_returnData, m_isSpecial );
            }
			SoundManager.Instance.PlaySE( EnSE.Select );
		}
	}
	
	public
	void ButtonFunction2()
	{
		if (m_animEndWait || m_animInWait)
		{
			return;
		}
		
		SoundManager.Instance.PlaySE(2);
		// Pages forward like ButtonFunction1 but without tutorial progress or a timer reset; when
		// it closes, the result is 0.
		if (m_mode == eMODE.TEXT_LIST && m_textPage < m_textList.Length - 1) 
		{
			m_textPage++;
			m_labelObject.GetComponent< UILabel >().text = m_textList[m_textPage];
			
			if ( null != m_imageObject && null != m_imageList && m_imageList.Length > 0 ) {
				this.gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo(
					m_imageObject.GetComponent< UITexture>(),
					m_imageList[m_textPage], true );
			}
			
			if ( null != m_nameLbelObject && null != m_nameList && m_nameList.Length > 0 ) {
				m_nameLbelObject.GetComponent< UILabel >().text = m_nameList[m_textPage];
			}
		}
		else 
		{
			m_returnData = 0;
			if ( null != m_animationController ) {
				m_animEndWait = true;
				m_animationController.GetComponent< AnimationController >().PlayOutAnimation();
			} else {
                m_managerObject.GetComponent< PopUpManager >().PushCallFunction( m_returnData, m_isSpecial );
            }
			SoundManager.Instance.PlaySE( EnSE.Cancel );
		}
	}

	public
	void ChangeLabel(string str)
	{
		m_mode = eMODE.SINGLE;
		m_labelObject.GetComponent< UILabel >().text = str;
	}
	public
	void ChangeLabel(string[] str)
	{
		// Starts at page 0, so the array needs at least one entry.
		m_mode = eMODE.TEXT_LIST;
		m_textPage = 0;
		m_textList = str;
		m_labelObject.GetComponent< UILabel >().text = m_textList[m_textPage];
	}
	public
	void ChangeImage(string[] str)
	{
		// Uses the current page index, so it belongs after ChangeLabel(string[]); it does nothing
		// when the prefab has no image object.
		if ( null != m_imageObject  ) {
			m_imageList = str;
			if ( null != m_imageList && m_imageList.Length > 0 ) {
				this.gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo(
					m_imageObject.GetComponent< UITexture>(),
					m_imageList[m_textPage], true );
			}
		}
	}
	public
	void ChangeName(string[] str)
	{
		if ( null != m_nameLbelObject ) {
			m_nameList = str;
			if ( null != m_nameList && m_nameList.Length > 0 ) {
				// Like ChangeImage, shows the entry for the current page.
				m_nameLbelObject.GetComponent< UILabel >().text = str[m_textPage];
			}
		}
	}
	public
	void ChangeName(string str)
	{
		m_nameLbelObject.GetComponent< UILabel >().text = str;
	}
	/// <summary>
	/// Shows the yes and no buttons, hides every other button and turns tap mode off.
	/// </summary>
	public
	void ChangeButtonSelect()
	{
		if( null != m_yesButtonObj ) {
			m_yesButtonObj.SetActive( true );
		}
		if( null != m_noButtonObj ) {
			m_noButtonObj.SetActive( true );
		}
		if( null != m_confirmButtonObj ) {
			m_confirmButtonObj.SetActive( false );
		}
		if ( null != m_otherAtlasButton ) {
			m_otherAtlasButton.SetActive( false );
		}
		if ( null != m_otherAtlasYesButton ) {
			m_otherAtlasYesButton.SetActive( false );
		}
		if ( null != m_otherAtlasNoButton ) {
			m_otherAtlasNoButton.SetActive( false );
		}
		m_isScreenTouch = false;
	}
	/// <summary>
	/// Shows only the confirm button and turns tap mode off.
	/// </summary>
	public
	void ChangeButtonConfirm()
	{
		if( null != m_confirmButtonObj ) {
			m_confirmButtonObj.SetActive( true );
		}
		if( null != m_yesButtonObj ) {
			m_yesButtonObj.SetActive( false );
		}
		if( null != m_noButtonObj ) {
			m_noButtonObj.SetActive( false );
		}
		if ( null != m_otherAtlasButton ) {
			m_otherAtlasButton.SetActive( false );
		}
		if ( null != m_otherAtlasYesButton ) {
			m_otherAtlasYesButton.SetActive( false );
		}
		if ( null != m_otherAtlasNoButton ) {
			m_otherAtlasNoButton.SetActive( false );
		}
		m_isScreenTouch = false;
	}
	/// <summary>
	/// Hides every button and turns tap mode off.
	/// </summary>
	public
	void ChangeNoButton()
	{
		m_confirmButtonObj.SetActive( false );
		m_yesButtonObj.SetActive( false );
		m_noButtonObj.SetActive(false);
		if ( null != m_otherAtlasButton ) {
			m_otherAtlasButton.SetActive( false );
		}
		if ( null != m_otherAtlasYesButton ) {
			m_otherAtlasYesButton.SetActive( false );
		}
		if ( null != m_otherAtlasNoButton ) {
			m_otherAtlasNoButton.SetActive( false );
		}

		m_isScreenTouch = false;
	}
	/// <summary>
	/// Hides every button; the popup then closes on any tap, through Update.
	/// </summary>
	public
	void ChangeScreenSelect()
	{
		m_isScreenTouch = true;
		if ( null != m_confirmButtonObj ) {
			m_confirmButtonObj.SetActive( false );
		}
		if ( null != m_yesButtonObj ) {
			m_yesButtonObj.SetActive( false );
		}
		if ( null != m_noButtonObj ) {
			m_noButtonObj.SetActive( false );
		}
		if ( null != m_otherAtlasButton ) {
			m_otherAtlasButton.SetActive( false );
		}
		if ( null != m_otherAtlasYesButton ) {
			m_otherAtlasYesButton.SetActive( false );
		}
		if ( null != m_otherAtlasNoButton ) {
			m_otherAtlasNoButton.SetActive( false );
		}
	}
	/// <summary>
	/// ChangeUpdate, ChangeSingleOK and ChangeRetry share the single other-atlas button and differ
	/// only in the sprite name they set on it.
	/// </summary>
	public
	void ChangeUpdate()
	{
		if( null != m_confirmButtonObj ) {
			m_confirmButtonObj.SetActive( false );
		}
		if( null != m_yesButtonObj ) {
			m_yesButtonObj.SetActive( false );
		}
		if( null != m_noButtonObj ) {
			m_noButtonObj.SetActive( false );
		}
		if ( null != m_otherAtlasButton ) {
			m_otherAtlasButton.SetActive( true );
			m_otherAtlasSprite.spriteName = "common_pop_btn_3_update";
		}
		if ( null != m_otherAtlasYesButton ) {
			m_otherAtlasYesButton.SetActive( false );
		}
		if ( null != m_otherAtlasNoButton ) {
			m_otherAtlasNoButton.SetActive( false );
		}
		m_isScreenTouch = false;
	}
	/// <summary>
	/// Shows the other-atlas yes and no pair with their own sprites and hides the rest.
	/// </summary>
	public
	void ChangeEventIIneWaruine()
	{
		if( null != m_confirmButtonObj ) {
			m_confirmButtonObj.SetActive( false );
		}
		if( null != m_yesButtonObj ) {
			m_yesButtonObj.SetActive( false );
		}
		if( null != m_noButtonObj ) {
			m_noButtonObj.SetActive( false );
		}
		if ( null != m_otherAtlasButton ) {
			m_otherAtlasButton.SetActive( false );
		}
		if ( null != m_otherAtlasYesButton ) {
			m_otherAtlasYesButton.SetActive( true );
			m_otherAtlasYesSprite.spriteName = "common_pop_btn_iine";
		}
		if ( null != m_otherAtlasNoButton ) {
			m_otherAtlasNoButton.SetActive( true );
			m_otherAtlasNoSprite.spriteName = "common_pop_btn_yokunaine";
		}
		m_isScreenTouch = false;
	}
	public
	void ChangeSingleOK()
	{
		if( null != m_confirmButtonObj ) {
			m_confirmButtonObj.SetActive( false );
		}
		if( null != m_yesButtonObj ) {
			m_yesButtonObj.SetActive( false );
		}
		if( null != m_noButtonObj ) {
			m_noButtonObj.SetActive( false );
		}
		if ( null != m_otherAtlasButton ) {
			m_otherAtlasButton.SetActive( true );
			m_otherAtlasSprite.spriteName = "common_pop_btn_3_ok";
		}
		if ( null != m_otherAtlasYesButton ) {
			m_otherAtlasYesButton.SetActive( false );
		}
		if ( null != m_otherAtlasNoButton ) {
			m_otherAtlasNoButton.SetActive( false );
		}
		m_isScreenTouch = false;
	}
	public
	void ChangeRetry()
	{
		if( null != m_confirmButtonObj ) {
			m_confirmButtonObj.SetActive( false );
		}
		if( null != m_yesButtonObj ) {
			m_yesButtonObj.SetActive( false );
		}
		if( null != m_noButtonObj ) {
			m_noButtonObj.SetActive( false );
		}
		if ( null != m_otherAtlasButton ) {
			m_otherAtlasButton.SetActive( true );
			m_otherAtlasSprite.spriteName = "common_pop_btn_3_saisou";
		}
		if ( null != m_otherAtlasYesButton ) {
			m_otherAtlasYesButton.SetActive( false );
		}
		if ( null != m_otherAtlasNoButton ) {
			m_otherAtlasNoButton.SetActive( false );
		}
		m_isScreenTouch = false;
	}
	public
	void DisableTouchProtect() 
	{
	}
	
	/// <summary>
	/// Also resets the timer, so the delay is counted from this call.
	/// </summary>
	public
	void SetIgnoreTouchTime( float time ) {
		m_ignoreTouchTime = time;
		m_ignoreTimer = 0;
	}
	
	public
	void SetSpecial( bool sp ) {
		m_isSpecial = sp;
	}

	/// <summary>
	/// Example with num[index] = 3 and five markers in each array: colour markers 4 and 5, number
	/// marker 3, and gray markers 1 and 2 are active. Returns early if any marker array is
	/// unassigned.
	/// </summary>
	public void SetTutorialProgress(int[] num, int[] page = null, int index = 0)
	{
	    if (m_tutorialProgressColor == null ||
	        m_tutorialProgressNumber == null ||
	        m_tutorialProgressGray == null)
	    {
	        return;
	    }
		for (int i = 0; i < m_tutorialProgressColor.Length; ++i)
		{
			m_tutorialProgressColor[i].SetActive((i + 1) > num[index]); // 現在開いてるページより小さいか
		}
		for (int i = 0; i < m_tutorialProgressNumber.Length; ++i)
		{
			m_tutorialProgressNumber[i].SetActive(i + 1 == num[index]); // 開いているページか
		}
		for (int i = 0; i < m_tutorialProgressGray.Length; ++i)
		{
			m_tutorialProgressGray[i].SetActive((i + 1) < num[index]); // 現在開いてるページより大きいか
		}
	    // Stored so that ButtonFunction1 and Update can play the progress animation on later
	    // pages.
	    m_TutorialProgressNumber = num;
		m_TutorialProgressPage = page;
	}

	public
	void PointIconSet( int num ) {
		if ( null == m_pointIconPrefab || null == m_pointIconPlace ) {
			return;
		}
		
		// 0 removes the icon.
		if ( num == 0 ) {
			if ( null != m_pointIcon ) {
				Destroy( m_pointIcon );
			}
			return;
		}
		
		// After Destroy takes effect, the field compares equal to null under Unity's object
		// equality, so a later nonzero call instantiates a new icon.
		if ( null == m_pointIcon ) {
			m_pointIcon = Instantiate( m_pointIconPrefab ) as GameObject;
			// Parented to the anchor with zero offset and unit scale, so the icon sits exactly on
			// the anchor.
			m_pointIcon.transform.parent = m_pointIconPlace.transform;
			m_pointIcon.transform.localPosition = Vector3.zero;
			m_pointIcon.transform.localScale = Vector3.one;
		}
		
		m_pointIcon.GetComponent< PointBonusIcon >().Init( num, true );
	}
}
