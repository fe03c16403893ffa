/*
 * Stores an outfit choice: SetID loads a member, variation and accessory ID, and SetFormParam
 * sends them to member_variation_set. The IDs stay in the object until the next SetID.
 */
using UnityEngine;

public class Oshihen_NW_SetOshimenDress : Network_NW_Base {
	
	private int m_memberID;
	private int m_variationID;
	private int m_accessoryID;

	public Oshihen_NW_SetOshimenDress() : base() {
		
	}
	
	public void SetID(int member_id, int variation_id, int accessory_id) {
		m_memberID = member_id;
		m_variationID = variation_id;
		m_accessoryID = accessory_id;
	}
	
	/// <summary>
	/// 初期化
	/// </summary>
	protected override void InitNetwork() {
		SetApiName("member_variation_set");
	}
	
	/// <summary>
	/// フォームデータ設定
	/// </summary>
	protected override void SetFormParam() {
		//---パラメータを登録---//
		AddField("api_ver", string.Empty+GameDefine.sc_iAPIVersion , false);
		AddField("page","friendship", false);
		AddField("func","member_variation_set", false);
		AddField("aol_id", GameStateManager.GetAolId());
		// member_id comes from SetID, not from GameStateManager.g_oshimenId as in the list
		// requests.
		AddField("member_id",m_memberID);
		AddField("variation_id",m_variationID);
		AddField("accessory_id",m_accessoryID);
		AddField("platform", GameDefine.GetPlatForm());
		
	}
};
