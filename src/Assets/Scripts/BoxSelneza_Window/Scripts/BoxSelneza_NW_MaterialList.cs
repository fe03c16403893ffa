/*
 * Requests the box gacha material list and parses the reply into public fields that
 * BoxSelneza_NW_Manager reads back. The form carries the gacha id and an only_select flag taken
 * from GameStateManager statics. Analysis fills three independent sections: MEMBER_INFO,
 * VARIATION_INFO and INIT_VARIATION_INFO. A section that is null is skipped, and its field keeps
 * its prior value. Each nested element is read by pointing SetMainJsonObj at it before the GetInt
 * calls.
 */
using UnityEngine;

/// <summary>
/// BOXダス排出対象の情報のサーバーを窓口
/// </summary>
public class BoxSelneza_NW_MaterialList : Network_NW_Base 
{
	public BoxSelnezaMemberData[]	m_memberList;			// 排出対象キャラクターリスト
	public int					m_memberSelectNum;		// 選択可能な添い遂げ人数
	public BoxSelnezaVariationInfo[]
								m_variationInfo;		// バリエーション可否レアリティ情報
	public InitVariationInfo	m_initVariationInfo;	// 初期バリエーション情報
	
	/// <summary>
	/// ネットワークの初期化
	/// </summary>
	protected override void InitNetwork()
	{
		// 通信先のjsonがどのapiに該当するのか
		SetApiName("gacha_box_material_list");
	}
	
	/// <summary>
	/// 送信する情報
	/// </summary>
	protected override void SetFormParam()
	{
		// 自分のapiのバージョン
		AddField("api_ver", ""+GameDefine.sc_iAPIVersion);
		
		AddField("page", "gacha");
		AddField("func", "gacha_box_material_list");
		
		// ユーザーのAOL_id
		AddField("aol_id",GameStateManager.GetAolId());
		AddField("platform", GameDefine.GetPlatForm());
		AddField("gacha_id", GameStateManager.g_sendSelnezaId);
		// Sends 1 when g_isBoxGachaConfirmation is set, otherwise 0.
		AddField("only_select", (GameStateManager.g_isBoxGachaConfirmation) ? 1 : 0);
	}
	
	
	/// <summary>
	/// 帰ってきた情報を解析
	/// </summary>
	protected override void Analysis(stReceivedApiData stData)
	{
		// 排出キャラ情報一覧
		JSONObject p_json = stData.jsonApiData.GetField("MEMBER_INFO");
		if(!Util_JSON.IsNull(p_json))
		{
			JSONObject p_listJson = p_json.GetField("LIST");
			if(!Util_JSON.IsNull(p_listJson))
			{
				// Elements are filled field by field straight into the new array slots, so this
				// relies on BoxSelnezaMemberData being a struct.
				m_memberList = new BoxSelnezaMemberData[p_listJson.Count];
				for (int i = 0; i < p_listJson.Count; i++)
				{
					SetMainJsonObj(p_listJson[i]);
					m_memberList[i].member = GetInt("MEMBER_ID");
				    m_memberList[i].seq = GetInt("SEQ");
				}
			}

			// The main object is switched back to MEMBER_INFO here because the loop left it on the
			// last list element. SELECTABLE_COUNT is then read from MEMBER_INFO.
			SetMainJsonObj(p_json);
			m_memberSelectNum = GetInt("SELECTABLE_COUNT");
		}
		
		// バリエーション可否レアリティ情報
		JSONObject p_variationJson = stData.jsonApiData.GetField("VARIATION_INFO");
		if(!Util_JSON.IsNull(p_variationJson))
		{
			m_variationInfo = new BoxSelnezaVariationInfo[p_variationJson.Count];
			for(int j = 0; j < p_variationJson.Count; j++)
			{
				SetMainJsonObj(p_variationJson[j]);
				m_variationInfo[j].rarity = GetInt("RARITY");
				m_variationInfo[j].selectableCount = GetInt("SELECTABLE_COUNT");

				// The nested LIST is taken from the element itself, not through the main object.
				JSONObject p_listJson = p_variationJson[j].GetField("LIST");
				if(!Util_JSON.IsNull(p_listJson))
				{
					m_variationInfo[j].variationList = new BoxSelnezaVariationData[p_listJson.Count];
					for(int k = 0; k < p_listJson.Count; k++)
					{
						// The main object moves with each inner element, so every k iteration
						// selects its own element before reading.
						SetMainJsonObj(p_listJson[k]);
						m_variationInfo[j].variationList[k].variation = GetInt("VARIATION_ID");
						m_variationInfo[j].variationList[k].accessory = GetInt("ACCESSORY_ID");
						m_variationInfo[j].variationList[k].color = GetInt("ATTRIBUTE");
						// Each variation copies its group's rarity. For example, a group with
						// RARITY 4 gives all of its entries rarity 4.
						m_variationInfo[j].variationList[k].rarity = m_variationInfo[j].rarity;
						m_variationInfo[j].variationList[k].status = GetInt("STATUS");
						m_variationInfo[j].variationList[k].maxVariationCount = GetInt("DEFAULT_VARIATION_COUNT");
						m_variationInfo[j].variationList[k].sortNumber = GetInt("SORT_NUMBER");
						m_variationInfo[j].variationList[k].isNew = (GetInt("IS_NEW") == 1);

						JSONObject p_countJson = p_listJson[k].GetField("VARIATION_LIST");
						if(!Util_JSON.IsNull(p_countJson))
						{
							m_variationInfo[j].variationList[k].variationCount = new BoxSelnezaVariationCount[p_countJson.Count];
							for(int l = 0; l < p_countJson.Count; l++)
							{
								SetMainJsonObj(p_countJson[l]);
								m_variationInfo[j].variationList[k].variationCount[l].count = GetInt("VARIATION_COUNT");
								m_variationInfo[j].variationList[k].variationCount[l].member = GetInt("MEMBER_ID");
							}
						}
						else
						{
							// Nullの時は空の配列
							m_variationInfo[j].variationList[k].variationCount = new BoxSelnezaVariationCount[0];
						}
					}
				}
			}
		}
		
		// 初期設定バリエーション情報
		JSONObject p_initJson = stData.jsonApiData.GetField("INIT_VARIATION_INFO");
		// A missing INIT_VARIATION_INFO leaves m_initVariationInfo as an earlier reply set it.
		if(!Util_JSON.IsNull(p_initJson))
		{
			SetMainJsonObj(p_initJson);
			m_initVariationInfo.variation = GetInt("VARIATION_ID");
			m_initVariationInfo.accessory = GetInt("ACCESSORY_ID");
			m_initVariationInfo.rarity = GetInt("RARITY");
		}
	}
}
