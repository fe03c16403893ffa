/*
 * Requests the favorite member list and turns the response's LIST into an array of member IDs,
 * which the manager reads through GetMemberIDs once the access ends.
 */
using UnityEngine;

public class Oshihen_NW_GetMemberList : Network_NW_Base {

	private int[] m_memberIDs;

	public Oshihen_NW_GetMemberList():base() {

	}

	// メンバーIDリストゲット
	public int[] GetMemberIDs() {
		// Stays null until a response with a LIST field arrives. A later response without LIST
		// leaves the previous array in place.
		return m_memberIDs;
	}

	/// <summary>
	/// 初期化
	/// </summary>
	protected override void InitNetwork() {
		SetApiName("favorite_member_list");
	}
	
	/// <summary>
	/// フォームデータ設定
	/// </summary>
	protected override void SetFormParam() {
		//---パラメータを登録---//
		AddField("api_ver", string.Empty+GameDefine.sc_iAPIVersion , false);
		AddField("page","favorite", false);
		AddField("func","favorite_member_list", false);
		AddField("aol_id", GameStateManager.GetAolId());
		AddField("platform", GameDefine.GetPlatForm());
	}
	
	/// <summary>
	/// 解析
	/// </summary>
	protected override void Analysis(stReceivedApiData stData) {
		//　データを取得
		SetMainJsonObj(stData.jsonApiData);
		
		JSONObject list = stData.jsonApiData.GetField("LIST");
		if(list == null){
			return;
		}
		// COUNT must be read from the top-level object before the loop repoints the main object at
		// each LIST entry.
		int count = GetInt("COUNT");
		m_memberIDs = new int[count];
		for(int i=0; i < count; i ++){
			SetMainJsonObj(list[i]);
			int id = GetInt("MEMBER_ID");
			
			m_memberIDs[i] = id;
		}
	}
};
