/*
 * Requests the ticket trade list for one group and parses LIST into one array of tradeable items,
 * plus a banner path and a change-tab flag, all read back through getters. SetGroupID supplies the
 * group_id sent by SetFormParam. GetTicketItemList and GetTicketBannerURL return null until a
 * reply containing LIST has been parsed.
 */
using System.Text;
using Ionic.Zlib;

public class GachaMenu_NW_GetTicketItemList : Network_NW_Base
{
	private stTicketItemInfo[] m_list;

	private bool m_ChangeTabFlag;

	private int m_group_id;

	private string m_bannerURL;

	public stTicketItemInfo[] GetTicketItemList()
	{
		return this.m_list;
	}

	protected override void InitNetwork()
	{
		base.SetApiName("ticket_trade_list");
	}

	public string GetTicketBannerURL()
	{
		return this.m_bannerURL;
	}

	public bool IsChangeTab()
	{
		return this.m_ChangeTabFlag;
	}

	public void SetGroupID(int GroupID)
	{
		this.m_group_id = GroupID;
	}

	protected override void SetFormParam()
	{
		base.AddField("api_ver", string.Empty + GameDefine.sc_iAPIVersion, false);
		base.AddField("page", "trade", false);
		base.AddField("func", "ticket_trade_list", false);
		base.AddField("aol_id", GameStateManager.GetAolId());
		base.AddField("group_id", this.m_group_id);
		base.AddField("platform", GameDefine.GetPlatForm());
	}

	protected override void Analysis(stReceivedApiData stData)
	{
		this.SetMainJsonObj(stData.jsonApiData);
		JSONObject field = stData.jsonApiData.GetField("LIST");
		if (field == null)
		{
			// A reply without LIST leaves the previous list, banner and flag in place.
			return;
		}
		// COUNT, IMAGE_PATH and CHANGE_TAB come from the root before the loop points the reader at
		// each element. The root COUNT, not the length of LIST, sizes the array.
		int @int = this.GetInt("COUNT");
		this.m_bannerURL = this.GetString("IMAGE_PATH");
		this.m_ChangeTabFlag = (this.GetInt("CHANGE_TAB") == 1);
		this.m_list = new stTicketItemInfo[@int];
		for (int i = 0; i < @int; i++)
		{
			stTicketItemInfo stTicketItemInfo = default(stTicketItemInfo);
			this.SetMainJsonObj(field[i]);
			// m_id is the index within LIST, so the third element gets 2.
			stTicketItemInfo.m_id = i;
			stTicketItemInfo.m_ticketNum = this.GetInt("TICKET_COST");
			// Unset unit fields keep their default values. PHOTO_ID, which the special ticket list
			// reads, is not read here, so m_photoId stays at its default.
			UnitParameter unitParameter = default(UnitParameter);
			stTicketItemInfo.m_unitParam = unitParameter;
			stTicketItemInfo.m_unitParam.id = this.GetInt("MEMBER_ID");
			stTicketItemInfo.m_unitParam.kind = this.GetInt("VARIATION_ID");
			stTicketItemInfo.m_unitParam.accessory = this.GetInt("ACCESSORY_ID");
			stTicketItemInfo.m_unitParam.perf = this.GetInt("PERFORMANCE");
			stTicketItemInfo.m_unitParam.ment = this.GetInt("MENTAL");
			stTicketItemInfo.m_unitParam.attr = this.GetInt("ATTRIBUTE");
			stTicketItemInfo.m_unitParam.uniqSkilID = this.GetInt("SKILL_NAME");
			stTicketItemInfo.m_unitParam.skillEffect = this.GetInt("SKILL_EFFECT");
			stTicketItemInfo.m_unitParam.skillTrigger = this.GetInt("SKILL_TRIGGER");
			stTicketItemInfo.m_unitParam.rarity = this.GetInt("RARITY");
			stTicketItemInfo.m_unitParam.evoNum = this.GetInt("EVOL_COUNT");
			stTicketItemInfo.m_unitParam.growth_average = this.GetInt("GROWTH_AVERAGE");
			stTicketItemInfo.m_unitParam.akbFlag = (this.GetInt("AKB_FLG") == 1);
			stTicketItemInfo.m_unitParam.skeFlag = (this.GetInt("SKE_FLG") == 1);
			stTicketItemInfo.m_unitParam.nmbFlag = (this.GetInt("NMB_FLG") == 1);
			stTicketItemInfo.m_unitParam.hktFlag = (this.GetInt("HKT_FLG") == 1);
			this.m_list[i] = stTicketItemInfo;
		}
	}
}
