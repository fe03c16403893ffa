/*
 * Sends one request that stores a favorite: a member or a picture, depending on the flag passed to
 * SetID. SetID must run before the access starts. InitNetwork and SetFormParam both branch on
 * m_isMember, and SetFormParam sends m_setNum as the ID.
 */
using UnityEngine;

public class Oshihen_NW_ChangeOshiMen : Network_NW_Base {

	/// <summary>
	/// Sent as member_id when m_isMember is true, otherwise as picture_id.
	/// </summary>
	private int m_setNum;
	private bool m_isMember;

	public Oshihen_NW_ChangeOshiMen() : base() {

	}

	public void SetID(int id, bool isMember) {
		m_setNum = id;
		m_isMember = isMember;
	}

	/// <summary>
	/// 初期化
	/// </summary>
	protected override void InitNetwork() {
		if (m_isMember) {
			SetApiName("favorite_member_set"); 
		} else {
			SetApiName("favorite_picture_set"); 
		}
	}
	
	/// <summary>
	/// フォームデータ設定
	/// </summary>
	protected override void SetFormParam() {
		//---パラメータを登録---//
		AddField("api_ver", string.Empty+GameDefine.sc_iAPIVersion , false);
		AddField("page","favorite", false);
		if (m_isMember) {
			AddField("func","favorite_member_set", false);
		} else {
			AddField("func","favorite_picture_set", false);
		}
		AddField("aol_id", GameStateManager.GetAolId());
		if (m_isMember) {
			AddField("member_id", m_setNum);
		} else {
			AddField("picture_id", m_setNum);
		}
		AddField("platform", GameDefine.GetPlatForm());		
	}
	
	/// <summary>
	/// 解析
	/// </summary>
	protected override void Analysis(stReceivedApiData stData) {	
		// On an error status the method returns early, and the response JSON is never stored as
		// the main object.
		if (IsApiStatusError(stData.iApiStatus)) {
			return;
		}
		//　データを取得
		SetMainJsonObj(stData.jsonApiData);
	}
};
