/*
 * Sends the Android voice-stone purchase to the server and reads the outcome. SetFormParam posts
 * the product id, receipt, signature and price held by the shop network manager. Analysis keeps
 * SHOPPING_STATE as the result, and AnalysisResPlugin fills the dialog list when the response has
 * a DIALOG field.
 */
using UnityEngine;

public class ShopList_NW_PurchaseGold : Network_NW_Base
{

    int m_result;

    public ThemeItemData[] m_dialogList = null;

    public ShopList_NW_PurchaseGold()
    {

    }

    public int GetResult()
    {
        return m_result;
    }

    protected override void InitNetwork()
    {
        SetApiName("otoisi");
    }

    protected override void SetFormParam()
    {
        DebugPrint_Normal("ShopList_NW_PurchaseGold : START");

        AddField("api_ver", "" + GameDefine.sc_iAPIVersion);

        AddField("page", "shop");
        AddField("func", "otoisi_android");
        AddField("aol_id", GameStateManager.GetAolId());

        //GooglePlayのproduct id
        AddField("product_id", Shop_NW_Manager.GetInst().GetProductID(), false);

        //购买票据信息
        AddField("receipt", Shop_NW_Manager.GetInst().GetReceipt(), false);

        //购买验签信息
        AddField("signature", Shop_NW_Manager.GetInst().GetSignature(), false);

        // Platform is sent as the fixed value 2 here, not from GameDefine.GetPlatForm.
        AddField("platform", 2);
        
        //制定建议零售价
        AddField("price", Shop_NW_Manager.GetInst().GetPrice(), false);
    }

    protected override void Analysis(stReceivedApiData stData)
    {
        m_dialogList = null;

        // On an API status error the result keeps its previous value and the dialog list stays
        // null.
        if (IsApiStatusError(stData.iApiStatus))
        {
            return;
        }

        SetMainJsonObj(stData.jsonApiData);
        m_result = GetInt("SHOPPING_STATE");
    }

    protected override void AnalysisResPlugin(JSONObject stData)
    {
        // ダイアログ配置情報（アタックなし）
        if (!Util_JSON.IsNull(stData.GetField("DIALOG")))
        {
            m_dialogList = Dialog_NW_Analysis.GetInst().AnalysisDialog(stData.GetField("DIALOG"));
        }
    }
}
