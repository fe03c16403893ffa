/*
 * Sends a special-ticket trade request and keeps the reply for callers through getters. Callers
 * set the list id, group id and currency id with the three setters before the request is sent,
 * because SetFormParam reads those fields. Analysis reads the join result, the new flag, the
 * ticket count, the new voice ids and a per-entry ticket count list.
 */
using UnityEngine;

/// <summary>
/// スペシャルチケット交換情報のサーバーを窓口
/// </summary>
public class GachaMenu_NW_ExchangeSpecialTicket : Network_NW_Base 
{
	private int					m_exchangeItemID = 0;

	private EJoinMemberResult	m_joinResult;	// 交換実行結果
	private bool				m_bIsNew = false;

	private NewCharacterInfo	m_newInfo;

	private int					m_group_id;
	private int					m_currency_id;

	private int					m_ticketNum;
	private int[]				m_ticketNums;
	

	public EJoinMemberResult GetJoinResult()
	{
		return m_joinResult;
	}

	public int GetSpecialTicketNum()
	{
		return m_ticketNum;
	}

	public int[] GetSpecialTicketNums()
	{
		return m_ticketNums;
	}

	public bool IsNew()
	{
		return m_bIsNew;
	}

	public NewCharacterInfo GetNewCharacterInfo()
	{
		return m_newInfo;
	}

	/// <summary>
	/// ネットワークの初期化
	/// </summary>
	protected override void InitNetwork()
	{
		// 通信先のjsonがどのapiに該当するのか
		SetApiName("special_ticket_trade");
	}
	
	/// <summary>
	/// スペシャルチケット交換リスト種別セット
	/// </summary>
	/// <param name="itemID">交換するアイテムのID</param>
	public void SetParam(int itemID)
	{
		m_exchangeItemID = itemID;
	}

	/// <summary>
	/// 通貨のグループID
	/// </summary>
	/// <param name="GroupID"></param>
	public void SetGroupID( int GroupID )
	{
		m_group_id = GroupID;
	}

	/// <summary>
	/// 交換する通貨のID
	/// </summary>
	/// <param name="currencyID"></param>
	public void SetCurrencyID( int currencyID )
	{
		m_currency_id = currencyID;
	}
	
	/// <summary>
	/// 送信する情報
	/// </summary>
	protected override void SetFormParam()
	{
		// 自分のapiのバージョン
		AddField("api_ver",""+GameDefine.sc_iAPIVersion);
		
		AddField("page", "trade");
		AddField("func", "special_ticket_trade");
		
		// ユーザーのAOL_id
		AddField("aol_id",GameStateManager.GetAolId());
		AddField("list_id",m_exchangeItemID);
		
		AddField("platform", GameDefine.GetPlatForm());
		AddField("group_id", m_group_id);
		AddField("currency_id", m_currency_id);
	}
	
	
	/// <summary>
	/// 帰ってきた情報を解析
	/// </summary>
	protected override void Analysis(stReceivedApiData stData)
	{
		SetMainJsonObj(stData.jsonApiData);
		// JOIN_RESULT is cast straight to EJoinMemberResult, with no range check.
		m_joinResult = (EJoinMemberResult)GetInt("JOIN_RESULT");
		m_bIsNew = GetBool("IS_NEW");

		m_ticketNum = GetInt("TICKET_COUNT");

		m_newInfo = new NewCharacterInfo();
		
		// The voice loop is bounded by IS_NEW_VOICE_COUNT, not by the size of IS_NEW_VOICE.
		int voices = GetInt("IS_NEW_VOICE_COUNT");
		JSONObject json = stData.jsonApiData.GetField("IS_NEW_VOICE");
		
		if(0 < voices)
		{
			m_newInfo.m_newVoice = new int[voices];
			for(int i = 0; i < voices; ++i)
			{
				SetMainJsonObj(json[i]);
				m_newInfo.m_newVoice[i] = GetInt("VOICE_ID");
			}
		}
		else
		{
			// A zero or negative count gives a null voice array rather than an empty one, so
			// readers must check for null.
			m_newInfo.m_newVoice = null;
		}

		// The main object is switched back to the root because the voice loop left it on the last
		// voice entry. TCNT is read from the root.
		SetMainJsonObj(stData.jsonApiData);
		int tCount = GetInt("TCNT");
		if (tCount > 0)
		{
			// For example, TCNT 3 reads TICKET_COUNT from TLIST[0] through TLIST[2].
			m_ticketNums = new int[tCount];
			JSONObject tJson = stData.jsonApiData.GetField("TLIST");
			for (int i = 0; i < tCount; ++i)
			{
				SetMainJsonObj(tJson[i]);
				m_ticketNums[i] = GetInt("TICKET_COUNT");
			}
		}
	}
}
