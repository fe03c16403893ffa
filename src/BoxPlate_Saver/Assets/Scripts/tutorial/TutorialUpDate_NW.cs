/*
 * Builds the "tutorial_update" request from the API version and the user's aol_id. Analysis reads
 * no fields from the response.
 */
using UnityEngine;

/// <summary>
/// tutorial_update用クラス.
/// </summary>
public class TutorialUpDate_NW : Network_NW_Base
{
	/*************************************************/
	/* 関数定義                                      */
	/*************************************************/
	/// <summary>コンストラクタ</summary>
	public TutorialUpDate_NW() {
	}
	
	/// <summary>ネットワーク初期化</summary>
	protected override void InitNetwork() {
	}
	
	/// <summary>フォームパラメータの設定関数</summary>
	protected override void SetFormParam() {
		DebugPrint_Normal("tutorial_update : START");

		AddField("api_ver", "" + GameDefine.sc_iAPIVersion);
		AddField("page", "tutorial");
		AddField("func", "tutorial_update");
		AddField("aol_id", GameStateManager.GetAolId());
	}
	
	/// <summary>受信したデータを読み取り格納する関数</summary>
	protected override void Analysis(stReceivedApiData stData) {

	}
}
