/*
 * Requests the partner candidates for a special lesson on the base chosen in Lesson_NW_Manager. It
 * parses the reply into partner units, a per-partner count and the evolution items, and passes all
 * three to the manager in one call. The base id is read from the manager while the form is built,
 * so it has to be set before this request goes out. Analysis counts the valid partners first, then
 * fills arrays of exactly that size.
 */
using System;

public class GetEvolvePartner_NW : Network_NW_Base
{
	protected override void InitNetwork()
	{
	}

	protected override void SetFormParam()
	{
		this.DebugPrint_Normal("GetEvolvePartner_NW_SetAvatar : START");
		this.AddField("api_ver", string.Empty + GameDefine.sc_iAPIVersion, false);
		this.AddField("page", "lesson", false);
		this.AddField("func", "lesson_special_partner_list", false);
		this.AddField("aol_id", GameStateManager.GetAolId());
		this.AddField("chara_seq", Lesson_NW_Manager.GetInst().GetBaseId());
	}

	protected override void Analysis(stReceivedApiData stData)
	{
		base.SetMainJsonObj(stData.jsonApiData);
		JSONObject field = stData.jsonApiData.GetField("LIST");
		if (field == null)
		{
			return;
		}
		// Scans at most the first 5 entries and stops at the first whose MEMBER_ID is 0 or less,
		// so ids 12, 40, 0 give num = 2.
		int num = 0;
		for (int i = 0; i < 5; i++)
		{
			this.SetMainJsonObj(field[i]);
			if (this.GetInt("MEMBER_ID") <= 0)
			{
				break;
			}
			num++;
		}
		UnitParameter[] array = new UnitParameter[num];
		// counts[j] lines up with array[j] and holds that entry's COUNT.
		int[] counts = new int[num];
		for (int j = 0; j < num; j++)
		{
			this.SetMainJsonObj(field[j]);
			UnitParameter unitParameter = default(UnitParameter);
			unitParameter.originalId = this.GetInt("CHARACTER_SEQ");
			// The display name is looked up in text table 4 by MEMBER_ID.
			unitParameter.name = SystemGlobalText.Instance.GetText(4, this.GetInt("MEMBER_ID"));
			unitParameter.id = this.GetInt("MEMBER_ID");
			unitParameter.kind = this.GetInt("VARIATION_ID");
			unitParameter.accessory = this.GetInt("ACCESSORY_ID");
			unitParameter.rarity = this.GetInt("RARITY");
			unitParameter.attr = this.GetInt("ATTRIBUTE");
			unitParameter.akbFlag = (this.GetInt("AKB_FLG") == 1);
			unitParameter.skeFlag = (this.GetInt("SKE_FLG") == 1);
			unitParameter.nmbFlag = (this.GetInt("NMB_FLG") == 1);
			unitParameter.hktFlag = (this.GetInt("HKT_FLG") == 1);
			counts[j] = this.GetInt("COUNT");
			array[j] = unitParameter;
		}
		EvolveItem[] items;
		JSONObject itemList = stData.jsonApiData.GetField("EVOLUTION_ITEM_LIST");
		if (itemList != null)
		{
			// The item count comes from EVOLUTION_ITEM_LIST, but it is zero whenever JsonNullCheak
			// judges the partner LIST empty.
			int itemCount = (!this.JsonNullCheak(field)) ? itemList.Count : 0;
			items = new EvolveItem[itemCount];
			for (int k = 0; k < itemCount; k++)
			{
				this.SetMainJsonObj(itemList[k]);
				items[k].m_itemId = this.GetInt("ITEM_ID");
				items[k].m_itemName = this.GetString("ITEM_NAME");
				items[k].m_itemCount = this.GetInt("ITEM_COUNT");
				items[k].m_consumeItemCount = this.GetInt("CONSUME_ITEM_COUNT");
			}
		}
		else
		{
			// An absent item list still gives the manager an empty array rather than null.
			items = new EvolveItem[0];
		}
		Lesson_NW_Manager.GetInst().SetmEvolvePartnerList(array, counts, items);
	}

	/// <summary>
	/// Treats a node as empty when it is null, or when its text is empty or exactly "null" after
	/// brackets, newlines and tabs are removed; [] and [null] both count as empty.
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
