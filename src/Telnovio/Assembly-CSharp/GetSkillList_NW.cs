/*
 * Fetches the skill lot details for the current skill lot and base character taken from
 * Lesson_NW_Manager. It stores the parsed entries both in m_skillList and in the manager. Each
 * LIST entry carries its rarity and sequence id in plain form. The remaining skill fields sit
 * inside an encoded TAKASHI string, which TAKASHI turns back into JSON text before those fields
 * are read.
 */
using System;
using System.Text;
using UnityEngine;

public class GetSkillList_NW : Network_NW_Base
{
	private stSkillDataInfo[] m_skillList;

	protected override void InitNetwork()
	{
		this.SetApiName("skill_drawinglots_detail");
	}

	protected override void SetFormParam()
	{
		this.DebugPrint_Normal("SkillChangeLesson_NW : START");
		this.AddField("api_ver", string.Empty + GameDefine.sc_iAPIVersion, false);
		this.AddField("page", "skill", false);
		this.AddField("func", "skill_drawinglots_detail", false);
		this.AddField("aol_id", GameStateManager.GetAolId());
		// Both the skill lot id and the base id must be set in the manager before this request is
		// sent.
		this.AddField("skill_lot_id", Lesson_NW_Manager.GetInst().GetSkillLotId());
		this.AddField("chara_seq", Lesson_NW_Manager.GetInst().GetBaseId());
	}

	protected override void Analysis(stReceivedApiData stData)
	{
		base.SetMainJsonObj(stData.jsonApiData);
		JSONObject field = stData.jsonApiData.GetField("LIST");
		this.m_skillList = new stSkillDataInfo[field.Count];
		string text = field.print();
		// A list whose printed text contains no SEQ_ID is treated as holding no entries, and null
		// rather than an empty array is handed to the manager.
		if (text.IndexOf("SEQ_ID") == -1)
		{
			this.m_skillList = null;
		}
		else
		{
			for (int i = 0; i < field.Count; i++)
			{
				this.SetMainJsonObj(field[i]);
				this.m_skillList[i].m_Rarity = this.GetInt("RARITY");
				this.m_skillList[i].m_seqId = this.GetInt("SEQ_ID");
				string str = this.TAKASHI(this.GetString("TAKASHI"));
				// The decoded text is parsed as its own JSON object and made the main object, so
				// the following reads come from it rather than from the list entry.
				JSONObject json = new JSONObject(str);
				this.SetMainJsonObj(json);
				this.m_skillList[i].m_skillEffect = this.GetInt("SKILL_EFFECT");
				this.m_skillList[i].m_skillTrigger = this.GetInt("SKILL_TRIGGER");
				this.m_skillList[i].m_EffectType = this.GetInt("EFFECT_TYPE");
				this.m_skillList[i].m_TriggerType = this.GetInt("TRIGGER_TYPE");
				this.m_skillList[i].m_Designed_Time = this.GetInt("DESIGNED_TIME");
				this.m_skillList[i].m_EffectValue = this.GetInt("EFFECT_VALUE");
				this.m_skillList[i].m_TriggerValue = this.GetInt("TRIGGER_VALUE");
			}
		}
		Lesson_NW_Manager.GetInst().SetSkillList(this.m_skillList);
		this.DebugPrint_Normal("SkillLesson_NW : 正常終了");
	}

	/// <summary>
	/// Reverses the string and shifts each ASCII letter 13 places within its case, so 'a' becomes
	/// 'n' and 'z' becomes 'm', leaving other characters alone. It then Base64-decodes the result
	/// and reads the bytes as UTF-8.
	/// </summary>
	public string TAKASHI(string str)
	{
		char[] array = new char[str.Length];
		for (int i = 0; i < str.Length; i++)
		{
			// Each slot takes the character from the mirrored position, so the reversal and the
			// letter shift happen in one pass.
			array[i] = str[str.Length - 1 - i];
			int num = (int)array[i];
			if (num >= 97 && num <= 122)
			{
				if (num > 109)
				{
					num -= 13;
				}
				else
				{
					num += 13;
				}
			}
			else if (num >= 65 && num <= 90)
			{
				if (num > 77)
				{
					num -= 13;
				}
				else
				{
					num += 13;
				}
			}
			array[i] = (char)num;
		}
		str = new string(array);
		byte[] bytes = Convert.FromBase64String(str);
		return UTF8Encoding.UTF8.GetString(bytes);
	}
}
