/*
 * One tile in the variation list. Init fills in the name, color, rarity frame, new badge and face
 * icon from a variation record, and keeps the object it reports to. The NGUI press and drag
 * callbacks turn touches into either a tap, sent as PushVariationItem on release, or a long tap,
 * sent as LongTapVariationItem from Update once the press has lasted m_longTapDuration seconds.
 * SelectSet and SetCount let the panel show selection and owned counts.
 */
using UnityEngine;

public class BoxSelnezaVariation_ListItem : MonoBehaviour
{
    //アイコンのイメージ
    public UITexture m_iconTexture;
    //カラー用のイメージ
    public UITexture m_colorTexture;
    //レアリティのイメージ
    public UITexture m_rearityTexture;
    //名前ラベル
    public UILabel m_nameLabel;
    //バリエーデーション所持率ラベル
    public UILabel m_countLabel;
    //選択中であるかどうか
    public GameObject m_selectIcon;
    /// <summary>
    /// Shown by SetCount when this member owns none of the variation.
    /// </summary>
    public GameObject m_grayout;
    public GameObject m_isNewObj;

    /// <summary>
    /// Read by the panel for rarity matching, sorting and the preview.
    /// </summary>
    public BoxSelnezaVariationData m_variationData;

    //バリエーションウィンドウのコントローラへのレファレンス
    private GameObject m_manager;

    //長押し
    private bool m_tapFlag = false;
    /// <summary>
    /// Realtime at the start of the press, so long taps still time out when timeScale is 0.
    /// </summary>
    private float m_lastTap;
    private float m_longTapDuration = 1.0f;


    //アイテムのセットアップ
    public void Init(int memberId, BoxSelnezaVariationData variationData, GameObject manager)
    {
        m_variationData = variationData;
        m_manager = manager;

        // The gray overlay and the count stay hidden until SetCount decides.
        m_grayout.SetActive(false);
        m_countLabel.gameObject.SetActive(false);

        //バリエーション名
        m_nameLabel.text = SystemGlobalText.Instance.GetText(SYSTEM_GLOBAL_TEXT_KIND.VARIATION_NAME, m_variationData.variation);
        // The accessory name is appended in parentheses only when its text is not empty.
        if (SystemGlobalText.Instance.GetText(SYSTEM_GLOBAL_TEXT_KIND.ACCESSORIES_NAME, m_variationData.accessory).Length > 0)
        {
            m_nameLabel.text += "(" + SystemGlobalText.Instance.GetText(SYSTEM_GLOBAL_TEXT_KIND.ACCESSORIES_NAME, m_variationData.accessory) + ")";
        }

        //属性色を設定
        gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo(m_colorTexture, DataBase.GetCharacterFaceBg(m_variationData.color), true);
        //レアリティボーダーを設定
        gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo(m_rearityTexture, DataBase.GetCharacterFaceLvFrame(m_variationData.rarity), true);

        // The new badge follows the record's isNew flag.
        m_isNewObj.SetActive(variationData.isNew);

        CreateFaceIcon(memberId);
    }

    //顔のアイコン生成
    public void CreateFaceIcon(int memberId)
    {
        // At most one flag is set, matching the selected group; any other group leaves all of them
        // false.
        bool isPridelor = false;
        bool isSke = false;
        bool isNmb = false;
        bool isHkt = false;

        switch (GameStateManager.g_selectedGroup)
        {
            case SELECTED_GROUP.SELECTED_GROUP_PRIDELOR:
                isPridelor = true;
                break;
            case SELECTED_GROUP.SELECTED_GROUP_SKE:
                isSke = true;
                break;
            case SELECTED_GROUP.SELECTED_GROUP_NMB:
                isNmb = true;
                break;
            case SELECTED_GROUP.SELECTED_GROUP_HKT:
                isHkt = true;
                break;
        }
        gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo(m_iconTexture, DataBase.GetCharacterFace(memberId, m_variationData.variation, m_variationData.accessory, m_variationData.rarity, isPridelor, isSke, isNmb, isHkt), true);
    }

    //ボックスダッシュ内バリエーションアイテム毎の所持数を表示
    public void SetCount(int member)
    {
        int count = 0;
        // Takes the first entry for the member; with no entry the count stays 0.
        foreach (BoxSelnezaVariationCount vCount in m_variationData.variationCount)
        {
            if (vCount.member == member)
            {
                count = vCount.count;
                break;
            }
        }
        // A count above zero shows, for example, 03/10 for 3 of a maximum of 10 and clears the
        // overlay; zero grays the tile out.
        if (count > 0)
        {
            m_countLabel.gameObject.SetActive(true);
            m_countLabel.text = count.ToString("d2") + "/" + m_variationData.maxVariationCount.ToString("d2");
            m_grayout.SetActive(false);
        }
        else
        {
            m_grayout.SetActive(true);
            m_countLabel.gameObject.SetActive(false);
        }
    }

    private void Update()
    {
        //ロングタップ演出
        if (m_tapFlag == true)
        {
            // Fires once per press: the flag is cleared first, so the release that follows sends
            // no tap.
            if (Time.realtimeSinceStartup - m_lastTap > m_longTapDuration)
            {
                m_tapFlag = false;
                if (m_manager != null)
                {
                    // SendMessage also reaches non-public handlers on the panel's object.
                    m_manager.SendMessage("LongTapVariationItem", gameObject);
                }
            }
        }
    }
    public void SelectSet(bool isSelect)
    {
        m_selectIcon.SetActive(isSelect);
    }

    public void OnPress(bool isDown)
    {
        if (isDown == true)
        {
            m_tapFlag = true;
            m_lastTap = Time.realtimeSinceStartup;
        }
        else
        {
            // A release sends a tap only if neither a long tap nor a drag has cleared the flag.
            if (m_tapFlag == true)
            {
                if (m_manager != null)
                {
                    m_manager.SendMessage("PushVariationItem", gameObject);
                }
            }
            m_tapFlag = false;
        }
    }

    public void OnDrag(Vector2 delta)
    {
        // Compares the squared length of the drag step with g_longTapCancelDistance; moving
        // cancels both the tap and the long tap.
        if (m_tapFlag == true && delta.sqrMagnitude > GameStateManager.g_longTapCancelDistance)
        {
            m_lastTap = Time.realtimeSinceStartup;
            m_tapFlag = false;
        }
    }

}
