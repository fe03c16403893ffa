/*
 * Sends an exchange of one shop item and keeps the server's answer in properties that
 * Shop_NW_Manager exposes through its GetItemExchange getters. SetFormParam takes the category and
 * item IDs from the manager, so RequestShopItemExchange sets them before starting the access. The
 * properties hold the latest response until the next Analysis overwrites them.
 */
using UnityEngine;
using System.Security.Cryptography;
using System;

public class Shop_NW_ItemExchange : Network_NW_Base
{
	public bool IsError { get; private set; }
	public string ErrorMessage { get; private set; }
	public string ResumeSceneName { get; private set; }
	public int AfterCurrencyNum { get; private set; }
	public string CompleteDialog { get; private set; }
	public string NextScene { get; private set; }
	public int CharacterCount { get; private set; }
	public int WarehouseMax { get; private set; }

	protected override void InitNetwork()
	{
		SetApiName("shop_item_exchange");
	}

	protected override void SetFormParam()
	{
		DebugPrint_Normal("Shop_NW_ItemExchange : START");
		AddField("api_ver", "" + GameDefine.sc_iAPIVersion);
		AddField("page", "shop");
		AddField("func", "shop_item_exchange");
		AddField("aol_id", GameStateManager.GetAolId());

		//	カテゴリID
		AddField("category_id", Shop_NW_Manager.GetInst().GetCategoryId());

		//	ショップアイテムId
		AddField("shopitem_id", Shop_NW_Manager.GetInst().GetShopItemId());

		//	プラットフォームによって送る情報を変える
		AddField("platform", GameDefine.GetPlatForm());
	}
	
	protected override void Analysis(stReceivedApiData stData)
	{
		//	カウントリストを取得するのに使っていた
		SetMainJsonObj(stData.jsonApiData);

		//	エラー
		IsError = !(GetInt("ERROR") == 0);
		ErrorMessage = GetString("ERROR_MSG").Replace("<br>", "\n");

		//	ショップ画面へ戻る場合のシーン名
		//	跳ね返された時の挙動用
		ResumeSceneName = GetString("RESUME");

		//	通貨ID
		int currencyId = GetInt("CURRENCY_ID");

		//	変更後保持数
		AfterCurrencyNum = GetInt("CURRENCY_NUM");

		//	完了テキスト
		CompleteDialog = GetString("COMPLETE_DIALOG").Replace("<br>", "\n");

		//	バナー表示時のテキスト
		if (GetString("SCENEMOVE_DIALOG") != string.Empty)
		{
			// SCENEMOVE_DIALOG is appended on its own line. Example: COMPLETE_DIALOG Done and
			// SCENEMOVE_DIALOG Go give Done, a newline, then Go, while an empty COMPLETE_DIALOG
			// gives just Go.
			if (CompleteDialog != string.Empty)
			{
				CompleteDialog += "\n";
			}
			CompleteDialog += GetString("SCENEMOVE_DIALOG").Replace("<br>", "\n");
		}

		//	遷移先
		NextScene = GetString("NEXT_SCENE");
		
		//	キャラクター数
		CharacterCount = GetInt("CHARACTER_COUNT");

		//	キャラクター保管上限
		WarehouseMax = GetInt("WAREHOUSE_MAX");

		
		DebugPrint_Normal("Shop_NW_ItemExchange : 正常終了");
	}
}
