/// <summary>
/// キャラチケット取得 NW
/// </summary>
public class ByeChara_NW_GetCharaTicketList : Network_NW_Base 
{
	private stTicketInfo[] m_ticketInfoList;

	protected override void InitNetwork()
	{
		SetApiName("character_ticket");
	}

	public stTicketInfo[] GetTicketInfoList()
	{
		return m_ticketInfoList;
	}

	protected override void SetFormParam()
	{
		AddField("api_ver", string.Empty + GameDefine.sc_iAPIVersion);
		AddField("page", "character");
		AddField("func", "character_ticket");
		AddField("aol_id", GameStateManager.GetAolId());
		AddField("platform", GameDefine.GetPlatForm());
	}

	protected override void Analysis(stReceivedApiData stData)
	{
		SetMainJsonObj(stData.jsonApiData);
		
		JSONObject jsonTicketList = stData.jsonApiData.GetField("LIST");
		// Without a LIST field, m_ticketInfoList keeps whatever it held before, possibly null.
		if (jsonTicketList == null)
		{
			return;
		}

		// COUNT sets the array length and LIST[i] fills entry i. The manager reads entry i
		// alongside g_MyCharaData[i], so their order must match.
		int iNumData = GetInt("COUNT");
		m_ticketInfoList = new stTicketInfo[iNumData];
		
		for(int i = 0; i < iNumData; i++)
		{
			SetMainJsonObj(jsonTicketList[i]);

			stTicketInfo ticketInfo = new stTicketInfo();
			// m_index records the position in the response list.
			ticketInfo.m_index = i;
			ticketInfo.m_ticket = GetInt("TICKET");
			ticketInfo.m_heart = GetInt("HEART");
			m_ticketInfoList[i] = ticketInfo;
		}
		
		DebugPrint_Normal("ByeChara_NW_GetCharaTicketList : 正常終了");
	}


}
