using System;

/// <summary>
/// The device's clock as the game reads it: seconds since 1970 (UTC), the date, the weekday and
/// seconds since midnight (local time).
/// </summary>
public class SystemTools
{
	public static int GetSystemTimestamp()
	{
		return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
	}

	/// <summary>Today's date as "yyyy-MM-dd".</summary>
	public static string GetSystemYmd()
	{
		return DateTime.Now.ToString("yyyy-MM-dd");
	}

	/// <summary>0 is Sunday, 6 is Saturday.</summary>
	public static int GetSystemWeek()
	{
		return (int)DateTime.Now.DayOfWeek;
	}

	/// <summary>Seconds since midnight.</summary>
	public static int GetSystemTime()
	{
		return (int)DateTime.Now.TimeOfDay.TotalSeconds;
	}

	/// <summary>A "HH:mm" (or "HH:mm:ss") time of the tables as seconds since midnight.</summary>
	public static int GetConfigHourMinute(string time)
	{
		string[] parts = time.Split(':');
		int seconds = 0;
		for (int i = 0; i < 3; i++)
			seconds = seconds * 60 + (i < parts.Length ? int.Parse(parts[i]) : 0);
		return seconds;
	}
}
