/*
 * Converts a DateTime to seconds or milliseconds since the Unix epoch, as a double.
 */
using System;

namespace BravoNor.Engine.Utilities
{
    /// <summary>
    /// Conversions between DateTime and Unix epoch time.
    /// </summary>
    public static class DateTimeUtils
    {
        public static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        public static double ToEpochTimeSeconds(DateTime dateTime)
        {
            // Local and Unspecified kinds are both converted as local time first; 1970-01-02 00:00
            // UTC gives 86400, and earlier dates give negative values.
            return (dateTime.ToUniversalTime() - Epoch).TotalSeconds;
        }

        public static double ToEpochTimeMillis(DateTime dateTime)
        {
            return (dateTime.ToUniversalTime() - Epoch).TotalMilliseconds;
        }
    }
}
