/*
 * Sends the live-start request and loads the response into global state used during the live.
 * Analysis reads the result code and its message, the rank score thresholds and the per-member
 * skill data, then a special skill in slot 6. It also reads fever variations, member placement,
 * skip rates and two base64 text blocks. Analysis resets the continue point bonus to 100.
 * AnalysisResPlugin sets that bonus from the Continue value of PointBonusClass.
 */
using System;
using System.Text;
using UnityEngine;
using System.Globalization;

public class LiveStart_NW : Network_NW_Base
{
	private enum GROUP_INDEX
	{
		eAKB_GROUP_INDEX,
		eSKE_GROUP_INDEX,
		eNMB_GROUP_INDEX,
		eHKT_GROUP_INDEX
	}

	/// <summary>
	/// Parses the point-bonus part of the plugin data in AnalysisResPlugin.
	/// </summary>
	public PointBonusClass m_pointBonus = new PointBonusClass();

	protected override void InitNetwork()
	{
	}

	protected override void SetFormParam()
	{
		DebugPrint_Normal("GetHelperList_NW : START");
		AddField("api_ver", string.Empty + GameDefine.sc_iAPIVersion, false);
		AddField("page", "kouen", false);
		AddField("func", "kouen_start", false);
		AddField("aol_id", GameStateManager.GetAolId());
		// GetStartData assigns all three values through out, so these starting 1s are never sent.
		int unitNo = 1;
		int helpNo = 1;
		int songNo = 1;
		Select_NW_Manager.GetInst().GetStartData(out unitNo, out helpNo, out songNo);
		AddField("unit_id", GameStateManager.GetInputUnitId(unitNo));
		AddField("friend_id", helpNo);
		AddField("rhythm_game_id", songNo);
		// boost_rate is sent only while boost is on.
		if (GameStateManager.g_LiveData.g_isBoost)
		{
			AddField("boost_rate", GameStateManager.g_boostMagnification);
		}
	}

	protected override void Analysis(stReceivedApiData stData)
	{
		SetMainJsonObj(stData.jsonApiData);
		GameStateManager.g_ContinuePointBonus = 100;
		int result = 0;
		result = GetInt("RESULT");
		Select_NW_Manager.GetInst().SetReturnData(result);
		ScoreControl.g_maxDrawScoreSS = GetInt("RANK_SCORE_SS");
		ScoreControl.g_maxDrawScoreS = GetInt("RANK_SCORE_S");
		ScoreControl.g_maxDrawScoreA = GetInt("RANK_SCORE_A");
		ScoreControl.g_maxDrawScoreB = GetInt("RANK_SCORE_B");
		// Maps the result code to a message. Codes 2 and 3 share a text, as do 7 and 8. Code 6 and
		// any unlisted code leave the message unchanged.
		switch (result)
		{
		case 0:
			Select_NW_Manager.GetInst().SetReturnMessage("NO_DATA");
			break;
		case 1:
			Select_NW_Manager.GetInst().SetReturnMessage("OK");
			break;
		case 2:
			Select_NW_Manager.GetInst().SetReturnMessage(SystemGlobalText.Instance.GetText(0, 335));
			break;
		case 3:
			Select_NW_Manager.GetInst().SetReturnMessage(SystemGlobalText.Instance.GetText(0, 335));
			break;
		case 4:
			Select_NW_Manager.GetInst().SetReturnMessage(SystemGlobalText.Instance.GetText(0, 337));
			break;
		case 5:
			Select_NW_Manager.GetInst().SetReturnMessage(SystemGlobalText.Instance.GetText(0, 338));
			break;
		case 7:
			Select_NW_Manager.GetInst().SetReturnMessage(SystemGlobalText.Instance.GetText(0, 341));
			break;
		case 8:
			Select_NW_Manager.GetInst().SetReturnMessage(SystemGlobalText.Instance.GetText(0, 341));
			break;
		}
		if (GetInt("IS_EVENT_GAME") == 1)
		{
			GameStateManager.g_rhythmDefaultSetting.eventCheck = true;
		}
		else
		{
			GameStateManager.g_rhythmDefaultSetting.eventCheck = false;
			GameStateManager.g_rhythmDefaultSetting.feverCheck = false;
		}
		int skillCount = GetInt("SKILL_COUNT");
		JSONObject skillList = stData.jsonApiData.GetField("SKILL_LIST");
		for (int i = 0; i < skillCount; i++)
		{
			SetMainJsonObj(skillList[i]);
			// These starting values are replaced by TRIGGER_VALUE and AVERAGE later in the same
			// pass.
			GameStateManager.g_SkillData[i].TriggerProbability.intNum = 50;
			GameStateManager.g_SkillData[i].TriggerKakuritu = 10f;
			GameStateManager.g_SkillData[i].EffectType = GetInt("EFFECT_ID");
			// Types 1, 3 and 6 keep VALUE and also store 1 - VALUE/100 with a floor of 0: VALUE 30
			// gives 0.7 and VALUE 150 gives 0. Type 4 stores VALUE/100 with a floor of 1: 120
			// gives 1.2 and 80 gives 1. Types 8 to 10 keep both VALUE and VALUE/100. All other
			// types keep only the integer.
			switch (GameStateManager.g_SkillData[i].EffectType)
			{
			case 0:
				GameStateManager.g_SkillData[i].EffectProbability.intNum = GetInt("VALUE");
				break;
			case 1:
			case 3:
			case 6:
				GameStateManager.g_SkillData[i].EffectProbability.intNum = GetInt("VALUE");
				GameStateManager.g_SkillData[i].EffectProbability.floatNum = (float)GetInt("VALUE") / 100f;
				GameStateManager.g_SkillData[i].EffectProbability.floatNum = 1f - GameStateManager.g_SkillData[i].EffectProbability.floatNum;
				if (GameStateManager.g_SkillData[i].EffectProbability.floatNum < 0f)
				{
					GameStateManager.g_SkillData[i].EffectProbability.floatNum = 0f;
				}
				break;
			case 4:
				GameStateManager.g_SkillData[i].EffectProbability.floatNum = (float)GetInt("VALUE") / 100f;
				if (GameStateManager.g_SkillData[i].EffectProbability.floatNum < 1f)
				{
					GameStateManager.g_SkillData[i].EffectProbability.floatNum = 1f;
				}
				break;
			case 8:
			case 9:
			case 10:
				GameStateManager.g_SkillData[i].EffectProbability.intNum = GetInt("VALUE");
				GameStateManager.g_SkillData[i].EffectProbability.floatNum = (float)GetInt("VALUE") / 100f;
				break;
			default:
				GameStateManager.g_SkillData[i].EffectProbability.intNum = GetInt("VALUE");
				break;
			}
			GameStateManager.g_SkillData[i].EffectTime = GetFloat("TIME");
			GameStateManager.g_SkillData[i].TriggerType = GetInt("TRIGGER_TYPE");
			GameStateManager.g_SkillData[i].TriggerProbability.intNum = GetInt("TRIGGER_VALUE");
			GameStateManager.g_SkillData[i].TriggerKakuritu = GetInt("AVERAGE");
			// Clears the run-state flags so each skill starts idle for this live.
			GameStateManager.g_SkillData[i].EndCheck = false;
			GameStateManager.g_SkillData[i].SkillDrawCheck = false;
			GameStateManager.g_SkillData[i].RunCheck = false;
			GameStateManager.g_SkillData[i].TriggerCheck = false;
		}
		// Selects the root again, because the skill loop left the reader on the last skill entry.
		SetMainJsonObj(stData.jsonApiData);
		if (!Util_JSON.IsNull(stData.jsonApiData.GetField("SECRET_PERFORM")))
		{
			// Slot 6 is filled from root-level EFFECT_ID, VALUE and TIME whenever SECRET_PERFORM
			// is present. Types 1, 3 and 6 store VALUE/100 without the 1 - x step used above. The
			// trigger is fixed at type 1, value 1 and 100.
			GameStateManager.g_SkillData[6].EffectType = GetInt("EFFECT_ID");
			switch (GameStateManager.g_SkillData[6].EffectType)
			{
			case 1:
			case 3:
			case 6:
				GameStateManager.g_SkillData[6].EffectProbability.floatNum = (float)GetInt("VALUE") / 100f;
				break;
			case 2:
			case 4:
			case 5:
			default:
				GameStateManager.g_SkillData[6].EffectProbability.intNum = GetInt("VALUE");
				break;
			}
			GameStateManager.g_SkillData[6].EffectTime = GetFloat("TIME");
			GameStateManager.g_SkillData[6].TriggerType = 1;
			GameStateManager.g_SkillData[6].TriggerProbability.intNum = 1;
			GameStateManager.g_SkillData[6].TriggerKakuritu = 100f;
			GameStateManager.g_SkillData[6].scEndCheck = false;
			int memberCount = GetInt("MEMBER_COUNT");
			GameStateManager.g_SkillData[6].scMenberIds = new int[memberCount];
			JSONObject memberList = stData.jsonApiData.GetField("MEMBER_LIST");
			for (int j = 0; j < memberCount; j++)
			{
				SetMainJsonObj(memberList[j]);
				GameStateManager.g_SkillData[6].scMenberIds[j] = GetInt("MEMBER_ID");
				GetInt("MEMBER_ID");
			}
		}
		else
		{
			// Without SECRET_PERFORM, slot 6 gets no member IDs and is marked ended.
			GameStateManager.g_SkillData[6].scMenberIds = null;
			GameStateManager.g_SkillData[6].scEndCheck = true;
		}
		GameStateManager.g_eventFlag = GetInt("OPEN_EVENT_ID");
		GameStateManager.g_rhythmDefaultSetting.feverCheck = false;
		GameStateManager.g_rhythmDefaultSetting.feverKindList = null;
		// The fever list is filled only for event games with a positive count; otherwise it stays
		// null after the reset above.
		if (GameStateManager.g_rhythmDefaultSetting.eventCheck)
		{
			int feverCount = GetInt("FEVER_VARIATION_COUNT");
			JSONObject feverList = stData.jsonApiData.GetField("FEVER_VARIATION_LIST");
			if (0 < feverCount)
			{
				GameStateManager.g_rhythmDefaultSetting.feverKindList = new int[feverCount];
				for (int k = 0; k < feverCount; k++)
				{
					SetMainJsonObj(feverList[k]);
					GameStateManager.g_rhythmDefaultSetting.feverKindList[k] = GetInt("VARIATION_ID");
				}
			}
		}
		SetMainJsonObj(stData.jsonApiData);
		// Light is on only when LIGHT_ENABLED exists and is above 0.
		GameStateManager.g_boolLightEnabled = (IsExistKey("LIGHT_ENABLED") && GetInt("LIGHT_ENABLED") > 0);
		JSONObject memberInfoList = stData.jsonApiData.GetField("MEMBER_LIST");
		// The count is 0 with no MEMBER_LIST, MEMBER_COUNT when that key exists, and the list
		// length otherwise.
		int memberInfoCount = (memberInfoList == null) ? 0 : ((!IsExistKey("MEMBER_COUNT")) ? memberInfoList.Count : GetInt("MEMBER_COUNT"));
		for (int l = 0; l < memberInfoCount; l++)
		{
			// Indices past the list or at 6 and above are skipped, so only slots 0..5 are written.
			if (memberInfoList.Count <= l || 6 <= l)
			{
				continue;
			}
			SetMainJsonObj(memberInfoList[l]);
			// Missing keys fall back to defaults: SEQ_ID becomes position + 1, MMODEL becomes
			// "NotModel", ENABLED becomes 1, and team, attribute and variation become -1.
			GameStateManager.g_LiveAssetInfo[l].iSeqID = ((!IsExistKey("SEQ_ID")) ? (l + 1) : GetInt("SEQ_ID"));
			GameStateManager.g_LiveAssetInfo[l].iSkinColor = ((!IsExistKey("SKIN_COLOR")) ? 0 : GetInt("SKIN_COLOR"));
			GameStateManager.g_LiveAssetInfo[l].iAccessoryPos = ((!IsExistKey("ACCESSORY_POS")) ? 0 : GetInt("ACCESSORY_POS"));
			GameStateManager.g_LiveAssetInfo[l].fTx = ((!IsExistKey("TX")) ? 0f : GetFloat("TX"));
			GameStateManager.g_LiveAssetInfo[l].fTy = ((!IsExistKey("TY")) ? 0f : GetFloat("TY"));
			GameStateManager.g_LiveAssetInfo[l].fTz = ((!IsExistKey("TZ")) ? 0f : GetFloat("TZ"));
			GameStateManager.g_LiveAssetInfo[l].fRx = ((!IsExistKey("RX")) ? 0f : GetFloat("RX"));
			GameStateManager.g_LiveAssetInfo[l].fRy = ((!IsExistKey("RY")) ? 0f : GetFloat("RY"));
			GameStateManager.g_LiveAssetInfo[l].fRz = ((!IsExistKey("RZ")) ? 0f : GetFloat("RZ"));
			GameStateManager.g_LiveAssetInfo[l].stMModel = ((!IsExistKey("MMODEL")) ? "NotModel" : GetString("MMODEL"));
			GameStateManager.g_LiveAssetInfo[l].iMType = ((!IsExistKey("MTYPE")) ? 0 : GetInt("MTYPE"));
			GameStateManager.g_LiveAssetInfo[l].iEnabled = ((!IsExistKey("ENABLED")) ? 1 : GetInt("ENABLED"));
			GameStateManager.g_SkillData[l].TeamID = ((!IsExistKey("TEAM_ID")) ? (-1) : GetInt("TEAM_ID"));
			GameStateManager.g_SkillData[l].Attribute = ((!IsExistKey("ATTRIBUTE")) ? (-1) : GetInt("ATTRIBUTE"));
			GameStateManager.g_SkillData[l].Variation = ((!IsExistKey("VARIATION")) ? (-1) : GetInt("VARIATION"));
		}
		JSONObject skip = stData.jsonApiData.GetField("SKIP");
		if (!JsonNullCheak(skip))
		{
			SetMainJsonObj(skip);
			// Both rates are parsed with the invariant culture, so a decimal point reads the same
			// on any locale.
			GameStateManager.g_score_SkipRate = float.Parse(GetString("SCORE_RATE"), CultureInfo.InvariantCulture);
			GameStateManager.g_eventPoint_SkipRate = float.Parse(GetString("EVENT_POINT_RATE"), CultureInfo.InvariantCulture);
		}
		SetMainJsonObj(stData.jsonApiData);
		// Both strings are cleared first, so a missing field leaves them empty. A present field is
		// decoded from base64 to UTF-8 text.
		GameStateManager.strDefaultSetting = string.Empty;
		if (!Util_JSON.IsNull(stData.jsonApiData.GetField("BASIC")))
		{
			string s = GetString("BASIC");
			byte[] bytes = Convert.FromBase64String(s);
			s = Encoding.UTF8.GetString(bytes);
			GameStateManager.strDefaultSetting = s;
		}
		GameStateManager.strRhythmData = string.Empty;
		if (!Util_JSON.IsNull(stData.jsonApiData.GetField("FUJIKO")))
		{
			string s2 = GetString("FUJIKO");
			byte[] bytes2 = Convert.FromBase64String(s2);
			s2 = Encoding.UTF8.GetString(bytes2);
			GameStateManager.strRhythmData = s2;
		}
	}

	protected override void AnalysisResPlugin(JSONObject stJsonObject)
	{
		m_pointBonus.AnalysisPointBonus(stJsonObject);
		GameStateManager.g_ContinuePointBonus = m_pointBonus.GetPointBonus(PointBonusClass.PointBonusPlace.Continue);
	}

	/// <summary>
	/// Returns true for null, or when the printed text becomes "null" or empty after brackets,
	/// newlines and tabs are removed. For example, "[]" and "[null]" both count as empty. Spaces
	/// are not removed.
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
		if (text == "null" || text == string.Empty)
		{
			return true;
		}
		return false;
	}
}
