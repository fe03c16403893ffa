/*
 * Downloads asset bundles into Unity's cache, one entry per coroutine, retrying each URL until it
 * succeeds. RemoveList drops entries not flagged for download or already cached at their version,
 * and counts them as skipped. It also registers every entry's version with AssetBundleCtrl. Each
 * finished DownloadAsset calls DownloadRequest to pull the next entry.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Download_AssetBundle : Download_NonAssetBundle
{
	public Download_AssetBundle()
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
		List<int> removeIndex = new List<int>();

		//最終チェック
		for (int i = 0; i < m_vPathList.Count; i++)
		{
			stFirstDownloadInfo fileInfo = m_vPathList[i];
			string url = GameDefine.GetServerPath_Asset() + fileInfo.m_sPath + GameDefine.sc_strAssetFileNameSuffix;
			if (fileInfo.m_bDownload == false || Caching.IsVersionCached(url, fileInfo.m_iVersion) == true)
			{
				removeIndex.Add(i);
			}

			//インスタンスに登録だけ行う。
			AssetBundleCtrl.sInstance.RegistVersionInfo(fileInfo.m_sPath, fileInfo.m_iVersion);
		}

		// Removes from the highest index down so earlier removals don't shift the indices still to
		// be removed, e.g. [1,3] removes 3 then 1.
		for (int i = removeIndex.Count - 1; i >= 0; i--)
		{
			m_vPathList.RemoveAt(removeIndex[i]);
			m_iSkipNum += 1;
		}
	}

	//---------------------------------------------------------
	// ダウンロード  渡されたアセットバンドルをダウンロードします
	public virtual IEnumerator DownloadAsset(stFirstDownloadInfo info)
	{
		// Check the cache and download file.

		string url = GameDefine.GetServerPath_Asset() + info.m_sPath + GameDefine.sc_strAssetFileNameSuffix;


		while (true)
		{
			WWW w = WWW.LoadFromCacheOrDownload(url, info.m_iVersion);
			//WWWが使えるまで待機
			while (!Caching.ready)
			{
				yield return true;
			}
			// On error a new WWW is built once this coroutine's popup is confirmed or another
			// coroutine's popup closes.
			yield return w;
			if (!string.IsNullOrEmpty(w.error))
			{
				m_sErrorDetail = "ファイルのダウンロードに失敗しました\n";
				m_sErrorDetail += "通信環境のよいところで再度お試しください";
				w.Dispose();
				if (m_bDispPopup == false)
				{
					yield return StartCoroutine(DispPopup(m_sErrorDetail));
				}
				else
				{
					while (m_bDispPopup)
					{
						yield return true;
					}
				}
			}
			else
			{
				// The bundle is loaded only to fill the cache, so it is unloaded with its assets
				// right away.
				w.assetBundle.Unload(true);
				w.Dispose();
				break;
			}
		}


		// Increase counter.
		++m_iCompleteNum;
		// Start next download.
		DownloadRequest();
	}

}
