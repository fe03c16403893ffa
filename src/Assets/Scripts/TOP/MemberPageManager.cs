/*
 * Runs the member menu page. Start builds five menu plates from two parallel arrays, sets the
 * title and bottom texts, hides unused objects, loads the member image, starts the in-animation
 * and limits input in tutorial step 42. Update runs a step machine that starts at
 * eGET_GROUPCHANGE_NW: it requests group change data once, waits for that access to end, then
 * rests in enWait. ChangeScene and OnGroupChange act only in enWait. A scene change waits for
 * every out-animation to end before loading the scene, and the group change step watches
 * GroupChangeManager until GroupChangeEnd returns to enWait.
 */
using UnityEngine;

/// <summary>
/// <記載>
/// メンバー管理トップユーザーインターフェース.
/// メンバーリストへ飛ぶ フォトアルバム スロット拡張へ飛ぶ 旧メンバールームへ飛ぶ
/// <記載>
/// </summary>
public class MemberPageManager : BaseManager
{
	private enum PageStep
	{
		enWait = 0,
		eOUT_ANIMATION_WAIT,
		eGROUPCHANGE,
		eWAIT_GROUPCHANGE_NW,
		eGET_GROUPCHANGE_NW,
	}

	/// <summary>
	/// The initial step sends the group change request on the first Update, so menu input is
	/// ignored until that access ends.
	/// </summary>
	private PageStep m_step = PageStep.eGET_GROUPCHANGE_NW;

	public GameObject[] m_ActiveOffObj;
	public GameObject m_shopPref = null;

	//shop

	[SerializeField] public GameObject m_menuMemberImage;	// メンバーイメージオブジェクト子
	
	public GameObject m_commonObj;
	
	public GameObject[] m_outAnimObjects;
	[SerializeField] public string m_nextSceneName;
	public AnimationController m_InAnime;
	public GameObject m_groupchange_manager;
	public GameObject m_groupchange_UI;
	public GameObject m_groupchange_btn;


	public GameObject m_menuPlatePrefab = null;
	public GameObject[] m_animObj;
	public GameObject[] m_menuPlateObj;
	public GameObject m_markPrefab;

	/// <summary>
	/// The m_shop button.
	/// </summary>
	public GameObject m_shopBtn;

	void Start()
	{
		// Index i pairs a text id with a handler name, and plate i is parented under m_animObj[i],
		// so m_animObj needs at least five entries.
		int[] funcParamNames = new int[] { 60, 61, 62, 63, 64 };
		string[] funcNames = new string[] { "PushEditUnit", "PushCharaList", "PushProtectChara", "PushByeChara", "pushAlbum" };
		m_menuPlateObj = new GameObject[funcParamNames.Length];
		// Plates sit at x = 520 and y = 56 - 91*i, which gives 56, -35, -126, -217 and -308.
		float baseY = -91.0f;
		for (int i = 0; i < funcParamNames.Length; i++) {
			m_menuPlateObj[i] = CreateMenuPlate(520.0f, 56.0f + baseY * i, m_animObj[i].transform, funcNames[i], SystemGlobalText.Instance.GetText(0, funcParamNames[i]));
		}

		GameStateManager.SetPageTitle(SystemGlobalText.Instance.GetText(0, 149));
		GameStateManager.SetBottomMessage(SystemGlobalText.Instance.GetText(0, 221));

		//使わないボタンは殺す.
		for (int i = 0; i < m_ActiveOffObj.Length; i++) {
			m_ActiveOffObj[i].SetActive(false);
		}
		m_commonObj.GetComponent<Common>().SetManagerObject(gameObject);
		//メンバーイメージテクスチャ表示
		gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo(m_menuMemberImage.GetComponent<UITexture>(),
		                                           DataBase.GetMemberCont(GameStateManager.g_oshimenId, GameStateManager.g_oshimenPictureId), true);
		
		
		//インアニメーションスタート
		m_InAnime.PlayInAnimation();

		// In tutorial step 42, the menu, return and shop buttons are disabled and the return
		// sprites are grayed; CreateMenuPlate also disables every plate except PushEditUnit.
		if(GameStateManager.g_tutorial == 42)
		{
			m_commonObj.GetComponent<Common>().m_menuButtonOBject.GetComponent<BoxCollider>().enabled = false;
			m_commonObj.GetComponent<Common>().m_returnButtonObj.GetComponent<BoxCollider>().enabled = false;
			foreach(UISprite sprite in m_commonObj.GetComponent<Common>().m_returnButtonObj.GetComponentsInChildren<UISprite>())
			{
				sprite.color = Color.gray;
			}
			m_shopBtn.GetComponent<BoxCollider>().enabled = false;
		}
	}

	void Update()
	{
		// While this flag is set, the group change button is hidden during group change and shown
		// otherwise, rechecked every frame.
		if (GameStateManager.g_DispChangeGroupBtn) {
			if (m_step == PageStep.eGROUPCHANGE) {
				m_groupchange_btn.SetActiveRecursively(false);
			} else {
				m_groupchange_btn.SetActiveRecursively(true);
			}
		}

		switch (m_step) {
		case PageStep.enWait:
			break;
		case PageStep.eOUT_ANIMATION_WAIT:
			// The scene loads only once every out-animation object reports its end. An empty array
			// loads at once.
			bool end = true;
			foreach (GameObject obj in m_outAnimObjects) {
				if (!obj.GetComponent<AnimationController>().IsAnimationEnd()) {
					end = false;
					break;
				}
			}
			if (end) {
				GameStateManager.LoadLevel(m_nextSceneName, false);
			}
			break;
		case PageStep.eGROUPCHANGE:
			{
				GROUP_CHANGE_STEP groupStep = m_groupchange_manager.GetComponent<GroupChangeManager>().GetStep();
				switch (groupStep) {
				// eRES_SCENE_WAIT reruns Start, rebuilding the plates and texts, before ending the
				// group change; eEND only ends it.
				case GROUP_CHANGE_STEP.eRES_SCENE_WAIT:
				Start();
				GroupChangeEnd();
				break;
				case GROUP_CHANGE_STEP.eEND:
				GroupChangeEnd();
				break;
				default:
				break;
				}
			}
			break;
	case PageStep.eGET_GROUPCHANGE_NW:
	{
		m_groupchange_UI.SetActive(false);
		// The request is sent once, because the step moves on in the same frame.
		GroupChange_NW_Manager.GetInst().RequestAccsessChangeGroupFirst();
		m_step = PageStep.eWAIT_GROUPCHANGE_NW;
	}
	break;
	case PageStep.eWAIT_GROUPCHANGE_NW:
	{
		if (GroupChange_NW_Manager.GetInst().IsAccessEnd())
		{
			m_step = PageStep.enWait;
		}
	}
	break;
		}
	}

	private void PushCharaList()
	{
		// The sound plays even when ChangeScene ignores the call outside enWait.
		ChangeScene("CharacterList");
		//エフェクトサウンド
		SoundManager.Instance.PlaySE(0);
	}

	private void PushProtectChara()
	{
		ChangeScene("protectChara");
		//エフェクトサウンド
		SoundManager.Instance.PlaySE(0);
	}

	private void PushByeChara()
	{
		ChangeScene("byeChara");
		//エフェクトサウンド
		SoundManager.Instance.PlaySE(0);
	}

	private void PushEditUnit()
	{
		ChangeScene("Unit");
		//エフェクトサウンド
		SoundManager.Instance.PlaySE(0);
	}

	private void pushAlbum()
	{
		//アルバムへ
		ChangeScene("zukan");
		//エフェクトサウンド
		SoundManager.Instance.PlaySE(0);
	}
	private void PressReturn()
	{
		// During group change, Return is forwarded to GroupChangeManager instead of leaving the
		// page.
		if (m_step == PageStep.eGROUPCHANGE) {
			m_groupchange_manager.GetComponent<GroupChangeManager>().SendMessage("PressReturnButton");
		} else {
			ChangeScene("HomeMenu");
			//エフェクトサウンド
			SoundManager.Instance.PlaySE(2);
		}
	}

	public override void ChangeScene(string sceneName)
	{
		// Outside enWait the call is ignored, so repeated taps during the out-animation do not
		// restart it.
		if (m_step == PageStep.enWait) {
			m_nextSceneName = sceneName;
			foreach (GameObject obj in m_outAnimObjects) {
				obj.GetComponent<AnimationController>().PlayOutAnimation();
			}
			m_step = PageStep.eOUT_ANIMATION_WAIT;
		}
	}

	/// <summary>
	/// 部隊編成ボタンが押されたときに呼ばれる.
	/// </summary>
	public void OnGroupChange()
	{
		// Opens group change only from enWait, then switches the common UI and starts
		// GroupChangeManager.
		if (m_step == PageStep.enWait) {
			m_groupchange_manager.SetActive(true);
			SoundManager.Instance.PlaySE(0);
			m_commonObj.GetComponent<Common>().SendMessage("GroupChangeOpenButton");
			m_step = PageStep.eGROUPCHANGE;
			m_groupchange_UI.SetActive(true);
			m_groupchange_manager.GetComponent<GroupChangeManager>().Init();
		}
	}

	//共通UIのセンドメッセージから呼ばれる.
	/// <summary>
	/// Groups the change end.
	/// </summary>
	public void GroupChangeEnd()
	{
		// The guard makes repeated calls harmless: only the first one hides the UI and starts the
		// wipe-out animation.
		if (m_step != PageStep.enWait) {
			m_step = PageStep.enWait;
			m_groupchange_UI.SetActive(false);
			m_groupchange_manager.GetComponent<GroupChangeManager>().OutWipeAnim(GameStateManager.g_selectedGroup, false);
		}
	}

	/// <summary>
	/// ボタン呼び出し.
	/// </summary>
	/// <param name="x">The x coordinate.</param>
	/// <param name="y">The y coordinate.</param>
	/// <param name="parent">Parent.</param>
	/// <param name="func">Func.</param>
	/// <param name="label">Label.</param>
	public GameObject CreateMenuPlate(float x, float y, Transform parent, string func, string label)
	{
		GameObject menuPlatePrefab = Instantiate(m_menuPlatePrefab) as GameObject;
		// func is one of the handler names from Start, and this manager object is handed over with
		// it.
		menuPlatePrefab.GetComponent<MenuPlate>().SetParam(x, y, parent, gameObject, func, label);

		// In tutorial step 42, every plate except the PushEditUnit plate has its collider
		// disabled.
		if(GameStateManager.g_tutorial == 42 &&  func != "PushEditUnit")
		{
			BoxCollider boxCollider = menuPlatePrefab.GetComponent<BoxCollider>();
			boxCollider.enabled = false;
		}

		if(GameStateManager.g_tutorial == 42 &&  func == "PushEditUnit")
		{
			// A tutorial mark is placed under each child named tutorial_mark_in, with its local
			// position and scale reset.
			var Children = menuPlatePrefab.GetChildren();
			foreach(GameObject child in Children)
			{
				if(child.name == "tutorial_mark_in"){
					var mark = Instantiate(m_markPrefab, Vector3.zero, Quaternion.identity) as GameObject;
					mark.transform.parent = child.transform;
					mark.transform.localPosition = Vector3.zero;
					mark.transform.localScale = Vector3.one;
				}
			}
		}

		return menuPlatePrefab;
	}
}
