using System;

namespace Util
{
	public static class DateTimeUtil
	{
		public static long GetUnixTime()
		{
			return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		}

		public static long GetUnixTimeInMilliseconds()
		{
			return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
		}

		/// <summary>
		/// A span of seconds as "2d 03h" when it lasts a day or more, else as "03:04:05".
		/// </summary>
		public static string ReadableStringForUnixTimestamp(long seconds)
		{
			// Capped at the longest span: a live event counts long.MaxValue until its first tick.
			TimeSpan span = TimeSpan.FromSeconds(Math.Min(Math.Max(0, seconds), (long)TimeSpan.MaxValue.TotalSeconds));
			if (span.Days > 0)
			{
				return string.Format("{0}d {1:00}h", span.Days, span.Hours);
			}
			return string.Format("{0:00}:{1:00}:{2:00}", span.Hours, span.Minutes, span.Seconds);
		}

		/// <summary>
		/// Whether now lies between the two unix times, both included.
		/// </summary>
		public static bool IsNowInRange(long start, long end)
		{
			long now = GetUnixTime();
			return start <= now && now <= end;
		}
	}
}
