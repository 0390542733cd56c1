using System;

namespace System
{
  public static class DateTimeExtensions
  {
    static readonly DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

    /// <summary>
    /// Returns Unix epoch time!
    /// </summary>
    public static int UnixTime(this DateTime time) {

      // http://stackoverflow.com/questions/249760/how-to-convert-unix-timestamp-to-datetime-and-vice-versa
      // https://en.wikipedia.org/wiki/Unix_time


      // The date/time can only be in UTC or local-time as numbers have no "timezone"
      // This epoch is UTC as per the Unix spec of "measured since Jan 1st 1970 UTC".

      var timeUtc = time.Kind == DateTimeKind.Utc ? time : time.ToUniversalTime();

      // Performs a TimeSpan calculation from the UTC epoch.
      // TotalSeconds includes the fractional part, which the cast to int drops.

      return (int)(timeUtc - epoch).TotalSeconds;
    }
  }
}
