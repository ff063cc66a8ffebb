/*
 * Date helpers that give milliseconds since the Unix epoch in UTC, and that drop the part of a
 * time below one second.
 */
using System;

namespace ValvoLin.Utilities
{
    public static class DateTimeExtensions
    {
        public static long ToJSTimeStamp(this DateTime dt)
        {
            return (long)dt.ToUniversalTime().Subtract(new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds;
        }

        public static DateTime TrimMilis(this DateTime dt)
        {
            // Subtracts the ticks left over past the last whole second, so 12:00:05.750 becomes
            // 12:00:05.000.
            return dt.AddTicks(-(dt.Ticks % TimeSpan.TicksPerSecond));
        }

    }
}
