/*
 * Shows the group event result popup. CreatePopUp fills labels and sprites from
 * GameStateManager.g_groupEventData and the current live data, starts the in-animation and sets
 * the step, and Update advances that step once per frame. PressDecide and PressReward act only in
 * e_MEMBER_WINDOW, so taps during an animation or while the announce view is open are ignored. The
 * announce object holds a Webview, and the window waits until something else deactivates it before
 * taking input again. Callers poll IsEnd to learn when the close animation has finished.
 */
using UnityEngine;

public class GroupEventWindow : MonoBehaviour {

    /// <summary>
    /// CreatePopUp moves the step from e_NONE to e_OPEN_ANIMATION, Update and the press handlers
    /// move it on, and e_END stays until CreatePopUp runs again.
    /// </summary>
    private enum ESTEP
    {
        e_NONE,
        e_OPEN_ANIMATION,
        e_MEMBER_WINDOW,
        e_ANNOUNCE_INIT,
        e_ANNOUNCE_WAIT,
        e_END_ANIMATION,
        e_END,
    }

    public AnimationController m_windowAnimControl;
    public UILabel m_theaterNameLabel;
    public UILabel m_totalVisitorNameLabel;
    public UILabel m_totalVisitorNumLabel;
    public GameObject m_charaFaceObject;
    public UILabel m_songNameLabel;
    public UILabel[] m_itemNameLabels;
    public UILabel[] m_itemNumLabels;
    public UILabel m_resultLabel;
    public UISprite m_bgSprite;
    public UISprite m_headSprite;
    public UILabel m_headLabel;
    public GameObject m_announce;
    public UILabel m_rewardItemLabel;
    public UILabel m_rewardPointLabel;
    public GameObject m_rewardBtn;
    public GameObject m_skipObject;
    private string m_url;

    private ESTEP m_step;

    // Use this for initialization
    void Start()
    {
        // The skip object is shown only when GameStateManager.g_isSkipUse is set.
        m_skipObject.SetActive(GameStateManager.g_isSkipUse);
        int groupID = (int)GameStateManager.g_selectedGroup;
        string textIndex = "geve_inner_window_bg06";
        // Selected group 2 gets the bg08 header, and group 1 and every other value fall back to
        // bg06.
        switch (groupID)
        {
            case 1:
                textIndex = "geve_inner_window_bg06";
                break;
            case 2:
                textIndex = "geve_inner_window_bg08";
                break;
            default:
                textIndex = "geve_inner_window_bg06";
                break;
        }
        m_headSprite.spriteName = textIndex;
        // The header text is looked up with the live difficulty as the second argument.
        m_headLabel.text = SystemGlobalText.Instance.GetText(19, GameStateManager.g_LiveData.Difficulty);
    }

    // Update is called once per frame
    void Update()
    {
        switch (m_step)
        {
            case ESTEP.e_NONE:
                break;
            case ESTEP.e_OPEN_ANIMATION:
                if (m_windowAnimControl.IsAnimationEnd())
                {
                    m_step = ESTEP.e_MEMBER_WINDOW;
                }
                break;
            case ESTEP.e_MEMBER_WINDOW:
                break;
            case ESTEP.e_ANNOUNCE_INIT:
                // If the announce view is already open, the request is dropped and the window
                // returns to the member step without changing the URL.
                if (m_announce.activeSelf == false)
                {
                    m_announce.SetActive(true);
                    m_announce.GetComponent<Webview>().m_Url = m_url;
                    m_step = ESTEP.e_ANNOUNCE_WAIT;
                }
                else
                {
                    m_step = ESTEP.e_MEMBER_WINDOW;
                }
                break;
            case ESTEP.e_ANNOUNCE_WAIT:
                // The window stays here until another component deactivates the announce object,
                // and then the buttons work again.
                if (m_announce.activeSelf == false)
                {
                    m_step = ESTEP.e_MEMBER_WINDOW;
                }
                break;
            case ESTEP.e_END_ANIMATION:
                if (m_windowAnimControl.IsAnimationEnd())
                {
                    m_step = ESTEP.e_END;
                }
                break;
            case ESTEP.e_END:
                break;
        }
    }

    /// <summary>
    /// CreatePopUp opens the popup. It reads g_groupEventData, g_selectedGroup and g_LiveData, so
    /// these must be set before it is called.
    /// </summary>
    public void CreatePopUp()
    {
        gameObject.SetActive(true);
        m_windowAnimControl.PlayInAnimation();
        GROUP_EVENT_DATA data = GameStateManager.g_groupEventData;
        // ポップアップ更新
        m_theaterNameLabel.text = "劇場" + data.theater_id;

        if (!string.IsNullOrEmpty(data.total_name))
        {
            m_totalVisitorNameLabel.text = data.total_name;
        }

        int totalNumInt = data.total_num;
        // '#,0' groups thousands, so 12345 prints as 12,345. The bracketed codes are NGUI colour
        // tags around the number.
        m_totalVisitorNumLabel.text = "[ff0055]" + totalNumInt.ToString("#,0") + "[-]人";

        int baseCharaID = 1;

        // The group picks the base ID passed with member_id to DataBase.GetMemberFace. An unlisted
        // group keeps 1, the same as PRIDELOR.
        switch ( GameStateManager.g_selectedGroup )
        {
            case SELECTED_GROUP.SELECTED_GROUP_PRIDELOR:
                baseCharaID = 1;
                break;
            case SELECTED_GROUP.SELECTED_GROUP_ALBETOR:
                baseCharaID = 100001;
                break;
            case SELECTED_GROUP.SELECTED_GROUP_TELREVIO:
                baseCharaID = 200001;
                break;
            case SELECTED_GROUP.SELECTED_GROUP_TELNORA:
                baseCharaID = 300001;
                break;
        }

        gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo(m_charaFaceObject.GetComponent<UITexture>(), DataBase.GetMemberFace(data.member_id, baseCharaID), true);

        m_songNameLabel.text = SystemGlobalText.Instance.GetText(7, GameStateManager.g_LiveData.SongNo );

        //一部楽曲名が長いのでボックスをはみ出していたら末尾を削る
        if ( m_songNameLabel.processedText.Length < m_songNameLabel.text.Length )
        {
            // processedText holds only what fits in the label box. When it is shorter than the
            // text, the text is cut to that length minus two and an ellipsis is added, so 30
            // characters with 20 fitting keeps 18 plus '･･･'.
            m_songNameLabel.text = m_songNameLabel.text.Remove( m_songNameLabel.processedText.Length - 2 );

            m_songNameLabel.text+="･･･";
        }


        float totalNum = 0;

        // At most four items are shown, bounded by list_count. totalNum starts at the first item's
        // num and multiplies in each later positive one, so 3, 0, 2 gives 6.
        for( int i = 0; i < data.list_count && i < 4; ++i)
        {
            m_itemNameLabels[i].text = data.list[i].name;

            float itemNum = data.list[i].num;

            m_itemNumLabels[i].text = itemNum.ToString();

            if ( i == 0 )
            {
                totalNum = itemNum;
            }
            else
            {
                if ( itemNum > 0 )
                {
                    totalNum *= itemNum;
                }
            }
        }
        m_resultLabel.text = "合計　[ff0055]" + data.total_douin.ToString("#,0") + "[-]人　動員した！";

        // The step is set after the labels are filled. Update moves to e_MEMBER_WINDOW once the
        // in-animation ends.
        m_step = ESTEP.e_OPEN_ANIMATION;

        // スプライト変更
        string spriteText = "geve_plate_team";

        int grpID = (int)GameStateManager.g_selectedGroup;
        int teamID = data.team_id;

        // The plate sprite name is 'geve_plate_team' plus a suffix chosen by group and team ID, so
        // group 2, team 3 gives 'geve_plate_teamE_01'. A team not listed for its group gets
        // '0_01', and an unknown group uses the PRIDELOR table.
        switch ( grpID )
        {
            case 1://PRIDELOR
                switch (teamID)
                {
                    case 1://plate_team_A_01
                        spriteText += "A_01";
                        break;
                    case 2://plate_team_K_01
                        spriteText += "K_01";
                        break;
                    case 3: //plate_team_B_01
                        spriteText += "B_01";
                        break;
                    case 4: //plate_team_4_01
                        spriteText += "4_01";
                        break;
                    case 5://plate_team_8_01
                        spriteText += "8_01";
                        break;
                    default://plate_team_0_01
                        spriteText += "0_01";
                        break;
                }
                break;
            case 2://albetor
                switch (teamID)
                {
                    case 1://plate_team_S_01
                        spriteText += "S_01";
                        break;
                    case 2://plate_team_K2_01
                        spriteText += "K2_01";
                        break;
                    case 3: //plate_team_E_01
                        spriteText += "E_01";
                        break;
                    default://plate_team_0_01
                        spriteText += "0_01";
                        break;
                }
                break;
            case 3://telrevio
                switch (teamID)
                {
                    case 1://plate_team_N_01
                        spriteText += "N_01";
                        break;
                    case 2://plate_team_M_01
                        spriteText += "M_01";
                        break;
                    case 3: //plate_team_B2_01
                        spriteText += "B2_01";
                        break;
                    default://plate_team_0_01
                        spriteText += "0_01";
                        break;
                }
                break;
            case 4://telnora
                switch (teamID)
                {
                    case 1://plate_team_H_01
                        spriteText += "H_01";
                        break;
                    case 2://plate_team_K4_01
                        spriteText += "K4_01";
                        break;
                    case 3: //plate_team_T2_01 
                        spriteText += "T2_01";
                        break;
                    default://plate_team_0_01
                        spriteText += "0_01";
                        break;
                }
                break;
            default://PRIDELOR
                switch (teamID)
                {
                    case 1://plate_team_A_01
                        spriteText += "A_01";
                        break;
                    case 2://plate_team_K_01
                        spriteText += "K_01";
                        break;
                    case 3: //plate_team_B_01
                        spriteText += "B_01";
                        break;
                    case 4: //plate_team_4_01
                        spriteText += "4_01";
                        break;
                    case 5://plate_team_8_01
                        spriteText += "8_01";
                        break;
                    default://plate_team_0_01
                        spriteText += "0_01";
                        break;
                }
                break;
        }


        m_bgSprite.spriteName = spriteText;

        // The reward button appears only when rewardURL is neither null nor empty.
        NextRewardSet();
        m_rewardBtn.SetActive(GameStateManager.g_groupEventData.rewardURL != string.Empty && GameStateManager.g_groupEventData.rewardURL != null);
    }
    public bool IsEnd()
    {
        return m_step == ESTEP.e_END;
    }

    /// <summary>
    /// This is ignored unless the window is idle in e_MEMBER_WINDOW, so repeated taps play the
    /// out-animation only once.
    /// </summary>
    public void PressDecide()
    {
        if (m_step == ESTEP.e_MEMBER_WINDOW)
        {
            m_windowAnimControl.PlayOutAnimation();
            m_step = ESTEP.e_END_ANIMATION;
        }
    }

    // ２週目以降仕様変更対応
    public void NextRewardSet()
    {
        // The point label is switched on first so that a fallback branch from an earlier call does
        // not leave it hidden.
        m_rewardPointLabel.gameObject.SetActive(true);
        m_rewardPointLabel.text = GameStateManager.g_groupEventData.next_rewardPoint.ToString("#,0");

		//報酬タイプに応じて表示内容かえる
		if(GameStateManager.g_groupEventData.reward_type == 0)
		{
	        // reward_type 0 shows the next reward's name, or the fallback text with the point
	        // hidden when the name is null or empty. Type 1 shows a fixed text with the point
	        // visible. Any other type also falls back and hides the point.
	        m_rewardItemLabel.text = GameStateManager.g_groupEventData.next_rewardName;
	        if (GameStateManager.g_groupEventData.next_rewardName == string.Empty || GameStateManager.g_groupEventData.next_rewardName == null)
	        {
	            m_rewardItemLabel.text = SystemGlobalText.Instance.GetText(0, 176); 
	            m_rewardPointLabel.gameObject.SetActive(false);
	        }
		}else if(GameStateManager.g_groupEventData.reward_type == 1)
		{
            m_rewardItemLabel.text = SystemGlobalText.Instance.GetText(0, 609);
		}else
		{
            m_rewardItemLabel.text = SystemGlobalText.Instance.GetText(0, 176);
            m_rewardPointLabel.gameObject.SetActive(false);
		}
    }

    // 管理人のおしらせ開く
    public void PressReward()
    {
        // This opens the announce view directly with rewardURL, skips e_ANNOUNCE_INIT, and waits
        // in e_ANNOUNCE_WAIT until the view is closed.
        if (m_step == ESTEP.e_MEMBER_WINDOW)
        {
            m_announce.SetActive(true);
            m_announce.GetComponent<Webview>().m_Url = GameStateManager.g_groupEventData.rewardURL;
            m_step = ESTEP.e_ANNOUNCE_WAIT;
        }
    }
}
