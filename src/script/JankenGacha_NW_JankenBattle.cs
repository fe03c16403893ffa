/*
 * Reports the KoubouInput value to the janken_battle API and parses the reply into a StJankenInfo.
 * The parsed data includes the member's group flags and any newly gained voices. As with the other
 * janken requests, the manager sets the input and a copy of the current StJankenInfo, starts the
 * access, and then reads m_result back through GetJankenInfo.
 */
using UnityEngine;

public class JankenGacha_NW_JankenBattle : Network_NW_Base {
    private KoubouInput	m_input;
    private StJankenInfo	m_result;

    public void SetJankenInfo(ref StJankenInfo info)
    {
        m_result = info;
    }

    public StJankenInfo GetJankenInfo()
    {
        return m_result;
    }

    public void Set(KoubouInput input) {
        m_input = input;
    }

    //初期化
    protected override void InitNetwork()
    {
        SetApiName("janken_battle");
    }

    protected override void SetFormParam()
    {
        DebugPrint_Normal("Option_NW_SetAvatar : START");

        AddField ("api_ver", string.Empty + GameDefine.sc_iAPIVersion);
        AddField ("page", "janken");
        AddField ("func", "janken_battle");
        AddField ("aol_id", GameStateManager.GetAolId());
        AddField ("result", (int)m_input);
    }

    protected override void Analysis(stReceivedApiData stData)
    {
        //エラー時は終了
        if (IsApiStatusError(stData.iApiStatus)) return;

        SetMainJsonObj(stData.jsonApiData);

        m_result.m_otoishi        = GetInt("OTOISHI");
        m_result.m_totalWin       = GetInt("TOTAL_WIN");
        m_result.m_maxWin         = GetInt("MAX_WIN");
        m_result.m_winNum         = GetInt("WIN_COUNT");
        m_result.m_jankenType     = GetInt("JANKEN_TYPE");
        m_result.m_jankenStep     = (EJankenStep)GetInt("JANKEN_STEP");

        m_result.unitParam.id     = GetInt("MEMBER_ID");
        m_result.unitParam.kind   = GetInt("VARIATION_ID");
        m_result.unitParam.accessory = GetInt("ACCESSORY_ID");
        m_result.unitParam.rarity = GetInt("RARITY");
        m_result.unitParam.perf   = GetInt("PERFORMANCE");
        m_result.unitParam.ment   = GetInt("MENTAL");
        m_result.unitParam.growth_average   = GetInt("GROWTH_AVERAGE");
        m_result.unitParam.attr   = GetInt("ATTRIBUTE");
        m_result.unitParam.uniqSkilID  = GetInt("SKILL_NAME");
        m_result.unitParam.skillEffect = GetInt("SKILL_EFFECT");
        m_result.unitParam.skillTrigger = GetInt("SKILL_TRIGGER");
        m_result.unitParam.evoNum       = GetInt("EVOL_COUNT");
		m_result.unitParam.isNew		= GetBool("IS_NEW");
		// Each group flag is true only when the reply value is exactly 1; 0 or any other number
		// gives false.
		m_result.unitParam.akbFlag		= ( GetInt( "AKB_FLG" ) == 1 ) ? true : false;
		m_result.unitParam.skeFlag		= ( GetInt( "SKE_FLG" ) == 1 ) ? true : false;
		m_result.unitParam.nmbFlag		= ( GetInt( "NMB_FLG" ) == 1 ) ? true : false;
		m_result.unitParam.hktFlag		= ( GetInt( "HKT_FLG" ) == 1 ) ? true : false;

        //ボイスの新規獲得を調べる
        m_result.m_newinfo					= new NewCharacterInfo();
		// Voice parsing comes last because the loop below moves the main JSON object to each array
		// element. Any GetInt after the loop would read from the last voice entry.
		int newVoiceNum						= GetInt("IS_NEW_VOICE_COUNT");
		JSONObject newVoice					= stData.jsonApiData.GetField( "IS_NEW_VOICE" );
		if( 0 < newVoiceNum ) {
			//新規獲得ボイスあり
			m_result.m_newinfo.m_newVoice	= new int[newVoiceNum];
			// The count field, not the array's own length, decides how many entries are read. For
			// example, a count of 2 reads VOICE_ID from elements 0 and 1 into a two-element array.
			for( int i=0; i < newVoiceNum; i++ ) {
				SetMainJsonObj( newVoice[i] );
				m_result.m_newinfo.m_newVoice[i]= GetInt( "VOICE_ID" );
			}
		} else {
			//新規獲得ボイスなし
			m_result.m_newinfo.m_newVoice		= null;
		}
    }
}
