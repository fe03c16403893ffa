/*
 * Drives a member-picking scene as a frame-by-frame state machine in Update, keyed on m_step. It
 * may first run an app description tutorial, then requests a list from
 * FirstUserSelectMember_NW_Manager: a favorite list for a single pick (m_mainTutorialFlag true) or
 * a member list plus sub-member list for five picks. Item taps, long presses and buttons only set
 * flags or fill slots. Update consumes those flags in WaitChoice, confirms, sends the picks and
 * shows a closing tutorial. Last, ChangeScene plays the out-animations, and the next scene loads
 * once they end.
 */
using UnityEngine;
using System.Collections.Generic;

public class StartUpManager : BaseManager
{
    private const int MEMBER_DETAIL_ASSET_RELEASE_COUNT = 5;                    //!< メンバー詳細のアセットバンドル解放カウンタ.

	/// <summary>
	/// Every object listed here is deactivated in Start.
	/// </summary>
	public GameObject[] m_ActiveOffObjects;

	public GameObject m_charaListRoot;
	public GameObject m_charaGrid;
	public GameObject m_charaPref;
	public UIDraggablePanel m_charaPanel;
	public ScrollReseter m_Reseter;
	public GameObject m_common;

	public GameObject m_decideBuuton;	
	public GameObject m_returnBuuton;
	public GameObject m_DummyParent;

	GameObject[] m_baseFaceObjects = null;
	/// <summary>
	/// Five selection slots for five-pick mode; m_ChoiceFrameObject, m_choicedMemberBody and
	/// m_choicedMemberName are indexed by the same slot, so each needs at least five entries.
	/// </summary>
	GameObject[] m_selectObjects = new GameObject[5];
	public GameObject[] m_ChoiceFrameObject = null;
	public GameObject[] m_choicedMemberBody = null;
	public GameObject[] m_choicedMemberName = null;

	public GameObject m_CharaDeteil;

	/// <summary>
	/// Set by PressDecide only when the selection is complete; while true, five-pick taps are
	/// ignored until InpuReset clears it.
	/// </summary>
	bool m_bdecideList = false;
	/// <summary>
	/// Set by PressReturn; WaitCharacterDeteil closes the detail window when it sees it.
	/// </summary>
	bool m_closeButton = false;

	/// <summary>
	/// Number of filled picks, recounted after every toggle; 1 in single-pick mode or 5 in
	/// five-pick mode allows deciding.
	/// </summary>
	int m_choiceNum = 0;
	public GameObject m_perfLabel;
	public GameObject m_mentLabel;
	/// <summary>
	/// Set by PressRandom and consumed once by Update in WaitChoice.
	/// </summary>
	bool m_pressRandom;

	public StartUpStep m_step;

	/// <summary>
	/// First long-pressed item, set by LongPushStartupItem; a non-null value opens the detail
	/// window in WaitChoice.
	/// </summary>
	GameObject m_DeteilObj = null;
	public GameObject m_commonObj;
 
	/// <summary>
	/// ChangeScene plays the out-animation of each entry, and WaitAnimation waits on them; null
	/// entries are skipped.
	/// </summary>
	public GameObject[] m_outAnimObjects;
	public string m_nextSceneName;

	// 初ログイン追加部分

	public GameObject m_friendWindow;
	public GameObject m_friendAnim;
	public GameObject m_perfWindow;

	public GameObject m_stageWindow;
	public GameObject m_memberWindow;

	public GameObject m_friendMemberImage;
	public GameObject m_friendMemberName;

	public AnimationController[] m_Animations;
	public AnimationController m_panelAnim;

	/// <summary>
	/// True selects single-pick mode (favorite list, one slot); false selects five-pick mode. Set
	/// when the list arrives in WaitGetList.
	/// </summary>
	private bool m_mainTutorialFlag = false;
	private GameObject m_baseFaceObjectTutorial = null;					//!< メンバーリストのオブジェクト(アイドルチュートリアルの時のみ使用).
	private GameObject m_selectObjectTutorial = null;					//!< 選択中のメンバーのオブジェクト(アイドルチュートリアルの時のみ使用).
	public GameObject m_ChoiceFrameObjectTutorial = null;
	public GameObject m_choicedMemberBodyTutorial = null;
	public GameObject m_choicedMemberNameTutorial = null;
    private int m_memberDetailOpenCnt = 0;                              //!< メンバー詳細を開いた回数カウンタ(5回で解放).
	
	/// <summary>
	/// Clears pending input so a press handled in one state is not replayed after returning to
	/// WaitChoice.
	/// </summary>
	private void InpuReset()
	{
		m_DeteilObj = null;
		m_pressRandom = false;
		m_bdecideList = false;
		m_closeButton = false;
	}
	
#region Initialize
	void Awake () 
    {
	}
	
	// Use this for initialization
	void Start () 
    {
		SoundManager.Instance.PlayBGM(EnBgm.Tutorial);

		GameStateManager.SetPageTitle(SystemGlobalText.Instance.GetText(0, 158));
		GameStateManager.SetBottomMessage(SystemGlobalText.Instance.GetText(0, 236));

		// Replaces the bottom message set just above for every flow except BEGIN_IDOL.
		if (GameStateManager.g_tutorial != (int)Defines.eTutorial.BEGIN_IDOL) {
			GameStateManager.SetBottomMessage(SystemGlobalText.Instance.GetText(0, 646));
		}
		m_charaListRoot.SetActive(false);
		m_common.SetActive(false);

		for(int i=0; i < m_ActiveOffObjects.Length; i++){
				m_ActiveOffObjects[i].SetActive(false);
		}

		// Decide stays off until the selection is complete; the UIButton state and the BoxCollider
		// are switched together everywhere in this class.
		m_decideBuuton.GetComponent<UIButton>().isEnabled = false;
		m_decideBuuton.GetComponent<BoxCollider>().enabled = false;

		// Shows 0 for both totals since no slot is filled yet.
		UpdateParam();
		m_returnBuuton.SetActive(false);
	}
#endregion
	// Update is called once per frame
	void Update () 
    {
		switch(m_step){
		case StartUpStep.AppDescription:
			// The callback sends the end-of-description step and moves to WaitSendEndDescription;
			// m_step is set to WaitAppDescription right after the start, so the loop idles until
			// the callback runs.
			if (GameStateManager.g_tutorial == (int) Defines.eTutorial.PRIDELOR_DESCRIPTION)
			{
				// チュートリアルデスクリプションの開始
				TutorialHelper.Instance.Start( eTUTORIAL_STEP.APP_DESCRIPTION ,
				                              () => {
					// サーバーにステップを送信.
					{
						TutorialData nwData = new TutorialData();
						nwData.simpliyStep = ETutorialSimpliyStep.eEndDescription;
						nwData.type = ETutorialType.eSkip;
						Title_NW_Manager.GetInst().SetTutorialStepAPI(nwData);
						
						m_step = StartUpStep.WaitSendEndDescription;
					}
				});
				
				//移行して終了
				m_step = StartUpStep.WaitAppDescription;
			}
			// 説明はスキップで良い場合は、スキップ用の説明を開始して次に進む
			else if(GameStateManager.g_tutorial != (int)Defines.eTutorial.BEGIN_IDOL
			        && GameStateManager.g_isSkipTutorial == true)
			{
				// チュートリアルデスクリプションの開始
				TutorialHelper.Instance.Start( eTUTORIAL_STEP.SKIP_FAVORITE_BEFORE	,
				                              () => {
					
				});
				
				//移行して終了
				m_step = StartUpStep.Init;
			}
			else
			{
				//移行して終了
				m_step = StartUpStep.Init;
			}
			break;
		// Idles until the description callback changes m_step.
		case StartUpStep.WaitAppDescription:
			break;
		case StartUpStep.WaitSendEndDescription:
			// 送信完了確認.
			if (Title_NW_Manager.GetInst().IsAccessEnd()) {
				//移行して終了
				m_step = StartUpStep.Init;
			}
			
			break;
		case StartUpStep.Init:
			// Non-BEGIN_IDOL flows hide the stage window and null the first out-animation entry so
			// ChangeScene and WaitAnimation skip it.
			if (GameStateManager.g_tutorial != (int)Defines.eTutorial.BEGIN_IDOL) {
				if(m_stageWindow != null){
					m_stageWindow.SetActive(false);
					m_outAnimObjects[0] = null;
				}
				FirstUserSelectMember_NW_Manager.GetInst().GetFavoriteMemberListAPI();
			} else {
				FirstUserSelectMember_NW_Manager.GetInst().GetMemberListAPI();
			}
			m_step = StartUpStep.WaitGetList;
			break;
		case StartUpStep.WaitGetList:
			if(FirstUserSelectMember_NW_Manager.GetInst().IsAccessEnd() == true){

				// BEGIN_IDOL uses five-pick mode and shows a welcome tutorial for the selected
				// group; the list is built only after its popup answers.
				if (GameStateManager.g_tutorial == (int)Defines.eTutorial.BEGIN_IDOL) {
	                m_mainTutorialFlag = false;

					TutorialManager.Instance.Init();

					// A group not listed here starts no tutorial, and WelComeMessage still waits
					// on the popup result.
					switch (GameStateManager.g_selectedGroup)
					{
					case SELECTED_GROUP.SELECTED_GROUP_PRIDELOR:
	                    TutorialManager.Instance.StartTutorial(eTUTORIAL_STEP.WELCOME_PRIDELOR, null);
						break;
					case SELECTED_GROUP.SELECTED_GROUP_ALBETOR:
	                    TutorialManager.Instance.StartTutorial(eTUTORIAL_STEP.WELCOME_ALBETOR, null);
						break;
					case SELECTED_GROUP.SELECTED_GROUP_TELREVIO:
	                    TutorialManager.Instance.StartTutorial(eTUTORIAL_STEP.WELCOME_TELREVIO, null);
						break;
					case SELECTED_GROUP.SELECTED_GROUP_TELNORA:
	                    TutorialManager.Instance.StartTutorial(eTUTORIAL_STEP.WELCOME_TELNORA, null);
						break;
					}

					m_step = StartUpStep.WelComeMessage;
				} else {
	                // Single-pick mode builds and shows the list at once, with no welcome popup.
	                m_mainTutorialFlag = true;

					CreateMemberItem();
					// 'あ' to 'ん' compares UTF-16 code units over the hiragana block, so names
					// starting with hiragana show; one starting with katakana such as 'ア' lies
					// above 'ん' and is hidden.
					Filterring('あ','ん');
					m_step = StartUpStep.WaitChoice;
					m_charaListRoot.SetActive(true);
					m_common.SetActive(true);

					m_panelAnim.PlayInAnimation();
					for(int i=0; i < m_Animations.Length; i++){
						m_Animations[i].PlayInAnimation();
					}

					Transform t_parent;
					// Goes up two parents from the first body slot and keeps only the two named
					// character objects among its children active.
					t_parent = m_choicedMemberBody[0].gameObject.transform.parent.gameObject.transform.parent;

					for(int ii=0;ii<t_parent.transform.childCount;ii++){
						GameObject childObj;
						childObj = t_parent.transform.GetChild(ii).gameObject;
						if(childObj.name=="startup_pushing_charactor" || childObj.name=="startup_charactor"){
							childObj.SetActive(true);
						}else{
							childObj.SetActive(false);
						}
					}

				}
			}
			break;
		case StartUpStep.WelComeMessage:
			// m_returnData of -1 means no popup answer yet; any other value advances.
			if(PopUpManager.Instance.m_returnData != -1)
			{
				m_step = StartUpStep.WaitPopUp;
			}
			break;
		case StartUpStep.WaitPopUp:

			// The same check runs again on a later frame before the five-pick list is built and
			// shown.
			if(PopUpManager.Instance.m_returnData != -1){
				CreateMemberItem();
				Filterring('あ','ん');
				m_step = StartUpStep.WaitChoice;
				m_charaListRoot.SetActive(true);
				m_common.SetActive(true);

				m_panelAnim.PlayInAnimation();
				for(int i=0; i < m_Animations.Length; i++){
					m_Animations[i].PlayInAnimation();
				}
			}
			break;
		case StartUpStep.WaitChoice:

			if (m_mainTutorialFlag) {
				// A decided single pick skips the confirm popup; WaitConfirm sends it directly.
				if (m_choiceNum == 1 && m_bdecideList)
				{
					// 自分の推しメンが選ばれました.
					m_step = StartUpStep.WaitConfirm;
					m_decideBuuton.GetComponent<UIButton>().isEnabled = false;
					m_decideBuuton.GetComponent<BoxCollider>().enabled = false;
				} else if(m_pressRandom == true)
				{
					m_pressRandom = false;
					ChoiceRandomMember();
				} else if(m_DeteilObj != null)
				{
					m_CharaDeteil.SetActive(true);
					m_returnBuuton.SetActive(true);
					// Uses the sub parameter only when a pick exists and its id is non-zero;
					// otherwise the main parameter.
					if (m_selectObjectTutorial != null && m_DeteilObj.GetComponent<StartupItem>().GetSubParam().id != 0) {
						m_CharaDeteil.GetComponent<CharacterDeteilWindow>().CreateCharaDeteil(m_DeteilObj.GetComponent<StartupItem>().GetSubParam());
					} else {
						m_CharaDeteil.GetComponent<CharacterDeteilWindow>().CreateCharaDeteil(m_DeteilObj.GetComponent<StartupItem>().GetParam());
					}
					m_step = StartUpStep.WaitCharacterDeteil;
					m_decideBuuton.SetActive(false);
					m_charaListRoot.SetActive(false);
				}
			} else {
				// All five slots filled and decided: show the confirm popup listing the five
				// names.
				if(m_choiceNum == m_selectObjects.Length && m_bdecideList)
				{
					m_step = StartUpStep.WaitConfirm;
					m_decideBuuton.GetComponent<UIButton>().isEnabled = false;
					m_decideBuuton.GetComponent<BoxCollider>().enabled = false;
					// よろしくお願いします、以下のメンバーを推しメンバーに設定します.
					PopUpManager.Instance.Create(0 , -1 , false);
					
					// Popup names come from each slot's main parameter id via text table 4.
					string memberName1 = SystemGlobalText.Instance.GetText(4, m_selectObjects[0].GetComponent<StartupItem>().GetParam().id);
					string memberName2 = SystemGlobalText.Instance.GetText(4, m_selectObjects[1].GetComponent<StartupItem>().GetParam().id);
					string memberName3 = SystemGlobalText.Instance.GetText(4, m_selectObjects[2].GetComponent<StartupItem>().GetParam().id);
					string memberName4 = SystemGlobalText.Instance.GetText(4, m_selectObjects[3].GetComponent<StartupItem>().GetParam().id);
					string memberName5 = SystemGlobalText.Instance.GetText(4, m_selectObjects[4].GetComponent<StartupItem>().GetParam().id);
					string message = string.Format(SystemGlobalText.Instance.GetText(3,161), memberName1,memberName2,memberName3,memberName4,memberName5);
					PopUpManager.Instance.ChangeLabel(message);
				}
				else if(m_pressRandom == true)
				{
					m_pressRandom = false;
					ChoiceRandomMember();
				}
				else if(m_DeteilObj != null)
				{
					m_CharaDeteil.SetActive(true);
					m_returnBuuton.SetActive(true);

					// With slot 0 empty the detail shows the main parameter; once slot 0 is filled
					// it shows the sub parameter, as slots 1-4 display members.
					if(m_selectObjects[0] == null)
					{
						m_CharaDeteil.GetComponent<CharacterDeteilWindow>().CreateCharaDeteil(m_DeteilObj.GetComponent<StartupItem>().GetParam());
					}
					else
					{
						m_CharaDeteil.GetComponent<CharacterDeteilWindow>().CreateCharaDeteil(m_DeteilObj.GetComponent<StartupItem>().GetSubParam());
					}
					m_step = StartUpStep.WaitCharacterDeteil;
					m_decideBuuton.SetActive(false);
					m_charaListRoot.SetActive(false);
				}
			}
			break;
		case StartUpStep.WaitCharacterDeteil:
			if(m_closeButton == true)
			{
				m_step = StartUpStep.WaitChoice;
				InpuReset();
				m_CharaDeteil.SetActive(false);
				m_returnBuuton.SetActive(false);
				m_decideBuuton.SetActive(true);
				m_charaListRoot.SetActive(true);

				// Every fifth detail close unloads model data and resets the counter.
				m_memberDetailOpenCnt++;
				if (m_memberDetailOpenCnt >= 5)
				{
					// 解放を行うと数回かけて軽い処理が見えるため、呼ぶタイミングを調整.
					AssetBundleCtrl.sInstance.UnloadModelData();
					m_memberDetailOpenCnt = 0;
				}
			}
			break;
		case StartUpStep.WaitConfirm:
			if (m_mainTutorialFlag) {
				// Single-pick mode sends the pick immediately; -1 is sent when nothing is picked.
				m_step = StartUpStep.WaitProtectAPI;
				int choiceMemberId = 0;
				if (m_selectObjectTutorial != null)
				{
					choiceMemberId = m_selectObjectTutorial.GetComponent<StartupItem>().GetParam().id;
				} else
				{
					choiceMemberId = -1;
				}
				FirstUserSelectMember_NW_Manager.GetInst().MemberSetAPI(choiceMemberId);
			} else {
				// A value of 1 sends the picks, 0 returns to choosing, anything else keeps
				// waiting.
				if(PopUpManager.Instance.m_returnData == 1)
				{
					m_step = StartUpStep.WaitProtectAPI;
					// Empty slots are sent as -1.
					int[] memberIds = new int[5];
					for(int i=0; i < memberIds.Length;i++)
					{
						if(m_selectObjects[i] != null)
						{
							UnitParameter item = m_selectObjects[i].GetComponent<StartupItem>().GetParam();
							memberIds[i] = item.id;
						}
						else
						{
							memberIds[i] = -1;
						}
					}

					// 本番とチュートリアルのフラグは変え持てる
					int dbType = 1;
                    // Only NONE and APP_PLAY map to 1; every other tutorial value maps to 2.
                    if (GameStateManager.g_tutorial == (int)Defines.eTutorial.NONE  // 本番
                        || GameStateManager.g_tutorial == (int)Defines.eTutorial.APP_PLAY   // PLAY
                        )       
					{
						dbType = 1; //1:プロダクションDB 2:チュートリアルDB
					}
					else
					{
						dbType = 2;
					}
					FirstUserSelectMember_NW_Manager.GetInst().MemberSetAPI(memberIds,dbType);
				}
				else if(PopUpManager.Instance.m_returnData == 0)
				{
					m_step = StartUpStep.WaitChoice;
					InpuReset();
					// Re-enables deciding after InpuReset cleared m_bdecideList, so the player can
					// edit the picks again.
					m_decideBuuton.GetComponent<UIButton>().isEnabled = true;
					m_decideBuuton.GetComponent<BoxCollider>().enabled = true;	
					m_decideBuuton.GetComponent<UIButton>().isEnabled = true;
				}
			}
			break;
		case StartUpStep.WaitProtectAPI:
			// Cancels pending asset bundle work before starting the closing tutorial, whose popup
			// result WaitLastPopUp waits for.
			if(FirstUserSelectMember_NW_Manager.GetInst().IsAccessEnd() == true){
                m_step = StartUpStep.WaitLastPopUp;
				AssetBundleCtrl.sInstance.Cancel();

				if (m_mainTutorialFlag) {
					TutorialManager.Instance.StartTutorial(eTUTORIAL_STEP.FAVORITE, null);
				} else {
					TutorialManager.Instance.StartTutorial(eTUTORIAL_STEP.MEMBER_CONFIRM, null);
				}
				
			}
			break;

		case StartUpStep.WaitLastPopUp:
			if(PopUpManager.Instance.m_returnData != -1)
			{
				// Non-BEGIN_IDOL flows record the end of the favorite step on the server and go to
				// Initial_input once it is sent; BEGIN_IDOL clears the tutorial state and heads
				// home.
				if (GameStateManager.g_tutorial != (int)Defines.eTutorial.BEGIN_IDOL) {
					GameStateManager.g_tutorial = (int)Defines.eTutorial.INITIAL_INPUT;
					TutorialData nwData  = new TutorialData();
					nwData.simpliyStep = ETutorialSimpliyStep.eEndFavorite;
					nwData.type        = ETutorialType.eSkip;
                    Title_NW_Manager.GetInst().SetTutorialStepAPI(nwData);
					m_step = StartUpStep.WaitSendStep;
				} else {
					GameStateManager.g_tutorial = (int)Defines.eTutorial.NONE;

					SoundManager.Instance.PlayHomeBGM();
					
					ChangeScene("HomeMenu");
				}
			}
			break;

		case StartUpStep.WaitSendStep:
			if(Title_NW_Manager.GetInst().IsAccessEnd())
			{
				// ChangeScene switches m_step to WaitAnimation, so this fires once.
				ChangeScene("Initial_input");
			}
			break;

		case StartUpStep.WaitAnimation:
			// Loads the next scene only when every non-null out-animation object reports done;
			// this is checked each frame until then.
			bool animEndflag = true;
			foreach(GameObject obj  in m_outAnimObjects)
			{
				if( obj != null 
				&& obj.GetComponent<AnimationController>().IsAnimationEnd() == false)
				{
					animEndflag = false;
					break;
				}
			}
			if(animEndflag == true)
			{
				GameStateManager.LoadLevel(m_nextSceneName,false);
			}
			break;
		}
	}

	/// <summary>
	/// Keeps only the first long press until InpuReset clears m_DeteilObj.
	/// </summary>
	public void LongPushStartupItem(GameObject obj)
	{
		if(m_DeteilObj == null)
		{
			m_DeteilObj = obj;
		}
	}

	/// <summary>
	/// A direct tap always plays the menu sound; the silent path is used by the random and
	/// remove-all helpers.
	/// </summary>
	public void PushStartupItem(GameObject obj)
	{
		PushStartupItemInner(obj , true);
	}

	/// <summary>
	/// Toggles the single pick: tapping the picked item releases it and parks the frame under
	/// m_DummyParent, while tapping another item makes it the pick and moves the frame onto it.
	/// ChoiceRandomMember releases the current pick before choosing.
	/// </summary>
	public void PushStartupItemInnerForTutorial(GameObject obj, bool isPush)
	{
		int count = 0;
		if (obj.GetComponent<StartupItem>().IsChoiced() == true) {
			obj.GetComponent<StartupItem>().SetChoice(false);
			if (isPush == true) {
				SoundManager.Instance.PlaySE(SEID.SE_MENU);
			}

			if (m_selectObjectTutorial == obj) {
				m_selectObjectTutorial = null;
				m_ChoiceFrameObjectTutorial.SetActive(false);
				m_ChoiceFrameObjectTutorial.transform.parent = this.m_DummyParent.transform;
				m_choicedMemberBodyTutorial.SetActive(false);
				m_choicedMemberNameTutorial.SetActive(false);
			}

			if (m_selectObjectTutorial != null) {
				count++;
			}

			m_choiceNum = count;
			UpdateParam();
			// count is 0 or 1 here; decide turns off once the pick is gone.
			if (count != 1) {
				m_decideBuuton.GetComponent<UIButton>().isEnabled = false;
				m_decideBuuton.GetComponent<BoxCollider>().enabled = false;
			}
			// Returns after the release sound; the code below is the select path.
			return;
		} else {
			m_selectObjectTutorial = obj;
			obj.GetComponent<StartupItem>().SetChoice(true);
			count++;

			m_ChoiceFrameObjectTutorial.SetActive(true);
			m_ChoiceFrameObjectTutorial.transform.parent = obj.transform;
			m_ChoiceFrameObjectTutorial.transform.localPosition = new Vector3(0, 0, 0);
			m_choicedMemberBodyTutorial.SetActive(true);
			m_choicedMemberNameTutorial.SetActive(true);
			UnitParameter parameter = obj.GetComponent<StartupItem>().GetParam();
			// Loads the picked member's body texture from an asset bundle into the body slot.
			this.gameObject.AddComponent< AttachAssetBundleTexture >().SetInfo( m_choicedMemberBodyTutorial.GetComponent<UITexture>() , DataBase.GetCharacterBody(parameter), true);
			m_choicedMemberNameTutorial.GetComponent<UILabel>().text = SystemGlobalText.Instance.GetText(4, parameter.id);
		}

		m_choiceNum = count;
		UpdateParam();
		
		if(isPush == true){
			SoundManager.Instance.PlaySE(SEID.SE_MENU);
		}
		// Decide is enabled as soon as one item is picked.
		if (m_selectObjectTutorial != null)
		{
			m_decideBuuton.GetComponent<UIButton>().isEnabled = true;
			m_decideBuuton.GetComponent<BoxCollider>().enabled = true;
		}
	}

	/// <summary>
	/// Routes to the single-pick toggle in that mode; otherwise toggles obj in or out of the five
	/// slots.
	/// </summary>
	public void PushStartupItemInner(GameObject obj , bool isPush)
	{
		if(m_mainTutorialFlag) {
			PushStartupItemInnerForTutorial(obj, isPush);
			return;
		}
		// Once the selection is decided, taps are ignored until InpuReset clears m_bdecideList.
		if(m_bdecideList == false){
			int count = 0;
			if(obj.GetComponent<StartupItem>().IsChoiced() == true){
				obj.GetComponent<StartupItem>().SetChoice(false);
				if(isPush == true){
					SoundManager.Instance.PlaySE(SEID.SE_MENU);
				}
				// Clears the slot holding obj and recounts the remaining filled slots in the same
				// pass.
				for(int i=0; i < m_selectObjects.Length;i++)
				{
					if(m_selectObjects[i] == obj){
						m_selectObjects[i] = null;
						m_ChoiceFrameObject[i].SetActive(false);
						m_ChoiceFrameObject[i].transform.parent = this.m_DummyParent.transform;
						m_choicedMemberBody[i].SetActive(false);
						m_choicedMemberName[i].SetActive(false);
						// Releasing slot 0 also blanks the single-pick name label, which mirrors
						// slot 0's name.
						if (i == 0) {
							m_choicedMemberNameTutorial.GetComponent<UILabel>().text = "";
						}
					}
					if(m_selectObjects[i] != null){
						count++;
					}
				}
				m_choiceNum = count;
				UpdateParam();
				if(count != m_selectObjects.Length)
				{
					m_decideBuuton.GetComponent<UIButton>().isEnabled = false;
					m_decideBuuton.GetComponent<BoxCollider>().enabled = false;	
				}
				return;
			}else{
				// A full selection ignores new taps, with no sound.
				if(m_choiceNum != m_selectObjects.Length)
				{
					bool newChoice = false;
					// Fills only the first empty slot. Example: slots [A, null, C, null, null] put
					// obj in slot 1, which shows obj's sub parameter, and count ends at 3.
					for(int i=0; i < m_selectObjects.Length;i++)
					{
						if(m_selectObjects[i] != null){
							count++;
						}else{
							if(newChoice == false){
								m_selectObjects[i] = obj;
								obj.GetComponent<StartupItem>().SetChoice(true);
								count++;
								newChoice = true;
								
								m_ChoiceFrameObject[i].SetActive(true);
								m_ChoiceFrameObject[i].transform.parent = obj.transform;
								m_ChoiceFrameObject[i].transform.localPosition = new Vector3(0,0,0);
								m_choicedMemberBody[i].SetActive(true);
								m_choicedMemberName[i].SetActive(true);

								UnitParameter parameter;

								// Slot 0 shows the main parameter and slots 1-4 the sub parameter,
								// so one member can show different data depending on its slot.
								if( i==0){
									parameter = obj.GetComponent<StartupItem>().GetParam();
								}else{
									parameter = obj.GetComponent<StartupItem>().GetSubParam();
								}

								this.gameObject.AddComponent< AttachAssetBundleTexture >().SetInfo( m_choicedMemberBody[i].GetComponent<UITexture>() , DataBase.GetCharacterBody(parameter) , true );
								m_choicedMemberName[i].GetComponent<UILabel>().text = SystemGlobalText.Instance.GetText(4, parameter.id);
								// Slot 0 is filled by this point because the first empty slot is
								// filled first, so its name goes into the single-pick name label.
								if (m_selectObjects != null && m_selectObjects.Length > 0) {
									UnitParameter parameterNickName = m_selectObjects[0].GetComponent<StartupItem>().GetParam();
									m_choicedMemberNameTutorial.GetComponent<UILabel>().text = SystemGlobalText.Instance.GetText(4, parameterNickName.id);
								}
							}
						}
					}
					m_choiceNum = count;
					UpdateParam();				
				}else{
					return;
				}

				if(isPush == true){
					SoundManager.Instance.PlaySE(SEID.SE_MENU);
				}
				// Decide is enabled only when all five slots are filled.
				if(count == m_selectObjects.Length)
				{
					m_decideBuuton.GetComponent<UIButton>().isEnabled = true;
					m_decideBuuton.GetComponent<BoxCollider>().enabled = true;
				} 
			}
		}
	}

	/// <summary>
	/// Builds one item per list entry under m_charaGrid after destroying any earlier items. In
	/// five-pick mode entry i pairs with subMemberList[i], which must be at least as long as
	/// memberList; single-pick mode pairs each with a new empty UnitParameter.
	/// </summary>
	public void CreateMemberItem()
	{
		UnitParameter[] memberList;
		
		if (m_mainTutorialFlag) {
			memberList = FirstUserSelectMember_NW_Manager.GetInst().GetFavoriteMemberList();
		} else {
			memberList = FirstUserSelectMember_NW_Manager.GetInst().GetMemberList();
		}

		UnitParameter[] subMemberList = FirstUserSelectMember_NW_Manager.GetInst().GetSubMemberList();

		
		if(m_baseFaceObjects != null)
		{
			for(int i=0; i < m_baseFaceObjects.Length;i++)
			{
				if( m_baseFaceObjects[i] != null )
				{
					GameObject.Destroy(m_baseFaceObjects[i]);
					m_baseFaceObjects[i] = null;
				}
			}
		}

		m_baseFaceObjects = new GameObject[memberList.Length];
		int memberCount = 0;

		for(int i=0;i<memberList.Length; i++)
		{
			GameObject obj = GameObject.Instantiate(m_charaPref, new Vector3(0,0,0),Quaternion.identity) as GameObject;
			obj.transform.parent = m_charaGrid.transform;
			obj.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
			obj.transform.localPosition = new Vector3(0,0,0);
			// Names are zero-padded, e.g. index 7 becomes item_007.
			obj.name = "item_" +  string.Format("{0:000}", i);

            UnitParameter subParam;
			if (m_mainTutorialFlag) {
				UnitParameter dummySubParam = new UnitParameter();
				subParam = dummySubParam;
				} else {
				subParam = subMemberList[i];
                }

			obj.GetComponent<StartupItem>().SetParam( base.gameObject, memberList[i],subParam ,m_charaPanel);
			m_baseFaceObjects[i] = obj;
			memberCount++;
		}
		
		//サイズがImageから設定されるので変更が終わった時点で呼び直し
		m_charaGrid.GetComponent<UIGrid>().Reposition();

	}
	
	/// <summary>
	/// Shows items whose name text from table 5 starts with a character from startChar to endChar
	/// inclusive, hides the rest, then resets the scroll and re-lays out the grid.
	/// </summary>
	public void Filterring(char startChar,char endChar)
	{
		for(int i=0; i < m_baseFaceObjects.Length;i++)
		{
            if(m_baseFaceObjects[i] == null) continue;
			string message = SystemGlobalText.Instance.GetText(5, m_baseFaceObjects[i].GetComponent<StartupItem>().GetParam().id);
			// Missing text becomes a space, which falls below 'あ', so the item is hidden under the
			// default filter.
			if(message == null)message = " ";
			// あ行画像表示名
			if(message[0] >= startChar && message[0] <= endChar  )
			{
				m_baseFaceObjects[i].SetActive(true);
			}
			else
			{
				m_baseFaceObjects[i].SetActive(false);
			}
			
		}
		m_Reseter.ResetScroll();
		m_charaGrid.GetComponent<UIGrid>().Reposition();
	}
	
	/// <summary>
	/// Sets the decision flag only when the selection is complete, and Update acts on it next
	/// frame; the sound plays either way.
	/// </summary>
	public void PressDecide()
	{
		if (m_mainTutorialFlag) {
			if (m_selectObjectTutorial != null) {
				m_bdecideList = true;
			}
		} else {
			if(m_choiceNum == m_selectObjects.Length)
			{
				m_bdecideList = true;
			}
		}

		SoundManager.Instance.PlaySE(SEID.SE_MENU);
	}

	/// <summary>
	/// Update closes the detail window on the next frame in WaitCharacterDeteil.
	/// </summary>
	public void PressReturn()
	{
		m_closeButton = true;

		SoundManager.Instance.PlaySE(SEID.SE_BACK);
	}

	/// <summary>
	/// Update runs ChoiceRandomMember on the next frame in WaitChoice.
	/// </summary>
	public void PressRandom()
	{
		m_pressRandom = true;
		SoundManager.Instance.PlaySE(SEID.SE_MENU);
	}
	/// <summary>
	/// Sums perf and ment over the picks: slot 0 adds its main parameter, other slots their sub
	/// parameter. Example: slot 0 perf 10 and slot 2 sub perf 7 give a perf label of 17.
	/// </summary>
	public void UpdateParam()
	{
		int perf = 0;
		int ment = 0;

		if (m_mainTutorialFlag) {
			if (m_selectObjectTutorial != null) {
				UnitParameter parameter = m_selectObjectTutorial.GetComponent<StartupItem>().GetParam();
				perf += parameter.perf;
				ment += parameter.ment;
			}
		} else if(m_selectObjects != null)
		{
			for(int i=0; i < m_selectObjects.Length;i++)
			{
				if(m_selectObjects[i] != null){

					UnitParameter parameter;

					if( i == 0){
						parameter = m_selectObjects[i].GetComponent<StartupItem>().GetParam();
					}else{
						parameter = m_selectObjects[i].GetComponent<StartupItem>().GetSubParam();
					}

					perf += parameter.perf;
					ment += parameter.ment;
				}
			}
		}

		m_perfLabel.GetComponent<UILabel>().text = perf.ToString();
		m_mentLabel.GetComponent<UILabel>().text = ment.ToString();

	}
	
	/// <summary>
	/// Releases the current picks without sound, then picks at random without repeats from all
	/// created items, items hidden by the name filter included. Five-pick mode needs at least five
	/// items to fill the slots.
	/// </summary>
	public void ChoiceRandomMember()
	{
		if (m_mainTutorialFlag) {
			if (m_selectObjectTutorial != null) {
				PushStartupItemInner(m_selectObjectTutorial, false);
			}

			List<GameObject> randamList = new List<GameObject>();
			randamList.AddRange( m_baseFaceObjects );
			// Random.Range with ints excludes the upper bound, so rnd is always a valid index.
			int rnd = Random.Range(0, randamList.Count);
			PushStartupItemInner( randamList[rnd], false );
			randamList.RemoveAt( rnd );
		} else {
			for(int i=0; i < m_selectObjects.Length;i++)
			{
				if(m_selectObjects[i] != null)
				{
					PushStartupItemInner(m_selectObjects[i],false);
				}
			}
			
			List<GameObject> randamList = new List<GameObject>();
			randamList.AddRange( m_baseFaceObjects );
			
			for(int i=0; i < m_selectObjects.Length;i++)
			{
				int rnd = Random.Range(0, randamList.Count);
				PushStartupItemInner( randamList[rnd],false );
				randamList.RemoveAt( rnd );
			}
		}
		UpdateParam();
		
		SoundManager.Instance.PlaySE(SEID.SE_MENU);
	}
	
	/// <summary>
	/// In single-pick mode each remove button releases the one pick; in five-pick mode button N
	/// releases slot N-1.
	/// </summary>
	public void PushRemoveMember1()
	{
		if (m_mainTutorialFlag) {
			PushStartupItemInner(m_selectObjectTutorial, true);
		} else {
			PushStartupItemInner(m_selectObjects[0],true);
		}
	}

	public void PushRemoveMember2()
	{
		if (m_mainTutorialFlag) {
			PushStartupItemInner(m_selectObjectTutorial, true);
		} else {
			PushStartupItemInner(m_selectObjects[1], true);
		}
	}

	public void PushRemoveMember3()
	{
		if (m_mainTutorialFlag) {
			PushStartupItemInner(m_selectObjectTutorial, true);
		} else {
			PushStartupItemInner(m_selectObjects[2], true);
		}
	}

	public void PushRemoveMember4()
	{
		if (m_mainTutorialFlag) {
			PushStartupItemInner(m_selectObjectTutorial, true);
		} else {
			PushStartupItemInner(m_selectObjects[3], true);
		}
	}

	public void PushRemoveMember5()
	{
		if (m_mainTutorialFlag) {
			PushStartupItemInner(m_selectObjectTutorial, true);
		} else {
			PushStartupItemInner(m_selectObjects[4], true);
		}
	}

	public void PressFilterring(NameFilterMenu menu)
	{
		Filterring(menu.m_filterStart , menu.m_filterEnd);
	}
	
	/// <summary>
	/// Releases every pick without per-item sound, then plays one sound.
	/// </summary>
	public void PushRemoveMemberAll()
	{
		if (m_mainTutorialFlag) {
			if (m_selectObjectTutorial != null) {
				PushStartupItemInner(m_selectObjectTutorial, false);
			}
		} else {
			for(int i=0; i < m_selectObjects.Length;i++)
			{
				if(m_selectObjects[i] != null)
				{
					PushStartupItemInner(m_selectObjects[i],false);
				}
			}
		}
		SoundManager.Instance.PlaySE(SEID.SE_MENU);
	}

	/// <summary>
	/// Stores the target scene, starts the out-animation of each non-null entry and hands over to
	/// WaitAnimation, which loads the scene once they finish.
	/// </summary>
	public override void ChangeScene(string sceneName)
	{
		m_nextSceneName = sceneName;
		foreach(GameObject obj  in m_outAnimObjects)
		{
			if(obj != null)
			{
				obj.GetComponent<AnimationController>().PlayOutAnimation();
			}
		}
		
		m_step = StartUpStep.WaitAnimation;
		
	}
}
