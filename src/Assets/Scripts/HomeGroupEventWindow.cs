/*
 * Group event popup whose buttons lead to the group event or to team editing. CreatePopup
 * activates the window, plays the in-animation and picks the text and buttons by type. Update
 * moves to eMAIN when the in-animation ends, and to eEND, deactivating the object, when the
 * out-animation ends. Buttons act only in eMAIN, and IsEnd reports eEND.
 */
using UnityEngine;

public class HomeGroupEventWindow : MonoBehaviour {

	/***********************************/
	//ステップ
	/***********************************/
	private enum STEP{
		eNONE,
		eSTARTANIMATION,
		eMAIN,
		eENDANIMATION,
		eEND
	}

	/***********************************/
	//メンバー変数
	/***********************************/
	private STEP m_step;
	public AnimationController m_animationController;
	public UILabel m_mainText;
	public GameObject m_challengeButtonObject;
	public GameObject m_oshihenButtonObject;
	public GameObject m_SetOshimenButtonObject;
	
	private GameObject m_baseManager;
	
	/*** 更新処理 ********************************/
	void Update () {
		// eNONE and eEND do nothing; once eEND deactivates the object, Update stops being called.
		switch(m_step){
		case STEP.eSTARTANIMATION:        //登場アニメーション再生中
			if(m_animationController.IsAnimationEnd()){
				m_step = STEP.eMAIN;
			}
			break;
		case STEP.eMAIN:      //インゲーム終了待ち
			break;
		case STEP.eENDANIMATION:      //アウトアニメーション再生中
			if(m_animationController.IsAnimationEnd()){
				m_step = STEP.eEND;
				gameObject.SetActive(false);
			}
			break;
		}
	}

	/***********************************/
	//ポップアップ
	/***********************************/
	public void CreatePopup(E_HOME_GROUPEVENT_TYPE type){
		gameObject.SetActive(true);
		m_animationController.PlayInAnimation();
		m_step = STEP.eSTARTANIMATION;


		m_mainText.text = string.Empty;
		// Every button is hidden first, so only the ones the chosen type enables are shown.
		m_challengeButtonObject.SetActive(false);
		m_oshihenButtonObject.SetActive(false);
		m_SetOshimenButtonObject.SetActive(false);
		
		switch(type){
		case E_HOME_GROUPEVENT_TYPE.e_SET_OSHIMEN:
			m_challengeButtonObject.SetActive(true);
			m_oshihenButtonObject.SetActive(true);
			// Text 564 is formatted with the favourite member's name, taken from text table 4 at
			// g_oshimenId.
			m_mainText.text = string.Format(SystemGlobalText.Instance.GetText(0,564),SystemGlobalText.Instance.GetText(4,GameStateManager.g_oshimenId));
			break;
		case E_HOME_GROUPEVENT_TYPE.e_NOTSET_OSHIMEN:
			m_SetOshimenButtonObject.SetActive(true);
			m_mainText.text = SystemGlobalText.Instance.GetText(0,565);
			break;
		}
	}
	
	/*** ベースマネージャーセッター ***/
	public void SetBaseManager(GameObject obj){
		m_baseManager = obj;
	}
	
	/*** エンドの取得 ***/
	public bool IsEnd(){
		return m_step == STEP.eEND;
	}
	
	/************************************************************/
	//各種ボタン
	/************************************************************/
	//推し編成へ遷移するボタン
	private void OshihenButton(){
		if(m_step == STEP.eMAIN){
			// Without a base manager, the level loads directly with no out-animation, and the step
			// stays eMAIN.
			if(m_baseManager != null){
				m_baseManager.GetComponent<BaseManager>().ChangeScene("Oshihen");
				m_animationController.PlayOutAnimation();
				m_step = STEP.eENDANIMATION;
			}else{
				Application.LoadLevel("Oshihen");
			}
		}
	}
	//グループイベントへ遷移するボタン
	private void ChallengeButton(){
		if(m_step == STEP.eMAIN){
			if(m_baseManager != null){
				m_baseManager.GetComponent<BaseManager>().ChangeScene("group_event");
				m_animationController.PlayOutAnimation();
				m_step = STEP.eENDANIMATION;
			}else{
				Application.LoadLevel("group_event");
			}
		}
	}
	/// <summary>
	/// Closing plays the out-animation only; Update then deactivates the window.
	/// </summary>
	private void CloseButton(){
		if(m_step == STEP.eMAIN){
			m_animationController.PlayOutAnimation();
			m_step = STEP.eENDANIMATION;
		}
	}
}
