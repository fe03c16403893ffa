/*
 * Requests the gacha list for one group and parses the reply into page entries, announcement image
 * paths, held currency counts, ticket UI groups and reward descriptions. SetFormParam sends
 * m_group_id as it stands when the form is built, so SetGroupID has to run before that, and the
 * value is 0 if it never does. Analysis handles the main reply and AnalysisResPlugin handles a
 * second JSON object. Both point SetMainJsonObj at a node and then call GetInt or GetString, which
 * read from the node most recently set. Results are then read through public fields and getters.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Ionic.Zlib;

public class GachaMenu_NW_GetGachaList : Network_NW_Base
{
	/// <summary>
	/// Stays false until a reply that contains LIST sets it from BUTTON_DISP.
	/// </summary>
	private bool m_enable;

	private bool m_ChangeTabFlag;

	private int m_group_id;

	public string[] m_announce_path;

	public bool m_announce_flag;

	private List<stGachaPageInfo> m_selnezaInfoList;

	public stSelnezaAddInfo[] m_addInfo;

	public stHaveTicketData[] m_haveTicketList;

	public stSelnezaTicketUIInfo[] m_SelnezaTicketUIInfo;

	public PointBonusClass m_pointBonus = new PointBonusClass();

	public List<stGachaPageInfo> GetSelnezaPageInfoList()
	{
		return this.m_selnezaInfoList;
	}

	public bool IsEnable()
	{
		return this.m_enable;
	}

	public bool IsChangeTab()
	{
		return this.m_ChangeTabFlag;
	}

	public void SetGroupID(int GroupID)
	{
		this.m_group_id = GroupID;
	}

	protected override void InitNetwork()
	{
		base.SetApiName("gacha_list");
	}

	protected override void SetFormParam()
	{
		base.AddField("api_ver", string.Empty + GameDefine.sc_iAPIVersion, false);
		base.AddField("page", "gacha", false);
		base.AddField("func", "gacha_list", false);
		base.AddField("aol_id", GameStateManager.GetAolId());
		base.AddField("group_id", this.m_group_id);
		base.AddField("platform", GameDefine.GetPlatForm());
	}

	protected override void Analysis(stReceivedApiData stData)
	{
		// BUTTON_DISP, CHANGE_TAB and COUNT are read from the root here, before the loop points
		// the reader at each entry, so these reads must stay ahead of the loop.
		this.SetMainJsonObj(stData.jsonApiData);
		JSONObject field = stData.jsonApiData.GetField("LIST");
		if (field == null)
		{
			// Without LIST, every field keeps its previous value, including the announcement and
			// currency data parsed below.
			return;
		}
		// COUNT from the root, not the length of LIST, sets how many entries are read.
		int @int = this.GetInt("COUNT");
		this.m_enable = (this.GetInt("BUTTON_DISP") == 1);
		this.m_ChangeTabFlag = (this.GetInt("CHANGE_TAB") == 1);
		this.m_selnezaInfoList = new List<stGachaPageInfo>();
		for (int i = 0; i < @int; i++)
		{
			stGachaPageInfo item = default(stGachaPageInfo);
			this.SetMainJsonObj(field[i]);
			item.m_selnezaId = this.GetInt("GACHA_ID");
			item.m_bannerURL = this.GetString("IMAGE_PATH");
			item.m_selnezaPos = this.GetInt("GACHA_POS");
			// CLIENT_OBJECT is split on semicolons, so "a;b" gives two elements and an empty
			// string gives one empty element.
			item.m_clientObject = this.GetString("CLIENT_OBJECT").Split(new char[]
			{
				';'
			});
			// SCENE_PATH is optional, and a missing key gives a null web URL.
			if (this.IsExistKey("SCENE_PATH"))
			{
				item.m_webUrl = this.GetString("SCENE_PATH");
			}
			else
			{
				item.m_webUrl = null;
			}
			item.selnezaType = this.GetInt("GACHA_CLASS");
			item.m_remainingTime = this.GetInt("REMAINING_TIME");
			item.m_BoxSelnezaStatus = this.GetInt("EXECUTABLE_GACHA_BOX");
			JSONObject field2 = field[i].GetField("COST");
			// When COST is null, m_selnezaCost stays at its default. Otherwise there is one cost
			// record per COST element, holding the QUANTITY and QUANTITY_10 amounts and two
			// currency IDs.
			if (!Util_JSON.IsNull(field2))
			{
				item.m_selnezaCost = new stSelnezaCostData[field2.Count];
				for (int j = 0; j < field2.Count; j++)
				{
					this.SetMainJsonObj(field2[j]);
					item.m_selnezaCost[j].m_useStone = this.GetInt("QUANTITY");
					item.m_selnezaCost[j].m_continueUseStone = this.GetInt("QUANTITY_10");
					item.m_selnezaCost[j].m_primaryCurrencyId = this.GetInt("PRIMARY_CURRENCY_ID");
					item.m_selnezaCost[j].m_secondaryCurrencyId = this.GetInt("SECONDARY_CURRENCY_ID");
				}
			}
			// Every entry gets a bonus object even when BONUS is missing, and m_BounsListNoData is
			// true only when BONUS was present.
			stBounsGachaPageInfo stBounsGachaPageInfo = new stBounsGachaPageInfo();
			item.m_bonusInfo = stBounsGachaPageInfo;
			JSONObject field3 = field[i].GetField("BONUS");
			if (!Util_JSON.IsNull(field3))
			{
				this.SetMainJsonObj(field3);
				item.m_bonusInfo.m_NextBounsCount = this.GetInt("COUNT");
				item.m_bonusInfo.m_BounsImagePath = this.GetString("IMAGE_PATH");
				item.m_bonusInfo.m_BounsImageType = this.GetInt("IMAGE_TYPE");
				item.m_bonusInfo.m_BounsName = this.GetString("NAME");
				item.m_bonusInfo.m_BounsListNoData = true;
			}
			else
			{
				item.m_bonusInfo.m_BounsListNoData = false;
			}
			this.m_selnezaInfoList.Add(item);
		}
		// This is cleared on every parse, so a reply without ASSET_INFO or its LIST leaves no
		// paths. m_announce_flag is only updated when ASSET_INFO exists.
		this.m_announce_path = null;
		JSONObject field4 = stData.jsonApiData.GetField("ASSET_INFO");
		// ASSET_INFO goes through JsonNullCheak, which also treats an empty array as absent.
		if (!this.JsonNullCheak(field4))
		{
			this.SetMainJsonObj(field4);
			this.m_announce_flag = (this.GetInt("IS_NOTICED_FLG") == 1);
			JSONObject field5 = field4.GetField("LIST");
			if (!this.JsonNullCheak(field5))
			{
				int count = field5.Count;
				this.m_announce_path = new string[count];
				for (int i = 0; i < count; i++)
				{
					this.SetMainJsonObj(field5[i]);
					this.m_announce_path[i] = this.GetString("IMAGE_PATH");
				}
			}
		}
		JSONObject field6 = stData.jsonApiData.GetField("CURRENCY_LIST");
		// Starting from an empty array keeps this non-null after any parse that gets past the LIST
		// check, even when CURRENCY_LIST is null.
		this.m_haveTicketList = new stHaveTicketData[0];
		if (!Util_JSON.IsNull(field6))
		{
			this.m_haveTicketList = new stHaveTicketData[field6.Count];
			for (int i = 0; i < field6.Count; i++)
			{
				this.SetMainJsonObj(field6[i]);
				this.m_haveTicketList[i].m_currencyId = this.GetInt("CURRENCY_ID");
				this.m_haveTicketList[i].m_haveNum = this.GetInt("NUM");
			}
		}
	}

	/// <summary>
	/// Point bonus data goes to m_pointBonus first. GACHA_TICKET_UI and GACHA_REWARD each become an
	/// array whose entries carry GACHA_ID lists from their nested LIST. When either key is null,
	/// its array keeps what it held before.
	/// </summary>
	protected override void AnalysisResPlugin(JSONObject stData)
	{
		this.m_pointBonus.AnalysisPointBonus(stData);
		JSONObject field = stData.GetField("GACHA_TICKET_UI");
		if (!Util_JSON.IsNull(field))
		{
			this.m_SelnezaTicketUIInfo = new stSelnezaTicketUIInfo[field.Count];
			for (int i = 0; i < field.Count; i++)
			{
				this.SetMainJsonObj(field[i]);
				this.m_SelnezaTicketUIInfo[i].m_description = this.GetString("DESCRIPTION");
				this.m_SelnezaTicketUIInfo[i].m_count = this.GetInt("COUNT");
				JSONObject field2 = field[i].GetField("LIST");
				this.m_SelnezaTicketUIInfo[i].m_selnezaIDList = new int[field2.Count];
				for (int j = 0; j < field2.Count; j++)
				{
					this.SetMainJsonObj(field2[j]);
					this.m_SelnezaTicketUIInfo[i].m_selnezaIDList[j] = this.GetInt("GACHA_ID");
				}
			}
		}
		JSONObject field3 = stData.GetField("GACHA_REWARD");
		if (!Util_JSON.IsNull(field3))
		{
			this.m_addInfo = new stSelnezaAddInfo[field3.Count];
			for (int k = 0; k < field3.Count; k++)
			{
				this.SetMainJsonObj(field3[k]);
				this.m_addInfo[k].m_selnezaType = this.GetInt("TYPE");
				this.m_addInfo[k].m_popupMessage = this.GetString("POPUP_MESSAGE");
				this.m_addInfo[k].m_descritionTitle = this.GetString("DESCRITION_TITLE");
				this.m_addInfo[k].m_descritionTime = this.GetString("DESCRITION_TIME");
				this.m_addInfo[k].m_descritionContents = this.GetString("DESCRITION_CONTENTS");
				JSONObject field4 = field3[k].GetField("LIST");
				this.m_addInfo[k].m_selnezaID = new int[field4.Count];
				for (int l = 0; l < field4.Count; l++)
				{
					this.SetMainJsonObj(field4[l]);
					this.m_addInfo[k].m_selnezaID[l] = this.GetInt("GACHA_ID");
				}
			}
		}
	}

	/// <summary>
	/// Returns true for null, and for any value whose text is "null" or empty once brackets,
	/// newlines and tabs are removed. For example, "[]" becomes "" and "[null]" becomes "null", so
	/// both count as null, but an object such as {"A":1} does not.
	/// </summary>
	public bool JsonNullCheak(JSONObject json)
	{
		if (json == null)
		{
			return true;
		}
		string text = json.ToString();
		text = text.Replace("[", string.Empty);
		text = text.Replace("]", string.Empty);
		text = text.Replace("\n", string.Empty);
		text = text.Replace("\t", string.Empty);
		return text == "null" || text == string.Empty;
	}
}
