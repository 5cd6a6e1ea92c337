using System;
using UnityEngine;

// The server's clock, taken from the Date of the first answer and carried on by the game clock.
public class AdjustLocalTime
{
	private static DateTime serverTime = DateTime.Now;
	private static float atGameTime = Time.time;

	public static void setServerTime(DateTime now)
	{
		serverTime = now;
		atGameTime = Time.time;
	}

	public static DateTime getServerTimeNow()
	{
		return serverTime.AddSeconds(Time.time - atGameTime);
	}

	public static long getServerUnixTimeNow()
	{
		return DateHelper.DateTimeToUnixTimeStamp(getServerTimeNow());
	}
}
