using UnityEngine;

/// <summary>
/// メンバーのフォト一覧取得API( 図鑑 )
/// </summary>
public class Zukan_NW_GetPhotoList : Network_NW_Base
{
	private int m_memberID;						// 取得するメンバー
	private stZukanPhotoInfo[] m_photoList;		// 取得したフォト一覧

	public Zukan_NW_GetPhotoList() { }

	public void SetMemberID(int memberID) { m_memberID = memberID; }
	public stZukanPhotoInfo[] GetPhotoList() { return m_photoList; }

	protected override void InitNetwork()
	{
		SetApiName("zukan_photo_list");
	}

	protected override void SetFormParam()
	{
		DebugPrint_Normal("Zukan_NW_GetPhotoList : START");
		AddField("api_ver", "" + GameDefine.sc_iAPIVersion);
		AddField("page", "zukan");
		AddField("func", "zukan_photo_list");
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
		m_photoList = new stZukanPhotoInfo[list == null ? 0 : list.Count];
		for (int i = 0; i < m_photoList.Length; i++)
		{
			SetMainJsonObj(list[i]);
			m_photoList[i].m_pictureID = GetInt("PICTURE_ID");
			m_photoList[i].m_memberID = GetInt("MEMBER_ID");
			m_photoList[i].m_variationID = GetInt("VARIATION_ID");
			m_photoList[i].m_accessoryID = GetInt("ACCESSORY_ID");
			m_photoList[i].m_bGet = GetInt("GET_FLG") == 1;
		}
	}
}
