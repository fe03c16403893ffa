/*
 * Build constants: version numbers, server roots, and the prefixes and suffixes that API and asset
 * URLs are built from, plus platform checks. The path getters join a server root with a fixed
 * prefix.
 */
using UnityEngine;

public static class GameDefine
{
	public static int sc_iAPIVersion	= 1;			///< APIバージョン //@20141006シート変化に対してのバージョン
	public static int sc_iClientVersion	= 46;			///< クライアントバージョン //@20150714 バージョンアップ
	
	/// <summary>
	/// Static initializers run top to bottom, so the master path and sc_strAssetPrefix capture this
	/// value and sc_iClientVersion once, when the class is first initialized. Assigning either
	/// field later does not rebuild those strings.
	/// </summary>
	public static string sc_strVersion = "2015092501";

	//セキュリティレベルエラー回避のための定数文字列
	public static string sc_strAssetOffset = "_yE4HNtZW/";

	//たまにこいつが回ります
	public static int sc_iGOLD_MAX		= 9999;

	//DEBUG用サーバリスト
	public static string sc_strDebugServerListPath = "http://staging.example/sp_debug_server_list.txt";

	//マスタの直リンク
	public static string sc_strServerPath_Master = "http://cdn.example/g/m_"+ sc_strVersion + "_" +sc_iClientVersion+"_a.txt";
	//APIのサーバーURL
	public static string sc_strServerPath_API = ("");
	//アセットのサーバーURL
	public static string sc_strServerPath_Assets = ("");
	
	//APIのタイプと数字を引っ付けたURLを使う
	public static string sc_strAPIPrefix 		= "aol/aol.php";
	
	//AssetBundleアクセス時のURL前置文字列
	public static string sc_strAssetPrefix 		= sc_strVersion + sc_strAssetOffset +"aolasset/Android/";
	
	//AssetBundleアクセス時のURL後置文字列
	public static string sc_strAssetFileNameSuffix 		= ".Android.unity3d";
	
	//ニュースアクセス時のURLの前置文字列
	public static string sc_strNewsPrefix 		= "news/";
	
	//OPのアセットのパス式
	public static string sc_strOpAssetPath = "Movie";
	//OPの拡張子式
	public static string sc_strOpMovieAsset = "OP.theora.ogv";
	public static string sc_strOpAudioAsset = "OP.mp3";
	

	//***プラットホーム　のチェック*** //F端末向けに追加
	public static bool IsIOS(){
		// Anything that is not Android, including the editor and desktop players, counts as iOS
		// here.
		if(Application.platform == RuntimePlatform.Android) return false;
		else return true;
	}
	public static bool IsAndroid(){
		if(Application.platform == RuntimePlatform.Android) return true;
		else return false;
	}
	//***プラットフォーム種別取得***
	public static int GetPlatForm(){
			return 2;	// とりあえずandroidと見なす
	}

	//APIのアクセスURLを返す
	public static string GetServerPath_API()
	{
		//httpアカウントは後付に任せる
		return ""+ sc_strServerPath_API + "" + sc_strAPIPrefix +"";
	}

	//Assetのアクセスパスを返す
	public static string GetServerPath_Asset()
	{
		// Joins the current asset server root with the prefix fixed at startup; with the empty
		// default root, the result is the prefix alone.
		return sc_strServerPath_Assets + sc_strAssetPrefix ;
	}
}
