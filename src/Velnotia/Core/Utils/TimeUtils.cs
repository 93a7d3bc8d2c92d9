/*
 * Converts DateTime to and from seconds since the Unix epoch, turning local times into UTC first;
 * FromEpochSeconds gives UTC, so 90 maps to the epoch plus 1.5 minutes.
 */
using System;

namespace Velnotia.Core.Utils
{
    public static class TimeUtils
    {
        public static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        public static double ToEpochSeconds(this DateTime time)
        {
            return (time.ToUniversalTime() - Epoch).TotalSeconds;
        }

        public static DateTime FromEpochSeconds(double seconds)
        {
            return Epoch.AddSeconds(seconds);
        }
    }
}
