using UnityEngine;

/// <summary>
/// メンバーの衣装( キャラ )一覧取得API( 図鑑 )
/// </summary>
public class Zukan_NW_GetCharaList : Network_NW_Base
{
	private int m_memberID;						// 取得するメンバー
	private stZukanCharaInfo[] m_charaList;		// 取得したキャラ一覧

	public Zukan_NW_GetCharaList() { }

	public void SetMemberID(int memberID) { m_memberID = memberID; }
	public stZukanCharaInfo[] GetCharaList() { return m_charaList; }

	protected override void InitNetwork()
	{
		SetApiName("zukan_chara_list");
	}

	protected override void SetFormParam()
	{
		DebugPrint_Normal("Zukan_NW_GetCharaList : START");
		AddField("api_ver", "" + GameDefine.sc_iAPIVersion);
		AddField("page", "zukan");
		AddField("func", "zukan_chara_list");
		AddField("aol_id", GameStateManager.GetAolId());
		AddField("member_id", m_memberID);
	}

	protected override void Analysis(stReceivedApiData stData)
	{
		if (IsApiStatusError(stData.iApiStatus))
		{
			return;
		}
		JSONObject list = stData.jsonApiData.GetField("LIST");
		m_charaList = new stZukanCharaInfo[list == null ? 0 : list.Count];
		for (int i = 0; i < m_charaList.Length; i++)
		{
			SetMainJsonObj(list[i]);
			m_charaList[i].m_member = GetInt("MEMBER_ID");
			m_charaList[i].m_variation = GetInt("VARIATION_ID");
			m_charaList[i].m_accessory_id = GetInt("ACCESSORY_ID");
			m_charaList[i].m_rarity = GetInt("RARITY");
			m_charaList[i].m_attr = GetInt("ATTRIBUTE");
			m_charaList[i].m_performance = GetInt("PERFORMANCE");
			m_charaList[i].m_performance_max = GetInt("PERFORMANCE_MAX");
			m_charaList[i].m_mental = GetInt("MENTAL");
			m_charaList[i].m_mental_max = GetInt("MENTAL_MAX");
			m_charaList[i].m_skill_name = GetInt("SKILL_ID");
			m_charaList[i].m_skill_effect = GetInt("SKILL_EFFECT");
			m_charaList[i].m_skill_trigger = GetInt("SKILL_TRIGGER");
			m_charaList[i].m_growth_average = GetInt("GROWTH_AVERAGE");
			m_charaList[i].m_evol_count = GetInt("EVOL_COUNT");
			m_charaList[i].m_akbflag = GetInt("AKB_FLG") == 1;
			m_charaList[i].m_skeflag = GetInt("SKE_FLG") == 1;
			m_charaList[i].m_nmbflag = GetInt("NMB_FLG") == 1;
			m_charaList[i].m_hktflag = GetInt("HKT_FLG") == 1;
			m_charaList[i].m_friendship = GetInt("FRIENDSHIP");
			m_charaList[i].m_friendship_max = GetInt("FRIENDSHIP_MAX");
			m_charaList[i].m_bGet = GetInt("GET_FLG") == 1;
		}
	}
}
