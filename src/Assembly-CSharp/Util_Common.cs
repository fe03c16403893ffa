using System.IO;

/// <summary>
/// 共通の便利関数
/// </summary>
public static class Util_Common
{
	// キャッシュ領域のファイルのパス
	public static string CachesDirectoryPath(string fileName)
	{
		return Path.Combine(DirectoryUtil.CachesDirectoryPath, fileName);
	}
}
