/*
 * Requests the song list and turns the response into SONG_DATA entries, each holding its
 * STAGE_DATA with heart ranks, rewards and surprise info. Analysis hands the song array and any
 * point-bonus event data to Select_NW_Manager. AnalysisResPlugin reads an optional GROUPEVENT
 * block and sets theater globals and m_groupEventInfo. It then puts its own boost game IDs and
 * bonus variations in front of those already held in m_liveEventBonusData, so that field carries
 * state between the two methods. PlateTypeChange re-types songs in the list Select_NW_Manager
 * already holds, so it can only reach songs that were stored before it runs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Globalization;

public class GetSongData_NW : Network_NW_Base
{
	/// <summary>
	/// Filled only by AnalysisResPlugin and returned as a copy of its current values by
	/// GetGroupEventInfo.
	/// </summary>
	private GroupEventInfo m_groupEventInfo;

	/// <summary>
	/// Shared by Analysis and AnalysisResPlugin. Analysis replaces its arrays outright, while
	/// AnalysisResPlugin puts new entries in front of the existing ones. It is passed to
	/// Select_NW_Manager after each of them.
	/// </summary>
	public LiveEventData m_liveEventBonusData;

	private bool m_enable = true;

	protected override void InitNetwork()
	{
	}

	/// <summary>
	/// page and func choose the endpoint; the API version is sent as a decimal string.
	/// </summary>
	protected override void SetFormParam()
	{
		DebugPrint_Normal("GetSongData_NW : START");
		AddField("api_ver", string.Empty + GameDefine.sc_iAPIVersion, false);
		AddField("page", "kouen", false);
		AddField("func", "music_list", false);
		AddField("aol_id", GameStateManager.GetAolId());
	}

	protected override void Analysis(stReceivedApiData stData)
	{
		SetMainJsonObj(stData.jsonApiData);
		// Without LIST the method returns before anything reaches Select_NW_Manager, so the stored
		// song list, the event data and g_theaterStatus keep their earlier values.
		JSONObject songList = stData.jsonApiData.GetField("LIST");
		if (songList == null)
		{
			return;
		}
		// COUNT sets the array size, and LIST is read by position 0..COUNT-1.
		int songCount = GetInt("COUNT");
		SONG_DATA[] songDataList = new SONG_DATA[songCount];
		for (int i = 0; i < songCount; i++)
		{
			SONG_DATA songData = default(SONG_DATA);
			// GetInt reads from whatever object SetMainJsonObj last selected, so each nested block
			// must select its object again before reading.
			SetMainJsonObj(songList[i]);
			songData.id = GetInt("MUSIC_ID");
			songData.grouping_id = GetInt("GROUP_ID");
			songData.memberId = GetInt("MEMBER_ID");
			songData.stageCount = GetInt("STAGE_COUNT");
			songData.isNew = GetInt("IS_NEW");
			// type stays 0 until the first stage whose unlock flags apply, and later stages cannot
			// change it. UNLOCK_SPECIAL 2 gives 3, 1 gives 1, and otherwise UNLOCK_WEEKLY > 0
			// gives 2. For example, if stage 0 has only weekly set and stage 1 has special 2, the
			// type is 2.
			songData.type = 0;
			songData.boostType = GetInt("BOOST_TYPE");
			int stageCount = GetInt("STAGE_COUNT");
			STAGE_DATA[] stageDataList = new STAGE_DATA[stageCount];
			// Keeps the first non-zero IS_GUERRILLA seen across the song's stages.
			int guerrilla = 0;
			for (int j = 0; j < stageCount; j++)
			{
				STAGE_DATA stageData = default(STAGE_DATA);
				JSONObject stageList = songList[i].GetField("STAGE_LIST");
				JSONObject heartRank = stageList[j].GetField("HEART_RANK");
				// HEART_RANK keys "1".."5" fill indices 0..4.
				stageData.heartRnadList = new int[5];
				for (int k = 1; k <= 5; k++)
				{
					SetMainJsonObj(heartRank);
					string key = k.ToString();
					stageData.heartRnadList[k - 1] = GetInt(key);
				}
				// Selects the stage again, because the heart-rank loop left the reader on
				// HEART_RANK.
				SetMainJsonObj(stageList[j]);
				stageData.gameId = GetInt("RHYTHM_GAME_ID");
				stageData.songNo = songData.id;
				stageData.grouping_id = songData.grouping_id;
				stageData.rank = GetInt("DIFFICULTY_RANK");
				stageData.lv = GetInt("DIFFICULTY");
				stageData.livePoint = GetInt("LIVE_POINT");
				stageData.heart = GetInt("HEART");
				stageData.bgId = GetInt("BG_ID");
				stageData.attr = GetInt("ATTRIBUTE");
				stageData.rewardCount = GetInt("REWARD_COUNT");
				stageData.isRank = GetInt("IS_NEXT_RANK");
				stageData.unlockRank = GetInt("OPEN_RANK");
				stageData.isNext = GetInt("IS_NEXT");
				// When CLEAR_STATE is absent, clearState keeps its default of 0.
				if (IsExistKey("CLEAR_STATE"))
				{
					stageData.clearState = GetInt("CLEAR_STATE");
				}
				stageData.isSkipAble = GetInt("IS_SKIPABLE");
				// The surprise member is read from SURPRISE_* keys on the stage itself. Each of
				// the four group flags is true only when its value is exactly 1.
				stageData.potMember.id = GetInt("SURPRISE_RARE_MEMBER");
				stageData.potMember.kind = GetInt("SURPRISE_RARE_VARIATION");
				stageData.potMember.accessory = GetInt("SURPRISE_RARE_ACCESSORY");
				stageData.potMember.perf = GetInt("SURPRISE_RARE_PERFORMANCE");
				stageData.potMember.perfMax = GetInt("SURPRISE_RARE_MAX_PERFORMANCE");
				stageData.potMember.ment = GetInt("SURPRISE_RARE_MENTAL");
				stageData.potMember.mentMax = GetInt("SURPRISE_RARE_MAX_MENTAL");
				stageData.potMember.rarity = GetInt("SURPRISE_RARITY");
				stageData.potMember.attr = GetInt("SURPRISE_RARE_ATTRIBUTE");
				stageData.potMember.uniqSkilID = GetInt("SURPRISE_RARE_SKILL_NAME");
				stageData.potMember.skillEffect = GetInt("SURPRISE_RARE_SKILL_EFFECT");
				stageData.potMember.skillTrigger = GetInt("SURPRISE_RARE_SKILL_TRIGGER");
				stageData.potMember.evoNum = GetInt("EVOL_COUNT");
				stageData.potMember.akbFlag = ((GetInt("SURPRISE_AKB_FLG") != 1) ? false : true);
				stageData.potMember.skeFlag = ((GetInt("SURPRISE_SKE_FLG") != 1) ? false : true);
				stageData.potMember.nmbFlag = ((GetInt("SURPRISE_NMB_FLG") != 1) ? false : true);
				stageData.potMember.hktFlag = ((GetInt("SURPRISE_HKT_FLG") != 1) ? false : true);
				if (guerrilla == 0)
				{
					guerrilla = GetInt("IS_GUERRILLA");
				}
				stageData.motionType = GetInt("MOTION_FLG");
				// MOTION_FLG 0 fixes the speed at 1. Otherwise PLAY_SPEED is parsed with the
				// invariant culture, so "1.5" reads as 1.5 on any device locale.
				if (stageData.motionType == 0)
				{
					stageData.motionSpeed = 1f;
				}
				else
				{
					string playSpeed = GetString("PLAY_SPEED");
					stageData.motionSpeed = float.Parse(playSpeed, CultureInfo.InvariantCulture);
				}
				int rewardCount = GetInt("REWARD_COUNT");
				if (GetInt("UNLOCK_SPECIAL") > 0)
				{
					if (songData.type == 0 && GetInt("UNLOCK_SPECIAL") == 2)
					{
						songData.type = 3;
					}
					if (songData.type == 0 && GetInt("UNLOCK_SPECIAL") == 1)
					{
						songData.type = 1;
					}
				}
				if (songData.type == 0 && GetInt("UNLOCK_WEEKLY") > 0)
				{
					songData.type = 2;
				}
				// REWARD_COUNT sizes the array. GET_FLAG > 0 marks the item as already obtained,
				// and Param copies ITEM_ID1..3 again as id, kind and accessory.
				ITEM_DATA[] rewardDataList = new ITEM_DATA[rewardCount];
				for (int l = 0; l < rewardCount; l++)
				{
					ITEM_DATA itemData = default(ITEM_DATA);
					JSONObject rewardList = stageList[j].GetField("REWARD_LIST");
					SetMainJsonObj(rewardList[l]);
					itemData.ItemType = GetInt("ITEM_TYPE");
					itemData.ItemId1 = GetInt("ITEM_ID1");
					itemData.ItemId2 = GetInt("ITEM_ID2");
					itemData.ItemId3 = GetInt("ITEM_ID3");
					itemData.Count = GetInt("ITEM_COUNT");
					itemData.isGet = ((GetInt("GET_FLAG") <= 0) ? false : true);
					itemData.Param.id = GetInt("ITEM_ID1");
					itemData.Param.kind = GetInt("ITEM_ID2");
					itemData.Param.accessory = GetInt("ITEM_ID3");
					itemData.Param.perf = GetInt("PERFORMANCE");
					itemData.Param.perfMax = GetInt("PERFORMANCE_MAX");
					itemData.Param.ment = GetInt("MENTAL");
					itemData.Param.mentMax = GetInt("MENTAL_MAX");
					itemData.Param.isLock = ((GetInt("LOCKED") == 0) ? false : true);
					itemData.Param.isUnit = ((GetInt("IS_UNIT") == 0) ? false : true);
					itemData.Param.growth_average = GetInt("GROWTH_AVERAGE");
					itemData.Param.rarity = GetInt("RARITY");
					itemData.Param.uniqSkilID = GetInt("SKILL_NAME");
					itemData.Param.skillEffect = GetInt("SKILL_EFFECT");
					itemData.Param.skillTrigger = GetInt("SKILL_TRIGGER");
					itemData.Param.attr = GetInt("ATTRIBUTE");
					itemData.Param.evoNum = GetInt("EVOL_COUNT");
					itemData.Param.akbFlag = ((GetInt("AKB_FLG") != 1) ? false : true);
					itemData.Param.skeFlag = ((GetInt("SKE_FLG") != 1) ? false : true);
					itemData.Param.nmbFlag = ((GetInt("NMB_FLG") != 1) ? false : true);
					itemData.Param.hktFlag = ((GetInt("HKT_FLG") != 1) ? false : true);
					rewardDataList[l] = itemData;
				}
				stageData.rewardDataList = rewardDataList;
				// Selects the stage again, because the reward loop left the reader on the last
				// reward.
				SetMainJsonObj(stageList[j]);
				int surpriseCount = GetInt("SURPRISE_INFO_COUNT");
				stageData.surpriseInfo = new SURPRISE_INFO[surpriseCount];
				for (int m = 0; m < surpriseCount; m++)
				{
					JSONObject surpriseList = stageList[j].GetField("SURPRISE_INFO_LIST");
					SetMainJsonObj(surpriseList[m]);
					// Only COMBO_COUNT is kept from each surprise entry.
					stageData.surpriseInfo[m].Count = GetInt("COMBO_COUNT");
				}
				stageDataList[j] = stageData;
			}
			songData.isGuerrilla = guerrilla;
			songData.stageDataList = stageDataList;
			songDataList[i] = songData;
		}
		// GAME_LIST and VARIATION_LIST are used only when their printed text contains an expected
		// key, so an empty or key-less list leaves the existing arrays untouched. When used, each
		// array is replaced, not merged.
		JSONObject pointBonus = stData.jsonApiData.GetField("POINT_BONUS");
		if (pointBonus != null)
		{
			JSONObject gameList = pointBonus.GetField("GAME_LIST");
			string text = (gameList != null) ? gameList.print() : string.Empty;
			if (gameList != null && text.IndexOf("RHYTHM_GAME_ID") != -1)
			{
				m_liveEventBonusData.m_EventMusic = new int[gameList.Count];
				for (int n = 0; n < gameList.Count; n++)
				{
					SetMainJsonObj(gameList[n]);
					m_liveEventBonusData.m_EventMusic[n] = GetInt("RHYTHM_GAME_ID");
				}
			}
			JSONObject variationList = pointBonus.GetField("VARIATION_LIST");
			text = (variationList != null) ? variationList.print() : string.Empty;
			if (variationList != null && text.IndexOf("VARIATION_ID") != -1)
			{
				m_liveEventBonusData.m_BonusData = new LiveBonusData[variationList.Count];
				for (int index = 0; index < variationList.Count; index++)
				{
					SetMainJsonObj(variationList[index]);
					m_liveEventBonusData.m_BonusData[index].variationId = GetInt("VARIATION_ID");
					m_liveEventBonusData.m_BonusData[index].accessoryId = GetInt("ACCESSORY_ID");
					m_liveEventBonusData.m_BonusData[index].keisu = GetFloat("VALUE");
				}
			}
		}
		// The built songs go to Select_NW_Manager, and the theater status is reset to 0 each time
		// a list is parsed.
		Select_NW_Manager.GetInst().SetSongDataList(songDataList);
		Select_NW_Manager.GetInst().SetEventData(m_liveEventBonusData);
		GameStateManager.g_theaterStatus = 0;
	}

	/// <summary>
	/// Processes the GROUPEVENT block; with no such block nothing changes.
	/// </summary>
	protected override void AnalysisResPlugin(JSONObject stJsonObject)
	{
		JSONObject field = stJsonObject.GetField("GROUPEVENT");
		if (field == null)
		{
			return;
		}
		SetMainJsonObj(field);
		GameStateManager.g_PreTheaterFlag = ((GetInt("PRERELEASE_FLG") != 1) ? false : true);
		GameStateManager.g_theaterStatus = GetInt("STATUS");
		m_groupEventInfo.m_theaterId = GetInt("THEATER_ID");
		m_groupEventInfo.m_audienceNum = GetInt("AUDIENCE");
		m_groupEventInfo.m_memberId = GetInt("MEMBER_ID");
		m_groupEventInfo.m_teamId = GetInt("TEAM_ID");
		JSONObject field2 = field.GetField("BOOST_VARIATION");
		// With no BOOST_VARIATION the method returns before SetEventData. The theater globals and
		// m_groupEventInfo set above stay in place.
		if (Util_JSON.IsNull(field2))
		{
			return;
		}
		// -1 means UNLOCK_SPECIAL was absent, and PlateTypeChange ignores negative values.
		int plateType = -1;
		if (field2.print().IndexOf("UNLOCK_SPECIAL") != -1)
		{
			SetMainJsonObj(field2);
			plateType = GetInt("UNLOCK_SPECIAL");
		}
		JSONObject field3 = field2.GetField("GAME_LIST");
		string text = (field3 != null) ? field3.print() : string.Empty;
		if (field3 != null && text.IndexOf("RHYTHM_GAME_ID") != -1)
		{
			List<int> list = new List<int>();
			int i = 0;
			for (int count = field3.Count; i < count; i++)
			{
				SetMainJsonObj(field3[i]);
				list.Add(GetInt("RHYTHM_GAME_ID"));
			}
			// PlateTypeChange gets only the group event's IDs. These IDs are then placed ahead of
			// the existing ones: group [10, 11] with existing [5] gives [10, 11, 5], and
			// duplicates are kept.
			PlateTypeChange(plateType, list.ToArray());
			if (m_liveEventBonusData.m_EventMusic != null)
			{
				list.AddRange(m_liveEventBonusData.m_EventMusic);
			}
			m_liveEventBonusData.m_EventMusic = list.ToArray();
		}
		JSONObject field4 = field2.GetField("SPECIFIC_LIST");
		text = (field4 != null) ? field4.print() : string.Empty;
		if (field4 != null && text.IndexOf("VARIATION_ID") != -1)
		{
			// Same merge order for bonus data: the SPECIFIC_LIST entries come first, followed by
			// those Analysis stored.
			List<LiveBonusData> list2 = new List<LiveBonusData>();
			int j = 0;
			for (int count2 = field4.Count; j < count2; j++)
			{
				SetMainJsonObj(field4[j]);
				LiveBonusData item = default(LiveBonusData);
				item.variationId = GetInt("VARIATION_ID");
				item.accessoryId = GetInt("ACCESSORY_ID");
				item.keisu = GetFloat("VALUE");
				list2.Add(item);
			}
			if (m_liveEventBonusData.m_BonusData != null)
			{
				list2.AddRange(m_liveEventBonusData.m_BonusData);
			}
			m_liveEventBonusData.m_BonusData = list2.ToArray();
		}
		Select_NW_Manager.GetInst().SetEventData(m_liveEventBonusData);
	}

	/// <summary>
	/// Gives a new type to every stored song that has at least one stage whose gameId is in
	/// eventMusic. Plate 0 gives type 0, 2 gives 3 and 1 gives 1; any other plate leaves the type
	/// alone. Elements are changed in place in the array, which is then stored back.
	/// </summary>
	private void PlateTypeChange(int plateType, int[] eventMusic)
	{
		if (plateType < 0)
		{
			return;
		}
		SONG_DATA[] songDataList = Select_NW_Manager.GetInst().GetSongDataList();
		for (int i = 0; i < songDataList.Length; i++)
		{
			bool flag = false;
			STAGE_DATA[] stageDataList = songDataList[i].stageDataList;
			foreach (STAGE_DATA stageData in stageDataList)
			{
				if (Array.IndexOf(eventMusic, stageData.gameId) != -1)
				{
					flag = true;
					break;
				}
			}
			if (flag)
			{
				switch (plateType)
				{
				case 0:
					songDataList[i].type = 0;
					break;
				case 2:
					songDataList[i].type = 3;
					break;
				case 1:
					songDataList[i].type = 1;
					break;
				}
			}
		}
		Select_NW_Manager.GetInst().SetSongDataList(songDataList);
	}

	public GroupEventInfo GetGroupEventInfo()
	{
		return m_groupEventInfo;
	}

	public bool IsEnable()
	{
		return m_enable;
	}
}
