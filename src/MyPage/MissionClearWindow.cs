/*
 * Shows the reward popup for a cleared mission. One of three CreatePopup methods fills in the
 * title, text and image, plays the in-animation and sets the step to start-animation. Update moves
 * to the main step when that animation ends and waits there for a button. After the close button's
 * out-animation, Update deactivates the object and IsEnd turns true. For character rewards, three
 * flags run a separate model sequence in Update: load the model, keep it hidden until the
 * in-animation ends, then size it and place it beside the stand.
 */
using UnityEngine;
using System;

public class MissionClearWindow : MonoBehaviour
{
    public AnimationController m_animationController;
    public UILabel m_titleText;
    public UILabel m_mainText;
    public GameObject m_parentCharaObject;
    public GameObject m_itemObject;
    public GameObject m_characterTexture;
    public GameObject m_standTexture;
    public GameObject m_AttrSprite;
    public GameObject[] m_clearObj;

    public UISprite m_btnSprite;

    private E_ITEMTYPE m_type;

    public GameObject m_modelObject;
    /// <summary>
    /// Only the z of 100 matters at first; Update rebuilds x and y from the stand's position before
    /// the model is placed.
    /// </summary>
    private Vector3 m_modelPos = new Vector3(0f, 0f, 100f);
    /// <summary>
    /// These three flags form one sequence: CreatePopup sets the start flag, and Update passes
    /// control to the show flag and then to the load flag, one stage per frame at most.
    /// </summary>
    private bool m_modelLoadStartFlag = false;
    private bool m_modelLoadFlag = false;
    private bool m_modelShowFlag = false;
    /// <summary>
    /// Copied from ItemId1, ItemId2 and ItemId3 in CreatePopup and read by Update on the next
    /// frame.
    /// </summary>
    private int m_modelMemberId = 0;
    private int m_modelVariationId = 0;
    private int m_modelAccessoryId = 0;

    private const float ROOT_BASE_RATIO = 320.0f;
    private const float MODEL_BASE_SCALE = 1.5f;
    /// <summary>
    /// Size applied once the model is shown; while it loads, SetModelNum gets LOADING_SCALE
    /// instead.
    /// </summary>
    private const float MODEL_SCALE = 480.0f;
    private const float MODEL_POS_Z = 100.0f;
    private const float MODEL_FROM_STAND_RELATIVE_POS_X = 0f;
    /// <summary>
    /// The model sits 15 units below the stand; a stand at local (40, 100) puts the model at (40,
    /// 85, 100).
    /// </summary>
    private const float MODEL_FROM_STAND_RELATIVE_POS_Y = -15f;
    private const float LOADING_SCALE = 0.5f;
    /// <summary>
    /// A huge x moves the model far off-screen without unloading it.
    /// </summary>
    private static readonly Vector3 MODEL_HIDE_POS = new Vector3(10000000f, 0f, 100f);

    enum STEP
    {
        eNONE,
        eSTARTANIMATION,
        eMAIN,
        eENDANIMATION,
        eEND
    }

    private STEP m_step = STEP.eNONE;

    void Update()
    {
        // The if/else-if chain runs at most one model stage per frame. The model is requested and
        // moved off-screen in the same frame, so it is not seen at its loading position.
        if (m_modelLoadStartFlag)
        {
            m_modelLoadStartFlag = false;

            this.m_modelObject.GetComponent<ModelObjectManager>().SetModelNum(this.m_modelMemberId, this.m_modelVariationId, this.m_modelAccessoryId, LOADING_SCALE);
            HideMemberModel();
            this.m_modelShowFlag = true;
        }
        else if (this.m_modelShowFlag)
        {
            // Keeps the model hidden until the window's in-animation has finished.
            if (this.m_animationController.IsAnimationEnd())
            {
                this.m_modelShowFlag = false;

                this.m_modelObject.GetComponent<HomeModelItem>().SetSize(MODEL_SCALE);
                this.m_modelPos = new Vector3(this.m_parentCharaObject.transform.localPosition.x + MODEL_FROM_STAND_RELATIVE_POS_X, this.m_parentCharaObject.transform.localPosition.y + MODEL_FROM_STAND_RELATIVE_POS_Y, MODEL_POS_Z);
                this.m_modelObject.GetComponent<HomeModelItem>().SetModelPos(this.m_modelPos);

                // From here Update only polls IsModelLoading and clears this flag when loading is
                // done.
                this.m_modelLoadFlag = true;
            }
        }
        else if (this.m_modelLoadFlag)
        {
            if (!this.m_modelObject.GetComponent<ModelObjectManager>().IsModelLoading())
            {
                this.m_modelLoadFlag = false;
            }
        }

        // The step switch runs every frame whatever model stage is active.
        switch (m_step)
        {
            case STEP.eSTARTANIMATION:
                if (m_animationController.IsAnimationEnd())
                {
                    m_step = STEP.eMAIN;
                }
                break;
            // eMAIN waits for MailButton or CloseButton, which only act in this step.
            case STEP.eMAIN:
                break;
            case STEP.eENDANIMATION:
                if (m_animationController.IsAnimationEnd())
                {
                    m_step = STEP.eEND;
                    // Deactivating stops Update; callers then see IsEnd return true.
                    gameObject.SetActive(false);
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// General popup. The clear objects show only for mission-type items. ItemType 2 takes the
    /// character branch, and every other type shows a flat image.
    /// </summary>
    public void CreatePopup(ThemeItemData itemData)
    {
        gameObject.SetActive(true);
        m_animationController.PlayInAnimation();
        m_step = STEP.eSTARTANIMATION;
        m_titleText.text = itemData.title;
        m_mainText.text = itemData.text;
        foreach (GameObject obj in m_clearObj)
        {
            obj.SetActive(itemData.type == E_ITEMTYPE.e_MISSON);
        }
        m_type = itemData.type;

        string texturePath = string.Empty;
        ITEM_DATA presentData = itemData.presentData;
        if (presentData.ItemType != 2)
        {
            if(m_parentCharaObject != null)
            {
                m_parentCharaObject.SetActive(false);
            }
            if(m_itemObject != null)
            {
                m_itemObject.SetActive(true);
            }

            // Image priority: ImageFlag 1 uses the special ticket icon, then an explicit
            // ItemImagePath, otherwise the event reward icon looked up by ItemId1.
            if(presentData.ImageFlag == 1)
            {
                texturePath = DataBase.GetSpecialTicketIcon(presentData.ItemId1);
            }
            else if(!String.IsNullOrEmpty(presentData.ItemImagePath))
            {
                texturePath = presentData.ItemImagePath;
            }
            else
            {
                texturePath = DataBase.GetEventRewardIcon((EConsumeType)presentData.ItemId1);
            }

            // Each call adds a new AttachAssetBundleTexture component, which loads the path into
            // the item's UITexture.
            this.gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo(m_itemObject.GetComponent<UITexture>(), texturePath, true);
        } 
        else
        {
            // Character reward: the stand and attribute sprite are shown and the 3D model is
            // queued for loading.
            m_parentCharaObject.SetActive(true);
            if (m_itemObject != null)
            {
                m_itemObject.SetActive(false);
            }
            if (m_parentCharaObject != null)
            {
                m_parentCharaObject.SetActive(true);
            }
            if (m_characterTexture != null)
            {
                m_characterTexture.SetActive(true);
            }
            if (m_standTexture != null)
            {
                m_standTexture.SetActive(true); 
            }
            if(m_AttrSprite != null)
            {
                m_AttrSprite.SetActive(true);
            }

            if(m_standTexture != null)
            {
                // The stand texture depends on the reward's rarity, and the attribute sprite is
                // tinted by its attr value.
                this.gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo(m_standTexture.GetComponent<UITexture>(), DataBase.GetCharacterStand(presentData.Param.rarity), true);
            }
            if(m_AttrSprite != null)
            {
                this.m_AttrSprite.GetComponent<UISprite>().color = DataBase.GetAttrColor3D2D(presentData.Param.attr);
            }
            // The character texture is switched on above and then off here, so it ends up hidden.
            if (m_characterTexture != null)
            {
                m_characterTexture.SetActive(false);
            }

            this.m_modelMemberId = presentData.ItemId1;
            this.m_modelVariationId = presentData.ItemId2;
            this.m_modelAccessoryId = presentData.ItemId3;
            // Clearing the other two flags restarts the model sequence from its first stage even
            // if an earlier popup left it partway through.
            this.m_modelLoadStartFlag = true;
            this.m_modelLoadFlag = false;
            this.m_modelShowFlag = false;

        }
    }

    /// <summary>
    /// Background reward: the clear objects are hidden, the button gets the check sprite, and the
    /// image is the home background icon for get_id unless presentData carries its own path.
    /// </summary>
    public void CreatePopupBackground(ThemeItemData itemData)
    {
        gameObject.SetActive(true);
        m_animationController.PlayInAnimation();
        m_step = STEP.eSTARTANIMATION;
        m_titleText.text = itemData.title;
        m_mainText.text = itemData.text;
        foreach (GameObject obj in m_clearObj)
        {
            obj.SetActive(false);
        }
        m_type = itemData.type;
        m_btnSprite.spriteName = "mail_pop_check";

        if (m_parentCharaObject != null)
        {
            m_parentCharaObject.SetActive(false);
        }
        if (m_itemObject != null)
        {
            m_itemObject.SetActive(true);
        }

        string texturePath = DataBase.GetHomeBGIcon(itemData.get_id);
        if (!String.IsNullOrEmpty(itemData.presentData.ItemImagePath))
        {
            texturePath = itemData.presentData.ItemImagePath;
        }
        this.gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo(m_itemObject.GetComponent<UITexture>(), texturePath, true);

    }

    /// <summary>
    /// True only after Update has seen the out-animation finish.
    /// </summary>
    public bool IsEnd()
    {
        return m_step == STEP.eEND;
    }

    /// <summary>
    /// Ignored outside eMAIN, so presses during either animation do nothing. Resets the gacha page
    /// number and then loads a scene chosen by the stored item type.
    /// </summary>
    void MailButton()
    {
        if (m_step == STEP.eMAIN)
        {
            GameStateManager.g_gachaPagenum = 0;
            switch (m_type)
            {
                case E_ITEMTYPE.e_PHOTO:
                    Application.LoadLevel("zukan");
                    break;
                case E_ITEMTYPE.e_BACKGROUND:
                    Application.LoadLevel("change_phototab");
                    GameStateManager.g_changePhotoPageType = ChangePhotoTabManager.ePageType.eBG;
                    break;
                default:
                    Application.LoadLevel("MailBox");
                    break;
            }
        }
    }

    /// <summary>
    /// Hides the model at once so it does not stay on screen during the out-animation.
    /// </summary>
    void CloseButton()
    {
        if (m_step == STEP.eMAIN)
        {
            m_animationController.PlayOutAnimation();
            m_step = STEP.eENDANIMATION;
            HideMemberModel();
        }
    }

    /// <summary>
    /// メンバーのモデル情報を非表示にする
    /// </summary>
    public void HideMemberModel()
    {
        // Moves the model off-screen and restores its base scale without unloading it.
        this.m_modelObject.GetComponent<HomeModelItem>().SetModelPos(MODEL_HIDE_POS);
        this.m_modelObject.GetComponent<HomeModelItem>().SetModelSize(MODEL_BASE_SCALE);
    }

    /// <summary>
    /// Photo reward: same as the background variant, but the default image is the member group face
    /// picked by sub_id and get_id.
    /// </summary>
    public void CreatePopupPHOTO(ThemeItemData itemData)
    {
        gameObject.SetActive(true);
        m_animationController.PlayInAnimation();
        m_step = STEP.eSTARTANIMATION;
        m_titleText.text = itemData.title;
        m_mainText.text = itemData.text;
        foreach (GameObject obj in m_clearObj)
        {
            obj.SetActive(false);
        }
        m_type = itemData.type;
        m_btnSprite.spriteName = "mail_pop_check";

        if (m_parentCharaObject != null)
        {
            m_parentCharaObject.SetActive(false);
        }
        if (m_itemObject != null)
        {
            m_itemObject.SetActive(true);
        }

        string texturePath = DataBase.GetMemberGroupFace(itemData.sub_id, itemData.get_id);
        if (!String.IsNullOrEmpty(itemData.presentData.ItemImagePath))
        {
            texturePath = itemData.presentData.ItemImagePath;
        }
        this.gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo(m_itemObject.GetComponent<UITexture>(), texturePath, true);
    }
}
