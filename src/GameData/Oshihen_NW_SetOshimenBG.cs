/*
 * Sends the chosen background ID, set through SetID before the access, as image_id to
 * background_set. This class defines no Analysis override of its own.
 */
using UnityEngine;

public class Oshihen_NW_SetOshimenBG : Network_NW_Base {
	
	private int m_bgID;
	
	public Oshihen_NW_SetOshimenBG() : base() {
		
	}
	
	public void SetID(int bg_id) {
		m_bgID = bg_id;
	}
	
	/// <summary>
	/// 初期化
	/// </summary>
	protected override void InitNetwork() {
		SetApiName("background_set");
	}
	
	/// <summary>
	/// フォームデータ設定
	/// </summary>
	protected override void SetFormParam() {
		//---パラメータを登録---//
		AddField("api_ver", string.Empty+GameDefine.sc_iAPIVersion , false);
		AddField("page","friendship", false);
		AddField("func","background_set", false);
		AddField("aol_id", GameStateManager.GetAolId());
		AddField("image_id",m_bgID);
		AddField("platform", GameDefine.GetPlatForm());
		
	}
};
