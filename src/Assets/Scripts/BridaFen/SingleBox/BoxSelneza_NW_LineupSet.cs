/// <summary>
/// Posts the chosen box lineup to the gacha_box_lineup_set API. SetFormParam sends the common
/// fields, then one member_id_N field per member and one variation_set_N field per variation,
/// numbered from 1. Each variation field is written as rarity_variation_accessory, so rarity 3,
/// variation 12, accessory 0 gives 3_12_0. Analysis stores the reply's JSON object.
/// </summary>
public class BoxSelneza_NW_LineupSet : Network_NW_Base
{
    //選択メンバー
    public int[]                m_selectMember;
    //選択バリエーション
    public BoxSelnezaVariationData[]  m_selectVariation;

    //=====================================================
    // メンバーセット
    //=====================================================
    protected override void InitNetwork()
    {
        SetApiName("gacha_box_lineup_set");
    }

    protected override void SetFormParam()
    {
        AddField("api_ver", "" + GameDefine.sc_iAPIVersion, false);
        AddField("page", "gacha", false);
        AddField("func", "gacha_box_lineup_set", false);
        AddField("aol_id", GameStateManager.GetAolId());
        AddField("platform", GameDefine.GetPlatForm());
        AddField("gacha_id", GameStateManager.g_sendSelnezaId);

        for (int i = 0; i < m_selectMember.Length; i++)
        {
            AddField("member_id_" + (i + 1).ToString(), m_selectMember[i]);
        }

        for (int i = 0; i < m_selectVariation.Length; i++)
        {
            AddField("variation_set_" + (i + 1).ToString(), m_selectVariation[i].rarity.ToString() + "_" + m_selectVariation[i].variation.ToString() + "_" + m_selectVariation[i].accessory.ToString(), false);
        }
    }

    protected override void Analysis(stReceivedApiData stData)
    {
        SetMainJsonObj(stData.jsonApiData);
    }
}
