using System.IO;
using System.Security.Cryptography;
using System.Text;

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

	// 文字列( UTF-8 )のMD5ハッシュを16進( 小文字 )の文字列にする
	public static string ToMD5HashString(string strInput)
	{
		byte[] bs;
		using (MD5 md5 = MD5.Create())
		{
			bs = md5.ComputeHash(Encoding.UTF8.GetBytes(strInput));
		}
		StringBuilder builder = new StringBuilder();
		foreach (byte item in bs)
		{
			builder.Append(item.ToString("x2"));
		}
		return builder.ToString();
	}
}
