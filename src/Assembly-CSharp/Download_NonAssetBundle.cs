/*
 * Downloads plain files into the caches directory and is the base that the asset bundle and
 * split-file downloaders override. SetInfo records the requested count and calls RemoveList, which
 * drops entries already on disk or not flagged for download and counts them as skipped.
 * DownloadStart launches up to sync parallel chains; each Download coroutine fetches one file with
 * popup-driven retries, writes it, increments m_iCompleteNum and pulls the next entry. IsSuccess
 * turns true once completed plus skipped equals the request count.
 */
using UnityEngine;
using System;
using System.IO;
using System.Security.Cryptography;
using System.Collections;
using System.Collections.Generic;
using Ionic.Zlib;

public class Download_NonAssetBundle : MonoBehaviour
{
	public bool									m_bError;
	public int									m_iCompleteNum;
	public int									m_iRequestNum = 0;
	public int									m_iSkipNum = 0;
	public bool									m_bDispPopup;

	public string				m_sErrorDetail = string.Empty;
			
	public List<stFirstDownloadInfo>		m_vPathList = new List<stFirstDownloadInfo>();

	public int	m_iSyncMax = 4;

	//-------------------------------------------------------
	// 成功ならtrue
	public bool	IsSuccess
	{
		get
		{
			// Example: 10 requested, 3 skipped by RemoveList and 7 downloaded gives 3 + 7 == 10,
			// so true.
			return (m_iCompleteNum + m_iSkipNum) == m_iRequestNum;
		}
	}
	
	//-------------------------------------------------------
	// 失敗ならtrue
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

	// スキップしたアセット数
	public int	SkipCount
	{
		get
		{
			return m_iSkipNum;
		}
	}

	//--------------------------------------------------------
	// インスタンスリセット
	public void Reset()
	{
		// A new list object is assigned rather than clearing the old one, so a list passed to
		// SetInfo earlier is not emptied.
		m_bError = false;
		m_sErrorDetail = string.Empty;
		m_vPathList = new List<stFirstDownloadInfo>();
		m_iCompleteNum = 0;
		m_iRequestNum = 0;
		m_iSkipNum = 0;
		m_bDispPopup = false;
	}
	
	//-------------------------------------------------------
	// リストセット
	public void SetInfo(List<stFirstDownloadInfo> list)
	{
		m_vPathList = list;
		// Counted before RemoveList so that skipped entries still add up to the request count.
		m_iRequestNum = m_vPathList.Count;

		RemoveList();
	}
	
	//リストから削除
	protected virtual void RemoveList()
	{
		string removeList = string.Empty;
		//削除していいリスト
		List<stFirstDownloadInfo> removePathList = new List<stFirstDownloadInfo>();
		
		// Removals are gathered first because changing m_vPathList inside its own foreach would
		// throw.
		foreach(stFirstDownloadInfo path in m_vPathList)
		{
			string rawPath = Util_Common.CachesDirectoryPath(path.m_sPath);
			if(Util_File.IsExist(rawPath) || path.m_bDownload == false)
			{
				removePathList.Add(path);
			}
		}
		
		foreach(stFirstDownloadInfo removePath in removePathList)
		{
			this.m_vPathList.Remove(removePath);
			removeList = removeList + removePath.m_sPath+ "\n";
			m_iSkipNum += 1;

			if (0 >= m_vPathList.Count)
			{
				break;
			}
		}
	}
	
	//---------------------------------------------------------
	// ダウンロードスタート
	public virtual void DownloadStart(int sync = 1)
	{
		m_iSyncMax = sync;
		// Each DownloadRequest starts a chain that runs until the list empties, so sync sets how
		// many downloads run at once; e.g. sync 4 with 2 entries starts only 2.
		for (int i = 0; i < m_iSyncMax; i++)
		{
			// 空はリターン
			if (0 >= m_vPathList.Count) break;
			DownloadRequest();
		}
	}
	
	//-------------------------------------------------------
	// ダウンロードキャンセル
	public void Cancel()
	{
	}
	
	//--------------------------------------------------------
	// ダウンロード開始
	protected virtual void DownloadRequest()
	{
		if (0 >= m_vPathList.Count) return;
		stFirstDownloadInfo stInfo = m_vPathList[0];
		m_vPathList.RemoveAt(0);
		StartCoroutine(Download(stInfo));
	}
	
	//---------------------------------------------------------
	// ダウンロード
	protected virtual IEnumerator Download(stFirstDownloadInfo info)
	{
		string rawPath = Util_Common.CachesDirectoryPath(info.m_sPath);
		// Check the cache and download file.
		string url = GameDefine.GetServerPath_Asset() + info.m_sPath + "?time=" + System.DateTime.Now.ToString("yyyyMMddHHmmssfff");
		// A file already on disk is not fetched again but still counts as complete after one
		// frame.
		if (!Util_File.IsExist(rawPath))
		{
			byte[] dt = null;
			while (true)
			{
				WWW w = new WWW(url);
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
					dt = w.bytes;
					w.Dispose();
					break;
				}
			}
			try
			{
				// On IOException DownloadError records the failure, and the entry is still counted
				// complete so the chain continues.
				File.WriteAllBytes(rawPath, dt);
			}
			catch (IOException)
			{
				DownloadError("ファイルの保存に失敗しました\nストレージの空き容量を確認してください");
			}
		}
		else
		{
			yield return true;
		}
		
		// Increase counter.
		++m_iCompleteNum;
		// Start next download.
		DownloadRequest();
	}
		
	// エラー
	protected void DownloadError(string message = "エラーが発生しました\nオープニングに戻ります")
	{
		// Only records the error; callers learn of it through IsError and ErrorDetail.
		this.m_bError = true;
		this.m_sErrorDetail = message;
	}
	
	//---------------------------------------------------------
	// ファイナライズ
	public virtual void Finish()
	{
	}
	
	// ポップアップ表示
	protected IEnumerator DispPopup(string msg)
	{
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
