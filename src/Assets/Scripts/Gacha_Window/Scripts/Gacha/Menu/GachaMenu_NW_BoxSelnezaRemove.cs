using UnityEngine;

/// <summary>
/// BOXダス削除依頼情報のサーバーを窓口
/// </summary>
public class GachaMenu_NW_BoxSelnezaRemove : Network_NW_Base 
{
	/// <summary>
	/// This must be set before sending, because it is written straight into the form as gacha_id.
	/// </summary>
	public int m_gachaId;
	
	/// <summary>
	/// ネットワークの初期化
	/// </summary>
	protected override void InitNetwork()
	{
		// 通信先のjsonがどのapiに該当するのか
		SetApiName("gacha_box_remove");
	}
	
	/// <summary>
	/// 送信する情報
	/// </summary>
	protected override void SetFormParam()
	{
		// 自分のapiのバージョン
		AddField("api_ver", ""+GameDefine.sc_iAPIVersion);
		
		AddField("page", "gacha");
		AddField("func", "gacha_box_remove");
		
		// ユーザーのAOL_id
		AddField("aol_id", GameStateManager.GetAolId());
		AddField("platform", GameDefine.GetPlatForm());
		
		AddField("gacha_id", m_gachaId);
	}
	
	
	/// <summary>
	/// 帰ってきた情報を解析
	/// </summary>
	protected override void Analysis(stReceivedApiData stData)
	{
		// Only the main object is set; nothing is read from the response.
		SetMainJsonObj(stData.jsonApiData);
	}
	
} // public class GachaMenu_NW_BoxSelnezaRemove
