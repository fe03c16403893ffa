using System;

/// <summary>
/// UNIX時間( 1970/1/1 UTC からの秒 )の変換
/// </summary>
public static class UnixTime
{
	private static readonly DateTime UNIX_EPOCH = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

	private const string DATE3_FORMAT = "yyyy/MM/dd HH:mm";	// 日付書式3( 年/月/日 時:分 )

	public static long ToUnixTime(DateTime time)
	{
		return (long)(time.ToUniversalTime() - UNIX_EPOCH).TotalSeconds;
	}

	// UNIX時間( 秒 )から端末の時刻にする
	private static DateTime FromUnixTime(long seconds)
	{
		return UNIX_EPOCH.AddSeconds(seconds).ToLocalTime();
	}

	// UNIX時間( 秒 )を日付書式3( 年/月/日 時:分 )の文字列にする
	public static string FromUnixTimeDate3StringBySeconds(long seconds)
	{
		return FromUnixTime(seconds).ToString(DATE3_FORMAT);
	}
}
