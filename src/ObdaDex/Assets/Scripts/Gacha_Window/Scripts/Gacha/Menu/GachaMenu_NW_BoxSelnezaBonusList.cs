/*
 * Defines BoxSelnezaBonusInfo and the request that fills an array of it for one gacha id.
 * BoxSelnezaBonusList and BoxSelnezaBonusItem display these entries as rows.
 */
using UnityEngine;

/// <summary>
/// ボックスダスボーナス情報
/// </summary>
public class BoxSelnezaBonusInfo
{
	public bool		receive_flg;	// 受け取り済みフラグ
	public int		type;
	public int		count;
	/// <summary>
	/// A positive loopCount makes the row show loopCount instead of count, and puts the loop
	/// heading before the first such row.
	/// </summary>
	public int		loopCount;
	public string	imagePath;
	public string	name;
}

/// <summary>
/// ボックスダスボーナスリストの情報のサーバーを窓口
/// </summary>
public class GachaMenu_NW_BoxSelnezaBonusList : Network_NW_Base 
{
	public int m_gacha_id;	
	public BoxSelnezaBonusInfo[] m_bonusList;
	
	/// <summary>
	/// ネットワークの初期化
	/// </summary>
	protected override void InitNetwork()
	{
		// 通信先のjsonがどのapiに該当するのか
		SetApiName("gacha_bonus_list");
	}
	
	/// <summary>
	/// 送信する情報
	/// </summary>
	protected override void SetFormParam()
	{	
		// 自分のapiのバージョン
		AddField("api_ver", ""+GameDefine.sc_iAPIVersion);
		
		AddField("page", "gacha");
		AddField("func", "gacha_bonus_list");
		
		// ユーザーのAOL_id
		AddField("aol_id", GameStateManager.GetAolId());
		AddField("platform", GameDefine.GetPlatForm());
		// m_gacha_id must be set before the request is sent.
		AddField("gacha_id", m_gacha_id);
	}
	
	
	/// <summary>
	/// 帰ってきた情報を解析
	/// </summary>
	protected override void Analysis(stReceivedApiData stData)
	{
		SetMainJsonObj(stData.jsonApiData);
		JSONObject list = stData.jsonApiData.GetField("LIST");

		// Each slot gets a new object because BoxSelnezaBonusInfo is a class, and a new array's
		// slots start null.
		m_bonusList = new BoxSelnezaBonusInfo[list.Count];
		for (int i = 0; i < list.Count; i++)
		{
			SetMainJsonObj(list[i]);
			m_bonusList[i] = new BoxSelnezaBonusInfo();
			m_bonusList[i].receive_flg = GetBool("RECEIVED_FLG");
			m_bonusList[i].type = GetInt("TYPE");
			m_bonusList[i].count = GetInt("COUNT");
			m_bonusList[i].loopCount = GetInt("LOOP_COUNT");
			m_bonusList[i].imagePath = GetString("IMAGE_PATH");
			m_bonusList[i].name = GetString("NAME");
		}
	}
}
