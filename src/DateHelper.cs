/*
 * Converts times to Unix seconds and formats countdowns against the server clock.
 */
using System;

public class DateHelper
{
	private static readonly DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

	public static long DateTimeToUnixTimeStamp(DateTime time)
	{
		return (long)(time.ToUniversalTime() - epoch).TotalSeconds;
	}

	// the template's {0} becomes the time left until end, as hh:mm:ss
	public static string ReplaceTimeSecond(string template, DateTime end)
	{
		TimeSpan left = end - AdjustLocalTime.getServerTimeNow();
		if (left < TimeSpan.Zero)
			left = TimeSpan.Zero;
		// Hours are total hours, so 26 h 5 min 3 s shows as 26:05:03; an end in the past shows
		// 00:00:00.
		return string.Format(template, string.Format("{0:00}:{1:00}:{2:00}", (int)left.TotalHours, left.Minutes, left.Seconds));
	}
}
