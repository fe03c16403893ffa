/*
 * Downloads files that the server splits into numbered parts and joins them back into one cached
 * file. Part names follow name.NNN.ext, with ".start" appended to the first part and ".end" to the
 * last. RemoveList skips parts already present whose version matches the PlayerPrefs value stored
 * under the base name, and queues a join when an ".end" part shows the joined file missing or
 * outdated. Downloads run in one chain; saving an ".end" part triggers Combine, and Finish retries
 * any join still pending. A successful join deletes the parts and stores the version in
 * PlayerPrefs.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Ionic.Zlib;


public class Download_CombNonAssetBundle : Download_NonAssetBundle
{
	public List<stComineInfo> 		m_vCombList = new List<stComineInfo>();
		
	//リストから削除
	protected override void RemoveList()
	{
		string removeList = string.Empty;
		//削除していいリスト
		List<stFirstDownloadInfo> removePathList = new List<stFirstDownloadInfo>();
		
		foreach(stFirstDownloadInfo path in m_vPathList)
		{
			string[] arrangeName = path.m_sPath.Split('.');
			// E.g. "bgm.003.ogg.end" splits into ["bgm","003","ogg","end"], giving "bgm.ogg" as
			// the joined name.
			string arrangeNameFull = arrangeName[0] + "." + arrangeName[2];
			
			//キャッシュチェック
			bool check = false;
			check |= Util_File.IsExist(Util_Common.CachesDirectoryPath(path.m_sPath));
			check |= Util_File.IsExist(Util_Common.CachesDirectoryPath(arrangeNameFull));	

			//アップデートチェック
			bool intVersion = path.m_iVersion != PlayerPrefs.GetInt(arrangeName[0], 0 );


			// intVersion is true when the listed version differs from the one PlayerPrefs holds
			// for the base name, which is 0 before any join.
			if (!path.m_bDownload)
			{
				removePathList.Add(path);
			}
			else
			{
				// A part is skipped when it or the joined file exists and the version is
				// unchanged.
				if( check && !intVersion )
				{
					removePathList.Add(path);
				}

				//合成すべきファイルなら登録
				bool comb = !Util_File.IsExist(Util_Common.CachesDirectoryPath(arrangeNameFull));
				if (3 < arrangeName.Length)
				{
					if( comb || intVersion )
					{
						// Only the ".end" part queues a join, and its middle field is the part
						// count, e.g. "bgm.003.ogg.end" means parts 001 to 003.
						if( arrangeName[3].CompareTo("end")==0)
						{
							stComineInfo info;
							info.sFileName		= arrangeName[0];
							info.iCombNum		= int.Parse(arrangeName[1]);
							info.sExtention		= arrangeName[2];
							info.iVersion		= path.m_iVersion;
							m_vCombList.Add(info);
						}
					}
				}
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
	public override void DownloadStart(int sync = 1)
	{
		// Only one chain is started whatever sync is, so parts are fetched strictly in list order.
		m_iSyncMax = sync;
		// 空はリターン
		if (0 >= m_vPathList.Count) return;
		DownloadRequest();
	}
	
	//--------------------------------------------------------
	// ダウンロード開始
	protected override void DownloadRequest()
	{
		if (0 >= m_vPathList.Count) return;
		stFirstDownloadInfo stInfo = m_vPathList[0];
		m_vPathList.RemoveAt(0);
		StartCoroutine(Download(stInfo));
	}
	
	//---------------------------------------------------------
	// ダウンロード
	protected override IEnumerator Download(stFirstDownloadInfo info)
	{
		// Check the cache and download file.
		string url = GameDefine.GetServerPath_Asset() + info.m_sPath + "?time=" + System.DateTime.Now.ToString("yyyyMMddHHmmssfff");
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
		string[] saveFileName = info.m_sPath.Split(new string[]{"."}, StringSplitOptions.None);
		string savePath = Util_Common.CachesDirectoryPath(info.m_sPath);

		try
		{
			// There is no on-disk check here: every entry left after RemoveList is fetched, and
			// the target folder is created before writing.
			Directory.CreateDirectory(Path.GetDirectoryName(savePath));	// 保存先のフォルダが無ければ作る
			File.WriteAllBytes(savePath, dt);
		}
		catch (IOException)
		{
			DownloadError("ファイルの保存に失敗しました\nストレージの空き容量を確認してください");
		}
		
		// Joining runs as soon as the ".end" part is saved; it needs every earlier part on disk by
		// then.
		if (3 < saveFileName.Length && saveFileName[3].CompareTo("end") == 0)
		{
			Combine(saveFileName[0], saveFileName[2]);
		}

		// Increase counter.
		++m_iCompleteNum;
		// Start next download.
		DownloadRequest();
	}
	
	public void Combine( string path, string extension )
	{
		// Finds the queued join by base name and extension; if none is queued, nothing happens.
		int comIndex = -1;
		for (int i = 0; i < m_vCombList.Count; i++)
		{
			if (path == m_vCombList[i].sFileName)
			{
				if (extension == m_vCombList[i].sExtention)
				{
					comIndex = i;
					break;
				}
			}
		}
		if (0 > comIndex) return;
		
		stComineInfo info = m_vCombList[comIndex];
		
		bool Success = true;
		
		string savePath = Util_Common.CachesDirectoryPath(info.sFileName + "." + info.sExtention);
				
		//ファイルを結合
		for (int j = 1; j <= info.iCombNum; j++)
		{
			// With 3 parts the names are "bgm.001.ogg.start", "bgm.002.ogg" and "bgm.003.ogg.end";
			// D3 pads the index to three digits.
			string combineFileName = info.sFileName + "." + j.ToString("D3") + "." + info.sExtention;
			
			if ( j == 1 )
			{
				combineFileName = combineFileName + ".start";
			}
			else if (info.iCombNum == j)
			{
				combineFileName = combineFileName + ".end";
			}
			
			string combinePath = Util_Common.CachesDirectoryPath( combineFileName );

			if( !Util_File.IsExist(combinePath) )
			{
				Success = false;
				break;
			}
			
			byte[] bs = null;
			
			try
			{
				FileStream stream = File.OpenRead(combinePath);
				
				bs = new byte[stream.Length];
				stream.Read(bs, 0, (int)stream.Length);
				stream.Close();
			}
			catch (IOException)
			{
				Success = false;
				break;
			}
			
			// The first part overwrites the joined file and later parts are appended, so an older
			// joined file is replaced, not extended.
			if ( j == 1 )
			{
				try
				{
					File.WriteAllBytes(savePath, bs);
				}
				catch (IOException)
				{
					Success = false;
					break;
				}
			}
			else
			{
				try
				{
					FileStream stream = new FileStream(savePath, FileMode.Append, FileAccess.Write);
					{
						using (stream)
						{
							int length = bs.Length;
							stream.Write(bs, 0, length);
							stream.Close();
						}
					}
				}
				catch (IOException)
				{
					Success = false;
					break;
				}
			}
		}
		
		if (!Success)
		{
			// A missing or unreadable part sets m_bError and deletes the partial joined file; the
			// entry stays in m_vCombList for a later Combine.
			m_bError = true;
			if (Util_File.IsExist(savePath))
			{
				File.Delete(savePath);
			}
		}
		else
		{
			for (int j = 1; j <= info.iCombNum; j++)
			{
				//削除
				string combineFileName = info.sFileName + "." + j.ToString("D3") + "." + info.sExtention;
				
				if ( j == 1 )
				{
					combineFileName = combineFileName + ".start";
				}
				else if (info.iCombNum == j)
				{
					combineFileName = combineFileName + ".end";
				}
				
				string combinePath = Util_Common.CachesDirectoryPath( combineFileName );


				if (Util_File.IsExist(combinePath))
				{
					File.Delete(combinePath);
				}
			}
			// The version is stored only after a full join, so the next RemoveList treats the file
			// as current.
			PlayerPrefs.SetInt(info.sFileName,info.iVersion);
			PlayerPrefs.Save();
			
			
			m_vCombList.RemoveAt(comIndex);
		}
	}
	
	//---------------------------------------------------------
	// ファイナライズ
	public override void Finish()
	{
		int combSIze = m_vCombList.Count;
		// Iterates backwards because a successful Combine removes its entry from m_vCombList.
		for (int i = combSIze - 1; i >= 0; i--)
		{
			Combine(m_vCombList[i].sFileName, m_vCombList[i].sExtention);
		}
	}
		
	/// <summary>
	/// One queued join: base name, extension, part count and the version to store afterwards.
	/// </summary>
	public struct stComineInfo
	{
		public int iCombNum;
		public int iVersion;
		public string	sFileName;
		public string	sExtention;
	};
}
