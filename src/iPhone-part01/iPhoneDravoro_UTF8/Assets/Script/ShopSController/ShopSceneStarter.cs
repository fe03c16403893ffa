/*
 * Boots the shop scene. Start first releases unused assets and runs a full garbage collection,
 * then creates the shop controller. It disposes the controller on a failed connection or builds
 * the boot screen on success.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// ショップ起動シーン。
/// </summary>
public class ShopSceneStarter : MonoBehaviour {

    IEnumerator Start()
    {
        yield return Resources.UnloadUnusedAssets();

        System.GC.Collect();
        // Waiting for finalizers between the two collections lets the second pass reclaim objects
        // released by finalizers.
        System.GC.WaitForPendingFinalizers();
        System.GC.Collect();

        ShopSController sc = ShopSController.Create<ShopSController>();

        //通信は接続中ダイアログを表示している
        //接続中ダイアログを表示したいので初期からTOP画面を生成する。
        sc.Init(
            delegate(bool bSuccess)
            {
                if (!bSuccess)
                {//エラー終了
                    sc.Dispose();
                }
                else
                {
                    sc.CreateBootScreen();
                }
            }
        );
    }
}
