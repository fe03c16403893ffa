/*
 * SetHash and SetBBSID store a comment hash and board type, and InitNetwork names the bbs_report
 * API. SetFormParam posts them with the API version, aol_id and platform. Analysis reads ERROR,
 * ERROR_MSG and RESUME from the JSON reply for the getters.
 */
using UnityEngine;


public class GrouPEventBBS_NW_Report : Network_NW_Base
{
	public string m_hash;
	
	//結果
	public int    m_error;
	public string m_errorMessage;
	//次表示Scene
	public string m_resume;

	public int m_bbs_id;

	public void SetHash(string t_hash)
	{
		m_hash = t_hash;
	}

	public int GetError()
	{
		return m_error;
	}

	public string GetErrorMessage()
	{
		return m_errorMessage;
	}

	public string GetErrorResume()
	{
		return m_resume;
	}

	public void SetBBSID(int t_id)
	{
		m_bbs_id = t_id;
	}

	protected override void InitNetwork()
	{
		SetApiName ("bbs_report");
	}
	// 送信POSTパラメータを作成
	protected override void SetFormParam()
	{
		AddField ("api_ver",""+GameDefine.sc_iAPIVersion);
		AddField ("page", "bbs");
		AddField ("func", "bbs_report");
		AddField ("aol_id",GameStateManager.GetAolId());
		AddField ("platform",GameDefine.GetPlatForm());
		// bbs_type comes from m_bbs_id, so SetBBSID has to be called before the form is built.
		AddField ("bbs_type",m_bbs_id);
		AddField ("hash",m_hash);
	}
	// 受信データ解析処理
	protected override void	Analysis( stReceivedApiData stData )
	{
		SetMainJsonObj(stData.jsonApiData);
		m_error = GetInt("ERROR");
		m_errorMessage = GetString("ERROR_MSG");
		m_resume = GetString("RESUME");
	}
}
