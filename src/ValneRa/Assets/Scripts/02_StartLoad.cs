/*
 * Drives the startup load screen. StartLoad walks its load types in enum order, moving each
 * through an init, wait and set step while advancing a progress slider, then loads MovieTitle.
 * Server work goes through StartLoad_NW_Manager. It picks one request object per access kind and
 * passes it to its base through SetAccessDelegate. Each request object adds api_ver, page and func
 * form fields in SetFormParam. In Analysis it reads the JSON reply into the manager or into shared
 * game state.
 */
using UnityEngine;

public class StartLoad : MonoBehaviour {
    private enum E_STEP
    {
        e_NONE = 0,
        e_INIT,
        e_LOADING,
        e_SET,
        e_ERROR,
        e_END,
    }

    private enum E_LOADTYPE
    {
        e_NONE = 0,         // 空き
        e_TEXT,             // テキスト
        e_MASTERCHARACTERLOAD,  // マスターキャラクタ
        e_MASTERVARIATIONLOAD,   // バリエーションデータ
        e_MASTERMEMBERLOAD,     // メンバー
        e_MASTERSKILLLOAD,      // スキル
        e_INVITELOAD,               // ユーザー生成
        e_ELEMENT_MAX
    }

    public GameObject m_progresObject;

    private float m_progresNum;
    private float m_progresOneNum;

    private E_STEP m_step;
    private E_LOADTYPE m_loadType;
	public GameObject m_bgAnimObject;


    void Awake()
    { 
	    m_step = E_STEP.e_INIT;
        m_loadType = E_LOADTYPE.e_TEXT;

        m_progresNum = 0.0f;
        // e_ELEMENT_MAX is 7, so each step is 1/7 (about 0.143). Starting at e_TEXT, the first
        // five finished types raise the slider to 5/7, and the sixth sets it to 1.
        m_progresOneNum = (1.0f / (float)E_LOADTYPE.e_ELEMENT_MAX);

        // Clears the session id and count before this screen makes any server access.
        System_GlobalValue.GetNetworkInfo().iSessionID = string.Empty;
        System_GlobalValue.GetNetworkInfo().iSessionCount = 0;
    }
    
    // Update is called once per frame
    void Update () 
    {
		// Set before the step runs, so the slider shows the value from the previous frame.
		m_progresObject.GetComponent<UISlider> ().value = m_progresNum;

	    switch ( m_step )
        {
            // e_INIT runs once per load type, so background animation 1 is replayed for each type.
            case E_STEP.e_INIT        : InitCase();       	m_bgAnimObject.GetComponent<AnimationController>().PlayExAnimation(1);	break;
            case E_STEP.e_LOADING     : LoadingCase();          break;
            case E_STEP.e_SET         : SetCase();              break;
            case E_STEP.e_END         : GameStateManager.LoadLevel("MovieTitle", false);				break;
        }
	}

    // 初期化
    private void InitCase()
    {
        // Starts the work for the current type: text loading, or the version_check request for
        // e_INVITELOAD. The master types start nothing here.
        switch (m_loadType)
        {
            case E_LOADTYPE.e_TEXT: SystemGlobalText.Instance.SetStartText(); break;
            case E_LOADTYPE.e_MASTERCHARACTERLOAD:                            break;
            case E_LOADTYPE.e_MASTERMEMBERLOAD:                               break;
            case E_LOADTYPE.e_MASTERSKILLLOAD:                                break;
            case E_LOADTYPE.e_MASTERVARIATIONLOAD:                            break;
            case E_LOADTYPE.e_INVITELOAD: StartLoad_NW_Manager.GetInst().InvateCode(); break;
        }

        m_step = E_STEP.e_LOADING;
    }

    // ロード中
    private void LoadingCase()
    {
        // Text and invite wait on their completion flags. The master types go straight to the set
        // step.
        switch (m_loadType)
        {
            case E_LOADTYPE.e_TEXT:
                {
                    if (SystemGlobalText.Instance.IsEnd() == true)
                    {
                        m_step = E_STEP.e_SET;
                    }
                }
                break;
            case E_LOADTYPE.e_MASTERCHARACTERLOAD:          
            case E_LOADTYPE.e_MASTERVARIATIONLOAD:          
            case E_LOADTYPE.e_MASTERMEMBERLOAD:
            case E_LOADTYPE.e_MASTERSKILLLOAD:
                {
                    m_step = E_STEP.e_SET;            
                }
                break;

            case E_LOADTYPE.e_INVITELOAD:
                {
                    if (StartLoad_NW_Manager.GetInst().IsAccessEnd() == true)
                    {
                        m_step = E_STEP.e_SET;
                    }
                }
                break;
        }
    }

    // セットケース
    private void SetCase()
    {
        switch (m_loadType)
        {
            case E_LOADTYPE.e_TEXT
                :break;
            case E_LOADTYPE.e_MASTERCHARACTERLOAD
                :break;
            case E_LOADTYPE.e_MASTERVARIATIONLOAD:          break;
            case E_LOADTYPE.e_MASTERMEMBERLOAD: break;
            case E_LOADTYPE.e_MASTERSKILLLOAD: break;
            case E_LOADTYPE.e_INVITELOAD: break;
        }

        // Moves to the next enum value, so the order of the E_LOADTYPE members is the loading
        // order.
        m_loadType++;

        if (E_LOADTYPE.e_ELEMENT_MAX <= m_loadType)
        {
            m_step = E_STEP.e_END;
            m_progresNum = 1.0f;
        }
        else
        {
            m_progresNum += m_progresOneNum;

            m_step = E_STEP.e_INIT;
        }
    }
}

public class StartLoad_NW_GetCacheTime : Network_NW_Base
{
    public StartLoad_NW_GetCacheTime() {}

    protected override void InitNetwork()
    {
    }
    protected override void SetFormParam()
    {
        DebugPrint_Normal("GetCacheTime_NW : START");

        // APIコンフィグを付加します
        AddField("api_ver", "" + GameDefine.sc_iAPIVersion);
        AddField("page", "version");
        AddField("func", "get_cache_time");
    }
    /// <summary>
    /// Stores CACHE_TIME from the reply in the manager and clears GameStateManager.g_loadingBgName.
    /// </summary>
    protected override void Analysis(stReceivedApiData stData)
    {
        SetMainJsonObj(stData.jsonApiData);
        GameStateManager.g_loadingBgName = null;
        StartLoad_NW_Manager.GetInst().SetCacheTime(GetInt("CACHE_TIME"));
    }
}

public class StartLoad_NW_GetTitleMember : Network_NW_Base
{
    TitleMemberData m_data;

    public StartLoad_NW_GetTitleMember() { }

    public TitleMemberData GetTitleMemberData()
    {
        return m_data;
    }

    protected override void InitNetwork()
    {
    }
    protected override void SetFormParam()
    {
        DebugPrint_Normal("Login_NW : START");

		// APIコンフィグを付加します
		AddField("api_ver", "" + GameDefine.sc_iAPIVersion);
		AddField("page", "version");
		AddField("func", "title_member_list");
    }
    protected override void Analysis(stReceivedApiData stData)
    {
        SetMainJsonObj(stData.jsonApiData);
        JSONObject pJsonCodeLIST = stData.jsonApiData.GetField("LIST");

        // Without a LIST field, the previous m_data is kept, and it may be null.
        if (pJsonCodeLIST == null) return;

        // COUNT is read from the top-level object before the loop points SetMainJsonObj at each
        // list entry. After that, GetInt reads MEMBER_ID from that entry.
        int iCodeCount = GetInt("COUNT");

        m_data = new TitleMemberData();

        // A COUNT of zero or less leaves m_memberIDs null, not an empty array.
        m_data.m_memberIDs = null;

        if (0 < iCodeCount)
        {
            m_data.m_memberIDs = new int[iCodeCount];
            // The loop runs to COUNT, not to the length of LIST, so COUNT must not exceed the
            // number of entries.
            for (int index = 0; index < iCodeCount; ++index)
            {
                SetMainJsonObj(pJsonCodeLIST[index]);
                //解析内容
                m_data.m_memberIDs[index] = GetInt("MEMBER_ID");
            }
        }
    }
}

public class StartLoad_NW_GetURLText : Network_NW_Base
{
    private int m_isError = -1;

    public StartLoad_NW_GetURLText() { }

    // エラー状態の取得
    public bool IsErrorInviteCode()
    {
        return (m_isError != 0 ? true : false);
    }

    protected override void InitNetwork()
    {
        
    }
    protected override void SetFormParam()
    {
        DebugPrint_Normal("StartLoad_NW_MasterSkill : START");

		// APIコンフィグを付加します
		AddField("api_ver", "" + GameDefine.sc_iAPIVersion);
		AddField("page", "version");
        AddField("func", "get_url");


    }
    protected override void Analysis(stReceivedApiData stData)
    {
        SetMainJsonObj(stData.jsonApiData);

        JSONObject pJsonCodeLIST = stData.jsonApiData.GetField("LIST");
        if (pJsonCodeLIST == null) return;
        int iCount = GetInt("COUNT");

        if (0 < iCount)
        {
            // The table is replaced only when COUNT is positive; otherwise the earlier
            // DataBase.g_urlTable stays. Each entry's URL fills the slot with the same index.
            DataBase.g_urlTable = new string[iCount];

            for (int index = 0; index < iCount; ++index)
            {
                // URLの取り出し.
                SetMainJsonObj(pJsonCodeLIST[index]);
                DataBase.g_urlTable[index] = GetString("URL");
            }
        }
    }
}

public class StartLoad_NW_InviteCode : Network_NW_Base
{
    private int m_isError = -1;

	public StartLoad_NW_InviteCode() { }

    // エラー状態の取得
    public bool IsErrorInviteCode()
    {
        return (m_isError != 0 ? true : false );
    }

    protected override void InitNetwork()
    {
    }
    protected override void SetFormParam()
    {
        DebugPrint_Normal("StartLoad_NW_MasterSkill : START");

		// APIコンフィグを付加します
		AddField("api_ver", "" + GameDefine.sc_iAPIVersion);
		AddField("page", "version");
		AddField("func", "version_check");

        // Sends the saved aolId, or 0 when none has been stored.
        int iAolId = 0;
        if (PlayerPrefs.HasKey("aolId") == true)
        {
            iAolId = PlayerPrefs.GetInt("aolId");
        }
        
        AddField("aol_id_vc", iAolId);
    }
    protected override void Analysis(stReceivedApiData stData)
    {
        SetMainJsonObj(stData.jsonApiData);
		
		// 招待コードの取り出し.
		int tmpCheck = GetInt ("DISABLE_CODE_INPUT");

		// Only the value 1 turns code input off; any other value turns it on.
		if (tmpCheck == 1) {
			// OFF
			GameStateManager.g_bInviteCodeOff = true;
		} else {
			// ON
			GameStateManager.g_bInviteCodeOff = false;
		}

        int tmpAutoSkip = GetInt("TUTORIAL_AUTO_SKIP_FLG");
        // Likewise, only 1 turns tutorial auto-skip on. The manager keeps the flag for
        // GetIsAutoSkip.
        StartLoad_NW_Manager.GetInst().SetIsAutoSkip(tmpAutoSkip == 1 ? true : false);

    }
}

/// <summary>
/// Holds one request object per access kind, created with the manager and reused for every access
/// of that kind. Parsed results such as the title member list stay readable through getters after
/// the access ends.
/// </summary>
public class StartLoad_NW_Manager : Network_NW_ManagerBase
{
	public enum eAccessKind
	{
	    eMasterVariation,
        eMasterCharacter,
        eMasterMember,
        eMasterSkill,
		eInviteCode,
		eGetUrl,
		eGetTitleMember,
        eGetCacheTime,
        eGetCacheClearKey
    }

    private StartLoad_NW_MasterVariation m_masterVariationAPI = new StartLoad_NW_MasterVariation();
    private StartLoad_NW_MasterCharacter m_masterCharacterAPI = new StartLoad_NW_MasterCharacter();
    private StartLoad_NW_MasterMember m_masterMemberAPI = new StartLoad_NW_MasterMember();
    private StartLoad_NW_MasterSkill  m_masterSkillAPI = new StartLoad_NW_MasterSkill();
	private StartLoad_NW_InviteCode m_inviteCodeAPI = new StartLoad_NW_InviteCode();
	private StartLoad_NW_GetURLText m_getURL = new StartLoad_NW_GetURLText ();
	private StartLoad_NW_GetTitleMember m_getTitleMember = new StartLoad_NW_GetTitleMember();
	private StartLoad_NW_GetCacheTime m_getCacheTime = new StartLoad_NW_GetCacheTime();

	private static StartLoad_NW_Manager g_srcInst;

	eAccessKind m_eAccessKind_Now;
    int m_cache_time;
    string m_cache_key = "";
    bool m_autoSkip = false;

    public void Awake()
    {
        // The last manager to run Awake becomes the instance that GetInst returns. Before any
        // Awake, GetInst returns null.
        g_srcInst = this;

        InitAccess();
    }

	public static StartLoad_NW_Manager GetInst()
	{
		return g_srcInst;
	}

    public int GetCacheTime()
    {
        return m_cache_time;
    }
    public string GetCacheClearKey()
    {
        return m_cache_key;
    }
    public void SetCacheTime(int cache_time)
    {
        m_cache_time = cache_time;
    }
    public void SetCacheClearKey(string cache_key)
    {
        m_cache_key = cache_key;
    }

    public bool GetIsAutoSkip()
    {
        return m_autoSkip;
    }
    public void SetIsAutoSkip(bool isAutoSkip)
    {
        m_autoSkip = isAutoSkip;
    }

    public TitleMemberData GetTitleMemberData()
    {
        return m_getTitleMember.GetTitleMemberData();
    }

    private void InitAccess()
    {
        m_eAccessStep = eAccessStep.eInit;
    }

    /// <summary>
    /// Sets the inherited step to eAccess and hands the request object for eKind to the base.
    /// eGetCacheClearKey has no request object, so it, like any unmatched kind, ends at eEnd_Error.
    /// </summary>
    public void StartAccess(eAccessKind eKind)
    {
        m_eAccessStep = eAccessStep.eAccess;

	    m_eAccessKind_Now = eKind;

		switch (m_eAccessKind_Now)
        {
            case eAccessKind.eMasterVariation : SetAccessDelegate(m_masterVariationAPI); break;
            case eAccessKind.eMasterCharacter:  SetAccessDelegate(m_masterCharacterAPI); break;
            case eAccessKind.eMasterMember:     SetAccessDelegate(m_masterMemberAPI); break;
            case eAccessKind.eMasterSkill:      SetAccessDelegate(m_masterSkillAPI); break;
            case eAccessKind.eInviteCode:       SetAccessDelegate(m_inviteCodeAPI); break;
            case eAccessKind.eGetUrl:           SetAccessDelegate(m_getURL); break;
            case eAccessKind.eGetTitleMember:   SetAccessDelegate(m_getTitleMember); break;
            case eAccessKind.eGetCacheTime:     SetAccessDelegate(m_getCacheTime); break;
            default: m_eAccessStep = eAccessStep.eEnd_Error; break;
        }
    }

    //------------------------------------------------
    // マスターバリエーション取得
    //------------------------------------------------
    public void MasterVariation()
    {
        StartAccess(eAccessKind.eMasterVariation);
    }

    //------------------------------------------------
    // マスターキャラクタ取得
    //------------------------------------------------
    public void MasterCharacter()
    {
        StartAccess(eAccessKind.eMasterCharacter);
    }

    //------------------------
    // マスター照合
    //------------------------
    public void MasterMember()
    {
        StartAccess(eAccessKind.eMasterMember);
    }

    //------------------------
    // マスター照合
    //------------------------
    public void MasterSkill()
    {
        StartAccess(eAccessKind.eMasterSkill);
    }

    //------------------------
    // バージョンチェック
    //------------------------
    public void InvateCode()
    {
        // Starts the version_check request that StartLoad's e_INVITELOAD step waits on through
        // IsAccessEnd.
        StartAccess(eAccessKind.eInviteCode);
    }

    //------------------------
    // URL取得
    //------------------------
    public void GetUrlAPI()
    {
        StartAccess(eAccessKind.eGetUrl);
    }

    //------------------------
    // タイトルメンバー取得
    //------------------------
    public void GetTitleMemberAPI()
    {
        StartAccess(eAccessKind.eGetTitleMember);
    }

    //------------------------
    // CacheTime取得
    //------------------------
    public void GetCacheTimeAccess()
    {
        StartAccess(eAccessKind.eGetCacheTime);
    }
}

//------------------------------------------------
// バリエーションリスト取得
//------------------------------------------------
public class StartLoad_NW_MasterVariation : Network_NW_Base
{
    private int m_isError = -1;

    public StartLoad_NW_MasterVariation() { }

    // エラー状態の取得
    public bool IsErrorInviteCode()
    {
        return (m_isError != 0 ? true : false);
    }

    protected override void InitNetwork()
    {
        SetApiName("check_invite_code");
    }
    protected override void SetFormParam()
    {
        DebugPrint_Normal("StartLoad_NW_MasterVariation : START");

		// APIコンフィグを付加します
		AddField("api_ver", "" + GameDefine.sc_iAPIVersion);
		AddField("page", "master");
		AddField("func", "master_variation");


    }
    protected override void Analysis(stReceivedApiData stData)
    {
        SetMainJsonObj(stData.jsonApiData);

        // Sizes GameStateManager.g_outputResultData.potData to COUNT, replacing the previous
        // array. The loop then points SetMainJsonObj at each list entry in turn.
        int iCount = GetInt("COUNT");
        JSONObject pJsonLIST = stData.jsonApiData.GetField("LIST");

        if (0 < iCount)
        {
            GameStateManager.g_outputResultData.potData = new PotInfo[iCount];

            for (int index = 0; index < iCount; ++index)
            {
                SetMainJsonObj(pJsonLIST[index]);
            }
        }
    }
}

//------------------------------------------------
// キャラクタリスト取得
//------------------------------------------------
public class StartLoad_NW_MasterCharacter : Network_NW_Base
{
    private int m_isError = -1;

    public StartLoad_NW_MasterCharacter() { }

    // エラー状態の取得
    public bool IsErrorInviteCode()
    {
        return (m_isError != 0 ? true : false);
    }

    protected override void InitNetwork()
    {
        SetApiName("check_invite_code");
    }
    protected override void SetFormParam()
    {
        DebugPrint_Normal("StartLoad_NW_MasterCharacter : START");

		// APIコンフィグを付加します
		AddField("api_ver", "" + GameDefine.sc_iAPIVersion);
		AddField("page", "master");
		AddField("func", "master_character");


    }
    protected override void Analysis(stReceivedApiData stData)
    {
        SetMainJsonObj(stData.jsonApiData);

        // Same parsing as StartLoad_NW_MasterVariation, writing the same potData field. Whichever
        // of the two replies is analysed last sets its size.
        int iCount = GetInt("COUNT");
        JSONObject pJsonLIST = stData.jsonApiData.GetField("LIST");

        if (0 < iCount)
        {
            GameStateManager.g_outputResultData.potData = new PotInfo[iCount];

            for (int index = 0; index < iCount; ++index)
            {
                SetMainJsonObj(pJsonLIST[index]);
            }
        }
    }
}
