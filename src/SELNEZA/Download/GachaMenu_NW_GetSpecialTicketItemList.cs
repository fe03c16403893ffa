/*
 * Requests the special ticket trade list for one group and parses TLIST into pages. Each page has
 * a currency ID, a banner path, a ticket count and an array of tradeable items built from member,
 * skill and rarity fields. The per-page getters index m_pageList directly, so their id must be
 * below GetSpecialTicketPageNum. They only have data after a parse in which BUTTON_DISP was 1 and
 * TCNT was positive. SetGroupID supplies the group_id that SetFormParam sends.
 */
using System.Text;
using Ionic.Zlib;

public class GachaMenu_NW_GetSpecialTicketItemList : Network_NW_Base
{
	private int m_pageCount;

	private stTicketPageInfo[] m_pageList;

	private stTicketItemInfo[] m_itemList;

	private int m_group_id;

	private bool m_ChangeTabFlag;

	private bool m_specialTicketDisp;

	private string m_bannerURL;

	/// <summary>
	/// Nothing in the class assigns this after its initializer, so IsEnable always returns true.
	/// </summary>
	private bool m_enable = true;

	public int GetSpecialTicketPageNum()
	{
		return this.m_pageCount;
	}

	public stTicketPageInfo GetSpecialTicketPage(int id)
	{
		return this.m_pageList[id];
	}

	public stTicketItemInfo[] GetSpecialTicketItemList(int id = 0)
	{
		return this.m_pageList[id].m_itemList;
	}

	public int GetSpecialTicketNum(int id)
	{
		return this.m_pageList[id].m_ticketCount;
	}

	public int GetCurrencyID(int id)
	{
		return this.m_pageList[id].m_currencyID;
	}

	public bool GetSpecialTicketDisp()
	{
		return this.m_specialTicketDisp;
	}

	public string GetSpecialTicketBannerURL(int id = 0)
	{
		return this.m_pageList[id].m_bannerURL;
	}

	public bool IsChangeTab()
	{
		return this.m_ChangeTabFlag;
	}

	public bool IsEnable()
	{
		return this.m_enable;
	}

	public void SetGroupID(int GroupID)
	{
		this.m_group_id = GroupID;
	}

	protected override void InitNetwork()
	{
		base.SetApiName("special_ticket_trade_list");
	}

	protected override void SetFormParam()
	{
		base.AddField("api_ver", string.Empty + GameDefine.sc_iAPIVersion, false);
		base.AddField("page", "trade", false);
		base.AddField("func", "special_ticket_trade_list", false);
		base.AddField("aol_id", GameStateManager.GetAolId());
		base.AddField("group_id", this.m_group_id);
		base.AddField("platform", GameDefine.GetPlatForm());
	}

	protected override void Analysis(stReceivedApiData stData)
	{
		this.SetMainJsonObj(stData.jsonApiData);
		JSONObject field = stData.jsonApiData.GetField("TLIST");
		if (field == null)
		{
			return;
		}
		this.m_specialTicketDisp = (this.GetInt("BUTTON_DISP") == 1);
		this.m_ChangeTabFlag = (this.GetInt("CHANGE_TAB") == 1);
		// The page count is zeroed before the display check, so a hidden tab reports 0 pages even
		// if an earlier reply had some. m_pageList itself is not cleared.
		this.m_pageCount = 0;
		if (!this.m_specialTicketDisp)
		{
			return;
		}
		this.m_pageCount = this.GetInt("TCNT");
		// A zero or negative TCNT leaves m_pageList as it was.
		if (this.m_pageCount <= 0)
		{
			return;
		}
		this.m_pageList = new stTicketPageInfo[this.m_pageCount];
		for (int i = 0; i < this.m_pageCount; i++)
		{
			this.SetMainJsonObj(field[i]);
			// The item LIST is taken from the raw page node. The reads that follow use that same
			// node through SetMainJsonObj.
			JSONObject field2 = field[i].GetField("LIST");
			this.m_pageList[i].m_currencyID = this.GetInt("CURRENCY_ID");
			this.m_pageList[i].m_bannerURL = this.GetString("IMAGE_PATH");
			// Each page's own COUNT, not the length of its LIST, sets how many items are read.
			int @int = this.GetInt("COUNT");
			this.m_pageList[i].m_itemList = new stTicketItemInfo[@int];
			this.m_pageList[i].m_ticketCount = this.GetInt("TICKET_COUNT");
			for (int j = 0; j < @int; j++)
			{
				stTicketItemInfo stTicketItemInfo = default(stTicketItemInfo);
				this.SetMainJsonObj(field2[j]);
				// m_id is the item's index within its page, so it restarts at 0 on every page.
				stTicketItemInfo.m_id = j;
				stTicketItemInfo.m_ticketNum = this.GetInt("TICKET_COST");
				// Starting from a default UnitParameter means any field not read here keeps its
				// default value.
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
				stTicketItemInfo.m_photoId = this.GetInt("PHOTO_ID");
				// Each group flag is true only when its value is exactly 1.
				stTicketItemInfo.m_unitParam.akbFlag = (this.GetInt("AKB_FLG") == 1);
				stTicketItemInfo.m_unitParam.skeFlag = (this.GetInt("SKE_FLG") == 1);
				stTicketItemInfo.m_unitParam.nmbFlag = (this.GetInt("NMB_FLG") == 1);
				stTicketItemInfo.m_unitParam.hktFlag = (this.GetInt("HKT_FLG") == 1);
				this.m_pageList[i].m_itemList[j] = stTicketItemInfo;
			}
		}
	}
}
