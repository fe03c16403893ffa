/*
 * Fetches the item list for the category held in Shop_NW_Manager and hands the parsed result back
 * to it. SetFormParam reads the category through GetCategoryId, so RequestShopItemDetail must
 * store it before the access starts. Analysis reads the top-level error, resume scene and count
 * fields, then rebuilds m_info.m_Items from LIST and each item's m_imageData from its IMAGE_LIST.
 * It finally stores m_info with SetShopDetail. Display text has <br> turned into newlines; image
 * names and IDs are kept as sent.
 */
using UnityEngine;
using System.Security.Cryptography;
using System;

public class Shop_NW_GetItemDetail : Network_NW_Base
{
	//	商品詳細
	private stShopItemDetailInfo m_info;

	protected override void InitNetwork()
	{
		SetApiName("shop_item_detail");
	}

	protected override void SetFormParam()
	{
		DebugPrint_Normal("Shop_NW_GetMenuList : START");
		AddField("api_ver", "" + GameDefine.sc_iAPIVersion);
		AddField("page", "shop");
		AddField("func", "shop_item_detail");
		AddField("aol_id", GameStateManager.GetAolId());

		//	カテゴリID
		AddField("category_id", Shop_NW_Manager.GetInst().GetCategoryId());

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

		//	交換券所持数
		//	上限値になっている確認用
		m_info.m_restTicketCount = GetInt("REST_TICKET_COUNT");

		//	キャラクター数
		m_info.m_characterCount = GetInt("CHARACTER_COUNT");

		//	キャラクター保管上限
		m_info.m_warehouseMax = GetInt("WAREHOUSE_MAX");

		//	リスト取得
		JSONObject listItems = stData.jsonApiData.GetField("LIST");

		// A missing, null or empty LIST yields a zero-length array rather than null.
		int count = JsonNullCheak(listItems) ? 0 : listItems.Count;
		m_info.m_Items = new stShopItemDetailData[count];

		//	リストを取得
		for (int i = 0; i < count; i++)
		{
			// GetInt and GetString read from whichever object SetMainJsonObj set last, so every
			// top-level field must be read before this switch to the list element.
			SetMainJsonObj(listItems[i]);

			//	ショップアイテムId
			m_info.m_Items[i].m_shopItemId = GetInt("SHOP_ITEM_ID");

			//	ショップアイテム名
			m_info.m_Items[i].m_shopItemName = GetString("SHOP_ITEM_NAME").Replace("<br>", "\n");

			//	ショップアイテム詳細
			m_info.m_Items[i].m_shopItemDetail = GetString("SHOP_ITEM_DETAIL").Replace("<br>", "\n");

			//	MemberId
			m_info.m_Items[i].m_memberId = GetInt("MEMBER_ID");

			//	VariationId
			m_info.m_Items[i].m_variationId = GetInt("VARIATION_ID");

			//	AccesssoryId
			m_info.m_Items[i].m_accessoryId = GetInt("ACCESSORY_ID");

			//	サムネイル画像
			m_info.m_Items[i].m_thumbnailImage = GetString("THUMBNAIL_IMAGE");

			//	通貨Id
			m_info.m_Items[i].m_currrencyId = GetInt("CURRENCY_ID");

			//	価格
			m_info.m_Items[i].m_price = GetInt("PRICE");

			//	画像リスト取得
			JSONObject imageList = listItems[i].GetField("IMAGE_LIST");

			// IMAGE_LIST is taken straight from the list element and gets the same empty handling,
			// so an item without images has a zero-length array.
			int imageCount = JsonNullCheak(imageList) ? 0 : imageList.Count;
			m_info.m_Items[i].m_imageData = new stShopImageData[imageCount];

			for (int j = 0; j < imageCount; j++)
			{
				SetMainJsonObj(imageList[j]);

				//	詳細画像名
				m_info.m_Items[i].m_imageData[j].m_image = GetString("IMAGE");

				//	ポジション
				m_info.m_Items[i].m_imageData[j].m_position = GetInt("POSITION");
			}
		}

		Shop_NW_Manager.GetInst().SetShopDetail(m_info);
		
		DebugPrint_Normal("shop_item_detail : 正常終了");
	}

	/// <summary>
	/// Treats as empty a null object, or one whose text is empty or null once brackets, newlines
	/// and tabs are removed. Example: [] becomes an empty string and [null] becomes null, and both
	/// return true.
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
