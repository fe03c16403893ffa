/*
 * Builds and runs the variation picking panel for one member. CreateVariationItem takes one group
 * per rarity, sizes a row of empty slots for each group from its selectable count, creates the
 * rarity filter tabs and counter labels on the first build only, and creates a list item for each
 * variation. Items report taps and long taps back through SendMessage. A tap fills or frees a slot
 * in m_selectVariation, and a long tap opens a preview with a model driven by the ModelCreate
 * coroutine. VariationControl applies the rarity filter and the 20-item paging, while
 * CheakVariation and GetSelectvariation let the manager check and read the filled slots.
 */
using System.Collections.Generic;
using System;
using System.Collections;
using UnityEngine;
public class BoxSelnezaVariationSelect : MonoBehaviour
{
    /// <summary>
    /// Index into m_raritySet of the rarity being shown, or -1 to show every rarity.
    /// </summary>
    private int m_showRarity = -1;
    //バリエーション生成プレハブ
    public GameObject m_variationPref;
    //バリエーションパネル
    public GameObject m_variationPanel;
    //配置につかうグリッド
    public UIGrid m_variationGrid;
    //メンバーID
    private int m_memberId;
    //バリエーションアイテムリスト
    private List<GameObject> m_variationItems;
    //選択成果バリエーションリスト
    private GameObject[][] m_selectVariation;
    //生成したかどうか
    private bool isCreate;

    [Header("//=========== 絞り込みプレハブ ===========")]
    //レアリティプレハブ
    public GameObject m_raritySortPrefab;
    //レアリティ設置場所
    public GameObject m_raritySortParent;
    //並び替えチェック
    public GameObject[] m_raritySortSelect;
    //全部選択時の選択UI
    public GameObject m_raritySortAllSelect;
    //メンバー選択人数プレハブ
    public GameObject m_rarityNumPrefab;
    //メンバー選択人数設置場所
    public GameObject m_rarityNumParent;
    //メンバー選択数ラベル
    public UILabel[] m_rarityNumLabel;
    //　レアリティー配列
    private int[] m_raritySet;

    [Header("//=========== 確認ウィンドウ ===========")]
    public GameObject m_previewObj;
    public UILabel m_previewName;
    public AnimationController m_previewAnim;
    private BoxSelnezaVariation_ListItem m_previewItem;

    [Header("//=========== ページ送り ===========")]
    private int m_page;
    private int m_maxPage;
    //ページ追加のラベル
    public UILabel m_pageLabel;
    //ページ追加のオブジェクト
    public GameObject m_pageObj;
    //ページ送りボタン
    public GameObject m_nextPageBtn;
    public GameObject m_BackPageBtn;

    [Header("//=========== モデルポジション ===========")]
    public GameObject m_modelObject;
    private const float MODEL_POS_Z = 100;
    /// <summary>
    /// Far off screen on x, used to hide the model without destroying it.
    /// </summary>
    private static readonly Vector3 MODEL_HIDE_POS = new Vector3(10000000, 0, MODEL_POS_Z);
    private const float ROOT_BASE_RATIO = 320f;
    private const float MODEL_BASE_SCALE = 3.125f;
    private const float MODEL_SCALE_RATIO = 0.9f;
    private const float MODEL_SCALE = 900f;
    private const float MODEL_FROM_WINDOW_RELATIVE_POS_X = 0f;
    /// <summary>
    /// Vertical offset below the preview window at which the model is placed.
    /// </summary>
    private const float MODEL_FROM_WINDOW_RELATIVE_POS_Y = -120f;

    //バリエーションの生成
    public void CreateVariationItem(BoxSelnezaVariationInfo[] info , int member)
    {
        //選択情報初期化
        m_selectVariation = new GameObject[info.Length][];

        //既に生成されていればデストロイ
        if (m_variationItems != null)
        {
            // 全アイテムを破棄
            foreach (BoxSelnezaVariation_ListItem item in m_variationGrid.GetComponentsInChildren<BoxSelnezaVariation_ListItem>(true))
            {
                // Inactive children are included, so items hidden by paging are destroyed too.
                Destroy(item.gameObject);
            }
            m_variationItems = null;
        }

        //全バージョンの顔Asset削除
        AssetBundleCtrl.sInstance.UnloadCharaFace();

        //リストの初期化
        m_variationItems = new List<GameObject>();
        // Rebuilt on every call, while the label and tab arrays below are sized only on the first
        // call.
        m_raritySet = new int[info.Length];        
        if(!isCreate)
        {
            m_rarityNumLabel = new UILabel[info.Length];
            m_raritySortSelect = new GameObject[info.Length];
        }

        m_memberId = member;
        for (int i = 0; i < info.Length; i++)
        {
            // Every slot starts null; for example, a group with selectableCount 3 gets three empty
            // slots.
            m_selectVariation[i] = new GameObject[info[i].selectableCount];
            m_raritySet[i] = info[i].rarity;
        }
        
        // 新規データ反映
        for (int r = 0; r < info.Length; r++)
        {
            // On later calls this block is skipped, so the existing tabs and labels keep the
            // rarity text from the first build.
            if (!isCreate)
            {
                //人数プレハブの生成
                GameObject rarityNumber = GameObject.Instantiate(m_rarityNumPrefab) as GameObject;
                rarityNumber.transform.parent = m_rarityNumParent.transform;
                // Counter rows stack downward 23 units apart, and the tabs below stack 59 units
                // apart.
                rarityNumber.transform.localPosition = new Vector3(0, -23 * r , 0);
                rarityNumber.transform.localScale = new Vector3(1, 1, 1);
                rarityNumber.SetActive(true);
                foreach (UILabel label in rarityNumber.GetComponentsInChildren<UILabel>())
                {
                    switch (label.gameObject.name)
                    {
                        case "rarity_Label":
                            label.text = info[r].rarity.ToString();
                            break;
                        case "costume_number_Label":
                            m_rarityNumLabel[r] = label;
                            break;
                    }
                }

                //並び替えプレハブの生成
                GameObject raritySort = GameObject.Instantiate(m_raritySortPrefab) as GameObject;
                raritySort.transform.parent = m_raritySortParent.transform;
                raritySort.transform.localPosition = new Vector3(0,-59 * r , 0);
                raritySort.transform.localScale = new Vector3(1, 1, 1);
                // Copied into a local so that each click handler captures its own index rather
                // than the shared loop variable.
                int ShowRarity = r;
                EventDelegate.Add(raritySort.GetComponent<UIButton>().onClick, () => { ShowDesignatedRarity(ShowRarity); });
                foreach (UILabel label in raritySort.GetComponentsInChildren<UILabel>())
                {
                    if (label.gameObject.name == "sort_01_text")
                    {
                        label.text = info[r].rarity.ToString();
                    }
                }
                foreach (UISprite sprite in raritySort.GetComponentsInChildren<UISprite>(true))
                {
                    if (sprite.gameObject.name == "sort_01_on")
                    {
                        // Found among inactive children as well, so ShowDesignatedRarity can light
                        // this tab later.
                        m_raritySortSelect[r] = sprite.gameObject;
                    }
                }        
            }            

            //バリエーションプレハブの生成
            for (int i = 0; i < info[r].variationList.Length; i++)
            {
                //バリエーションプレハブの生成
                var variationObj = GameObject.Instantiate(m_variationPref) as GameObject;

                // Lets a drag that starts on an item scroll the panel the item sits in.
                variationObj.GetComponent<UIDragPanelContents>().draggablePanel = m_variationPanel.GetComponent<UIDraggablePanel>();

                //パネルの子に
                variationObj.transform.parent = m_variationGrid.transform;

                //大きさを正規化
                variationObj.transform.localScale = new Vector3(1, 1, 1);

                //名前つける
                variationObj.name = "item_" + string.Format("{0:000}", info[r].variationList[i].sortNumber);

                //アクティベート
                variationObj.SetActive(true);

                //生成されたアイテムをリストに格納
                m_variationItems.Add(variationObj);

                //アイテムのセットアップ
                var item = variationObj.GetComponent<BoxSelnezaVariation_ListItem>();

                //アイテムにメンバーデータとプレハブのレファレンスを送る
                item.Init(m_memberId, info[r].variationList[i], this.gameObject);
            }
        }

        //リストのソート
        m_variationItems.Sort((a, b) => a.GetComponent<BoxSelnezaVariation_ListItem>().m_variationData.sortNumber - b.GetComponent<BoxSelnezaVariation_ListItem>().m_variationData.sortNumber);

        //並び替えフラグを立ててるとGridのReposition時に並びも変える
        m_variationGrid.sorted = true;

        //再生成フラグを立ててると次フレームでRepositionが起こる
        m_variationGrid.repositionNow = true;

        //ページ送りを正常に戻す
        VariationControl();

        //選択状態表示を正常に戻す
        ShowSelectNum();

        //生成完了
        isCreate = true;

        //次のフレームでドラッグパネルを更新
        StartCoroutine(Reposition());
    }

    /// <summary>
    /// Runs one frame later, after the grid has had the chance to reposition, and then snaps the
    /// draggable panel back to its start.
    /// </summary>
    private IEnumerator Reposition()
    {
        yield return null;
        m_variationPanel.GetComponent<UIDraggablePanel>().ResetPosition();
    }

    //バリエーション選択押下時
    private void PushVariationItem(GameObject obj)
    {
        // Reached through SendMessage from the list item when a tap is released.
        var item = obj.GetComponent<BoxSelnezaVariation_ListItem>();

        // Finds the row whose rarity matches the item. With duplicate rarities the last match
        // wins, and an unmatched rarity falls back to row 0.
        int rarity = 0;
        for (int i = 0; i < m_raritySet.Length; i++ )
        {
            if(m_raritySet[i] == item.m_variationData.rarity)
            {
                rarity = i;
            }
        }

        // One pass both looks for the item in the row and remembers the first empty slot.
        int emptySelectIndex = -1;
        for (int i = 0; i < m_selectVariation[rarity].Length; i++)
        {
            //押下アイテムが既に選択されている場合、選択解除
            if (obj == m_selectVariation[rarity][i])
            {
                // Tapping an item that is already chosen frees its slot and returns early.
                m_selectVariation[rarity][i] = null;
                item.SelectSet(false);
                ShowSelectNum();

                SoundManager.Instance.PlaySE(0);
                return;
            }

            if (m_selectVariation[rarity][i] == null && emptySelectIndex == -1)
            {
                emptySelectIndex = i;
            }
        }

        // 選択者追加
        if (emptySelectIndex != -1)
        {
            // Reached only when a free slot exists; if the row is full, the item stays unselected
            // and only the counts and sound run.
            item.SelectSet(true);
            m_selectVariation[rarity][emptySelectIndex] = obj;
        }

        //選択状態表示を更新
        ShowSelectNum();

        SoundManager.Instance.PlaySE(0);
    }

    //バリエーションロングタップ時
    public void LongTapVariationItem(GameObject obj)
    {
        //プレビューウィンドウ表示と初回起動
        m_previewObj.SetActive(true);
        m_previewAnim.PlayInAnimation();
        // Kept so that OnDecidePreview can push the same item and ModelCreate can read its
        // variation.
        m_previewItem = obj.GetComponent<BoxSelnezaVariation_ListItem>();
        string variation = SystemGlobalText.Instance.GetText(SYSTEM_GLOBAL_TEXT_KIND.VARIATION_NAME, m_previewItem.m_variationData.variation);
        string accessory = SystemGlobalText.Instance.GetText(SYSTEM_GLOBAL_TEXT_KIND.ACCESSORIES_NAME, m_previewItem.m_variationData.accessory);
        // The accessory name is appended in parentheses only when its lookup returns text.
        if (string.IsNullOrEmpty(accessory) == false)
        {
            variation = variation + "(" + accessory + ")";
        }
        m_previewName.text = variation;

        SoundManager.Instance.PlaySE(0);

        // Started by name so that OnClosePreview and OnDecidePreview can stop it with
        // StopCoroutine by the same name.
        StartCoroutine("ModelCreate", obj);
    }

    /// <summary>
    /// モデル生成とポジションの設定
    /// </summary>
    public IEnumerator ModelCreate(GameObject obj)
    {
        // This coroutine never finishes on its own: after placing and loading the model it loops
        // forever, so it has to be stopped by name when the preview closes.
        yield return null;

        //バリエーション反映
        m_modelObject.GetComponent<ModelObjectManager>().SetModelNum(m_memberId, m_previewItem.m_variationData.variation, m_previewItem.m_variationData.accessory, 1.0f);

        //一旦モデルを隠す
        m_modelObject.GetComponent<HomeModelItem>().SetModelPos(MODEL_HIDE_POS);

        // 初回起動のみ、モデルの表示位置が画面外に飛んでいるのを利用しての挙動なので
        // アニメーションが終わるまで待ってから位置を決める
        while (m_previewAnim.IsAnimationEnd() == false)
        {
            yield return null;
        }

        // ウィンドウの位置からモデルの描画位置を算出する
        Vector3 posViewport = m_previewObj.gameObject.transform.position;
        float posX = posViewport.x;
        // Model x follows the window, and y sits 120 below it; for example, a window at y 50 puts
        // the model at y -70, with z fixed at MODEL_POS_Z.
        float posY = m_previewObj.gameObject.transform.position.y + MODEL_FROM_WINDOW_RELATIVE_POS_Y;

        Vector3 modelPos = new Vector3(posX, posY, MODEL_POS_Z);

        //ポジションセット
        m_modelObject.GetComponent<HomeModelItem>().SetModelPos(modelPos);

        // モデルの拡大率の調整
        m_modelObject.GetComponent<HomeModelItem>().SetModelSize(MODEL_SCALE);

        //モデルがロードされたかの確認
        while (m_modelObject.GetComponent<ModelObjectManager>().IsModelLoading())
        {
            yield return null;
        }

        // モーションを設定
        ModelObjectManager.MODELANIMATIONTYPE m_modelMotionType = ModelObjectManager.MODELANIMATIONTYPE.e_HURAHURA;
        // The motion is set only after loading has finished.
        m_modelObject.GetComponent<ModelObjectManager>().SetAnimation(m_modelMotionType);

        //再生ループ判定
        while(true)
        {
            yield return null;

            // m_modelIsPlayingのフラグがfalseならもう一度同じモーションを再生させる
            if(m_modelObject.GetComponent<ModelObjectManager>().m_modelIsPlaying == false)
            {
                // Restarts the same motion whenever m_modelIsPlaying drops to false, so the motion
                // loops.
                m_modelObject.GetComponent<ModelObjectManager>().SetAnimation(m_modelMotionType);
            }
        }
    }

    //プレビューウィンドウを閉じる
    public void OnClosePreview()
    {
        SoundManager.Instance.PlaySE(2);

        //モデル非表示
        m_modelObject.GetComponent<HomeModelItem>().SetModelPos(MODEL_HIDE_POS);
        AssetBundleCtrl.sInstance.UnloadModelData();
        // Stopped after unloading so that the loop no longer re-triggers motions on the unloaded
        // model.
        StopCoroutine("ModelCreate");

        m_previewAnim.PlayOutAnimation();
        StartCoroutine(PreviewCloseAnimWait());
    }

    //プレビューウィンドウで選択
    public void OnDecidePreview()
    {
        // Same teardown as OnClosePreview, but the previewed item first goes through
        // PushVariationItem, so deciding on an item that is already chosen deselects it.
        SoundManager.Instance.PlaySE(0);

        //選択プッシュ
        PushVariationItem(m_previewItem.gameObject);

        //モデル非表示
        m_modelObject.GetComponent<HomeModelItem>().SetModelPos(MODEL_HIDE_POS);
        AssetBundleCtrl.sInstance.UnloadModelData();
        StopCoroutine("ModelCreate");

        m_previewAnim.PlayOutAnimation();
        StartCoroutine(PreviewCloseAnimWait());
    }

    //プレビューウィンドウの終了アニメーション終了待ち
    private IEnumerator PreviewCloseAnimWait()
    {
        // Skips a frame so the out animation has started before IsAnimationEnd is polled; the
        // window is deactivated only after the animation ends.
        yield return null;
        while (m_previewAnim.IsAnimationEnd() == false)
        {
            yield return null;
        }
        m_previewObj.SetActive(false);
    }

    //バリエーションが選択結果が規定合致しているか
    public bool CheakVariation()
    {
        // Any empty slot in any row fails the check and shows a confirm popup.
        foreach(GameObject[] rarity in m_selectVariation)
        {
            foreach (GameObject variation in rarity)
            {
                if (variation == null)
                {
                    PopUpManager.Instance.Create(0, -1, false);
                    PopUpManager.Instance.ChangeLabel(SystemGlobalText.Instance.GetText(SYSTEM_GLOBAL_TEXT_KIND.BOX_SELNEZA_TEXT, 627));
                    PopUpManager.Instance.ChangeButtonType(eBUTTON_TYPE.CONFIRM);
                    return false;
                }
            }
        }
        // Also true when there are no rows at all.
        return true;
    }

    //選択結果の取得
    public BoxSelnezaVariationData[] GetSelectvariation()
    {
        // Reads a component from every slot, so it relies on the manager calling it only after
        // CheakVariation has passed; the result is ordered by row, then slot.
        List<BoxSelnezaVariationData> variations = new List<BoxSelnezaVariationData>();
        foreach (GameObject[] rarity in m_selectVariation)
        {
            foreach (GameObject variation in rarity)
            {
                var variationdata = variation.GetComponent<BoxSelnezaVariation_ListItem>().m_variationData;
                variations.Add(variationdata);
            }
        }
	    
        return variations.ToArray();
    }



    #region 共通ボタン

    //ランダム押下
    public void OnRandomVariation()
    {
        // For each row, fills only the empty slots with random items of that row's rarity, drawing
        // without repeats.
        for (int i = 0; i < m_selectVariation.Length; i++)
        {
            List<GameObject> variationList = new List<GameObject>();
            int rarity = m_raritySet[i];
            foreach (GameObject item in m_variationItems)
            {
                if (item.GetComponent<BoxSelnezaVariation_ListItem>().m_variationData.rarity == rarity)
                {
                    variationList.Add(item);
                }
            }
            for (int s = 0; s < m_selectVariation[i].Length; s++)
            {
                // Removing items that are already chosen keeps a random pick from duplicating an
                // existing selection.
                variationList.Remove(m_selectVariation[i][s]);
            }
            for (int j = 0; j < m_selectVariation[i].Length; j++)
            {
                if (m_selectVariation[i][j] == null)
                {
                    // With int bounds Range excludes the maximum, so select is a valid index while
                    // the list is not empty.
                    int select = UnityEngine.Random.Range(0, variationList.Count);
                    m_selectVariation[i][j] = variationList[select];
                    m_selectVariation[i][j].GetComponent<BoxSelnezaVariation_ListItem>().SelectSet(true);
                    variationList.RemoveAt(select);
                }
            }
        }
        ShowSelectNum();
        SoundManager.Instance.PlaySE(0);
    }

    //送信リストクリア押下
    public void OnClearVariation()
    {
        // Clears every filled slot and its selection icon, leaving the row sizes unchanged.
        for (int i = 0; i < m_selectVariation.Length; i++)
        {
            for (int j = 0; j < m_selectVariation[i].Length; j++)
            {
                if (m_selectVariation[i][j] != null)
                {
                    m_selectVariation[i][j].GetComponent<BoxSelnezaVariation_ListItem>().SelectSet(false);
                    m_selectVariation[i][j] = null;
                }
            }
        }
        ShowSelectNum();
        SoundManager.Instance.PlaySE(2);
    }

    //並び替えタブ全て選択
    public void ShowAllRarity()
    {
        SoundManager.Instance.PlaySE(0);
        // -1 shows every rarity, and the page resets to 0 so the new filter starts on its first
        // page.
        m_showRarity = -1;
        m_page = 0;
        m_raritySortAllSelect.SetActive(true);
        foreach (GameObject sort in m_raritySortSelect)
        {
            sort.SetActive(false);
        }
        VariationControl();
    }

    //並び替えタブ指定のレアリティを表示
    public void ShowDesignatedRarity(int rarity)
    {
        SoundManager.Instance.PlaySE(0);
        m_showRarity = rarity;
        m_page = 0;
        m_raritySortAllSelect.SetActive(false);
        foreach (GameObject sort in m_raritySortSelect)
        {
            sort.SetActive(false);
        }
        // Lights only the tab of the chosen rarity, after all tabs were switched off.
        m_raritySortSelect[m_showRarity].SetActive(true);
        VariationControl();
    }

    //ページ送りボタン押下次ページ
    public void NextPage()
    {
        SoundManager.Instance.PlaySE(0);
        m_page++;
        if (m_page >= m_maxPage)
        {
            // Moving past the last page wraps to page 0; for example, with 3 pages, page index 2
            // goes to 0.
            m_page = 0;
        }
        VariationControl();
    }

    //ページ送りボタン押下前ページ
    public void BackPage()
    {
        SoundManager.Instance.PlaySE(0);
        m_page--;
        if (m_page < 0 )
        {
            // Moving before the first page wraps to the last one.
            m_page = m_maxPage - 1;
        }
        VariationControl();
    }

    #endregion

    //バリエーション制御
    private void VariationControl()
    {
        // Counts only items that pass the rarity filter, so each one's count value is its 1-based
        // position among them.
        int activeItemNum = 0;  //表示数

        //アイテム全制御
        for (int i = 0; i < m_variationItems.Count; i++)
        {
            //生成済みならば
            if (m_variationItems[i] != null)
            {
                bool isActive = false;

                //全レアリティ選択か設定したレアリティか
                if (m_showRarity == -1 || m_variationItems[i].GetComponent<BoxSelnezaVariation_ListItem>().m_variationData.rarity == m_raritySet[m_showRarity])
                {
                    //表示条件を渡す
                    activeItemNum++;
                    // An item is shown when its position n lies in (page*20, (page+1)*20]; for
                    // example, page index 1 shows positions 21 to 40.
                    if (((m_page + 1) * 20 >= activeItemNum) && (m_page * 20 <  activeItemNum))
                    {
                        isActive = true;
                    }
                }

                //活性、非活性を変更
                m_variationItems[i].SetActive(isActive);
            }
        }

        //下記からページ送りの制御
        m_maxPage = activeItemNum % 20 != 0 ? activeItemNum / 20 + 1 : activeItemNum / 20;

        // m_maxPage above rounds up: 45 matching items give 2 full pages plus a remainder of 5, so
        // 3 pages; 40 give exactly 2, and none give 0.
        m_pageObj.SetActive(false);

        //ページ送りボタンの挙動を最大、最小ページに応じて変更
        m_nextPageBtn.GetComponent<BoxCollider>().enabled = m_page >= m_maxPage - 1 ? false : true;
        // Next is disabled on the last page and Back on the first, so with zero or one page both
        // are off and the page label reads 01/00 or 01/01.
        m_BackPageBtn.GetComponent<BoxCollider>().enabled = m_page == 0 ? false : true;

        //1ページ以上の場合ページ送り要素を表示
        m_pageObj.SetActive(m_maxPage > 1);

        //カレントページを表示
        m_pageLabel.text = (m_page + 1).ToString("d2") + "/" + m_maxPage.ToString("d2");

        //再生成
        m_variationGrid.repositionNow = true;

        //次のフレームでドラッグパネルを更新
        StartCoroutine(Reposition());

        //不要なメモリの解放
        GC.Collect();
        // Each filter or page change ends with a forced collection, a wait for finalizers, and
        // Resources.UnloadUnusedAssets, whose unloading runs asynchronously.
        GC.WaitForPendingFinalizers();
        GC.Collect();
        Resources.UnloadUnusedAssets();
        GC.Collect();
    }

    /// <summary>
    /// バリエーションに対して選択ナンバーを反映
    /// </summary>
    private void ShowSelectNum()
    {
        // Writes chosen/slots for each row, so 2 of 3 filled shows 2/3; m_rarityNumLabel needs one
        // label per row, which the first build sets up.
        for(int i = 0; i < m_selectVariation.Length; i++)
        {
            int n = 0;
            for (int j = 0; j < m_selectVariation[i].Length; j++ )            
            {
                if(m_selectVariation[i][j] != null)
                {
                    n++;
                }
            }
            m_rarityNumLabel[i].text = n.ToString() + "/" + m_selectVariation[i].Length.ToString();
        }
    }
}
