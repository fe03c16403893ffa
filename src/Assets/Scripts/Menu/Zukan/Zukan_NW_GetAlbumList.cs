using UnityEngine;

/// <summary>
/// 図鑑のアルバム( メンバー )一覧取得API
/// </summary>
public class Zukan_NW_GetAlbumList : Network_NW_Base
{
	private stZukanAlbumInfo[] m_albumList;		// 取得したアルバム一覧

	public Zukan_NW_GetAlbumList() { }

	public stZukanAlbumInfo[] GetAlbumList() { return m_albumList; }

	protected override void InitNetwork()
	{
		SetApiName("zukan_album_list");
	}

	protected override void SetFormParam()
	{
		DebugPrint_Normal("Zukan_NW_GetAlbumList : START");
		AddField("api_ver", "" + GameDefine.sc_iAPIVersion);
		AddField("page", "zukan");
		AddField("func", "zukan_album_list");
		AddField("aol_id", GameStateManager.GetAolId());
	}

	protected override void Analysis(stReceivedApiData stData)
	{
		if (IsApiStatusError(stData.iApiStatus))
		{
			return;
		}
		JSONObject list = stData.jsonApiData.GetField("LIST");
		m_albumList = new stZukanAlbumInfo[list == null ? 0 : list.Count];
		for (int i = 0; i < m_albumList.Length; i++)
		{
			SetMainJsonObj(list[i]);
			m_albumList[i].m_memberID = GetInt("MEMBER_ID");
			m_albumList[i].m_isPhoto = GetInt("NEW_PHOTO_FLG") == 1;
			m_albumList[i].m_isVoice = GetInt("NEW_VOICE_FLG") == 1;
			m_albumList[i].m_isChara = GetInt("NEW_CHARA_FLG") == 1;
		}
	}
}
