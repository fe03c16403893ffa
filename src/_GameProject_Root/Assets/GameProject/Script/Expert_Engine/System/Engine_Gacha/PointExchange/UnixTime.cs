using System;

/// <summary>
/// UNIX時間( 1970/1/1 UTC からの秒 )の変換
/// </summary>
public static class UnixTime
{
	private static readonly DateTime UNIX_EPOCH = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

	public static long ToUnixTime(DateTime time)
	{
		return (long)(time.ToUniversalTime() - UNIX_EPOCH).TotalSeconds;
	}
}
