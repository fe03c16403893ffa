/*
 * Login bonus check request. InitNetwork sets the API name, SetFormParam adds the version, page,
 * function and account fields, and Analysis turns the JSON reply into a summary struct and an
 * array of dialog entries. Before each group of reads, Analysis repoints the base class's current
 * JSON object with SetMainJsonObj, so GetInt and GetString read from the object set last. Callers
 * read the results back through GetBonusInfo and GetThemeInfo once a reply has been analysed.
 */
using UnityEngine;

public class LoginBonusCheck_NW : Network_NW_Base
{
	private StLoginBonusInfo	m_bonusInfo;
	private ThemeItemData[] m_themeItem;

	protected override void InitNetwork()
	{
		SetApiName("login_bonus_check");
	}

	protected override void SetFormParam()
	{
		DebugPrint_Normal("MissionNext_NW : START");

		AddField("api_ver", GameDefine.sc_iAPIVersion.ToString(), false);
		AddField("page", "bonus", false);
		AddField("func", "login_bonus_check", false);
		AddField("aol_id", GameStateManager.GetAolId());
	}

	protected override void Analysis(stReceivedApiData stData)
	{
		SetMainJsonObj(stData.jsonApiData);

		// These counts are read while the current object is still the whole reply, before the loop
		// repoints it.
		m_bonusInfo.m_presentNum = GetInt("MAIL_COUNT");
		m_bonusInfo.m_friendNum = GetInt("FRIEND_REQUEST");
		m_bonusInfo.m_mailDontRead = GetInt("MAIL_READED");
		m_bonusInfo.m_mailDontReadMark = GetInt("MAIL_READED_ALL");
		m_bonusInfo.m_missionAppear = GetInt("MISSION_APPEAR");

		JSONObject diaobj = stData.jsonApiData.GetField("DIALOG_LIST");
		// The array is sized from DIALOG_COUNT, not from DIALOG_LIST's own length, and each
		// element is read by index.
		int cnt = GetInt("DIALOG_COUNT");
		m_themeItem = new ThemeItemData[cnt];

		for (int i = 0; i < cnt; i++)
		{
			// Each dialog repoints the reader to itself, and ITEM_INFO or BADGE_INFO then narrows
			// it further; the next iteration moves it on to the next dialog.
			SetMainJsonObj(diaobj[i]);
			m_themeItem[i].title = GetString("TITLE");
			m_themeItem[i].text = GetString("MESSAGE");
			m_themeItem[i].type = (E_ITEMTYPE)GetInt("TYPE");
			m_themeItem[i].badgeType = (E_BADGETYPE)GetInt("SUBTYPE");

			// Only mission and badge types read a nested block; server entries and other types
			// keep just the title, message, type and subtype.
			if (m_themeItem[i].type == E_ITEMTYPE.e_MISSON)
			{
				SetMainJsonObj(diaobj[i].GetField("ITEM_INFO"));
				m_themeItem[i].presentData.ItemId1 = GetInt("ITEM_ID1");
				m_themeItem[i].presentData.ItemId2 = GetInt("ITEM_ID2");
				m_themeItem[i].presentData.ItemId3 = GetInt("ITEM_ID3");
				m_themeItem[i].presentData.ItemType = GetInt("ITEM_TYPE");
				m_themeItem[i].presentData.Count = GetInt("ITEM_COUNT");
				m_themeItem[i].presentData.Param.rarity = GetInt("ITEM_RARITY");
				m_themeItem[i].presentData.Param.attr = GetInt("ITEM_ATTRIBUTE");
			}
			else if (m_themeItem[i].type == E_ITEMTYPE.e_BADGE)
			{
				SetMainJsonObj(diaobj[i].GetField("BADGE_INFO"));
				m_themeItem[i].badgeData.category01 = GetInt("CATEGORY1_1");
				m_themeItem[i].badgeData.category02 = GetInt("CATEGORY1_2");
				m_themeItem[i].badgeData.category03 = GetInt("CATEGORY1_3");
				m_themeItem[i].badgeData.category01Ch = GetInt("CATEGORY2_1");
				m_themeItem[i].badgeData.category02Ch = GetInt("CATEGORY2_2");
				m_themeItem[i].badgeData.category03Ch = GetInt("CATEGORY2_3");
				m_themeItem[i].badgeData.seqId = GetInt("SEQ_ID1");
				m_themeItem[i].badgeData.seqIdCh = GetInt("SEQ_ID2");
				m_themeItem[i].badgeData.name = GetString("NAME1");
				m_themeItem[i].badgeData.nameCh = GetString("NAME2");
			}
			else if (m_themeItem[i].type == E_ITEMTYPE.e_SERVER)
			{
				// 他の人からのプレゼント配列は中身がないので検査してはいけない.
			}
		}
	}

	/// <summary>
	/// Both getters return what the last Analysis stored; m_themeItem stays null until Analysis has
	/// run.
	/// </summary>
	public StLoginBonusInfo GetBonusInfo()
	{
		return m_bonusInfo;
	}

	public ThemeItemData[] GetThemeInfo()
	{
		return m_themeItem;
	}
}
