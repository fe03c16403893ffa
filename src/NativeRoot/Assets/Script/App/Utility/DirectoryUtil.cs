using UnityEngine;
using System.IO;

/// <summary>
/// アプリケーション内のディレクトリを管理しているクラス
/// </summary>
public static	class	DirectoryUtil
{
	/// <summary>
	/// データを永続化している場所のPathを取得する。　<br></br>
	/// ※ iTunesやADB等：外部アクセス可能かどうか。<br></br>
    /// Android用	: /data/data/パッケージ名/files <br></br>
	/// iOS用		: <アプリケーションパス>/Documents	<br></br>
	/// WP8用		: <アプリケーションパス>/Documents	<br></br>
	/// WinRT用		: <アプリケーションパス>/Documents	<br></br>
	/// </summary>
	public static string	PermanentDirectoryPath
	{
		get
		{
			Init();
			// In the editor, data sits beside the Assets folder. On a device, it sits under
			// persistentDataPath.
			if ( Application.isEditor == true )
			{
				return	ApplicationRootPath + "/Documents";
			}
			else
			{
				return	Application.persistentDataPath + "/Documents";
			}
		}
	}

	/// <summary>
	/// キャッシュデータを保持する場所。 <br></br>
	/// ※ iTunesやADB等：外部アクセス可能かどうか。<br></br>
	/// Android用	: /data/data/パッケージ名/cache	<br></br>
	/// iOS用		: <アプリケーションパス>/Documents	<br></br>
	/// WP8用		: <アプリケーションパス>/Documents	<br></br>
	/// WinRT用		: <アプリケーションパス>/Documents	<br></br>
	/// </summary>
	public static string	CachesDirectoryPath
	{
		get
		{
			Init();
			if ( Application.isEditor == true )
			{
				return	ApplicationRootPath + "/Caches";
			}
			else
			{
				return	Application.persistentDataPath + "/Caches";
			}
		}
	}
	
	/// <summary>
	/// キャッシュデータを分析器呼ばせてタグ付けさせする場所。 <br></br>
	/// ※ iTunesやADB等：外部アクセス可能かどうか。<br></br>
	/// Android用	: /data/data/パッケージ名/cache	<br></br>
	/// iOS用		: <アプリケーションパス>/Documents	<br></br>
	/// WP8用		: <アプリケーションパス>/Documents	<br></br>
	/// WinRT用		: <アプリケーションパス>/Documents	<br></br>
	/// </summary>
	public static string	CachesDatasDirectoryPath
	{
		get
		{
			Init();
			if ( Application.isEditor == true )
			{
				return	ApplicationRootPath + "/Caches/Datas";
			}
			else
			{
				return	Application.persistentDataPath + "/Caches/Datas";
			}
		}
	}

	/// <summary>
	/// テンポラリファイル <br></br>
	/// ※ ライフサイクルを換算して取り回す<br></br>
	/// ※ ブラウザで開く等で利用 <br></br>
	/// ※ プレイ中には余り容量を使わない。 <br></br>
	/// ※ iTunesやADB等：外部アクセス可能かどうか。 <br></br>
	/// Android用	: /data/data/パッケージ名/cache	<br></br>
	/// iOS用		: <アプリケーションパス>/Documents	<br></br>
	/// WP8用		: <アプリケーションパス>/Documents	<br></br>
	/// WinRT用		: <アプリケーションパス>/Documents <br></br>
	/// </summary>
	public static string	TempDirectoryPath
	{
		get
		{
			Init();
			if ( Application.isEditor == true )
			{
				return	ApplicationRootPath + "/tmp";
			}
			else
			{
				return	Application.persistentDataPath + "/tmp";
			}
		}
	}

	/// <summary>
	/// ログファイル置き場　<br></br>
	/// Android用	: /data/data/パッケージ名/files <br></br>
	/// iOS用		: <アプリケーションパス>/Library/Caches <br></br>
	/// WP8用		: <アプリケーションパス>/Documents/home <br></br>
	/// WinRT用		: <アプリケーションパス>/Documents <br></br>
	/// </summary>
	public static string	DebugDirectoryPath
	{
		get
		{
			// This is built on CachesDirectoryPath, so it resolves to Caches/Debug and is created
			// by InitDirectoryPath.
			return	DirectoryUtil.CachesDirectoryPath + "/Debug";
		}
	}

	/// <summary>
	/// アプリケーションフォルダ名
	/// Xcode4以前仕様からの変換
	/// </summary>
	public static string	ApplicationRootPath
	{
		get
		{
			Init();
			return	APPLICATION_ROOT_PATH;
		}
	}

	/// <summary>
	/// 機能起動時に呼ばれなかった場合は機能起動処理を強制実行する。
	/// </summary>
	public static void Init()
	{
		if ( APPLICATION_ROOT_PATH != null )
			return;
		// InitRootPath must run first. The directory properties used by InitDirectoryPath call
		// Init again, and only the non-null root makes that inner call return early.
		InitRootPath();
		InitDirectoryPath();
	}
	static private void InitRootPath()
	{
		if ( Application.isEditor == true )
		{
			string	dataPath	= Application.dataPath;
			// In the editor, dataPath ends in /Assets. Cutting at the last '/' leaves the project
			// folder, for example /work/Proj/Assets becomes /work/Proj.
			APPLICATION_ROOT_PATH = dataPath.Substring( 0, dataPath.LastIndexOf( '/' ) );
		}
		else
		{
			APPLICATION_ROOT_PATH = Application.dataPath;
		}
	}
	static private void InitDirectoryPath()
	{
		// CreateDirectory also creates missing parents, so each of these checks works regardless
		// of the others.
		if ( Directory.Exists( DirectoryUtil.CachesDirectoryPath ) == false )
		{
			Directory.CreateDirectory( DirectoryUtil.CachesDirectoryPath );
		}
		if ( Directory.Exists( DirectoryUtil.CachesDatasDirectoryPath ) == false )
		{
			Directory.CreateDirectory( DirectoryUtil.CachesDatasDirectoryPath );
		}
		if ( Directory.Exists( DirectoryUtil.DebugDirectoryPath ) == false )
		{
			Directory.CreateDirectory( DirectoryUtil.DebugDirectoryPath );
		}

		// これ以下は、通常あるはずのフォルダであり自動削除の可能性 
		// が無いので、作成処理を行うことのみにしておく
		if ( Directory.Exists( DirectoryUtil.PermanentDirectoryPath ) == false )
		{
			Directory.CreateDirectory( DirectoryUtil.PermanentDirectoryPath );
		}
		if ( Directory.Exists( DirectoryUtil.TempDirectoryPath ) == false )
		{
			Directory.CreateDirectory( DirectoryUtil.TempDirectoryPath );
		}
	}

	/// <summary>
	/// StreamingAssetのURLを取得する
	/// </summary>
	public static string StreamingAssetsURL 
    {
        get
        {
            if ( Application.isEditor == true )
            {
                return "file://" + Application.dataPath + "/StreamingAssets";
            }
            else
            {
                return "jar:file://" + Application.dataPath + "!/assets";
            }
        }
    }

	/// <summary>
	/// StreamingAssetのフォルダを返す
	/// </summary>
	public static string StreamingAssetsDirectory
	{
		get
		{
			if ( Application.isEditor == true )
			{
				return Application.dataPath + "/StreamingAssets";
			}
			else
			{
				return Application.dataPath + "!/assets";
			}
		}
	}

//-------------------------------------------
// ローカル変数
//-------------------------------------------
	private static	string			APPLICATION_ROOT_PATH	= null;
}
