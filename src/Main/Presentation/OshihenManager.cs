/*
 * Drives the favorite member selection screen as a per-frame state machine. The first Update asks
 * Oshihen_NW_Manager for the member list, and when that access ends it builds one scroll item per
 * ID and waits for an item press. The pressed item's ID is sent as the new favorite member, and
 * the screen then plays its out animations and loads MyPage. A return press plays the same
 * animations and loads MyPage without sending anything.
 */
using UnityEngine;

public class OshihenManager : BaseManager {

	public GameObject m_MemberScrollPanel;
	public GameObject m_MemberScrollGrid;
	public GameObject m_MemberScrollPref;
	public GameObject m_MemberScrollRoot;
	
	private GameObject[] m_PhotoItems;
	
	
	public GameObject[] m_ActiveOffObjects;
	public GameObject m_commonObj;
	
	public GameObject[] m_outAnimObjects;	
	public string m_nextSceneName;
	public GameObject m_Anim;	
	
	/// <summary>
	/// Starts at enInit, the enum's zero value, so the first Update starts the member list request.
	/// </summary>
	private OshimenStep m_step;
	
	/// <summary>
	/// Set by the first item press and read by Update. While it is null, the screen keeps waiting
	/// for a choice.
	/// </summary>
	GameObject m_choiceObj;

	//------------------------------
	// 推しメン画面ステップ
	//------------------------------
	enum OshimenStep {
		enInit = 0,
		enWaitGetListAPI,
		enWaitDecideOshimen,
		enWaitChangeOshimenAPI,
		enWaitOutAnimation,
		enWaitCanOutStep,
	}	

	// Use this for initialization
	void Start () {
		//ページ情報
		GameStateManager.SetPageTitle(SystemGlobalText.Instance.GetText(0,151));
		
		// オーバー画面用
		GameStateManager.SetBottomMessage(SystemGlobalText.Instance.GetText(0,224));
		
		
		// ポップアップからのレスポンス用にセット
		this.m_commonObj.GetComponent<Common>().SetManagerObject(this.gameObject);
		
		// 各種設定
		// アイテムリストは非アクテブ
		m_MemberScrollRoot.SetActive(false);
		
		for(int i=0; i < m_ActiveOffObjects.Length; i ++){
			m_ActiveOffObjects[i].SetActive(false);
		}
		
		// リストは非アクテブ
		m_MemberScrollRoot.SetActive(false);
	}
	
	
	// Update is called once per frame
	void Update () {
		switch(m_step) {
		case OshimenStep.enInit:
			// 押しメンIDリスト画像をゲットしにいく
			Oshihen_NW_Manager.GetInst().GetMemberListAPI();
			m_step = OshimenStep.enWaitGetListAPI;
			break;
		case OshimenStep.enWaitGetListAPI:
			// アクセス終わってたら次のアニメーションへ
			if(Oshihen_NW_Manager.GetInst().IsAccessEnd()) {

				// メンバーアイテム作る
				CreateMemberItem();
				// リストをアクテブ
				m_MemberScrollRoot.SetActive(true);
				
				// アニメーションを開放
				m_Anim.GetComponent<AnimationController>().PlayInAnimation();
				
				m_step = OshimenStep.enWaitDecideOshimen;
			}
			break;
		case OshimenStep.enWaitDecideOshimen:
			if(m_choiceObj != null) {
				// Passing true makes the change request store a member rather than a picture.
				Oshihen_NW_Manager.GetInst().ChangeOshimenAPI(m_choiceObj.GetComponent<OshimenItem>().GetID(),true);
				m_step = OshimenStep.enWaitChangeOshimenAPI;
			}
			break;
		case OshimenStep.enWaitChangeOshimenAPI:
			// アクセス終わってたら次のアニメーションへ
			if(Oshihen_NW_Manager.GetInst().IsAccessEnd()) {
				// ChangeSceneForce is needed here because ChangeScene ignores calls outside
				// enWaitDecideOshimen and enWaitCanOutStep, and the step is now
				// enWaitChangeOshimenAPI.
				ChangeSceneForce("MyPage");
			}
			break;
		case OshimenStep.enWaitOutAnimation:
			// If m_outAnimObjects is empty, the loop never runs and the scene loads at once.
			bool isAllEnd = true;
			foreach(GameObject obj in m_outAnimObjects) {
				if(!obj.GetComponent<AnimationController>().IsAnimationEnd()) {
					isAllEnd = false;
					break;
				}
			}
			
			
			if(isAllEnd) {
				GameStateManager.LoadLevel(m_nextSceneName,false);
			}
			break;
		default:
			break;
		}	
	}
	
	// 推しメンの枠を、押しメンＩＤリストから生成していく
	public void CreateMemberItem() {
		// Destroys items from a previous build so that repeated calls do not stack rows in the
		// grid.
		if(m_PhotoItems != null){
			for(int i=0; i < m_PhotoItems.Length;i++) {
				if(m_PhotoItems[i] != null){
					Destroy(m_PhotoItems[i]);
					m_PhotoItems[i] = null;
				}
			}
		}
		int[] itemList = null;
		itemList = Oshihen_NW_Manager.GetInst().GetOshimenList();
		// なければ空のリストにする
		if(itemList == null) {
			itemList = new int[0];
		}
		
		
		// メモリセット
		m_PhotoItems = new GameObject[itemList.Length];
		// アイテムリストを使って、枠を作る
		for(int i=0; i < itemList.Length; i++) {
			//リストアイテム設定
			GameObject item = Instantiate(m_MemberScrollPref, Vector3.zero, Quaternion.identity) as GameObject;
			// 同士関係
			item.transform.parent = m_MemberScrollGrid.transform;
			// スケール
			item.transform.localScale = new Vector3(0.6f, 0.6f, 1.0f);
			// アイテム名
			item.name = ("item_" + string.Format("{0:000}",i));
			// メンバーID
			int id = 0;
			// カラーID
			int cid = 0;
		
			id =  itemList[i];
			
			// Starts at 1 and is replaced by the value for the selected group. A group not listed
			// in the switch keeps 1.
			cid = 1;
			switch(GameStateManager.g_selectedGroup) {
				case SELECTED_GROUP.SELECTED_GROUP_PRIDELOR:
				cid = 1;
				break;
				case SELECTED_GROUP.SELECTED_GROUP_ALBETOR:
				cid = 100001;
				break;
				case SELECTED_GROUP.SELECTED_GROUP_TELREVIO:
				cid = 200001;
				break;
				case SELECTED_GROUP.SELECTED_GROUP_TELNORA:
				cid = 300001;
				break;
			}
			
			// 生成
			item.GetComponent<OshimenItem>().CreateOshimenItem(this.gameObject, i, id,SystemGlobalText.Instance.GetText(4,id),cid);	
			
			m_PhotoItems[i] = item;
		}
		// 整列させる
		m_MemberScrollGrid.GetComponent<UIGrid>().Reposition();
		// リストを表示
		m_MemberScrollRoot.SetActive(true);
		// 全てフィルタリング
		Filterring('あ','ん');
	}
	
	/// <summary>
	/// Shows an item only when the first character of its SystemGlobalText table 5 entry lies
	/// between startChar and endChar inclusive, compared as UTF-16 code units. It then re-lays out
	/// the grid and resets the scroll. Missing or empty text becomes a space, which sorts below
	/// 'あ', so such items are hidden by the 'あ' to 'ん' range that CreateMemberItem uses.
	/// </summary>
	public void Filterring(char startChar, char endChar) {
		for(int i=0; i < m_PhotoItems.Length ; i ++) {
			if(m_PhotoItems[i] == null) {
				continue;
			}
			// 名前確認
			string memberText = SystemGlobalText.Instance.GetText(5,m_PhotoItems[i].GetComponent<OshimenItem>().GetID());
			if(string.IsNullOrEmpty(memberText)) {
				memberText = " ";
			}
			// 開始文字から終了文字を含むならtrue
			m_PhotoItems[i].SetActive(((memberText[0] >= startChar) && (memberText[0] <= endChar)));
		}
		// 整列させる
		m_MemberScrollGrid.GetComponent<UIGrid>().Reposition();
		m_MemberScrollPanel.GetComponent<ScrollReseter>().ResetScroll();	
	}
	
	// アイテムボタン
	public void PushOshimenItem(GameObject obj) {
		// Only the first press is kept. Later presses are ignored because m_choiceObj is never
		// cleared in this class.
		if(m_choiceObj == null) {
			m_choiceObj = obj;
			SoundManager.Instance.PlaySE(0);
		}
	}
	
	// マイページに戻る
	public void PressReturn() {
		ChangeScene("MyPage");
		SoundManager.Instance.PlaySE(2);
	}
	
	public void ChangeSceneForce(string  sceneName) {
		// Moving to enWaitCanOutStep first lets ChangeScene accept the call.
		m_step = OshimenStep.enWaitCanOutStep;
		ChangeScene(sceneName);	
	}
	
	// シーンチェンジ
	public override void ChangeScene(string sceneName) {
		// In any other step this does nothing, so a return press while the list is loading or the
		// choice is being sent is ignored.
		if((m_step == OshimenStep.enWaitDecideOshimen)||(m_step == OshimenStep.enWaitCanOutStep)) {
			// シーン名を控えておく
			m_nextSceneName = sceneName;
			
			foreach(GameObject obj in m_outAnimObjects) {
				//--------------------------------------------
				// アニメーション
				//--------------------------------------------
				obj.GetComponent<AnimationController>().PlayOutAnimation();
			}
			
			m_step = OshimenStep.enWaitOutAnimation;
			
		}
	}
	
	public void PressFilterring(NameFilterMenu menu) {
		Filterring(menu.m_filterStart,menu.m_filterEnd);
	}		
}
