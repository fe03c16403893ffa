/*
 * Boot coroutine for live practice. It frees unused assets and forces a full garbage collection,
 * then loads the stage bundle and instantiates the "Stage" prefab. It then creates a
 * LivePracticeController and opens its boot screen only if Init reports success.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LivePracticeStarter : MonoBehaviour
{
    IEnumerator Start()
    {
        // リソース解放
        yield return Resources.UnloadUnusedAssets();

        // Collect, wait for finalizers, then collect again, so objects released by finalizers are
        // also reclaimed.
        System.GC.Collect();
        System.GC.WaitForPendingFinalizers();
        System.GC.Collect();

        bool downloading = true;

        AssetBundleCtrlHelper.Instance.Start("Stage/Fbx/Stage001/stag001_base", (Object[] objs) =>
            {
                LiveAssetDownLoad.g_liveModelData.stageObject = (GameObject)objs[0];

                downloading = false;
                ObjectGenerator.SharedInstance.InstantiatePrefab(null, "Stage");
            });

        // Polls once per frame; if the bundle callback never runs, the controller is not created.
        while(downloading == true)
        {
            yield return null;
        }

        LivePracticeController sc = ScreenControllerBase.Create<LivePracticeController>();
        sc.Init((bSuccess) =>
            {
                // 接続失敗
                if(!bSuccess)
                {
                    sc.Dispose();
                    return;
                }
            
                // 初期画面を起動する
                sc.CreateBootScreen();
                return;
            });
    }
}
