/*
 * Formats a byte count as a readable size, using one decimal and units from B up to EB.
 */
using BravoNor.Common;
using BravoNor.Utilities;
using UnityEngine;

namespace BravoNor.Utilities
{
    public class TextUtils
    {
        public static string FormatBytes(long byteCount)
        {
            string[] suf = {
                "B",
                "KB",
                "MB",
                "GB",
                "TB",
                "PB",
                "EB",
            };

            // Zero is handled separately because the logarithm of 0 cannot pick a unit.
            if (byteCount == 0)
            {
                return "0 " + suf[0];
            }

            long bytes = System.Math.Abs(byteCount);
            // Example: 1536 gives log base 1024 of about 1.06, so place 1, and 1536/1024 = 1.5,
            // printed as "1.5 KB". The sign is restored afterwards, so -2048 prints "-2 KB".
            int place = System.Convert.ToInt32(System.Math.Floor(System.Math.Log(bytes, 1024)));
            double size = System.Math.Round(bytes / System.Math.Pow(1024, place), 1);
            return (System.Math.Sign(byteCount) * size).ToString() + " " + suf[place];
        }
    }
}
