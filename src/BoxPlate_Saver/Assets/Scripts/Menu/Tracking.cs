/*
 * Sends tracking events to the Fox plugin: Send maps an ETrackActionType to its numeric key from
 * ActionKeyList, and SendEarnings passes a product ID and a price, stripped of its first character
 * and its commas, to the plugin as "_sku" and "_price".
 */
using UnityEngine;
using System.Collections.Generic;


public class Tracking : MonoBehaviour
{
	//計測対象ボタンの定義
	static Dictionary<ETrackActionType, string> ActionKeyList = new Dictionary<ETrackActionType, string> () {
		{ ETrackActionType.eTUTORIAL,          "2562" },	//チュートリアルアナライズ
		{ ETrackActionType.eLIVE,              "2563" },	//LIVE成功
		{ ETrackActionType.eLESSON,            "2564" },	//レッスンライブ成功
		{ ETrackActionType.eSELNEZA,              "2565" },	//1SELNEZA
		{ ETrackActionType.e10SELNEZA,            "2566" },	//ガチャ(10SELNEZA)
		{ ETrackActionType.eJANKEN,            "2567" },	//じゃんけんガチャ
		{ ETrackActionType.eJANKEN_CONTINUE,   "2568" },	//じゃんけンガチャの『さらに続ける』
		{ ETrackActionType.eJANKEN_ONESMORE,   "2569" },	//じゃんけんガチャの『もう一回新しく引く』
		{ ETrackActionType.eCHARGES,           "2561" }		//ソーシャルポイントプラス
	};

	//ゲーム別KEY設定
	static readonly string scIOS_KEY     = "YOUR_IOS_APP_KEY";
	static readonly string scANDROID_KEY = "YOUR_ANDROID_APP_KEY";

	void Awake(){
		// The object survives scene loads, so this component stays alive across the whole session.
		DontDestroyOnLoad(this.gameObject);
	}

	//***********************************************************
	//関数名： Send
	//機能：   指定されたボタンに応じた計測情報を送信する
	//引数：   act 計測対象の種別
	//戻り値： なし 
	//***********************************************************
	public static void Send(ETrackActionType act){
		// The indexer throws KeyNotFoundException for an action not in ActionKeyList; for example
		// eLIVE gives "2563", which parses to 2563.
		int action = int.Parse(ActionKeyList[act]);
		FoxPlugin.sendLtv(action);
	
	}

	/// <summary>
	/// Fox決済情報を送るためのやつ.
	/// </summary>
	/// <param name="ProductID">Product ID.</param>
	/// <param name="Price">Price.</param>
	public static void SendEarnings(string ProductID,string Price)
	{

		FoxPlugin.addParameter("_sku", ProductID);

		// Drops the first character and then the thousands separators, so "¥1,200" becomes "1200".
		string DestPrice = Price.Substring(1);
		DestPrice = DestPrice.Replace(",","");

		FoxPlugin.addParameter("_price", DestPrice);
			
	}
}
