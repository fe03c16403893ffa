/*
 * Holds references to the widgets of one instantiated ranking row, which ScoreRankingItem fills
 * and toggles; a click on the row is passed back to that owning item.
 */
using UnityEngine;

public class ScoreRankingItemInner : MonoBehaviour {

	//順位アイコン
	public GameObject m_juniIcon;
	//顔テクスチャ
	public GameObject m_FaceIconTexture;
	public UITexture m_FaceIconTextureCMP;

	//ユーザー順位
	public GameObject m_userRank;
	//前回から移動した順位かどうか
	public GameObject m_moveIcon;


	/*表示ラベル**********************************/
	//スコア
	public GameObject m_scoreNumLabel;
	//ユーザー名
	public GameObject m_UserNameLabel;

	/// <summary>
	/// Digit slots for each rank layout, ordered from the ones digit upward; m_JuniObject index 0
	/// goes with m_12JuniNums, index 1 with m_3JuniNums, and so on up to index 6 with m_8JuniNums.
	/// </summary>
	public GameObject[] m_12JuniNums;
	public GameObject[] m_3JuniNums;
	public GameObject[] m_4JuniNums;
	public GameObject[] m_5JuniNums;
	public GameObject[] m_6JuniNums;
	public GameObject[] m_7JuniNums;
	public GameObject[] m_8JuniNums;

	public GameObject[] m_JuniObject;

	/// <summary>
	/// Enabled and disabled together with the row, so a hidden row takes no clicks.
	/// </summary>
	public BoxCollider m_colider;
	/*********************************************/

	public ScoreRankingItem m_parent;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Does nothing until ScoreRankingItem has assigned m_parent after instantiation.
	/// </summary>
	void OnClick()
	{
		if (m_parent != null) {
						m_parent.Click ();
				}
	}

}
