/*
 * Loads each listed path through AssetBundleCtrl, polling isLoading every frame until it finishes,
 * then counts it complete and starts the next entry. The empty RemoveList means no entry is pruned
 * or counted as skipped.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Download_AssetBundleEx : Download_NonAssetBundle
{
	public Download_AssetBundleEx()
	{
	}

	protected override void DownloadRequest()
	{
		if (0 >= m_vPathList.Count) return;
		stFirstDownloadInfo stInfo = m_vPathList[0];
		m_vPathList.RemoveAt(0);
		StartCoroutine(DownloadAsset(stInfo));
	}

	//リストから削除
	protected override void RemoveList()
	{
	}

	//---------------------------------------------------------
	// ダウンロード  渡されたアセットを読み込みます
	public virtual IEnumerator DownloadAsset(stFirstDownloadInfo info)
	{
		// Check the cache and download file.

		string url = info.m_sPath;
		AssetBundleCtrl.sInstance.requestAsset(url,null);
		while (AssetBundleCtrl.sInstance.isLoading(url) == true)
		{
			yield return true;
		}
			
		
		// Increase counter.
		++m_iCompleteNum;
		// Start next download.
		DownloadRequest();
	}
}
