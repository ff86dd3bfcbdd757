/*
 * Holds two small injected helpers. Stopwatch measures time elapsed since a snapshot, using
 * TimeProvider. StringFormatter formats numbers and dates with LocaleProvider's culture.
 */
using LanroNix.Utilities;
using BravoNor.Common;
using System;
using System.Globalization;
using UnityEngine;

namespace BravoNor.Utilities
{
    public class Stopwatch
    {
        [Inject]
        public TimeProvider TimeProvider { private get; set; }

        float SnapshottedTime;

        public virtual void SnapshotTime()
        {
            SnapshottedTime = TimeProvider.GetRealTimeSinceStartup();
        }

        /// <summary>
        /// Returns elapsed time since the last SnapshotTime; before any snapshot, SnapshottedTime
        /// is 0, giving time since startup.
        /// </summary>
        public virtual float GetElapsedTime()
        {
            return TimeProvider.GetRealTimeSinceStartup() - SnapshottedTime;
        }
    }
}

namespace BravoNor.Utilities
{
    public class StringFormatter
    {
        [Inject]
        public LocaleProvider LocaleProvider { private get; set; }

        public string FormatAsStoreNumber(string input)
        {
            // Parses with the invariant culture and only thousands separators allowed, so "1,234"
            // becomes 1234, while signed or decimal input fails and is returned unchanged.
            if (int.TryParse(input, System.Globalization.NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out int value))
            {
                // Zero decimal digits make "N" print a grouped integer in the locale's style, e.g.
                // 1234 as "1.234" where "." groups thousands.
                LocaleProvider.GetCultureInfo().NumberFormat.NumberDecimalDigits = 0;

                return value.ToString("N", LocaleProvider.GetCultureInfo().NumberFormat);
            }

            return input;
        }

        public string FormatDate(DateTime input, string dateFormatString)
        {
            CultureInfo cultureInfo = LocaleProvider.GetCultureInfo();
            string result = input.ToString(dateFormatString, cultureInfo);

            return result;
        }
    }
}
