/*
 * Holds references to the parts of one ranking row's visible content, which ResultScoreRankingItem
 * fills and toggles. On start it hides one face-group sprite under ranking_data, and clicks are
 * passed back to the owning row.
 */
using UnityEngine;

public class ResultScoreRankingItemInner : MonoBehaviour
{
	public GameObject m_juniIcon;
	public GameObject m_FaceIconTexture;
    public UITexture m_FaceIconTextureCMP;
	public GameObject m_userRank;
	public GameObject m_moveIcon;
	public GameObject m_scoreNumLabel;
	public GameObject m_UserNameLabel;
	public GameObject[] m_1JuniNums;
	public GameObject[] m_2JuniNums;
	public GameObject[] m_3JuniNums;
	public GameObject[] m_4JuniNums;
	public GameObject[] m_5JuniNums;
	public GameObject[] m_6JuniNums;
	public GameObject[] m_7JuniNums;
	public GameObject[] m_8JuniNums;
	public GameObject[] m_JuniObject;
	public BoxCollider m_colider;
	public ResultScoreRankingItem m_parent;

	public GameObject m_playerTagObject;  //プレイヤー表示オブジェクト  

    void Start()
    {
        transform.Find("ranking_data").Find("Sprite (charactor_face_group_pridelor)").gameObject.SetActive(false);
    }

    void Update()
    {

    }
    void OnClick()
    {
        // NGUI sends OnClick here; m_parent is set by the row when it instantiates this object.
        m_parent.Click();
    }
}
