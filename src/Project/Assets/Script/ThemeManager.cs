/*
 * Drives the theme list screen through m_step in Update. It first requests group-change data, then
 * asks Theme_NW_Manager for the theme list. When that access ends, it builds one clone of
 * m_baseThemeObj per entry under m_themePanel. LOAD_END is the resting state, and the only one in
 * which ChangeScene and OnGroupChange act. A scene change plays every out animation and loads the
 * next scene once they end. A group change hands control to GroupChangeManager; when that reaches
 * its resource wait, the clones are destroyed and the list is reloaded.
 */
using UnityEngine;

//お題一覧画面
public class ThemeManager : BaseManager {

	/// <summary>
	/// Starts at 3 and is replaced by the real list length after loading. ChangeThemeItemBoxColider
	/// uses it as its loop bound.
	/// </summary>
	int m_themeNum;//一覧表示数数

	public GameObject m_baseThemeObj;		//ベースお題一覧UIオブジェクト
	/// <summary>
	/// Has m_themeMaxNum slots. The fetched list must not be longer than that, since clones are
	/// stored by list index.
	/// </summary>
	private GameObject[] m_cloneThemeObjects;	//お題一覧UIオブジェクト

	public GameObject m_themePopObj;		//お題一覧のお題を押したとき表示させるポップオブジェクト
	public GameObject m_themeBgObj;			//ポップ表示時の暗幕
	public GameObject m_themePanel;			//お題を含んだパネル

	public enum MAIN_STEP
	{
		LOAD,			//ロード
		LOAD_WAIT,		//ロード待機
		LOAD_END,		//ロード終了
		eOUT_ANIMATION_WAIT,	//アウトアニメーション待ち
		eGROUPCHANGE,			//グループ変更
		eGROUPCHANGE_START,		//グループ切替開始（復帰）
		eGET_GROUPCHANGE_NW,	//グループ変更ネットワーク取得
		eWAIT_GROUPCHANGE_NW,	//グループ変更ネットワーク待ち
	};

	private MAIN_STEP m_step;
	private int m_themeMaxNum = 100;//お題一覧の枠の数
	public GameObject[] m_AllButtonObjects;	//ボタンのコライダーOn/Offするため

	private bool m_tutorial = false;	//チュートリアルフラグ(表示しているかどうか)

	private ThemeItemData[] m_themeItemInfo;
	public GameObject m_commonObj;

	public GameObject[] m_outAnimObjects;
	public string m_nextSceneName;

	public AnimationController m_InAnime;		//インアニメーション
	public GameObject m_groupchange_manager;	//グループ切り替えマネージャ
	public GameObject m_groupchange_UI;			//グループ切り替えUI
	public GameObject m_groupchange_btn;		//グループ切り替えボタン

	void Start()
	{
		GameStateManager.SetPageTitle("お題");
		GameStateManager.SetBottomMessage(SystemGlobalText.Instance.GetText(0, SystemTextDef.EMsgKind.eMsg_Theme01));
		// Starts at the group-change request rather than LOAD, so theme data is fetched only after
		// that access has ended.
		m_step = MAIN_STEP.eGET_GROUPCHANGE_NW;
		m_cloneThemeObjects = new GameObject[m_themeMaxNum];
		m_themeNum = 3;

		m_commonObj.GetComponent<Common>().SetManagerObject(this.gameObject);

		//イン開始
		m_InAnime.PlayInAnimation();

	}

	void Update()
	{
		// Button visibility is managed only when g_DispChangeGroupBtn is set. The button is hidden
		// while m_step is eGROUPCHANGE.
		if((GameStateManager.g_DispChangeGroupBtn)){
			if(m_step == MAIN_STEP.eGROUPCHANGE){
				m_groupchange_btn.SetActiveRecursively (false);	//グループ切り替え画面ではボタン非表示
			}else{
				m_groupchange_btn.SetActiveRecursively (true);	//グループ切り替え画面以外ではボタン表示
			}
		}

		switch(m_step)
		{
		case MAIN_STEP.eGET_GROUPCHANGE_NW:
			//取得開始
			m_groupchange_UI.SetActive (false);	//グループ切り替え用ダミー（非表示）
			GroupChange_NW_Manager.GetInst ().RequestAccsessChangeGroupFirst ();
			m_step = MAIN_STEP.eWAIT_GROUPCHANGE_NW;
			break;
		case MAIN_STEP.eWAIT_GROUPCHANGE_NW:
			if (GroupChange_NW_Manager.GetInst ().IsAccessEnd ()) {
				m_step = MAIN_STEP.LOAD;
			}
			break;
		
		case MAIN_STEP.LOAD:		//ロード
			Theme_NW_Manager.GetInst().GetThemeData();
			// The m_step++ here and in LOAD_WAIT relies on the enum order LOAD, LOAD_WAIT,
			// LOAD_END.
			m_step++;
			break;
		case MAIN_STEP.LOAD_WAIT:	//ロード待機
			if(Theme_NW_Manager.GetInst().IsAccessEnd())
			{
				m_themeItemInfo = Theme_NW_Manager.GetInst().GetThemeList();
				//お題一覧クローンUIオブジェクトの作成をしていく
				for(int i = 0;i < m_themeItemInfo.Length;i++)
				{
					m_cloneThemeObjects[i] = Instantiate(m_baseThemeObj) as GameObject;
					m_cloneThemeObjects[i].transform.parent = m_themePanel.transform;
					m_cloneThemeObjects[i].transform.localScale = Vector3.one;
					// Each entry sits 100 units below the previous one: entry 0 at y 0, entry 2 at
					// y -200.
					m_cloneThemeObjects[i].transform.localPosition = new Vector3(0.0f,(-100)*i,0.0f);
					m_cloneThemeObjects[i].GetComponent<ThemeItem>().SetThemePopObj(m_themePopObj);
					m_cloneThemeObjects[i].GetComponent<ThemeItem>().DataSet(m_themeItemInfo[i]);
					m_cloneThemeObjects[i].GetComponent<ThemeItem>().SetManagerObj(this.gameObject);
				}
				
				// From here on, m_themeNum matches the number of clones, which
				// ChangeThemeItemBoxColider relies on.
				m_themeNum = m_themeItemInfo.Length;
				m_step++;

				//グループ外しアニメーション開始
				if(m_groupchange_manager.activeSelf){
					m_groupchange_manager.GetComponent<GroupChangeManager> ().OutWipeAnim (GameStateManager.g_selectedGroup,false);
				}

			}
			break;
		case MAIN_STEP.LOAD_END:	//ロード終了
			// With g_tutorial equal to 33, the first LOAD_END frame starts the THEME tutorial. On
			// later frames, colliders stay off while m_returnData is negative. Once it is 0 or
			// more, they are switched on and g_tutorial is cleared to 0, so this block stops
			// running.
			if (GameStateManager.g_tutorial == 33)
			{
				if (m_tutorial == false)//チュートリアル起動開始
				{
					TutorialManager.Instance.StartTutorial(eTUTORIAL_STEP.THEME);
					m_tutorial = true;
				}
				//まだチュートリアル表示中ならボタンコライダーオフ
				else if ( 0 > PopUpManager.Instance.m_returnData)//ポップアップウインドウあるいは"ほかの"戻り値
				{
					for (int i = 0; i < m_AllButtonObjects.Length; i++)
					{
						if (m_AllButtonObjects[i].GetComponent<BoxCollider>() != null)
						{
							m_AllButtonObjects[i].GetComponent<BoxCollider>().enabled = false;
						}
					}						
					ChangeThemeItemBoxColider(false);
				}
				//チュートリアル終了してたらボタンコライダーオン
				else
				{
					for (int i = 0; i < m_AllButtonObjects.Length; i++)
					{
						if (m_AllButtonObjects[i].GetComponent<BoxCollider>() != null)
						{
							m_AllButtonObjects[i].GetComponent<BoxCollider>().enabled = true;
						}
					}
					ChangeThemeItemBoxColider(true);
				
					GameStateManager.g_tutorial = 0;
				}
			}
			break;

		case MAIN_STEP.eOUT_ANIMATION_WAIT:
			// An empty m_outAnimObjects counts as finished. LoadLevel is called on any frame where
			// every AnimationController reports its animation has ended.
			bool isEnd = true;
			foreach(GameObject outAnimObj in m_outAnimObjects)
			{
				if(!outAnimObj.GetComponent<AnimationController>().IsAnimationEnd())
				{
					isEnd = false;
					break;
				}
			}
			if(isEnd)
			{
				GameStateManager.LoadLevel(m_nextSceneName);
			}

			break;
		case MAIN_STEP.eGROUPCHANGE:
			// Only these two GroupChangeManager steps are acted on; any other step leaves m_step
			// at eGROUPCHANGE.
			GROUP_CHANGE_STEP tempStep = m_groupchange_manager.GetComponent<GroupChangeManager>().GetStep();
			switch(tempStep){
				case GROUP_CHANGE_STEP.eRES_SCENE_WAIT:	//リソースシーン待ち
					m_step=MAIN_STEP.eGROUPCHANGE_START;
					break;
				case GROUP_CHANGE_STEP.eEND:			//終了
					GroupChangeEnd();						//あっても 復帰処理あり＋G変更処理があるのでgroupchange動かさなくても大丈夫。
					break;
			}
			break;
		case MAIN_STEP.eGROUPCHANGE_START:			//グループ変更後にお題一覧を読み込み直す
			// Destroys the clones built for the previous list, then requests the new one.
			// GroupChangeEnd here hides m_groupchange_UI and sets LOAD_END, which the following
			// line replaces with LOAD_WAIT, so the new list is built when the access ends.
			for(int i = 0;i < m_themeItemInfo.Length;i++){
				Destroy(m_cloneThemeObjects[i]);
			}
			m_cloneThemeObjects = new GameObject[m_themeMaxNum];
			Theme_NW_Manager.GetInst().GetThemeData();
			GroupChangeEnd();
			m_step = MAIN_STEP.LOAD_WAIT;
			break;

		}
	}


	//戻るボタン
	void PressReturn()
	{
		// During a group change, the return button is forwarded to GroupChangeManager. Otherwise
		// ChangeScene("HomeMenu") acts only once loading has finished.
		if(m_step == MAIN_STEP.eGROUPCHANGE){
			m_groupchange_manager.GetComponent<GroupChangeManager>().SendMessage("PressReturnButton");	//前画面へ戻るボタンと等価イベントとして処理
		}else{
			SoundManager.Instance.PlaySE((int)CueInfo.eSE_CUE.eCUE_CANCEL);
			ChangeScene("HomeMenu");
		}
	}

	//お題の画像コライダーをONOFFする
	public void ChangeThemeItemBoxColider(bool set)
	{
		// Always hides m_themeBgObj as well, so this pairs with OpenPop: opening a popup shows the
		// backdrop, and re-enabling the items hides it.
		for(int i = 0;i < m_themeNum;i++){
			m_cloneThemeObjects[i].GetComponent<BoxCollider>().enabled = set;
		}
		m_themeBgObj.SetActive(false);
	}
	//ポップが開かれた時ようの暗幕
	public void OpenPop()
	{
		m_themeBgObj.SetActive(true);
	}


	public override void ChangeScene(string sceneName)
	{
		//ロードが終わるまでは反応させない
		if(m_step == MAIN_STEP.LOAD_END)
		{
			m_nextSceneName = sceneName;
			
			foreach(GameObject outAnimObj in m_outAnimObjects)
			{
				outAnimObj.GetComponent<AnimationController>().PlayOutAnimation();
			}

			m_step = MAIN_STEP.eOUT_ANIMATION_WAIT;
		}
	}

	//上部ボタン押したときに呼ばれるかも
	public void OnGroupChange(){
		if(m_step == MAIN_STEP.LOAD_END)	//ロードが終わるまでは反応させない
		{
			SoundManager.Instance.PlaySE((int)CueInfo.eSE_CUE.eCUE_OK);

			m_commonObj.GetComponent<Common>().SendMessage("GroupChangeOpenButton");	//non UI表示

			m_step = MAIN_STEP.eGROUPCHANGE;	//グループチェンジフェード呼び出しイベントへ割り込む
			m_groupchange_manager.SetActive(true);
			m_groupchange_UI.SetActive(true);	//ボタンを非表示にするため
			m_groupchange_manager.GetComponent<GroupChangeManager>().Init();
		}
	}
	
	//グループ変更終了。
	public void GroupChangeEnd(){
		//グループ変更し終える前にまた呼ばれないように。
		if(m_step != MAIN_STEP.LOAD_END){
			m_step = MAIN_STEP.LOAD_END;

			m_groupchange_UI.SetActive (false);	//グループ切り替え用ダミー（非表示）
		}
	}

}
