/*
 * Requests the announce list and parses it into m_announceList, with an image and a scene path per
 * entry, plus the memorial shop category id from NOTICE. The list is always replaced: a missing or
 * null LIST gives an empty array, so after a reply is parsed the field is never null.
 */
using UnityEngine;

/// <summary>
/// アナウンスリスト情報のサーバーを窓口
/// </summary>
public class GachaMenu_NW_GetAnnounceList : Network_NW_Base 
{
	public int m_memorialShopId;
	public SAnnounceInfo[] m_announceList;
	
	/// <summary>
	/// ネットワークの初期化
	/// </summary>
	protected override void InitNetwork()
	{
		// 通信先のjsonがどのapiに該当するのか
		SetApiName("announce_list");
	}
	
	/// <summary>
	/// 送信する情報
	/// </summary>
	protected override void SetFormParam() 
	{
		// 自分のapiのバージョン
		AddField("api_ver",""+GameDefine.sc_iAPIVersion);
		
		AddField("page", "announce");
		AddField("func", "announce_list");
		
		// ユーザーのAOL_id
		AddField("aol_id",GameStateManager.GetAolId());
	}
	
	/// <summary>
	/// 帰ってきた情報を解析
	/// </summary>
	protected override void Analysis(stReceivedApiData stData)
	{
		JSONObject listJson = stData.jsonApiData.GetField("LIST");

		m_announceList = new SAnnounceInfo[listJson != null ? listJson.Count : 0];
		if (!Util_JSON.IsNull(stData.jsonApiData.GetField("LIST")))
		{
			m_announceList = new SAnnounceInfo[listJson.Count];
			
			for(int i = 0; i < listJson.Count; ++i)
			{
				// Each entry is selected as the main object before its two GetString reads.
				SetMainJsonObj(listJson[i]);
				
				m_announceList[i].m_imagePass = GetString("IMAGE");
				m_announceList[i].m_linkPass = GetString("SCENE");
			}
		}
		else
		{
			m_announceList = new SAnnounceInfo[0];
		}
		
		// Without NOTICE, m_memorialShopId keeps its previous value.
		if (!Util_JSON.IsNull(stData.jsonApiData.GetField("NOTICE")))
		{
			SetMainJsonObj(stData.jsonApiData.GetField("NOTICE"));
			m_memorialShopId = GetInt("SHOPMEMBER_CATEGORY_ID");
		}
	}
}
