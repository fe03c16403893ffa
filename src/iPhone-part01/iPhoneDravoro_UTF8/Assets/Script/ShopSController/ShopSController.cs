/*
 * Drives the shop scene as a static state machine over two screen slots. m_currentScreen holds the
 * main screen (top, customize or a memorial page), m_otoishiShop holds the voice-stone or
 * confirmation overlay, and m_currentMode names whichever was opened last. Each GoTo method
 * disposes the screen already in its slot, instantiates a prefab and calls the screen's Init with
 * a wrapper that disposes the new screen on failure before forwarding the result. It then records
 * the slot and mode. CloseShop reads that mode to step back, reopen the boot screen or leave for
 * HomeMenu.
 */
using UnityEngine;
using System.Collections;

public class ShopSController : ScreenControllerBase
{
    /// <summary>
    /// Screen kinds stored in m_currentMode; CloseShop compares against eTop and the two memorial
    /// values.
    /// </summary>
    enum eShopScreens
    {
        eNone,
        eTop,
        eCustomize,
        eOtoishiShop,
        eConfirm,
        eMemorialMemberSelect,
        eMemorialVariationSelect,
    }
    
    /// <summary>
    /// Set in Awake by the first instance only; later instances leave it pointing at the first.
    /// </summary>
    public static ShopSController SharedInstance
    { get; private set; }

    /// <summary>
    /// Static, so the slots and mode are shared by every instance; Dispose nulls both slots.
    /// </summary>
    static ScreenBase m_otoishiShop;
    static ScreenBase m_currentScreen;
    GameObject m_goViewHUD;

    static eShopScreens m_currentMode;
    System.Action<bool> m_didStartConnect;

	/// <summary>
	/// Destroys the HUD and disposes both screen slots, nulling them so a later GoTo call does not
	/// dispose them again.
	/// </summary>
	public override void Dispose(){
        if (m_goViewHUD != null)
        {
            GameObject.Destroy(m_goViewHUD);
        }
        if (m_currentScreen != null)
        {
            m_currentScreen.Dispose();
            m_currentScreen = null;
        }
        if (m_otoishiShop != null)
        {
            m_otoishiShop.Dispose();
            m_otoishiShop = null;
        }

        base.Dispose();
	}

    public override void Init(System.Action<bool> didConnectEnd)
    {
        // The HUD is created before the base Init receives the connect callback.
        m_goViewHUD = ObjectGenerator.SharedInstance.InstantiatePrefab(null, "View_Shop_HUD");
        base.Init(didConnectEnd);
    }

	public override void CreateBootScreen()
	{
        // g_newShopType picks the first screen. The customize and memorial cases reset it to
        // eNormal before opening, so the next call here, such as from CloseShop, opens the top
        // screen. E.g. eCustomize opens the customize shop at g_newShopCategoryId, and closing it
        // then lands on the shop top.
        switch (GameStateManager.g_newShopType)
        {
            case (int)GameStateManager.eShopType.eCustomize:
                {
                    GameStateManager.g_newShopType = (int)GameStateManager.eShopType.eNormal;

                    //初期ロードパネルの作成
                    System.Action<bool> t_connectEnd = delegate(bool bSuccess)
                    {
                        if (!bSuccess)
                        {//エラー終了
                            return;
                        }
                    };

                    GoToCustomizeShop(t_connectEnd, GameStateManager.g_newShopCategoryId);
                    break;
                }
            case (int)GameStateManager.eShopType.eMemorial:
                {
                    GameStateManager.g_newShopType = (int)GameStateManager.eShopType.eNormal;

                    //初期ロードパネルの作成
                    System.Action<bool> t_connectEnd = delegate(bool bSuccess)
                    {
                        if (!bSuccess)
                        {//エラー終了
                            return;
                        }
                    };

                    GoToMemorialShopMemberSelect(t_connectEnd, GameStateManager.g_newShopCategoryId);
                    break;
                }
            // Any unrecognised type value also opens the shop top.
            case (int)GameStateManager.eShopType.eNormal:
            default:
                {
                    //初期ロードパネルの作成
                    System.Action<bool> t_connectEnd = delegate(bool bSuccess)
                    {
                        if (!bSuccess)
                        {//エラー終了
                            return;
                        }
                    };

                    GoToShopTop(t_connectEnd);
                    break;
                }
        }
        
    }

    public void CloseShop()
    {
        if (m_currentScreen != null)
        {
            // In the memorial pages the back tap goes to the screen itself as a DidTapBack
            // message, so that screen decides where to go.
            if(m_currentMode == eShopScreens.eMemorialMemberSelect
                || m_currentMode == eShopScreens.eMemorialVariationSelect)
            {
                //戻るタップで記念ショップTopへ遷移
                SoundManager.Instance.PlaySE(eSE.SE_SYS_CANCEL);

                m_currentScreen.SendMessage("DidTapBack");
                return;
            }
        }

        // Any other non-top mode with a main screen present rebuilds the boot screen. With no main
        // screen, or on the top screen, the shop is disposed and HomeMenu is loaded.
        if (m_currentScreen != null && m_currentMode != eShopScreens.eTop)
        {
            //タップで記念ショップTopへ遷移
            CreateBootScreen();
            return;
        }

        Dispose();

        Application.LoadLevel("HomeMenu");
    }

    public void GoToNextScene(string nextScene)
    {
        //このスクリプトを破棄して次のシーンへ
        Dispose();

        GameStateManager.LoadLevel(nextScene, false);
    }

    public void CreatePopup(string text, eBUTTON_TYPE type, System.Action<bool> didTap = null)
    {
        StartCoroutine(CreatePopupProc(text, type, didTap));
    }

    /// <summary>
    /// Runs across frames, because m_returnData stays negative until the popup is answered. A
    /// CONFIRM popup always reports true. A SELECT popup reports false for 0 and true for any other
    /// non-negative value, e.g. 1 gives true. Other button types call nothing.
    /// </summary>
    IEnumerator CreatePopupProc(string text, eBUTTON_TYPE type, System.Action<bool> didTap)
    {
        PopUpManager.Instance.Create(0, -1, false);
        PopUpManager.Instance.ChangeButtonType(type);
        PopUpManager.Instance.ChangeLabel(text);

        while (PopUpManager.Instance.m_returnData < 0)
        {
            yield return null;
        }

        switch (type)
        {
            case eBUTTON_TYPE.CONFIRM:
                {
                    if (didTap != null)
                    {
                        didTap(true);
                    }
                    break;
                }
            case eBUTTON_TYPE.SELECT:
                {
                    if (PopUpManager.Instance.m_returnData == 0)
                    {//いいえ
                        if (didTap != null)
                        {
                            didTap(false);
                        }
                        yield break;
                    }
                    //はい
                    if (didTap != null)
                    {
                        didTap(true);
                    }
                    break;
                }
        }
        
    }

    //--------------------------
    //通常ショップTOP表示
    //--------------------------
    public static void GoToShopTop( System.Action<bool> didConnectEnd )
    {

        // Replaces only the main screen; the voice-stone overlay slot is left as is.
        if (m_currentScreen != null)
        {
            m_currentScreen.Dispose();
            m_currentScreen = null;
        }

		GameObject t_goTemp = ObjectGenerator.SharedInstance.InstantiatePrefab( null, "Screen_Shop_Top" );
		Screen_Shop_Top t_controller = t_goTemp.GetComponent<Screen_Shop_Top>();
        // Runs when the top screen's load ends: on failure it disposes that screen, then forwards
        // the result to the caller if one was given.
        t_controller.Init(
            delegate( bool bSuccess )
            {
                if (!bSuccess)
                {//エラー終了
                    t_controller.Dispose();
                }

                if (didConnectEnd != null)
                {
                    didConnectEnd.Invoke(bSuccess);
                }
            }
        );

		m_currentScreen = t_controller;
        m_currentMode = eShopScreens.eTop;
    }

    //--------------------------
    //カスタマイズショップ表示
    //--------------------------
    public static void GoToCustomizeShop( System.Action<bool> didConnectEnd, int categoryId )
    {
        if (m_currentScreen != null)
        {
            m_currentScreen.Dispose();
            m_currentScreen = null;
        }

        GameObject t_goTemp = ObjectGenerator.SharedInstance.InstantiatePrefab(null, "Screen_Shop_Customize");
        Screen_Shop_Customize t_controller = t_goTemp.GetComponent<Screen_Shop_Customize>();
        t_controller.Init(
            delegate( bool bSuccess )
            {
                if (!bSuccess)
                {//エラー終了
                    t_controller.Dispose();
                }

                if (didConnectEnd != null)
                {
                    didConnectEnd.Invoke(bSuccess);
                }
            },
            categoryId
        );

        m_currentScreen = t_controller;
        m_currentMode = eShopScreens.eCustomize;
    }

    //--------------------------
    //声石ショップ表示
    //--------------------------
    public static void GoToOtoishiShop(System.Action<bool> didConnectEnd)
    {
        // Uses only the overlay slot, so the main screen stays underneath.
        if (m_otoishiShop != null)
        {
            m_otoishiShop.Dispose();
            m_otoishiShop = null;
        }

        GameObject t_goTemp = ObjectGenerator.SharedInstance.InstantiatePrefab(null, "Screen_Shop_Otoishi");
        Screen_Shop_Otoishi t_controller = t_goTemp.GetComponent<Screen_Shop_Otoishi>();
        t_controller.Init(
            delegate (bool bSuccess)
            {
                if (!bSuccess)
                {//エラー終了
                    t_controller.Dispose();
                }

                if (didConnectEnd != null)
                {
                    didConnectEnd.Invoke(bSuccess);
                }
            },
            delegate()
            {//声石画面の終了時処理
                m_otoishiShop.Dispose();
                m_otoishiShop = null;

                m_currentMode = eShopScreens.eTop;
            }
        );

        m_otoishiShop = t_controller;
        m_currentMode = eShopScreens.eOtoishiShop;
    }

    //--------------------------
    //声石決済画面表示
    //--------------------------
    public static void GoToOtoishiConfirm(System.Action<bool> didConnectEnd)
    {
        // Shares the overlay slot with the voice-stone shop, so opening the confirmation disposes
        // that popup.
        if (m_otoishiShop != null)
        {
            m_otoishiShop.Dispose();
            m_otoishiShop = null;
        }

        GameObject t_goTemp = ObjectGenerator.SharedInstance.InstantiatePrefab(null, "UI Root (2D)_shop_confirmation_pop");
        Screen_Shop_Confirm t_controller = t_goTemp.GetComponent<Screen_Shop_Confirm>();
        t_controller.Init(
            delegate (bool bSuccess)
            {
                if (!bSuccess)
                {//エラー終了
                    t_controller.Dispose();
                }

                if (didConnectEnd != null)
                {
                    didConnectEnd.Invoke(bSuccess);
                }
            },
            delegate ()
            {
                m_otoishiShop.Dispose();
                m_otoishiShop = null;

                m_currentMode = eShopScreens.eTop;
            }
        );

        m_otoishiShop = t_controller;
        m_currentMode = eShopScreens.eConfirm;
    }

    //--------------------------
    //記念ショップキャラ一覧
    //--------------------------
    public static void GoToMemorialShopMemberSelect(System.Action<bool> didConnectEnd, int categoryId)
    {
        // The title text is looked up from the menu text table by its id.
        GameStateManager.SetPageTitle(SystemGlobalText.Instance.GetText(eTEXT_ID.eMENU, 651));//タイトル変更

        // The outgoing screen's scale is carried over. A zero vector, the default when no screen
        // was open, keeps the prefab's own scale.
        Vector3 t_shopScale = new Vector3();
        if (m_currentScreen != null)
        {
            t_shopScale = m_currentScreen.transform.localScale;
            m_currentScreen.Dispose();
            m_currentScreen = null;
        }

        GameObject t_goTemp = ObjectGenerator.SharedInstance.InstantiatePrefab(null, "Screen_Shop_memorial_select");
        if (t_shopScale != Vector3.zero)
            t_goTemp.transform.localScale = t_shopScale;

        Screen_Shop_memorial_select t_controller = t_goTemp.GetComponent<Screen_Shop_memorial_select>();
        t_controller.Init(
            delegate (bool bSuccess)
            {
                if (!bSuccess)
                {//エラー終了
                    t_controller.Dispose();
                }

                if (didConnectEnd != null)
                {
                    didConnectEnd.Invoke(bSuccess);
                }
            },
            categoryId
        );

        m_currentScreen = t_controller;
        m_currentMode = eShopScreens.eMemorialMemberSelect;
    }

    //--------------------------
    //記念ショップ差分
    //--------------------------
    public static void GoToMemorialShopVariationSelect(System.Action<bool> didConnectEnd, int categoryId, int memberId, int[] rarityList)
    {
        // Same title change and scale carry-over as the member list.
        GameStateManager.SetPageTitle(SystemGlobalText.Instance.GetText(eTEXT_ID.eMENU, 651));//タイトル変更

        Vector3 t_shopScale = new Vector3();
        if (m_currentScreen != null)
        {
            t_shopScale = m_currentScreen.transform.localScale;
            m_currentScreen.Dispose();
            m_currentScreen = null;
        }

        GameObject t_goTemp = ObjectGenerator.SharedInstance.InstantiatePrefab(null, "Screen_Shop_memorial_costume");
        if (t_shopScale != Vector3.zero)
            t_goTemp.transform.localScale = t_shopScale;

        Screen_Shop_memorial_costume t_controller = t_goTemp.GetComponent<Screen_Shop_memorial_costume>();
        t_controller.Init(
            delegate (bool bSuccess)
            {
                if (!bSuccess)
                {//エラー終了
                    t_controller.Dispose();
                }

                if (didConnectEnd != null)
                {
                    didConnectEnd.Invoke(bSuccess);
                }
            },
            categoryId,
            memberId,
            rarityList
        );

        m_currentScreen = t_controller;
        m_currentMode = eShopScreens.eMemorialVariationSelect;
    }

    void Awake()
    {
        if (SharedInstance == null)
        {
            SharedInstance = this;
        }
    }
}
