/*
 * Requests the home information list and parses it into m_announceInfo, one SAnnounceWebViewInfo
 * per entry holding a scene path and a display flag. Analysis stops early when INFO or its LIST is
 * missing, which leaves the fields from any earlier reply.
 */
using UnityEngine;

/// <summary>
/// アナウンス情報のサーバーを窓口
/// </summary>
public class GachaMenu_NW_GetAnnounce : Network_NW_Base 
{
	public bool m_annouceNoticed;
	public SAnnounceWebViewInfo[] m_announceInfo;
	
	public SAnnounceWebViewInfo[] GetAnnounceInfo()
	{
		return m_announceInfo;
	}

	/// <summary>
	/// ネットワークの初期化
	/// </summary>
	protected override void InitNetwork()
	{
		// 通信先のjsonがどのapiに該当するのか
		SetApiName("home_all_information");
	}
	
	/// <summary>
	/// 送信する情報
	/// </summary>
	protected override void SetFormParam() 
	{
		DebugPrint_Normal("GachaMenu_NW_GetAnnounce : START");

		// 自分のapiのバージョン
		AddField("api_ver",""+GameDefine.sc_iAPIVersion);
		
		AddField("page", "event");
		AddField("func", "home_all_information");
		
		// ユーザーのAOL_id
		AddField("aol_id",GameStateManager.GetAolId());
	}
	
	/// <summary>
	/// 帰ってきた情報を解析
	/// </summary>
	protected override void Analysis(stReceivedApiData stData)
	{
		SetMainJsonObj(stData.jsonApiData);
		
		JSONObject p_info = stData.jsonApiData.GetField("INFO");
		if( p_info == null )	return;

		SetMainJsonObj(p_info);

		JSONObject p_list = p_info.GetField("LIST");
		if( p_list == null )	return;
		
		// COUNT and IS_NOTICED are read from INFO, not from the list. COUNT alone sizes the array
		// and bounds the loop, so COUNT 2 reads LIST[0] and LIST[1].
		int count = GetInt("COUNT");
		m_announceInfo = new SAnnounceWebViewInfo[count];
		m_annouceNoticed = GetBool("IS_NOTICED");
		
		for(int i = 0;i < count;i++)
		{
			SAnnounceWebViewInfo	einfo = new SAnnounceWebViewInfo();
			
			SetMainJsonObj(p_list[i]);
			einfo.m_linkPass = GetString("SCENE_PATH");
			einfo.m_flg = GetInt( "DISP_FLAG" );
			
			m_announceInfo[i] = einfo;
		}
	}
	
} // public class GachaMenu_NW_GetAnnounce
