using UnityEngine;

/// <summary>
/// メンバーのボイス一覧取得API( 図鑑・ホームの演舞セリフ )
/// </summary>
public class Zukan_NW_GetSelectVoiceList : Network_NW_Base
{
	private int m_memberID;						// 取得するメンバー
	private int m_getType;						// 取得種別
	private stZukanVoiceInfo[] m_voiceList;		// 取得したボイス一覧

	public Zukan_NW_GetSelectVoiceList() { }

	public void SetMenberID(int memberID) { m_memberID = memberID; }
	public void SetGetType(int getType) { m_getType = getType; }
	public stZukanVoiceInfo[] GetZukanVoiceList() { return m_voiceList; }

	protected override void InitNetwork()
	{
		SetApiName("zukan_voice_list");
	}

	protected override void SetFormParam()
	{
		DebugPrint_Normal("Zukan_NW_GetSelectVoiceList : START");
		AddField("api_ver", "" + GameDefine.sc_iAPIVersion);
		AddField("page", "zukan");
		AddField("func", "zukan_voice_list");
		AddField("aol_id", GameStateManager.GetAolId());
		AddField("member_id", m_memberID);
		AddField("get_type", m_getType);
	}

	protected override void Analysis(stReceivedApiData stData)
	{
		if (IsApiStatusError(stData.iApiStatus))
		{
			return;
		}
		JSONObject list = stData.jsonApiData.GetField("LIST");
		m_voiceList = new stZukanVoiceInfo[list == null ? 0 : list.Count];
		for (int i = 0; i < m_voiceList.Length; i++)
		{
			SetMainJsonObj(list[i]);
			m_voiceList[i].m_voiceID = GetInt("VOICE_ID");
			m_voiceList[i].m_memberID = GetInt("MEMBER_ID");
			m_voiceList[i].m_variationID = GetInt("VARIATION_ID");
			m_voiceList[i].m_accessoryID = GetInt("ACCESSORY_ID");
			m_voiceList[i].m_bGet = GetInt("GET_FLG") == 1;
		}
	}
}
