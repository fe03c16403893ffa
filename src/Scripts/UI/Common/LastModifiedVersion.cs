/*
 * Finds when an asset on the server last changed, in two ways. LoadLastModified blocks while it
 * sends a raw HTTP HEAD request to the asset host, then converts the Last-Modified header to Unix
 * time, returning 0 on failure. CallLastModifiedAPI is a coroutine that asks the game API instead
 * and stores the answer in GameStateManager.dcAssetTimeStamp under the asset path. getHost and
 * getPath split an http URL into the host and path that the HEAD request needs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// アセットの更新時刻をリクエストするクラス
/// </summary>
public static class LastModifiedVersion
{
    /// <summary>
    /// アセットのリクエストのタイプを定義
    /// </summary>
    public enum AssetType
    {
        AssetList,              //アセットのリスト
        AssetBundle,
        NonAssetBundle,
        ComboNonAssetBundle,
        Png                     //png形式
    };

    /// <summary>
    /// アセットのリクエストなどに使用するタイムスタンプAPIで最初に返す値の最小値
    /// </summary>
    static readonly int iFirstNumber = 10000;

    /// <summary>
    /// サーバ取得したファイル名の文字列から、次に通信するサーバのホスト名を取得
    /// </summary>
    /// <returns>通信するサーバのホスト名</returns>
    /// <param name="path">サーバから取得したファイル名の文字列</param>
    public static string getHost(string path)
    {
        string host = string.Empty;

        string s = "http://(?<host>.*?)/";
        Regex re = new Regex(s);

        Match m = re.Match(path);
        if (m.Success)
        {
            host = m.Groups["host"].Value;
        }

        return host;
    }

    public static string getPath(string url, string host)
    {
        string path = string.Empty;

        // Everything after the host is captured, including the leading slash, which is the form
        // the HEAD request line needs.
        string s = "http://" + host + "(?<path>.*)$";
        Regex re = new Regex(s);

        Match m = re.Match(url);
        if (m.Success)
        {
            path = m.Groups["path"].Value;
        }

        return path;
    }

    /// <summary>
    /// ファイル名を指定して、Last-Modifiedの値を取得
    /// </summary>
    /// <returns>指定したファイルのLast-Modifiedの値</returns>
    /// <param name="path">ファイル名の文字列</param>
    /// <param name="eType">This enum value is the type of asset file from the server to get the information.</param>
    public static long LoadLastModified(string path, AssetType eType = AssetType.AssetBundle)
    {
        //サーバと通信のためのTCPクライアント
        TcpClient tcp = new TcpClient();

        // An empty host means the base URL did not match, and 0 is returned without connecting; 0
        // is also returned when the request throws or when no Last-Modified header is found.
        string host = getHost(GameDefine.GetServerPath_Asset());
        if (host == string.Empty) return 0;

        string ret = string.Empty;
        string a = string.Empty;
        try
        {
            a = GameDefine.GetServerPath_Asset();
            if (eType != AssetType.Png)
            {
                a = a + path + GameDefine.sc_strAssetFileNameSuffix;
            }
            else
            {
                a = a + path + ".png";
            }
            path = getPath(a, host);
            tcp.Connect(host, 80);

            NetworkStream ns = tcp.GetStream();
            Byte[] send = Encoding.ASCII.GetBytes("HEAD " + path + " HTTP/1.1\r\nHost:" + host + "\r\n\r\n");

            ns.Write(send, 0, send.Length);
            ns.Flush();

            Byte[] receive = new byte[1024];
            // A single read of up to 1024 bytes is made, so the header has to arrive within it.
            ns.Read(receive, 0, receive.Length);

            ret = Encoding.ASCII.GetString(receive);

            tcp.Close();
        }
        catch (Exception)
        {
            return 0;
        }

        string date = string.Empty;
        string s = "Last-Modified: (?<date>.*?)\r\n";
        long modified = 0;

        // 正規表現のクラスを使用して、時間を抽出する
        Regex re = new Regex(s);
        Match m = re.Match(ret);
        // The date is tried against an explicit day-month-year pattern and the "r" standard
        // format, using invariant culture so that day and month names parse the same on every
        // device.
        string[] format = { "ddd, d MMM yyyy HH':'mm':'ss zzz", "r" };
        if (m.Success)
        {
            date = m.Groups["date"].Value;

            // 文字列から、DateTimeに変更する
            DateTime time = DateTime.ParseExact(date, format, System.Globalization.DateTimeFormatInfo.InvariantInfo, System.Globalization.DateTimeStyles.None);

            modified = UnixTime.ToUnixTime(time);
        }

        return modified;
    }

    /// <summary>
    /// 指定したファイルの最終更新時刻をコルーチンリクエストする
    /// </summary>
    /// <param name="path">URLなどを含まないファイルのパス</param>
    /// <param name="eType">This enum value is the type of asset file from the server to get the information.</param>
    public static IEnumerator CallLastModifiedAPI(string path, AssetType eType = AssetType.AssetBundle)
    {
        //サーバに送るファイル名を作成
        string filename = path + (eType == AssetType.Png ? ".png" : GameDefine.sc_strAssetFileNameSuffix);
        EPlatform ePlatform = EPlatform.ePLATFORM_UNKNOWN;
        ePlatform = EPlatform.ePLATFORM_ANDROID;
        // The entry is set to 0 before the request so callers can read the key at once. It stays 0
        // when the request fails, and TryParse also leaves 0 when the reply is not an integer.
        GameStateManager.dcAssetTimeStamp[path] = 0;

        //送信する文字列
        string request = string.Format("{{\"platform\":{0},\"aol_id\":{1},\"path\":\"{2}\",\"sesid\":\"{3}\"}}", (int)ePlatform, GameStateManager.GetAolId(), filename, System_GlobalValue.GetNetworkInfo().iSessionID);

        // WWWで投げ方の問題か、D=下記が直接送られ、鯖で拾えないため WWWformによる送信に変更
        WWWForm oWWWForm = new WWWForm();
        // The JSON is posted as form field "D" to the API URL with "aol.php" replaced by
        // "info.php"; the doubled braces in the format string become literal JSON braces.
        oWWWForm.AddField("D", request);
        WWW www = new WWW(GameDefine.GetServerPath_API().Replace("aol.php", "info.php"), oWWWForm);

        yield return www;
        if (www != null && www.isDone && string.IsNullOrEmpty(www.error))
        {
            int iDummy = 0;
            int.TryParse(www.text, out iDummy);
            GameStateManager.dcAssetTimeStamp[path] = iDummy;
			www.Dispose();
			www = null;
        }
		yield break;
    }
}
