/*
 * Fills one row of a theater detail ranking with a player's rank, handle, audience count and
 * comment. It then tints the rank background and shows or hides an admin star according to the row
 * type. The second CreateTheaterItem packs loose values into a TheaterDatailInfo and forwards it
 * to the first, so both paths share the same display and coloring rules. The color for the
 * player's own row comes from GameStateManager.g_selectedGroup.
 */
using UnityEngine;

public class GroupEventDetailItem : MonoBehaviour {

		/*---------------------------------------------------------------------*
    * public
    *----------------------------------------------------------------------*/


    public UILabel m_rankLabel;
    public UILabel m_handleName;
    public UILabel m_kankyakuLabel;
    public UILabel m_oneCommentLabel;

    public UISprite m_rankBG;

    public GameObject m_totalKankyakuLabel;
    public GameObject m_adminiStarObj;

    /*---------------------------------------------------------------------*
    * private
    *----------------------------------------------------------------------*/
    Color BGBLUE = new Color(0.5568628f, 0.8f, 0.9647059f);
    Color BGRED = new Color(1f, 0.5803922f, 0.7607843f);
    Color BGORANGE = new Color(1f, 0.76862746f, 0f, 1f);
    Color BGNMB = new Color(0.69803923f, 0.10980392f, 0.23529412f);
    Color BGHKT = new Color(0.26666668f, 0.7490196f, 1f);
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    
    public void CreateTheaterItem(TheaterDatailInfo info,E_GROUPEVENT_DETAIL_TYPE type)
    {
        // 順位代入
        if (info.m_rank == 0)
        {
            m_rankLabel.text = "-";
        }
        else {
            m_rankLabel.text = info.m_rank.ToString();
        }
        // ハンドルネーム
        m_handleName.text = info.m_handle;
        // 観客数
        m_kankyakuLabel.text = info.m_audience.ToString();
        // 公演前のひとこと
        m_oneCommentLabel.text = info.m_shout;



        // タイプによって色や星マークを変える
        switch (type)
        {
            case E_GROUPEVENT_DETAIL_TYPE.e_DETAIL_LIST:
                // In the list, only the row whose m_aolId matches the current player gets the
                // group color, and every other row gets BGBLUE, so the player's own entry stands
                // out.
                if (info.m_aolId == GameStateManager.GetAolId())
                {
                    switch (GameStateManager.g_selectedGroup)
                    {
                        case SELECTED_GROUP.SELECTED_GROUP_AKB:
                            m_rankBG.color = BGRED;
                            break;
                        case SELECTED_GROUP.SELECTED_GROUP_SKE:
                            m_rankBG.color = BGORANGE;
                            break;
                        case SELECTED_GROUP.SELECTED_GROUP_NMB:
                            m_rankBG.color = BGNMB;
                            break;
                        case SELECTED_GROUP.SELECTED_GROUP_HKT:
                            m_rankBG.color = BGHKT;
                            break;
                        // Groups not listed fall back to the same red as AKB.
                        default:
                            m_rankBG.color = BGRED;
                            break;
                    }
                }
                else {
                    m_rankBG.color = BGBLUE;
                }
                // The star is set in both directions, so it follows only this row's m_admini.
                if (info.m_admini)
                {
                    m_adminiStarObj.SetActive(true);
                }
                else
                {
                    m_adminiStarObj.SetActive(false);
                }
                break;
            // The player's own detail always uses the group color and leaves m_adminiStarObj
            // untouched.
            case E_GROUPEVENT_DETAIL_TYPE.e_MY_DETAIL:
                switch (GameStateManager.g_selectedGroup)
                {
                    case SELECTED_GROUP.SELECTED_GROUP_AKB:
                        m_rankBG.color = BGRED;
                        break;
                    case SELECTED_GROUP.SELECTED_GROUP_SKE:
                        m_rankBG.color = BGORANGE;
                        break;
                    case SELECTED_GROUP.SELECTED_GROUP_NMB:
                        m_rankBG.color = BGNMB;
                        break;
                    case SELECTED_GROUP.SELECTED_GROUP_HKT:
                        m_rankBG.color = BGHKT;
                        break;
                    default:
                        m_rankBG.color = BGRED;
                        break;
                }
                break;
            // Any other type changes neither the color nor the star, so both keep their previous
            // state.
            default:
                break;
        }
        
    }
    /// <summary>
    /// Fields not set here, such as m_aolId and m_admini, keep whatever a new TheaterDatailInfo
    /// holds, and in e_DETAIL_LIST the player-id comparison and star use those values.
    /// </summary>
    public void CreateTheaterItem(int rank, string name,int douin,string com,E_GROUPEVENT_DETAIL_TYPE type)
    {
        TheaterDatailInfo info;
        info = new TheaterDatailInfo();
        info.m_rank = rank;
        info.m_handle = name;
        info.m_audience = douin;
        info.m_shout = com;
        CreateTheaterItem(info,type);
    }
}
