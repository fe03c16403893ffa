/*
 * Builds and reads one API call, "kouen_start_lp". The network base class calls InitNetwork to set
 * the API name and SetFormParam to fill the form with the API version, page, function, login id
 * and current rhythm game id. When the reply arrives it calls Analysis, which reads the RESULT
 * code and branches on the values 0 to 5 and 7.
 */
using UnityEngine;

public class LivePrepare_NW_LpDecrement : Network_NW_Base {

	public LivePrepare_NW_LpDecrement() {
	}

	//***********************************************
	// アクセス(個別系)
	//***********************************************
	
	// 初期化
	protected override void InitNetwork() {
		SetApiName( "kouen_start_lp");
	}
	
	// イベント(個別系)
	// フォームパラメータ設定
	protected override void SetFormParam() {
		AddField( "api_ver", "" + GameDefine.sc_iAPIVersion, false );			// APIバージョンチェック
		
		AddField("page", "kouen", false);						// ページタイプ
		AddField("func", "kouen_start_lp", false);					// 参照タイプ
		
		AddField("aol_id", GameStateManager.GetAolId());		// ログインID
		AddField("rhythm_game_id", GameStateManager.g_LiveData.GameId);	// リズムゲームID
	}

	// 解析(個別系)
	protected override void Analysis( stReceivedApiData stData ) {
		SetMainJsonObj( stData.jsonApiData );		// json解析用データ登録

		//-----------------------------------------
		// APIのステータスを取得し、処理分け
		int iRetCd = 0;
		// GetInt reads from the JSON registered by SetMainJsonObj just above, so that registration
		// has to come first.
		iRetCd = GetInt("RESULT");
		
		int iState = iRetCd;
		// Each case only breaks, and a code outside the listed values matches no case, so the
		// result is read without changing any state here.
		switch( iState ){
			case ( 0 ):
				// 正常終了時の処理
				break ;
			case ( 1 ):
				// 引数エラー時の処理
				break ;
			case ( 2 ):
				// DBエラー時の処理
				break ;
			case ( 3 ):
				// aol_idエラー時の処理
				break ;
			case ( 4 ):
				// idエラー時の処理
				break ;
			case ( 5 ):
				// API実行時間外エラー時の処理
				break ;
			case ( 7 ):
				// 未実装エラー時の処理
				break ;
		}
	}

}
