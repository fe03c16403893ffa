using UnityEngine;
using System.Collections;

/// <summary>
/// AssetBundleCtrl でアセットを読み込み、読み込めたら呼び出し元に渡す
/// </summary>
public class AssetBundleCtrlHelper
{
	private static AssetBundleCtrlHelper g_instance;

	public static AssetBundleCtrlHelper Instance
	{
		get
		{
			if (g_instance == null)
			{
				g_instance = new AssetBundleCtrlHelper();
			}
			return g_instance;
		}
	}

	//読み込みの開始( 読み込めたら onLoaded にアセットを渡す )
	public void Start(string path, System.Action<Object[]> onLoaded)
	{
		AssetBundleCtrl.sInstance.StartCoroutine(Load(path, onLoaded));
	}

	private IEnumerator Load(string path, System.Action<Object[]> onLoaded)
	{
		AssetBundleCtrl.sInstance.requestAsset(path);
		//読み込めたアセットは次のフレーム以降に渡す
		do
		{
			yield return null;
			//シーンが変わって取り消された
			if (AssetBundleCtrl.sInstance.IsCanceled(path))
			{
				yield break;
			}
		} while (!AssetBundleCtrl.sInstance.IsLoadedResource(path));
		onLoaded(AssetBundleCtrl.sInstance.getResource(path));
	}
}
