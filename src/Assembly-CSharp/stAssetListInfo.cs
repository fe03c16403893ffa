/*
 * One asset list file: its path, the server timestamp checked against the stored copy, and which
 * download list its rows feed.
 */
using System;
using System.Security.Cryptography;
using UnityEngine;
using Ionic.Zlib;

public class stAssetListInfo
{
	//----------------------------------------------------
	// ダウンロードタイプ
	public enum EDownloadType
	{
		eASSETBUNDLE,
		eNON_ASSETBUNDLE,
		eCOMB_NON_ASSETBUNDLE,
	};

	public string	sFilePath;
	public DateTime	sTimeStamp;
	public int		iFileNum;
	public EDownloadType	eFileType;
};
