/*
 * Fetches the voice-stone shop master list and hands it to the shop network manager. Analysis
 * builds one stGoldShopInfo per list entry and passes the array to SetShopList. With no LIST field
 * it returns without touching the manager's list.
 */
using UnityEngine;

public class Shop_NW_GetList : Network_NW_Base
{
    public Shop_NW_GetList()
    {

    }

    protected override void InitNetwork()
    {
        SetApiName("user_create");
    }

    protected override void SetFormParam()
    {
        DebugPrint_Normal("Shop_NW_GetList : START");

        AddField("api_ver", ""+GameDefine.sc_iAPIVersion);

        AddField("page", "master");
        AddField("func", "master_otoisi_shop");
        AddField("aol_id", GameStateManager.GetAolId());
        AddField("platform",GameDefine.GetPlatForm());
    }

    protected override void Analysis(stReceivedApiData stData)
    {
        // No API status check is made before parsing.
        SetMainJsonObj(stData.jsonApiData);

        JSONObject list = stData.jsonApiData.GetField("LIST");
        if (list == null)
        {
            return;
        }

        // COUNT is read from the top-level object before the loop, because SetMainJsonObj below
        // switches the getters to each entry. E.g. COUNT 3 reads list[0] to list[2].
        int count = GetInt("COUNT");

        stGoldShopInfo[] item = new stGoldShopInfo[count];
        for (int i = 0; i < count; ++i)
        {
            stGoldShopInfo it = new stGoldShopInfo();

            SetMainJsonObj(list[i]);
            it.sProductID = GetString("PRODUCT_ID");
            it.iGain = GetInt("ITEM_COUNT");
            it.iSpriteID = GetInt("IMAGE_ID");

            it.sActionKey = GetString("ACTIONKEY");
            it.iID = GetInt("OTOISI_SHOP_ID");

            it.sName = GetString("NAME");
            it.sSaleNum = GetInt("PURCHASE_REST_CNT");
            it.sCurrencyId = GetInt("CURRENCY_ID");
            it.sQuantity = GetInt("QUANTITY");

            it.sSaleFlg = GetInt("SALE_FLG");
            it.sNewStockFlg = GetInt("NEW_STOCK_FLG");

            item[i] = it;
        }

        Shop_NW_Manager.GetInst().SetShopList(item);

        DebugPrint_Normal("Shop_NW_GetList : 正常終了");
    }
}
