/*
 * Fetches the home screen's event data: the marquee text, the janken interrupt value, IS_REQHOUR,
 * the announcement-noticed flag and the banner list. Each value goes into a public field, and the
 * getters return it as is.
 */
using UnityEngine;

public class HomeEventInfo_NW : Network_NW_Base {

	public string m_homeMenuText = string.Empty ;
	public int m_JankenInput;
	public int m_isHeartVote;
	public bool m_annouceNoticed;
	public SAnnounceWebViewInfo[] m_announceInfo;

	public SAnnounceWebViewInfo[] GetAnnounceInfo(){
		return m_announceInfo;
	}

	public int GetJankenInput(){
		return m_JankenInput;
	}

	public string GetHomeText(){
		return m_homeMenuText;
	}
	
	protected override void InitNetwork()
	{
		SetApiName("home_event_info");
	}
	
	protected override void SetFormParam()
	{
		DebugPrint_Normal("MissionNext_NW : START");
		AddField("api_ver",""+GameDefine.sc_iAPIVersion);
		
		AddField("page","event");
		AddField("func","home_event_info");

		//必要な情報
		AddField("aol_id", GameStateManager.GetAolId());
	}
	
	protected override void Analysis( stReceivedApiData stData )
	{
		//jsonObjectを利用可能にする
		SetMainJsonObj(stData.jsonApiData);
		
		JSONObject notice_list = stData.jsonApiData.GetField("LIST");
		// Without LIST, every field keeps its previous value, and m_announceInfo may stay null.
		if(notice_list==null){return;}

		//文字列取得
		m_homeMenuText=GetString("MARQUEE_TEXT");

		//あいこでしょ指示
		m_JankenInput=GetInt("JANKEN_INTERRUPT");

		//重课情报
		m_isHeartVote=GetInt("IS_REQHOUR");

		//バナー情報
		int iCount=GetInt("COUNT");
		// The array is sized from COUNT, and each entry reads its scene path and display flag from
		// the matching LIST item.
		m_announceInfo = new SAnnounceWebViewInfo[iCount];
		m_annouceNoticed=GetBool("IS_NOTICED");
		for(int i=0;i<iCount;i++){
			SAnnounceWebViewInfo info = new SAnnounceWebViewInfo();
			SetMainJsonObj(notice_list[i]);
			info.m_linkPass=GetString("SCENE_PATH");
			info.m_flg=GetInt("DISP_FLAG");
			m_announceInfo[i]=info;
		}
	}
}
