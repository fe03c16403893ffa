using System.IO;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// ローカルファイルの便利関数( キャッシュ領域のファイルの有無、暗号化した保存と読み込み )
/// </summary>
public static class Util_File
{
	// ローカルに保存するファイルの暗号化キー
	public const string sc_EncryptKey = "AssetListLocalKey";

	// 暗号化キーから鍵と初期化ベクタを作る時のソルト
	private const string sc_EncryptSalt = "AssetListLocalSalt";

	// ファイルがあるか
	public static bool IsExist(string path)
	{
		return File.Exists(path);
	}

	// 文字列を暗号化して保存する( 保存先のフォルダが無ければ作る )
	public static void SaveLocalEncrypt(string path, string text)
	{
		string dir = Path.GetDirectoryName(path);
		if (!string.IsNullOrEmpty(dir))
		{
			Directory.CreateDirectory(dir);
		}
		byte[] plain = Encoding.UTF8.GetBytes(text);
		using (Aes aes = CreateAes(sc_EncryptKey))
		using (ICryptoTransform enc = aes.CreateEncryptor())
		{
			File.WriteAllBytes(path, enc.TransformFinalBlock(plain, 0, plain.Length));
		}
	}

	// 暗号化して保存したファイルを復号してjsonで返す
	public static JSONObject LoadFromLocal2JSONDecrypt(string path, string key)
	{
		byte[] data = File.ReadAllBytes(path);
		using (Aes aes = CreateAes(key))
		using (ICryptoTransform dec = aes.CreateDecryptor())
		{
			return new JSONObject(Encoding.UTF8.GetString(dec.TransformFinalBlock(data, 0, data.Length)));
		}
	}

	// キーからAESの鍵と初期化ベクタを導出( PBKDF2 )
	private static Aes CreateAes(string key)
	{
		Aes aes = Aes.Create();
		using (Rfc2898DeriveBytes pbkdf2 = new Rfc2898DeriveBytes(key, Encoding.UTF8.GetBytes(sc_EncryptSalt), 1000, HashAlgorithmName.SHA1))
		{
			aes.Key = pbkdf2.GetBytes(aes.KeySize / 8);
			aes.IV = pbkdf2.GetBytes(aes.BlockSize / 8);
		}
		return aes;
	}
}
