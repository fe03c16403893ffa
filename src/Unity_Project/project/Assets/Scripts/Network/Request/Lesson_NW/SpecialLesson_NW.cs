/*
 * Sends the lesson request for the current base character and reads back its updated parameters.
 * SetFormParam sends up to five partners' originalId values, or zeros with m_itemId when an item
 * is set, then clears the partners held by Lesson_NW_Manager. Analysis builds a UnitParameter from
 * the response fields and passes it to Lesson_NW_Manager.SetAfterParam.
 */
using UnityEngine;
using System.Security.Cryptography;

/// <summary>
/// スペシャルレッスン実行API
/// </summary>
public class SpecialLesson_NW : Network_NW_Base
{
    public int m_itemId;

    /// <summary>
    /// 初期化
    /// </summary>
    protected override void InitNetwork()
    {
        SetApiName("lesson_normal_exec");
    }

    /// <summary>
    /// フィールドセット
    /// </summary>
    protected override void SetFormParam()
    {
        DebugPrint_Normal("SpecialLesson_NW : START");

        UnitParameter[] t_partner = Lesson_NW_Manager.GetInst().GetLessonPartner();

        // Five partner slots: a partner whose originalId is 0 is sent as -1, and slots past the
        // partner count stay 0.
        int[] t_setId = new int[5];
        for (int i = 0; i < t_partner.Length; i++)
        {
            if (t_partner[i].originalId != 0)
            {
                t_setId[i] = t_partner[i].originalId;
            }
            else
            {
                t_setId[i] = -1;
            }
        }

        //各フィールド名をセットする
        AddField("api_ver", "" + GameDefine.sc_iAPIVersion);
        AddField("page", "lesson");
        AddField("func", "lesson_special_exec");
        AddField("aol_id", GameStateManager.GetAolId());
        AddField("chara_seq", Lesson_NW_Manager.GetInst().GetBaseId());


        // m_itemId 0 sends the partner ids; any other value sends zero for every partner and the
        // item id.
        if (m_itemId == 0)
        {
            AddField("partner1", t_setId[0]);
            AddField("partner2", t_setId[1]);
            AddField("partner3", t_setId[2]);
            AddField("partner4", t_setId[3]);
            AddField("partner5", t_setId[4]);
            AddField("item_id", 0);

        }
        else
        {
            AddField("partner1", 0);
            AddField("partner2", 0);
            AddField("partner3", 0);
            AddField("partner4", 0);
            AddField("partner5", 0);
            AddField("item_id", m_itemId);

        }
        

        // Runs after the partner ids have been copied into the form.
        Lesson_NW_Manager.GetInst().ResetLessonPartner();
    }

    /// <summary>
    /// 受信データの解析
    /// </summary>
    /// <param name="stData">ST data.</param>
    protected override void Analysis(stReceivedApiData stData)
    {
        SetMainJsonObj(stData.jsonApiData);

        UnitParameter t_param;
        t_param = new UnitParameter();

        // Reset runs before filling, so any field not read below keeps the value Reset gives it.
        t_param.Reset();
        // キャラクターID
        t_param.id = GetInt("MEMBER_ID");

        t_param.kind = GetInt("VARIATION_ID");

        // アクセサリーID
        t_param.accessory = GetInt("ACCESSORY_ID");

        // パフォーマンス
        t_param.perf = GetInt("PERFORMANCE");

        // メンタル
        t_param.ment = GetInt("MENTAL");

        // パフォーマンス最大
        t_param.perfMax = GetInt("PERFORMANCE_MAX");

        // メンタル最大
        t_param.mentMax = GetInt("MENTAL_MAX");

        // スキル名
        t_param.uniqSkilID = GetInt("SKILL_NAME");

        // スキル効果
        t_param.skillEffect = GetInt("SKILL_EFFECT");

        // スキルトリガー
        t_param.skillTrigger = GetInt("SKILL_TRIGGER");

        // アルバム解放数
        t_param.evoNum = GetInt("EVOL_COUNT");

        // 属性
        t_param.attr = GetInt("ATTRIBUTE");

        // レア度
        t_param.rarity = GetInt("RARITY");

        t_param.growth_average = GetInt("GROUWTH_AVERAGE");



        // グループフラグ
        t_param.akbFlag = GetInt("AKB_FLG") == 1 ? true : false;
        t_param.skeFlag = GetInt("SKE_FLG") == 1 ? true : false;
        t_param.nmbFlag = GetInt("NMB_FLG") == 1 ? true : false;
        t_param.hktFlag = GetInt("HKT_FLG") == 1 ? true : false;

        Lesson_NW_Manager.GetInst().SetAfterParam(t_param);
        DebugPrint_Normal("SpecialLesson_NW : 正常終了");
    }
}
