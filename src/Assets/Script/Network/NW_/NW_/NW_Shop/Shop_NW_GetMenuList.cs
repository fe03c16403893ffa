/*
 * Fetches the shop menu list and stores it through Shop_NW_Manager.SetShopMenuInfo. Analysis reads
 * the error, resume scene and NOTES fields at the top level. It then switches SetMainJsonObj to
 * each LIST element to fill one stShopMenuItemData per entry.
 */
using UnityEngine;
using System.Security.Cryptography;
using System;

public class Shop_NW_GetMenuList : Network_NW_Base
{
	private stShopMenuInfo m_info;

	protected override void InitNetwork()
	{
		SetApiName("shop_menu_list");
	}

	protected override void SetFormParam()
	{
		DebugPrint_Normal("Shop_NW_GetMenuList : START");
		AddField("api_ver", "" + GameDefine.sc_iAPIVersion);
		AddField("page", "shop");
		AddField("func", "shop_menu_list");
		AddField("aol_id", GameStateManager.GetAolId());

		//	プラットフォームによって送る情報を変える
		AddField("platform", GameDefine.GetPlatForm());
	}
	
	protected override void Analysis(stReceivedApiData stData)
	{
		//	カウントリストを取得するのに使っていた
		SetMainJsonObj(stData.jsonApiData);

		//	エラー
		m_info.m_bError = !(GetInt("ERROR") == 0);
		m_info.m_errorMsg = GetString("ERROR_MSG").Replace("<br>", "\n");

		//	ショップ画面へ戻る場合のシーン名
		//	跳ね返された時の挙動用
		m_info.m_resumeSceneName = GetString("RESUME");

		//	お知らせ
		m_info.m_Notes = GetString("NOTES").Replace("<br>", "\n");

		//	リスト取得
		JSONObject listItems = stData.jsonApiData.GetField("LIST");

		// A missing or empty LIST gives a zero-length array, so the stored info never holds a null
		// item list.
		int count = JsonNullCheak(listItems) ? 0 : listItems.Count;
		m_info.m_Items = new stShopMenuItemData[count];

		//	リストを取得
		for (int i = 0; i < count; i++)
		{
			// Top-level fields are already read; from here GetInt and GetString read the current
			// list element.
			SetMainJsonObj(listItems[i]);

			//	メニューId
			m_info.m_Items[i].m_menuId = GetInt("MENU_ID");

			//	メニュー項目名
			m_info.m_Items[i].m_menuTitle = GetString("MENU_TITLE").Replace("<br>", "\n");

			//	カテゴリID
			m_info.m_Items[i].m_categoryId = GetInt("CATEGORY_ID");

			//	メニュー画像
			m_info.m_Items[i].m_menuImage = GetString("MENU_IMAGE");

			//	遷移先
			m_info.m_Items[i].m_nextScene = GetString("NEXT_SCENE");

			//	New商品表示フラグ
			m_info.m_Items[i].m_newStockFlg = GetInt("NEW_STOCK_FLG");

			//	SALE商品表示フラグ
			m_info.m_Items[i].m_saleFlg = GetInt("SALE_FLG");
		}

		Shop_NW_Manager.GetInst().SetShopMenuInfo(m_info);
		
		DebugPrint_Normal("shop_menu_list : 正常終了");
	}

	/// <summary>
	/// Same emptiness test as in Shop_NW_GetItemDetail: null, or text that is empty or null after
	/// stripping brackets, newlines and tabs.
	/// </summary>
	public bool JsonNullCheak(JSONObject json)
	{
		if (json == null)
		{
			return true;
		}
		string jsonString = json.ToString();
		jsonString = jsonString.Replace("["	, string.Empty);
		jsonString = jsonString.Replace("]"	, string.Empty);
		jsonString = jsonString.Replace("\n", string.Empty);
		jsonString = jsonString.Replace("\t", string.Empty);
		
		if (jsonString == "null" ||
		    jsonString == string.Empty)
		{
			return true;
		}
		return false;
	}
}
