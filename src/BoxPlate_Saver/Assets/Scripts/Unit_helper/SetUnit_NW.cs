/*
 * Builds the "unit_set" request that saves one unit's name and its five member IDs, plus a main
 * unit ID. SetFormParam reads the position from UnitChange_NW_Manager and the data from
 * GameStateManager, and Analysis stores the RESULT code in m_result.
 */
using UnityEngine;

/// <summary>
/// ユニット設定用クラス.
/// </summary>
public class SetUnit_NW : Network_NW_Base {

	/*************************************************/
	/* const定義                                     */
	/*************************************************/
	private enum GROUP_INDEX{	
		/// <summary>
		/// Numbering starts at 0, so the four groups take the indices 0 to 3.
		/// </summary>
		ePRIDELOR_GROUP_INDEX = 0,
		eALBETOR_GROUP_INDEX,
		eTELREVIO_GROUP_INDEX,
		eTELNORA_GROUP_INDEX
	};
	
	/*************************************************/
	/* メンバ変数の定義                              */
	/*************************************************/
	public int m_result;														// APIでの処理結果を示す値。現在は1=成功、2=データ不備を意味する。
	
	/*************************************************/
	/* 関数定義                                      */
	/*************************************************/
	/// <summary>コンストラクタ</summary>
	public SetUnit_NW() {
	}
	
	/// <summary>ネットワーク初期化</summary>
	protected override void InitNetwork() {
	}
	
	/// <summary>フォームパラメータの設定関数</summary>
	protected override void SetFormParam() {

		// NewPosition is a 0-based index, used for both the g_unitName and g_UnitData lookups
		// below.
		int NewPosition		= UnitChange_NW_Manager.GetInst().GetId();
		int MainPosition	= GameStateManager.g_mainUnitNum;


		DebugPrint_Normal("GetHelperList_NW : START");
		
		AddField("api_ver",		"" + GameDefine.sc_iAPIVersion);
		AddField("page",		"unit");
		AddField("func",		"unit_set");
		// The unit ID lookup takes a 1-based slot, so index 0 asks for slot 1.
		AddField("unit_id",		GameStateManager.GetInputUnitId(NewPosition + 1));
		AddField("aol_id",		GameStateManager.GetAolId());

		// 配置順の送信
		AddField("unit_name",	GameStateManager.g_unitName[NewPosition], true);
		// The five chseq fields send the originalId of member slots 0 to 4 of the chosen unit, in
		// their placement order.
		AddField("chseq_1",		GameStateManager.g_UnitData[NewPosition, 0].originalId);
		AddField("chseq_2",		GameStateManager.g_UnitData[NewPosition, 1].originalId);
		AddField("chseq_3",		GameStateManager.g_UnitData[NewPosition, 2].originalId);
		AddField("chseq_4",		GameStateManager.g_UnitData[NewPosition, 3].originalId);
		AddField("chseq_5",		GameStateManager.g_UnitData[NewPosition, 4].originalId);
		AddField("main_id",		GameStateManager.GetInputUnitId(MainPosition) + 1); // 端末側は0スタートなので +1 している。ヘルパーは自ユーザーデータも取得できてしまうので注意！
		AddField("valid",		1); // PHP側での弾き用。SetUnitのGetの時に弾くようにしている。MainIDが0が入った時の対策用でもある
	}
	
	/// <summary>受信したデータを読み取り格納する関数</summary>
	protected override void Analysis(stReceivedApiData stData) {
		// メインのJsonDataの設定
		SetMainJsonObj(stData.jsonApiData);
		
		// 処理結果
		m_result = GetInt("RESULT");

		// ユニットリスト
		JSONObject jsonList = stData.jsonApiData.GetField("LIST");
		// m_result is set before this check, so it is kept even when the response has no LIST
		// field.
		if (jsonList == null) { return; }
	}
}
