/// <summary>
/// Handles the gacha draw API. InitNetwork sets the API name, and SetFormParam fills the request
/// form, picking the currency from the stone or the ticket cost entry. Analysis parses the response
/// into member and new-voice arrays, a mail-in count, a result code and a box-reset flag, and
/// AnalysisResPlugin picks up dialogs. Parsed values stay in fields between calls and are read back
/// through the getters. SetGachaType must be called before the form is built for that type to be
/// sent.
/// </summary>
public class Selneza_NW_Selneza : Network_NW_Base
{
	UnitParameter[]			m_list = null;
    NewCharacterInfo[]      m_infoList = null;

    int            m_mailIn = 0;			//メール受け取りの有無
	public int m_result;
	
	bool m_isBoxSelnezaReset = false;
	
	EGachaType m_gachatype = EGachaType.eNORMAL;

    ThemeItemData[] m_dialogList;

	//メール受け取りの有無
	public int GetMailInNum()
	{
		return m_mailIn;
	}

	//ダスリストの取得
	public UnitParameter[] GetSelnezaCharacterList()
	{
		return m_list;
	}
    public NewCharacterInfo[] GetNewCharacterInfoList()
    {
        return m_infoList;
    }

	public bool IsBoxSelnezaReset()
	{
		return m_isBoxSelnezaReset;
	}

	public ThemeItemData[] GetDialogList()
    {
        return m_dialogList;
    }

	public void SetGachaType(EGachaType type)
	{
		m_gachatype = type;
	}

	//初期化
	protected override void InitNetwork()
	{
		//urlは[コア数値+取得用の文字列]
		//取得用の文字列でapiを判別する
		SetApiName("gacha_normal");
	}


    //送るデータ
	//formに詰めるための関数
	protected override void SetFormParam()
	{
		//送るデータを決める
		//追加 AddField(名前,数値)
		DebugPrint_Normal("Selneza_NW_Selneza : START");

		AddField("api_ver"			, "" + GameDefine.sc_iAPIVersion, false);
		AddField("page"				, "gacha", false );
		AddField("func"				, "gacha_normal", false);
		AddField("aol_id"			, GameStateManager.GetAolId() );

		//ガチャデータの取得
		GachaMenu_NW_Manager scGachaMenuNWManager = GachaMenu_NW_Manager.GetInst();
		stSelnezaCostData scSelnezaCostData;
		// A ticket cost of 0 or less selects the stone cost entry; the chosen entry supplies only
		// currency_id.
		if( 0 >= GameStateManager.g_nJurenUseTicketCost )
		{
			scSelnezaCostData = scGachaMenuNWManager.GetCostWithStone( GameStateManager.g_sendSelnezaId );
		}
		else
		{
			scSelnezaCostData = scGachaMenuNWManager.GetCostWithTicket( GameStateManager.g_sendSelnezaId );
		}

		AddField("gacha_id"			, GameStateManager.g_sendSelnezaId );
		AddField("gacha_type"		, (int)m_gachatype );
		AddField("currency_id"		, scSelnezaCostData.m_primaryCurrencyId );
	}
	
	
	//データの解析
	protected override void Analysis( stReceivedApiData stData )
	{
		// SetMainJsonObj sets what the Get calls read from, so RESULT and COUNT are read from the
		// top level before the loop repoints the reader at each entry.
		SetMainJsonObj( stData.jsonApiData );
		
		m_result = GetInt("RESULT");
		
		JSONObject count = stData.jsonApiData.GetField("LIST");
		// Without LIST, the arrays, the mail-in count and the box flag keep the previous
		// response's values; only m_result is updated.
		if ( null == count )
		{
			return;
		}
		// COUNT, not the length of LIST, sizes both arrays and bounds the loop.
		int dassed_count = GetInt("COUNT");
		m_list = new UnitParameter[dassed_count];
        m_infoList = new NewCharacterInfo[dassed_count];
		m_mailIn = 0;				//受け取り人数
		
		//ダスった人数分回す
		for(int i = 0;i < dassed_count;i++)
		{
            //受け取り用インスタンス生成
            UnitParameter data = new UnitParameter();
            NewCharacterInfo newCharacterInfo = new NewCharacterInfo();
		
            SetMainJsonObj( count[ i ] );
            data.originalId = GetInt("CHARACTER_SEQ");
            data.name = SystemGlobalText.Instance.GetText(4,GetInt("MEMBER_ID"));
			data.id = GetInt("MEMBER_ID");
            data.kind = GetInt("VARIATION_ID");
			data.perf = GetInt("PERFORMANCE");
			data.perfMax = GetInt("PERFORMANCE_MAX");
            data.ment = GetInt("MENTAL");
			data.mentMax = GetInt("MENTAL_MAX");
			data.accessory = GetInt("ACCESSORY_ID");
			data.isLock = false;
			data.isUnit = false;
			data.uniqSkilID = GetInt("SKILL_NAME");
			data.skillEffect = GetInt("SKILL_EFFECT");
			data.skillTrigger = GetInt("SKILL_TRIGGER");
			data.attr = GetInt("ATTRIBUTE");
			data.rarity = GetInt("RARITY");
            data.evoNum = GetInt("EVOL_COUNT");
			data.isNew = GetBool ("IS_NEW");
			// Each group flag is true only for an exact 1.
			data.akbFlag = ( GetInt("AKB_FLG") == 1 ? true : false );
			data.skeFlag = ( GetInt("SKE_FLG") == 1 ? true : false );
			data.nmbFlag = ( GetInt("NMB_FLG") == 1 ? true : false );
			data.hktFlag = ( GetInt("HKT_FLG") == 1 ? true : false );
		
			// A JOIN_RESULT of 2 counts toward mail-in: if 3 of 10 entries have it, m_mailIn ends
			// at 3.
			if( GetInt("JOIN_RESULT") == 2 )
        	{
            	m_mailIn++;
        	}

            m_list [i] = data;

            newCharacterInfo.m_newVoice = null;
            // The voice count is read before the loop below repoints the reader at voice entries,
            // by which point every entry field has already been taken. A count of 0 or less leaves
            // m_newVoice null.
            int iIsNewVoiceCount = GetInt("IS_NEW_VOICE_COUNT");
            JSONObject scIsNewVoice = count[i].GetField("IS_NEW_VOICE");
            if (0 < iIsNewVoiceCount)
            {
                newCharacterInfo.m_newVoice = new int[iIsNewVoiceCount];
                for(int ii = 0;ii < iIsNewVoiceCount;ii++)
                {
                    SetMainJsonObj(scIsNewVoice[ii]);
                    newCharacterInfo.m_newVoice[ii] = GetInt("VOICE_ID");
                }
            }
            else
            {
                newCharacterInfo.m_newVoice = null;
            }
            m_infoList[i] = newCharacterInfo;
		}

		JSONObject boxList = stData.jsonApiData.GetField("GACHA_BOX");
		// The reset flag changes only when GACHA_BOX is present, and it becomes true only for an
		// IS_RESET of 1.
		if( !Util_JSON.IsNull( boxList ) )
		{
			SetMainJsonObj(boxList);
			m_isBoxSelnezaReset = (GetInt("IS_RESET") == 1);
		}
	}

	protected override void AnalysisResPlugin( JSONObject stData ) 
	{
		// The dialog list is replaced only when a DIALOG field is present.
		if( !Util_JSON.IsNull( stData.GetField("DIALOG") ) )
		{
			m_dialogList = Dialog_NW_Analysis.GetInst().AnalysisDialog( stData.GetField("DIALOG") );
		}
	}
}
