/*
 * Builds the shop top screen from the server's menu list. Init hides the content and starts a
 * coroutine that requests the list and polls until the access ends. On an error it shows a confirm
 * popup whose tap reports failure and leaves. Otherwise it reports success, snapshots the menu
 * into ShopItemData, fills the grid with one button per entry, plays the fade-in and starts a
 * looping 3D character. Both notes handlers share one lazily created web view.
 */
using UnityEngine;
using System.Collections;

public class Screen_Shop_Top : ScreenBase
{
    public UILabel LabelPR;
    public UIGrid Grid;
    public Animation FadeInAnim;
    public GameObject ShopTopObj;//ローディングでも使用

    GameObject m_rootObject3D = null;
    GameObject m_webViewObject = null;

    ShopItemData m_shopData;

    System.Action m_didTapBack;

    public Screen_Shop_Top()
    {

    }

    /// <summary>
    /// The web view and 3D root are separate objects this screen creates, so each is destroyed here
    /// before the base cleanup.
    /// </summary>
    public override void Dispose()
    {
        if (m_webViewObject != null)
        {
            GameObject.Destroy(m_webViewObject);
        }

        if (m_rootObject3D != null)
        {
            GameObject.Destroy(m_rootObject3D);
        }
        base.Dispose();
    }

	public void Init( System.Action<bool> didConnectEnd )
	{
        ShopTopObj.SetActive(false);

        StartCoroutine(InitInternal(didConnectEnd));
    }

    IEnumerator InitInternal(System.Action<bool> didConnectEnd)
    {
        //リクエスト
        Shop_NW_Manager.GetInst().RequestShopMenuList();

        //待機
        while (true)
        {
            if (Shop_NW_Manager.GetInst().IsAccessEnd())
            {
                break;
            }

            yield return null;
        }

        stShopMenuInfo info = Shop_NW_Manager.GetInst().GetShopMenuInfo();
        if (info.m_bError)
        {
            //結果表示
            ShopSController.SharedInstance.CreatePopup(info.m_errorMsg, eBUTTON_TYPE.CONFIRM, (bool bTapYes) =>
            {
                //接続失敗
                if (didConnectEnd != null)
                {
                    didConnectEnd.Invoke(false);
                }

                //画面戻る
                if (!string.IsNullOrEmpty(info.m_resumeSceneName))
                {
                    //シーン指定があったら帰る
                    GameStateManager.LoadLevel(info.m_resumeSceneName, false);
                }
                else
                {
                    //戻り先不明なら閉じる
                    ShopSController.SharedInstance.CloseShop();
                }
            });
            // Stops here on error, so no ShopItemData is built and DispStart never runs.
            yield break;
        }

        if (didConnectEnd != null)
        {
            didConnectEnd(true);
        }

        //ショップ要素の取得
        m_shopData = new ShopItemData();

        DispStart();
    }

    void DispStart()
    {
        for (int i = 0; i < m_shopData.MenuLength; i++)
        {
            // Each button gets the shared data and its own index, e.g. three menu entries give
            // indices 0, 1 and 2.
            GameObject t_goTemp = ObjectGenerator.SharedInstance.InstantiatePrefab(Grid.gameObject, "shopver2_btn_top");

            ShopMenuItem t_item = t_goTemp.GetComponent<ShopMenuItem>();
            t_item.SetShopData(m_shopData, i);
        }

        Grid.repositionNow = true;

        ShopTopObj.SetActive(true);

        FadeInAnim.Play();

        StartCoroutine(Creat3DModel());

        LabelPR.text = m_shopData.Notes;
    }

    IEnumerator Creat3DModel()
    {
        if( m_rootObject3D != null )yield break;
        
        //ベース
        m_rootObject3D = ObjectGenerator.SharedInstance.InstantiatePrefab(null, "UI Root (2D)");

        ModelObjectManager t_MOManager = m_rootObject3D.GetComponentInChildren<ModelObjectManager>();

        Camera t_goRenderCamera = m_rootObject3D.GetComponentInChildren<Camera>();
        t_goRenderCamera.depth = 10;//背景のカメラより近く

        // Waits each frame until the manager has loaded its model, since SetModelNum and the
        // animation calls need it.
        while (t_MOManager.m_modelInfo.modelObject == null)
            yield return null;

        //モデル
        t_MOManager.SetModelNum(GameStateManager.g_3DMember, GameStateManager.g_3DVariation, GameStateManager.g_3DAccessory, 1.0f);
        t_MOManager.gameObject.GetComponent<HomeModelItem>().EnableUpdate(true);
        t_MOManager.gameObject.GetComponent<HomeModelItem>().SetModelPos(new Vector3(-400.0f, -300.0f, 0.0f));

        //モーション変更
        ModelObjectManager.MODELANIMATIONTYPE m_modelMotionType = ModelObjectManager.MODELANIMATIONTYPE.e_HURAHURA;
        t_MOManager.SetAnimation(m_modelMotionType);

        //アニメ再生が終了したらモーション繰り返す
        while (true)
        {
            yield return null;

            if (!t_MOManager.m_modelIsPlaying)
            {
                t_MOManager.SetAnimation(m_modelMotionType);
            }
        }
    }
    
    //取引条件
    void DidTapTransactionNotes1()
    {
        // Created once and reused by both notes handlers; each tap only swaps the URL and
        // reactivates it.
        if (m_webViewObject == null)
        {
            m_webViewObject = ObjectGenerator.SharedInstance.InstantiatePrefab(null, "UI Root (2D)_event");
        }

        m_webViewObject.GetComponent<Webview>().m_Url = DataBase.GetUrl(eTEXT_INFO.eSHOP_URL_1);

        m_webViewObject.SetActive(true);
    }

    //ゲーム内通貨について
    void DidTapTransactionNotes2()
    {
        if (m_webViewObject == null)
        {
            m_webViewObject = ObjectGenerator.SharedInstance.InstantiatePrefab(null, "UI Root (2D)_event");
        }

        m_webViewObject.GetComponent<Webview>().m_Url = DataBase.GetUrl(eTEXT_INFO.eSHOP_URL_2);

        m_webViewObject.SetActive(true);
    }

    void Awake()
    {
        // Stopped on wake so the fade-in plays only when DispStart calls Play after the data
        // arrives.
        FadeInAnim.Stop();
    }
}
