/*
 * Displays one theater entry of the group event, either the player's own theater or a row of the
 * theater list, and reports presses back to a GroupEventManager. CreateTheaterItem stores the
 * TheaterInfo and builds a team-specific background sprite name from g_selectedGroup and the team
 * id. It then sets the labels and the entry or exit button according to the create type. The
 * second overload fills a TheaterInfo from loose values and forwards it. SetParentObject must be
 * called before PushButton can send anything, and a press is ignored while the full-house overlay
 * m_buttonOutObject is shown.
 */
using UnityEngine;

public class GroupEventItem : MonoBehaviour {

	/*---------------------------------------------------------------------*
	* public 
	*----------------------------------------------------------------------*/
	
	public GameObject m_memberTextureObject;
	public GameObject m_sankaLabelObject;
	public GameObject m_nyujouButtonObject;
	public GameObject m_LeftRankObject;
	
	public UILabel	 m_titleLabel;
	public UILabel	 m_douinNumLabel;
	
	public UISprite  m_buttonSprite;
	public UISprite m_bgSprite;
	/// <summary>
	/// Overlay shown over the button when the theater is full; while it is active, PushButton does
	/// nothing.
	/// </summary>
	public GameObject m_buttonOutObject;

	/*---------------------------------------------------------------------*
	* private 
	*----------------------------------------------------------------------*/
	private GameObject m_parentObject;
	/// <summary>
	/// Info from the last CreateTheaterItem call, sent to the manager when the button is pressed.
	/// </summary>
	private TheaterInfo m_info;

	// Use this for initialization
    void Start()
    {
        
    }
	
	

	// Update is called once per frame
	void Update () {
	
	}
	

	public void CreateTheaterItem(TheaterInfo info, int oshimenId,E_GROUPEVENT_THEATER_TYPE createType,bool taijoButtonCheck=false)
    {
		m_info = info;
        // Cleared first, so the overlay is on only when the e_THEATER_LIST branch below finds this
        // theater full.
        m_buttonOutObject.SetActive(false);

        // チーム毎で色を変更
        string spriteName = "geve_plate_team";
        int teamId = info.m_teamId;

        // The same teamId stands for a different team in each group, so each group compares it
        // against its own enum.
        switch ((int)GameStateManager.g_selectedGroup)
        {
            //	--------------------    AKB     ------------------------------------
            case (int)SELECTED_GROUP.SELECTED_GROUP_AKB:
                switch (teamId)
                {
                    case (int)E_OSHI_TEAM_ID._Love:
                        spriteName += "A_01";
                        break;
                    case (int)E_OSHI_TEAM_ID._Seifuku:
                        spriteName += "K_01";
                        break;
                    case (int)E_OSHI_TEAM_ID._Rose:
                        spriteName += "B_01";
                        break;
                    case (int)E_OSHI_TEAM_ID._Yosoyuki:
                        spriteName += "4_01";
                        break;
                    case (int)E_OSHI_TEAM_ID._Tigir:
                        spriteName += "8_01";
                        break;
                    default:
                        spriteName += "0_01";
                        break;
                }
                break;
            //  --------------------    SKE     ------------------------------------
            case (int)SELECTED_GROUP.SELECTED_GROUP_SKE:
                switch (teamId)
                {
                    case (int)E_SSE_TEAM_ID._SU:
                        spriteName += "S_01";
                        break;
                    case (int)E_SSE_TEAM_ID._KP:
                        spriteName += "K2_01";
                        break;
                    case (int)E_SSE_TEAM_ID._E:
                        spriteName += "E_01";
                        break;
                    default:
                        spriteName += "0_01";
                        break;
                }
                break;
            //  --------------------    NMB     ------------------------------------
            case (int)SELECTED_GROUP.SELECTED_GROUP_NMB:
                switch (teamId)
                {
                    case (int)E_NMB_TEAM_ID._NN:
                        spriteName += "N_01";
                        break;
                    case (int)E_NMB_TEAM_ID._TK:
                        spriteName += "M_01";
                        break;
                    case (int)E_NMB_TEAM_ID._BI:
                        spriteName += "B2_01";
                        break;
                    default:
                        spriteName += "0_01";
                        break;
                }
                break;
            //  --------------------    HKT     ------------------------------------
            case (int)SELECTED_GROUP.SELECTED_GROUP_HKT:
                switch (teamId)
                {
                    case (int)E_HKT_TEAM_ID._HTWO:
                        spriteName += "H_01";
                        break;
                    case (int)E_HKT_TEAM_ID._KT:
                        spriteName += "K4_01";
                        break;
                    case (int)E_HKT_TEAM_ID._TB:
                        spriteName += "T2_01";
                        break;
                    default:
                        spriteName += "0_01";
                        break;
                }
                break;
            //  --------------------    とりあえず
            default:
                 switch (teamId)
                {
                    case (int)E_OSHI_TEAM_ID._Love:
                        spriteName += "A_01";
                        break;
                    case (int)E_OSHI_TEAM_ID._Seifuku:
                        spriteName += "K_01";
                        break;
                    case (int)E_OSHI_TEAM_ID._Rose:
                        spriteName += "B_01";
                        break;
                    case (int)E_OSHI_TEAM_ID._Yosoyuki:
                        spriteName += "4_01";
                        break;
                    default:
                        spriteName += "0_01";
                        break;
                }
                break;
        }

        // Create types other than the two below only get the stored m_info and the cleared
        // overlay; the background and labels keep their previous state.
        switch (createType)
        {
            // Own theater: shows the entry count as "entryNum/entryMax" (3 of 5 gives "3/5"), the
            // title with the theater id, and the audience, and turns the button into an exit
            // button.
            case E_GROUPEVENT_THEATER_TYPE.e_MY_THEATER:
                m_bgSprite.spriteName = spriteName;
                // 参加人数表示と入場ボタンをアクティブにセット
				m_LeftRankObject.SetActive(false);
                m_memberTextureObject.SetActive(false);
                m_sankaLabelObject.SetActive(true);
                m_nyujouButtonObject.SetActive(true);
                // 参加人数表示タグに参加中人数と定員数を代入
                m_sankaLabelObject.GetComponent<UILabel>().text = info.m_entryNum.ToString() + "/" + info.m_entryMax.ToString();
                // タイトルに小屋何番を代入
                m_titleLabel.text = SystemGlobalText.Instance.GetText(eTEXT_ID.COMPLEX, 549) + info.m_theaterId.ToString();
                // 観客数タグに観客数を代入
                m_douinNumLabel.text = info.m_audience.ToString();
                // 押した時にダイアログを出すボタンを退場ボタンに変更
                // 退場ボタンを出さない場合はボタンの親オブジェクトごと非表示にする
                if (taijoButtonCheck)
                {
                    // With taijoButtonCheck true, the button's parent object is hidden as a whole,
                    // so no exit button is offered; otherwise only the sprite changes.
                    m_buttonSprite.gameObject.transform.parent.gameObject.SetActive(false);
                    
                }
                else {
                    m_buttonSprite.spriteName = "geve_btn_theater_out";
                }
                break;
            // List row: same labels as the own theater, but the button becomes an entry button and
            // may be blocked by the full overlay.
            case E_GROUPEVENT_THEATER_TYPE.e_THEATER_LIST:
                m_bgSprite.spriteName = spriteName;
                // 参加人数表示と入場ボタンをアクティブにセット
                m_LeftRankObject.SetActive(false);
                m_memberTextureObject.SetActive(false);
                m_sankaLabelObject.SetActive(true);
                m_nyujouButtonObject.SetActive(true);
                // 参加人数表示タグに参加中人数と定員数を代入
                m_sankaLabelObject.GetComponent<UILabel>().text = info.m_entryNum.ToString() + "/" + info.m_entryMax.ToString();
                // タイトルに小屋何番を代入
                m_titleLabel.text = SystemGlobalText.Instance.GetText(eTEXT_ID.COMPLEX, 549) + info.m_theaterId.ToString();
                // 観客数タグに観客数を代入
                m_douinNumLabel.text = info.m_audience.ToString();
                // 押した時にダイアログを出すボタンを入場ボタンに変更
                m_buttonSprite.spriteName = "geve_btn_theater_in";
                
                // Counts as full once entryNum reaches entryMax, so 5/5 or 6/5 both show the
                // overlay and make PushButton ignore presses.
                if (info.m_entryMax <= info.m_entryNum)
                {
                    m_buttonOutObject.SetActive(true);
                }
                
                break;
        }
        
    }
    /// <summary>
    /// Packs the arguments into a new TheaterInfo and reuses the main overload; fields not assigned
    /// here keep what a new TheaterInfo holds.
    /// </summary>
    public void CreateTheaterItem(int id,int audience,int enNum,int enMax,int rank,int oshimenId,int teamId,E_GROUPEVENT_THEATER_TYPE createType, bool taijoButtonCheck = false)
    {

        TheaterInfo info;
        info = new TheaterInfo();
        info.m_theaterId = id;
        info.m_audience = audience;
        info.m_entryNum = enNum;
        info.m_entryMax = enMax;
        info.m_rank = rank;
        info.m_teamId = teamId;

        CreateTheaterItem(info, oshimenId, createType, taijoButtonCheck);
    }
	
	/// <summary>
	/// Must be given the object carrying GroupEventManager before any press can be forwarded.
	/// </summary>
	public void SetParentObject(GameObject obj)
	{
		m_parentObject = obj;
	}
	
	void PushButton()
	{
        // Forwards only when a parent has been set and the full overlay is off, so presses on a
        // full list row are dropped.
        if (m_parentObject != null && !m_buttonOutObject.activeSelf)
        {
            // 親オブジェクトのマネージャーに押された小屋の情報を送信
            m_parentObject.GetComponent<GroupEventManager>().PushItemButton(m_info);
        }
	}
}
