/*
 * Shows one purchasable memorial costume variation. Init fills the labels, cost and owned icon,
 * adds a point bonus icon, and starts SetModelObject, which loads the stand texture and 3D model
 * and then keeps the model's motion looping. PushBuyButton takes a lock through
 * m_singleControlProc(true) and builds a confirm text that depends on the currency. Every exit
 * after taking the lock releases it with m_singleControlProc(false). After the user confirms,
 * ConnectExchange sends the exchange, and ExchangeEndProc plays the acquisition direction for a
 * variation not yet owned, then shows the completion popup.
 */
using System;
using System.Collections;
using UnityEngine;

public class Shop_memorial_costume : MonoBehaviour
{
    private const float ROOT_BASE_RATIO = 320f;

    private const float MODEL_BASE_SCALE = 3.125f;

    /// <summary>
    /// Size passed to HomeModelItem.SetSize once the model exists.
    /// </summary>
    private const float MODEL_SCALE = 1000f;

    /// <summary>
    /// Z of the model; its X copies the stand texture's X and its Y is the stand's Y plus
    /// MODEL_FROM_STAND_RELATIVE_POS_Y, so a stand at y 40 puts the model at y 50.
    /// </summary>
    private const float MODEL_POS_Z = 100f;

    private const float MODEL_FROM_STAND_RELATIVE_POS_X = 0f;

    private const float MODEL_FROM_STAND_RELATIVE_POS_Y = 10f;

    public UILabel m_memberName;

    public UILabel m_variationName;

    public UILabel m_cost;

    public UITexture m_standTexture;

    public UISprite m_AttrSprite;

    public GameObject m_HaveIcon;

    public GameObject m_getDirection;

    public GameObject m_loadingRoot;

    private int m_categoryId;

    private int m_memberId;

    private int m_rarity;

    private MemorialVariationData m_variation;

    /// <summary>
    /// Called with true when the acquisition direction starts and with false when it ends.
    /// </summary>
    private Action<bool> m_didNewMember;

    private CharaGetDirection m_getDirectionAnim;

    /// <summary>
    /// Called with true before a purchase, where a false result aborts it; called with false once
    /// the attempt ends.
    /// </summary>
    private Func<bool, bool> m_singleControlProc;

    public GameObject m_pointIconPrefab;

    public GameObject m_pointIconPlace;

    public GameObject m_modelObject;

    public void Init(MemorialVariationData variationData, int categoryId, int memberId, int rarity, Action<bool> didNewMember, Func<bool, bool> singleControlProc)
    {
        m_categoryId = categoryId;
        m_memberId = memberId;
        m_variation = variationData;
        m_rarity = rarity;
        m_didNewMember = didNewMember;
        m_singleControlProc = singleControlProc;
        m_memberName.text = SystemGlobalText.Instance.GetText(4, memberId);
        m_variationName.text = SystemGlobalText.Instance.GetText(9, variationData.m_variationId);
        // The accessory name is appended in parentheses only when its text is non-empty, so
        // variation "A" with accessory "B" becomes "A(B)".
        if (SystemGlobalText.Instance.GetText(10, variationData.m_accessoryId).Length != 0)
        {
            UILabel variationName = m_variationName;
            variationName.text = variationName.text + "(" + SystemGlobalText.Instance.GetText(10, variationData.m_accessoryId) + ")";
        }
        m_cost.text = variationData.m_quantity.ToString();
        // An m_isGet of 1 marks a variation that is already owned.
        m_HaveIcon.SetActive(variationData.m_isGet == 1);
        base.StartCoroutine(SetModelObject());
        // The point bonus icon is added only when both the prefab and the place are assigned.
        if (m_pointIconPrefab != null && m_pointIconPlace != null)
        {
            GameObject gameObject = UnityEngine.Object.Instantiate(m_pointIconPrefab) as GameObject;
            gameObject.transform.parent = m_pointIconPlace.transform;
            gameObject.transform.localPosition = Vector3.zero;
            gameObject.transform.localScale = Vector3.one;
            gameObject.GetComponent<PointBonusIcon>().Init(Shop_NW_Manager.GetInst().GetPointBonusMemorial(), true);
        }
    }

    private IEnumerator SetModelObject()
    {
        base.gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo(m_standTexture, DataBase.GetCharacterStand(m_rarity), true);
        m_AttrSprite.color = DataBase.GetAttrColor3D2D(m_variation.m_attribute);
        // The stand texture and attribute sprite start hidden and are shown together once the
        // stand bundle reports loaded; this check runs every frame, both while waiting for the
        // model and afterwards.
        m_standTexture.gameObject.SetActive(false);
        m_AttrSprite.gameObject.SetActive(false);
        m_modelObject.GetComponent<HomeModelItem>().m_NotAnimSet = true;
        int[] motoinList = new int[] { 1 };
        // A motion list holding just 1 is set before the model exists; the loop then waits each
        // frame until modelObject is non-null.
        m_modelObject.GetComponent<ModelObjectManager>().SetAnimationList(motoinList);
        while (m_modelObject.GetComponent<ModelObjectManager>().m_modelInfo.modelObject == null)
        {
            yield return null;
            if (!m_standTexture.gameObject.activeSelf && AssetBundleCtrl.sInstance.IsLoadedResource(DataBase.GetCharacterStand(m_rarity)))
            {
                m_standTexture.gameObject.SetActive(true);
                m_AttrSprite.gameObject.SetActive(true);
            }
        }
        m_modelObject.GetComponent<ModelObjectManager>().SetModelNum(m_memberId, m_variation.m_variationId, m_variation.m_accessoryId, 1f);
        m_modelObject.GetComponent<HomeModelItem>().SetSize(MODEL_SCALE);
        Vector3 localPosition = m_standTexture.gameObject.transform.localPosition;
        float posX = localPosition.x;
        float posY = m_standTexture.gameObject.transform.localPosition.y + MODEL_FROM_STAND_RELATIVE_POS_Y;
        Vector3 modelPos = new Vector3(posX, posY, MODEL_POS_Z);
        m_modelObject.GetComponent<HomeModelItem>().SetModelPos(modelPos);
        // The HURAHURA motion is restarted whenever it stops playing; the loop never exits, so it
        // runs until the coroutine stops along with its object.
        ModelObjectManager.MODELANIMATIONTYPE m_modelMotionType = ModelObjectManager.MODELANIMATIONTYPE.e_HURAHURA;
        m_modelObject.GetComponent<ModelObjectManager>().SetAnimation(m_modelMotionType);
        while (true)
        {
            yield return null;
            if (!m_modelObject.GetComponent<ModelObjectManager>().m_modelIsPlaying)
            {
                m_modelObject.GetComponent<ModelObjectManager>().SetAnimation(m_modelMotionType);
            }
            if (!m_standTexture.gameObject.activeSelf && AssetBundleCtrl.sInstance.IsLoadedResource(DataBase.GetCharacterStand(m_rarity)))
            {
                m_standTexture.gameObject.SetActive(true);
                m_AttrSprite.gameObject.SetActive(true);
            }
        }
    }
    
    public void PushBuyButton()
    {
        // Taps are ignored while a popup is open or a request is in flight.
        if (PopUpManager.Instance.m_openPopUpNum > 0 || !Shop_NW_Manager.GetInst().IsAccessEnd())
        {
            return;
        }
        bool flag = m_singleControlProc(true);
        if (!flag)
        {
            return;
        }
        SoundManager.Instance.PlaySE(0);
        string txt = string.Empty;
        // Currency 60 with no secondary currency is checked against g_PayStoneNum and the text
        // shows the expected point gain; every other case is checked against g_stoneNum.
        if (m_variation.m_currencyId == 60 && m_variation.m_SecondaryCurrencyId == 0)
        {
            int assumptionPointMemorial = Shop_NW_Manager.GetInst().GetAssumptionPointMemorial(true, m_variation.m_quantity);
            txt = string.Format(SystemGlobalText.Instance.GetText(0, 676), m_variationName.text, assumptionPointMemorial, m_variation.m_quantity);
            txt += string.Format(SystemGlobalText.Instance.GetText(0, 669), GameStateManager.g_PayStoneNum);
            // With a quantity of 50 and 30 paid stones, the shortage line is appended, the popup
            // is shown, the lock is released and nothing is sent; with 80 stones the text shows 80
            // and a remainder of 30.
            if (GameStateManager.g_PayStoneNum < m_variation.m_quantity)
            {
                txt = txt + "\n" + SystemGlobalText.Instance.GetText(0, 277);
                PopUpManager.Instance.Create(0, -1, false);
                PopUpManager.Instance.ChangeLabel(txt);
                PopUpManager.Instance.ChangeButtonType(2);
                m_singleControlProc(false);
                return;
            }
            txt += string.Format(SystemGlobalText.Instance.GetText(0, 671), GameStateManager.g_PayStoneNum, GameStateManager.g_PayStoneNum - m_variation.m_quantity);
        }
        else
        {
            if (GameStateManager.g_stoneNum < m_variation.m_quantity)
            {
                string text = SystemGlobalText.Instance.GetText(0, 277);
                PopUpManager.Instance.Create(0, -1, false);
                PopUpManager.Instance.ChangeLabel(text);
                PopUpManager.Instance.ChangeButtonType(2);
                m_singleControlProc(false);
                return;
            }
            int assumptionPointGacha = GachaMenu_NW_Manager.GetInst().GetAssumptionPointGacha(false, m_variation.m_quantity);
            // For this path the confirm text holds only the variation name and the quantity.
            txt = string.Format(SystemGlobalText.Instance.GetText(0, 652), m_variationName.text, m_variation.m_quantity);
        }
        ShopSController.SharedInstance.CreatePopup(txt, eBUTTON_TYPE.SELECT, delegate (bool bTapYes)
        {
            if (!bTapYes)
            {
                m_singleControlProc(false);
                return;
            }
            base.StartCoroutine(ConnectExchange(delegate (bool bSuccess)
            {
                if (!bSuccess)
                {
                    m_singleControlProc(false);
                    return;
                }
                base.StartCoroutine(ExchangeEndProc());
            }));
        });
    }

    private IEnumerator ConnectExchange(Action<bool> didConnectEnd)
    {
        // Waits for any running access to end before sending, and one frame after sending before
        // polling, so IsAccessEnd reflects the new request.
        while (!Shop_NW_Manager.GetInst().IsAccessEnd())
        {
            yield return null;
        }
        Shop_NW_Manager.GetInst().RequestMemorialMemberExchange(m_categoryId, m_memberId, m_variation.m_variationId, m_variation.m_accessoryId);
        yield return null;
        while (!Shop_NW_Manager.GetInst().IsAccessEnd())
        {
            yield return null;
        }
        int memorialExchangeResult = Shop_NW_Manager.GetInst().GetMemorialExchangeResult();
        // Results 1 and 2 count as success; any other result shows an error, waits for the button,
        // reports false and goes to the home menu.
        if (memorialExchangeResult != 1 && memorialExchangeResult != 2)
        {
            string text = SystemGlobalText.Instance.GetText(0, 655);
            PopUpManager.Instance.Create(0, -1, false);
            PopUpManager.Instance.ChangeLabel(text);
            PopUpManager.Instance.ChangeButtonType(2);
            while (PopUpManager.Instance.m_returnData < 0)
            {
                yield return null;
            }
            didConnectEnd(false);
            ShopSController.SharedInstance.GoToNextScene("HomeMenu");
            yield break;
        }
        if (didConnectEnd != null)
        {
            didConnectEnd(true);
        }
        yield break;
    }

    private IEnumerator ExchangeEndProc()
    {
        // The direction plays only for a variation not yet owned, and only a result of 1 marks it
        // owned and shows the icon.
        if (m_variation.m_isGet == 0)
        {
            if (Shop_NW_Manager.GetInst().GetMemorialExchangeResult() == 1)
            {
                m_variation.m_isGet = 1;
                m_HaveIcon.SetActive(true);
            }
            // The exchange parameters from the manager get this variation's member, kind,
            // accessory, attribute and rarity before the direction starts.
            UnitParameter param = Shop_NW_Manager.GetInst().GetMemorialExchangeParam();
            param.id = m_memberId;
            param.kind = m_variation.m_variationId;
            param.accessory = m_variation.m_accessoryId;
            param.attr = m_variation.m_attribute;
            param.rarity = m_rarity;
            NewCharacterInfo newVoice = default(NewCharacterInfo);
            newVoice.m_newVoice = null;
            m_getDirectionAnim = ((UnityEngine.Object.Instantiate(m_getDirection) as GameObject).GetComponent<CharaGetDirection>());
            m_getDirectionAnim.StartDirection(param, newVoice);
            m_didNewMember(true);
            while (!m_getDirectionAnim.IsEnd())
            {
                yield return null;
            }
            m_didNewMember(false);
            UnityEngine.Object.Destroy(m_getDirectionAnim.gameObject);
        }
        string popupText = SystemGlobalText.Instance.GetText(0, 347);
        // A result of 2 adds one more line to the completion text.
        if (Shop_NW_Manager.GetInst().GetMemorialExchangeResult() == 2)
        {
            popupText = popupText + "\n" + SystemGlobalText.Instance.GetText(0, 653);
        }
        PopUpManager.Instance.Create(0, -1, false);
        PopUpManager.Instance.ChangeLabel(popupText);
        PopUpManager.Instance.ChangeButtonType(2);
        m_singleControlProc(false);
        yield break;
    }
}
