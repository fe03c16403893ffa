/*
 * Reports a purchase's status to the purchase_status API with the product id, receipt, price and
 * status from the shop network manager, and keeps the returned API status as its result.
 */
using UnityEngine;

public class ShopList_NW_SendStatus : Network_NW_Base
{

    int m_result;

    public ShopList_NW_SendStatus()
    {

    }

    public int GetResult()
    {
        return m_result;
    }

    protected override void InitNetwork()
    {
        SetApiName("purchase_status");
    }

    protected override void SetFormParam()
    {
        DebugPrint_Normal("ShopList_NW_SendStatus : START");

        AddField("api_ver", ""+GameDefine.sc_iAPIVersion);

        AddField("page", "shop");
        AddField("func", "purchase_status");

        AddField("platform",GameDefine.GetPlatForm());
        AddField("aol_id", GameStateManager.GetAolId());

        AddField("product_id", Shop_NW_Manager.GetInst().GetProductID(), false);

        AddField("receipt", Shop_NW_Manager.GetInst().GetReceipt(), false);

        AddField("price", Shop_NW_Manager.GetInst().GetPrice(), false);

        AddField("status", Shop_NW_Manager.GetInst().GetStatus(), false);
    }

    protected override void Analysis(stReceivedApiData stData)
    {
        // On an error status m_result is not updated, so GetResult returns the previous value,
        // which is 0 before any success.
        if (IsApiStatusError(stData.iApiStatus))
        {
            return;
        }

        SetMainJsonObj(stData.jsonApiData);
        m_result = stData.iApiStatus;
    }
}
