/*
 * Fetches the gzip-compressed asset lists and turns their rows into download entries for the three
 * per-type lists handed over by SetInfo. Lists are handled one at a time: DownloadRequest pops the
 * head of m_vPathList and starts Download, which ends by calling DownloadRequest again, so the
 * chain stops when the list is empty and then sets GameStateManager.g_firstDownloadBit. Download
 * reuses the locally stored encrypted copy when its "version" timestamp is not older than the
 * entry's timestamp; otherwise it downloads, inflates and stores a new copy, retrying through a
 * popup on network errors. IsSuccess compares finished lists against the count SetInfo recorded.
 */
using UnityEngine;
using System;
using System.Text;
using System.IO;
using System.Security.Cryptography;
using System.Collections;
using System.Collections.Generic;
using Ionic.Zlib;

public class Download_AssetList : MonoBehaviour
{
	public List<stAssetListInfo>				m_vPathList = new List<stAssetListInfo>();
	public List<stFirstDownloadInfo>			m_vNonBundleList;
	public List<stFirstDownloadInfo>			m_vCombNonBundleList;
	public List<stFirstDownloadInfo>			m_vBundleList;

	public bool									m_bError;
	public int									m_iCompleteNum;
	public int									m_iRequestNum = 0;
	public bool									m_bDispPopup;

	public string								m_sErrorDetail = string.Empty;
	
	//-------------------------------------------------------
	// 成功ならtrue
	public bool	IsSuccess
	{
		get
		{
			return m_iCompleteNum == m_iRequestNum;
		}
	}
	
	public bool	IsError
	{
		get
		{
			return m_bError;
		}
	}
	
	public string	ErrorDetail
	{
		get
		{
			return m_sErrorDetail;
		}
	}
	
	//--------------------------------------------------------
	// ダウンロードするアセット数
	public int	RequestCount
	{
		get
		{
			return m_iRequestNum;
		}
	}
	
	//---------------------------------------------------------
	// 解凍したアセット数
	public int	CompleteCount
	{
		get
		{
			return m_iCompleteNum;
		}
	}

	//-------------------------------------------------------
	// リストセット
	public void SetInfo(List<stAssetListInfo> list, List<stFirstDownloadInfo> nonBundleList, List<stFirstDownloadInfo> bundleList, List<stFirstDownloadInfo> combBundleList)
	{
		m_vNonBundleList = nonBundleList;
		m_vBundleList = bundleList;
		m_vCombNonBundleList = combBundleList;

		m_vPathList = list;
		// Taken before any entry is popped, so IsSuccess compares against the original number of
		// lists.
		m_iRequestNum = m_vPathList.Count;
	}

	bool m_bRunDownLoad = false;
	public bool	IsRunDownLoad
	{
		get
		{
			return m_bRunDownLoad;
		}
		private set
		{
			m_bRunDownLoad = value;
		}
	}

	//---------------------------------------------------------
	// ダウンロードスタート
	public virtual void DownloadStart()
	{
		DownloadRequest();
	}
	
	//-------------------------------------------------------
	// ダウンロードキャンセル
	public void Cancel()
	{
	}
	
	//--------------------------------------------------------
	// ダウンロード開始
	protected void DownloadRequest()
	{
		if (0 >= m_vPathList.Count)		
		{
			// Set only after the last list has been parsed; the parsing in Download reads
			// g_firstDownloadBit to compute each entry's m_bDownload.
			GameStateManager.g_firstDownloadBit = 0x803;
			return;
		}
		stAssetListInfo stInfo = m_vPathList[0];
		m_vPathList.RemoveAt(0);
		StartCoroutine("Download", stInfo);
	}
	
	//---------------------------------------------------------
	// ダウンロード
	protected virtual IEnumerator Download(stAssetListInfo info)
	{
		bool download = true;
		string rawPath = Util_Common.CachesDirectoryPath(info.sFilePath);

		

		JSONObject json = null;
		if (Util_File.IsExist(rawPath))
		{
			json = Util_File.LoadFromLocal2JSONDecrypt(rawPath, Util_File.sc_EncryptKey);

			// The stored copy's "version" field is parsed as a DateTime; if it is later than or
			// equal to info.sTimeStamp, download stays false and the stored JSON is used as-is.
			System.DateTime oldTime = System.DateTime.Parse(Util_JSON.GetString(json, "version"));
			
			if (oldTime >= info.sTimeStamp)
			{
				download = false;
			}
		}
		
		if (download)
		{
			if (!IsRunDownLoad)
			{
				IsRunDownLoad = true;
			}

			// Check the cache and download file.
			string url = GameDefine.GetServerPath_Asset() + "AssetList/" + info.sFilePath + ".gz?time=" + System.DateTime.Now.ToString("yyyyMMddHHmmssfff");

			// The time query parameter makes each request URL differ down to the millisecond.
			while (true)
			{
				WWW w = new WWW(url);
				yield return w;
				if (!string.IsNullOrEmpty(w.error))
				{
					m_sErrorDetail = "ファイルのダウンロードに失敗しました\n";
					m_sErrorDetail += "通信環境のよいところで再度お試しください";
					w.Dispose();
					// Only one popup is shown at a time: if another coroutine already has one
					// open, this one waits for m_bDispPopup to clear, then retries.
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
					byte[] dt = w.bytes;
					w.Dispose();
					// The body is gzip data; it is inflated with Ionic.Zlib, decoded as UTF-8, and
					// the plain text is saved encrypted so the next run can compare its version.
					string jsonText = Encoding.UTF8.GetString(GZipStream.UncompressBuffer(dt));
					json = new JSONObject(jsonText);
					Util_File.SaveLocalEncrypt(rawPath, jsonText);
					break;
				}
			}
		}

		//メモリにぶち込み
		List<stFirstDownloadInfo> nextList = null; 
		// Chooses which caller-supplied list receives this file's rows.
		switch(info.eFileType)
		{
			case stAssetListInfo.EDownloadType.eNON_ASSETBUNDLE:
			{
				nextList = m_vNonBundleList;
			}
			break;
			case stAssetListInfo.EDownloadType.eASSETBUNDLE:
			{
				nextList = m_vBundleList;
			}
			break;
			case stAssetListInfo.EDownloadType.eCOMB_NON_ASSETBUNDLE:
			{
				nextList = m_vCombNonBundleList;
			}
			break;
		}

		json = json.GetField("data");

		for (int j = 0; j < json.list.Count; j ++)
		{
			string path			= Util_JSON.GetString(json[j], "FILE_NAME");
			int version			= Util_JSON.GetNumber(json[j], "VERSION");
			int firstdownload	= Util_JSON.GetNumber(json[j], "DOWNLOAD");

			// Rows of non-bundle types become local file paths, so a name that is rooted, has
			// invalid characters or climbs with ".." is dropped; asset bundle rows are not
			// checked.
			if (info.eFileType != stAssetListInfo.EDownloadType.eASSETBUNDLE && !IsCacheRelativePath(path))
			{
				continue;
			}

			stFirstDownloadInfo listInfo = new stFirstDownloadInfo();
			listInfo.m_sPath = path;
			listInfo.m_iVersion = version;
			// An entry is flagged when its DOWNLOAD bits overlap g_firstDownloadBit; if it also
			// has any bit of mask 60, it must additionally overlap g_firstDownloadGroupBit. E.g.
			// DOWNLOAD 1 has no bit of 60, so only the first test applies.
			listInfo.m_bDownload = (0 < ((ushort)firstdownload & GameStateManager.g_firstDownloadBit));
			if (((ushort)firstdownload & 60) > 0)
			{
				listInfo.m_bDownload &= (0 < ((ushort)firstdownload & GameStateManager.g_firstDownloadGroupBit));
			}
			nextList.Add(listInfo);
		}
		
		// Increase counter.
		++m_iCompleteNum;
		// Start next download.
		DownloadRequest();
	}
	
	// キャッシュフォルダ内に収まるファイル名かどうか
	private static bool IsCacheRelativePath(string path)
	{
		// Empty names pass; otherwise both slash kinds split the path and any ".." segment fails,
		// e.g. "a/../b" returns false while "a/b" returns true.
		if (string.IsNullOrEmpty(path)) return true;
		if (path.IndexOfAny(Path.GetInvalidPathChars()) >= 0) return false;
		if (Path.IsPathRooted(path)) return false;
		foreach (string part in path.Split('/', '\\'))
		{
			if (part == "..") return false;
		}
		return true;
	}

	// エラー
	protected void DownloadError(string message = "エラーが発生しました\nオープニングに戻ります")
	{
		GameStateManager.g_errorMessage = message;
		GameStateManager.LoadLevel("Error", false);
	}
	
	//---------------------------------------------------------
	// ファイナライズ
	public void Finish()
	{
	}
	
	// ポップアップ表示
	protected IEnumerator DispPopup(string msg)
	{
		// m_bDispPopup is shared by this component's download coroutines so they wait instead of
		// opening their own popup; it clears once IsPopUpData reports a positive value.
		m_bDispPopup = true;
		PopUpManager.Instance.Create(0, -1, true);
		PopUpManager.Instance.ChangeLabel(msg);
		PopUpManager.Instance.ChangeButtonType(eBUTTON_TYPE.CONFIRM);
		while (0 >= PopUpManager.Instance.IsPopUpData())
		{
			yield return true;
		}
		m_bDispPopup = false;
	}
}
