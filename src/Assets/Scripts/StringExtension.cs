using System;
using UnityEngine;

/// <summary>
/// Helpers that wrap strings in Unity rich-text tags and format log lines.
/// </summary>
public static class StringExtension
{
    /// <summary>
    /// 文字列に色をつける
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    public static string ToColor(this string str, string colorName)
    {
        // The tags render as color only where rich text is enabled, such as the console. Elsewhere
        // they show as plain text.
        return string.Format("<color=\"{0}\">{1}</color>", colorName, str);
    }
    /// <summary>
    /// 文字を黒くする
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    public static string ToBlack(this string str)
    {
        // Each color helper passes a fixed color name. For example, "ok".ToRed() gives
        // <color="red">ok</color>.
        return str.ToColor("black");
    }
    /// <summary>
    /// 文字を青くする
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    public static string ToBlue(this string str)
    {
        return str.ToColor("blue");
    }
    /// <summary>
    /// 文字を茶色くする
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    public static string ToBrown(this string str)
    {
        return str.ToColor("brown");
    }
    /// <summary>
    /// 文字をシアンにする
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    public static string ToCyan(this string str)
    {
        return str.ToColor("cyan");
    }
    /// <summary>
    /// 文字を暗い青にする
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    public static string ToDarkblue(this string str)
    {
        return str.ToColor("darkblue");
    }
    /// <summary>
    /// 文字を緑にする
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    public static string ToGreen(this string str)
    {
        return str.ToColor("green");
    }
    /// <summary>
    /// 文字を灰黒にする
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    public static string ToGrey(this string str)
    {
        return str.ToColor("grey");
    }
    /// <summary>
    /// 文字を水色にする
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    public static string ToLightblue(this string str)
    {
        return str.ToColor("lightblue");
    }
    /// <summary>
    /// 文字のを黄緑にする
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    public static string ToLime(this string str)
    {
        return str.ToColor("lime");
    }
    /// <summary>
    /// 文字を赤紫にする
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    public static string ToMagenta(this string str)
    {
        return str.ToColor("magenta");
    }
    /// <summary>
    /// 文字をマルーンにする
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    public static string ToMaroon(this string str)
    {
        return str.ToColor("maroon");
    }
    /// <summary>
    /// 文字を藍色にする
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    public static string ToNavy(this string str)
    {
        return str.ToColor("navy");
    }
    /// <summary>
    /// 文字をオリーブ色にする
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    public static string ToOlive(this string str)
    {
        return str.ToColor("olive");
    }
    /// <summary>
    /// 文字をオレンジにする
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    public static string ToOrange(this string str)
    {
        return str.ToColor("orange");
    }
    /// <summary>
    /// 文字を紫にする
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    public static string ToPurple(this string str)
    {
        return str.ToColor("purple");
    }
    /// <summary>
    /// 文字を赤にする
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    public static string ToRed(this string str)
    {
        return str.ToColor("red");
    }
    /// <summary>
    /// 文字を銀色にする
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    public static string ToSilver(this string str)
    {
        return str.ToColor("silver");
    }
    /// <summary>
    /// 文字をティール色にする
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    public static string ToTeal(this string str)
    {
        return str.ToColor("teal");
    }
    /// <summary>
    /// 文字を白くする
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    public static string ToWhite(this string str)
    {
        return str.ToColor("white");
    }
    /// <summary>
    /// 文字を黄色にする
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    public static string ToYellow(this string str)
    {
        return str.ToColor("yellow");
    }

    /// <summary>
    /// 文字を太文字にする
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    public static string ToBold(this string str)
    {
        // Calls nest from the inside out. For example, "x".ToBold().ToCyan() gives
        // <color="cyan"><b>x</b></color>.
        return string.Format("<b>{0}</b>", str);
    }
    /// <summary>
    /// 文字を斜体にする
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    public static string ToItalic(this string str)
    {
        return string.Format("<i>{0}</i>", str);
    }

    /// <summary>
    /// 書式文字列に引数を埋め込んで出力。
    /// 引数が1～10個以外の場合は空文字列
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    public static string fmt(this string str, params object[] args)
    {
        // No arguments, or more than ten, returns an empty string rather than str itself. Braces
        // in str are still parsed, so a literal brace must be doubled.
        switch (args.Length)
        {
            case 1:
                return string.Format(str, args[0]);
            case 2:
                return string.Format(str, args[0], args[1]);
            case 3:
                return string.Format(str, args[0], args[1], args[2]);
            case 4:
                return string.Format(str, args[0], args[1], args[2], args[3]);
            case 5:
                return string.Format(str, args[0], args[1], args[2], args[3], args[4]);
            case 6:
                return string.Format(str, args[0], args[1], args[2], args[3], args[4], args[5]);
            case 7:
                return string.Format(str, args[0], args[1], args[2], args[3], args[4], args[5], args[6]);
            case 8:
                return string.Format(str, args[0], args[1], args[2], args[3], args[4], args[5], args[6], args[7]);
            case 9:
                return string.Format(str, args[0], args[1], args[2], args[3], args[4], args[5], args[6], args[7], args[8]);
            case 10:
                return string.Format(str, args[0], args[1], args[2], args[3], args[4], args[5], args[6], args[7], args[8], args[9]);
            default:
                return string.Empty;
        }
    }
    /// <summary>
    /// ログで使用する文字列の前半戦
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    public static string Info(this string str)
    {
        // Placeholders are matched by index, not by order: {2} is the time, {1} the tag and {0}
        // the message. The result looks like "[yyyy-MM-dd HH:mm:ss][INFO] message". The message is
        // passed as an argument, so braces in it are not parsed. The escaped colons stay literal
        // instead of becoming the culture's time separator.
        return fmt("[{2}]{1} {0}",
            str,
            "[INFO]".ToBold().ToCyan(),
            DateTime.Now.ToString(@"yyyy-MM-dd HH\:mm\:ss")
            );
    }
}
