/*
 * Shows one row of the score ranking list and builds its visible content only when needed.
 * CreateScoreRankItem stores the row data, the manager and the scroll panel, then resets the row's
 * flags so the row is redrawn. Every frame, UpdateInner measures how far the row sits from the
 * visible window and calls SetItem only when the row should switch between shown and hidden. The
 * first time the row is shown, SetItem creates the inner prefab, fills its widgets through Setting
 * and starts loading the face texture once per data assignment. Later switches only toggle the
 * inner object, its collider and the face. Click passes a press up to the manager as a message.
 */
using UnityEngine;

public class ScoreRankingItem : MonoBehaviour {

	/// <summary>
	/// Receives the "PressRanking" message on click; it stays null until CreateScoreRankItem runs,
	/// and Click does nothing before then.
	/// </summary>
	GameObject			m_manager;
	stScoreRankingInfo	m_info;
	/// <summary>
	/// Scroll panel whose local y is added to the row's own y to find the row's on-screen offset.
	/// </summary>
	UIDraggablePanel dragpanael;
	/// <summary>
	/// True once Setting has run and the face texture has been requested for the current m_info;
	/// CreateScoreRankItem clears it so a reused row picks up new data.
	/// </summary>
	bool m_bloaded;
	/// <summary>
	/// Last visibility passed to SetItem; UpdateInner compares against it so SetItem runs only on a
	/// change, not every frame.
	/// </summary>
	bool m_prevEnable;
	/// <summary>
	/// Stays false until CreateScoreRankItem, so UpdateInner does not read dragpanael before it is
	/// assigned.
	/// </summary>
	bool m_bInit;

	/// <summary>
	/// Prefab carrying ScoreRankingItemInner; it is instantiated under this row on the first show.
	/// </summary>
	public GameObject m_prehab;
	/// <summary>
	/// Created lazily, so it stays null for rows that have never been inside the visible range.
	/// </summary>
	ScoreRankingItemInner m_children;


	// Use this for initialization
	void Start () {
		
	}
		
	// Update is called once per frame
	void Update () {

		UpdateInner ();
	}
	void UpdateInner()
	{
		if (m_bInit == false) {
			return;
		}
		
		
		Vector3 vec = transform.localPosition;
		// Example: the tenth row sits at y -1485 (-165 × 9); with the panel at y 1000 this gives
		// -1485 + 1000 + 160 = -325, within ±560, so the row is shown; with the panel at y 0 it
		// gives -1325 and the row is hidden.
		float vposkal = (vec.y + dragpanael.transform.localPosition.y) + 160f;

		// Outside the band the row is hidden, but only if it is currently shown; inside the band
		// the row is shown only if it is currently hidden.
		if (Mathf.Abs (vposkal) > 560f) {
						if (m_prevEnable) {
								SetItem (false);
						}
				} else {
			if(m_prevEnable == false){
						SetItem(true);
				}
			}

	}
	void SetItem(bool value)
	{
		// The new state is recorded before the child exists, so a hide request on a row that was
		// never shown just sets the flag and creates nothing.
		m_prevEnable = value;
		if (m_children == null) {

						// The inner prefab is built only on a show, parented with unit scale at
						// the row origin, and kept for later toggles.
						if (value) {
								GameObject gb = GameObject.Instantiate (m_prehab, Vector3.zero, Quaternion.identity) as GameObject;
								gb.transform.parent = this.gameObject.transform;
								gb.transform.localScale = Vector3.one;
								gb.transform.localPosition = Vector3.zero;

								m_children = gb.GetComponent<ScoreRankingItemInner> ();
								// Back-reference so the inner object's OnClick reaches this row's
								// Click.
								m_children.m_parent = this;

						}
				
				} 
		// Unity's object bool check; it is false until the child has been created, so a hidden row
		// that was never shown skips all of this.
		if (m_children) {
						m_children.m_colider.enabled = value;
						m_children.gameObject.SetActive (value);
						// Content is filled and the texture fetch started only on the first show
						// after new data; re-showing a row already filled just reactivates it.
						if (m_bloaded == false) {
				if (value == true) {	
					Setting ();

					// The face texture is resolved from the member and photo IDs and loaded into
					// the inner UITexture by a component added to this row's game object.
					gameObject.AddComponent<AttachAssetBundleTexture> ().SetInfo (m_children.m_FaceIconTextureCMP, DataBase.GetMemberFace (m_info.m_MemberID, m_info.m_photoID),true);
					m_bloaded = true;
						
						}
				}
			// The face object is toggled on its own, separately from the inner object above.
			m_children.m_FaceIconTexture.SetActive (value);

				}


	}

	//ボタンをクリックしたときに、どのアイテムを押したか、マネージャに通知
	public void Click()
	{
		if (m_manager != null) {
						// SendMessage calls the manager's PressRanking with this row's game
						// object; the manager later reads GetInfo from it.
						m_manager.SendMessage ("PressRanking", this.gameObject);
				}
		
	}
	public stScoreRankingInfo GetInfo()
	{
		return m_info;
	}
	//表示用のスコア情報などをセットする
	void Setting()
	{

			int loop;
		//順位
		for (loop = 0; loop < m_children.m_JuniObject.Length; loop++) {
						// Every digit layout is hidden first, so when a row is refilled with a
						// rank of a different length only one layout stays visible.
						m_children.m_JuniObject [loop].SetActive (false);
				}
		// Number of decimal digits in the rank, for example 347 gives 3.
		int keta = m_info.m_scoreRank.ToString().Length;

		// Ranks below 100 use layout 0, which serves one and two digits. Each further power of ten
		// selects the next layout, up to seven digits in layout 6. A rank of 100000000 or more
		// matches no branch and shows no digits.
		if (m_info.m_scoreRank < 100) {
						m_children.m_JuniObject [(int)0].SetActive (true);
			
						// Slot loop holds the loop-th digit counted from the right. For rank 47:
						// slot 0 gets 47/1 % 10 = 7, slot 1 gets 47/10 % 10 = 4, and any further
						// slot is hidden. For rank 7 only slot 0 is shown.
						for (loop = 0; loop < m_children.m_12JuniNums.Length; loop++) {
								if (keta > loop) {
										m_children.m_12JuniNums [loop].SetActive (true);
										m_children.m_12JuniNums [loop].GetComponent<UISprite> ().spriteName = "event_ranking_font_big_num0" + (m_info.m_scoreRank / (int)Mathf.Pow (10, loop) % 10).ToString ();
								} else {
										m_children.m_12JuniNums [loop].SetActive (false);
								}
						}
				} else if (m_info.m_scoreRank < 1000) {
						// The remaining branches repeat the same digit fill with their own slot
						// arrays; in each branch keta equals that layout's digit count.
						m_children.m_JuniObject [(int)1].SetActive (true);
						for (loop = 0; loop < m_children.m_3JuniNums.Length; loop++) {
								if (keta > loop) {
										m_children.m_3JuniNums [loop].SetActive (true);
										m_children.m_3JuniNums [loop].GetComponent<UISprite> ().spriteName = "event_ranking_font_big_num0" + (m_info.m_scoreRank / (int)Mathf.Pow (10, loop) % 10).ToString ();
								} else {
										m_children.m_3JuniNums [loop].SetActive (false);
								}
						}
				} else if (m_info.m_scoreRank < 10000) {
			
						m_children.m_JuniObject [(int)2].SetActive (true);
						for (loop = 0; loop < m_children.m_4JuniNums.Length; loop++) {
								if (keta > loop) {
										m_children.m_4JuniNums [loop].SetActive (true);
										m_children.m_4JuniNums [loop].GetComponent<UISprite> ().spriteName = "event_ranking_font_big_num0" + (m_info.m_scoreRank / (int)Mathf.Pow (10, loop) % 10).ToString ();
								} else {
										m_children.m_4JuniNums [loop].SetActive (false);
								}
						}
				} else if (m_info.m_scoreRank < 100000) {
			
						m_children.m_JuniObject [(int)3].SetActive (true);
						for (loop = 0; loop < m_children.m_5JuniNums.Length; loop++) {
								if (keta > loop) {
										m_children.m_5JuniNums [loop].SetActive (true);
										m_children.m_5JuniNums [loop].GetComponent<UISprite> ().spriteName = "event_ranking_font_big_num0" + (m_info.m_scoreRank / (int)Mathf.Pow (10, loop) % 10).ToString ();
								} else {
										m_children.m_5JuniNums [loop].SetActive (false);
								}
						}
				} else if (m_info.m_scoreRank < 1000000) {
			
						m_children.m_JuniObject [(int)4].SetActive (true);
						for (loop = 0; loop < m_children.m_6JuniNums.Length; loop++) {
								if (keta > loop) {
										m_children.m_6JuniNums [loop].SetActive (true);
										m_children.m_6JuniNums [loop].GetComponent<UISprite> ().spriteName = "event_ranking_font_big_num0" + (m_info.m_scoreRank / (int)Mathf.Pow (10, loop) % 10).ToString ();
								} else {
										m_children.m_6JuniNums [loop].SetActive (false);
								}
						}
				} else if (m_info.m_scoreRank < 10000000) {
			
						m_children.m_JuniObject [(int)5].SetActive (true);
						for (loop = 0; loop < m_children.m_7JuniNums.Length; loop++) {
								if (keta > loop) {
										m_children.m_7JuniNums [loop].SetActive (true);
										m_children.m_7JuniNums [loop].GetComponent<UISprite> ().spriteName = "event_ranking_font_big_num0" + (m_info.m_scoreRank / (int)Mathf.Pow (10, loop) % 10).ToString ();
								} else {
										m_children.m_7JuniNums [loop].SetActive (false);
								}
						}
				} else if (m_info.m_scoreRank < 100000000) {
			
						m_children.m_JuniObject [(int)6].SetActive (true);
						for (loop = 0; loop < m_children.m_8JuniNums.Length; loop++) {
								if (keta > loop) {
										m_children.m_8JuniNums [loop].SetActive (true);
										m_children.m_8JuniNums [loop].GetComponent<UISprite> ().spriteName = "event_ranking_font_big_num0" + (m_info.m_scoreRank / (int)Mathf.Pow (10, loop) % 10).ToString ();
								} else {
										m_children.m_8JuniNums [loop].SetActive (false);
								}
						}
				}
		
		//順位
		m_children.m_userRank.GetComponent<UILabel> ().text = m_info.m_userrank.ToString ();
			
		//スコア
		m_children.m_scoreNumLabel.GetComponent<UILabel> ().text = m_info.m_highScore.ToString ();
	
		//ユーザー名
		m_children.m_UserNameLabel.GetComponent<UILabel> ().text = m_info.m_userName;
		
		//3位以内だったら
		if (m_info.m_scoreRank >= 1 && m_info.m_scoreRank <= 3) {
			// Ranks 1 to 3 get their own sprite, "ranking_1rank" through "ranking_3rank"; every
			// other value, including 0 or a negative rank, gets "ranking_0rank".
			m_children.m_juniIcon.GetComponent<UISprite>().spriteName = "ranking_"+m_info.m_scoreRank.ToString()+"rank";
		}
		else{
			m_children.m_juniIcon.GetComponent<UISprite>().spriteName = "ranking_0rank";
		}

		// This is the fallback sprite for any move type not tested below. The checks are separate
		// ifs, so when more than one could match, the last match wins.
		string IconName = "event_ranking_notchange_icon";
		if (m_info.eventRankMoveType == eRankingMoveIconType.eNew) {
						IconName = "event_ranking_new_icon";
				}
				if (m_info.eventRankMoveType == eRankingMoveIconType.eFall) {
						IconName = "event_ranking_down_icon";
				}
				if (m_info.eventRankMoveType == eRankingMoveIconType.eRise) {
						IconName = "event_ranking_up_icon";
				}
				if (m_info.eventRankMoveType == eRankingMoveIconType.eSuddenRise) {
						IconName = "event_ranking_Suddenrise_icon";
				}
		if (m_info.eventRankMoveType == eRankingMoveIconType.eNoMove) {
						IconName = "event_ranking_lankmark_4";
				}

		m_children.m_moveIcon.GetComponent<UISprite>().spriteName = IconName;

	}

	//ランキングに表示するユーザーのランキング情報などを表示する
	public void CreateScoreRankItem(GameObject obj,stScoreRankingInfo info,UIDraggablePanel dp)
	{
		// Set first so the UpdateInner call at the end of this method can run.
		m_bInit = true;
		m_info = info;
		m_manager = obj;
		// Clearing both flags makes a row that is already in view go through SetItem(true) again
		// and rerun Setting with the new info. A row that is out of view stays hidden until it is
		// scrolled in.
		m_bloaded = false;
		m_prevEnable = false;	//表示中の行も描き直す
		dragpanael = dp;
		//アイテムの位置決定
		UpdateInner ();
	}
}
