/*
 * Turns raw numbers into display strings with culture-independent formatting, so the output does
 * not change with the device locale.
 */
using System;
using System.Globalization;

namespace WelbeVel
{
    public static class UtilityFunctions
    {
        // 12500 -> "12,500"
        public static string ConvertToMoney(int value)
        {
            return value.ToString("N0", CultureInfo.InvariantCulture);
        }

        // Milliseconds as "mm:ss:ff" (minutes, seconds, hundredths).
        public static string FormatedToTime(long milliseconds)
        {
            TimeSpan time = TimeSpan.FromMilliseconds(milliseconds);
            // Minutes come from TotalMinutes, so they go past 59: 3,725,430 ms gives "62:05:43".
            // Hundredths are truncated, not rounded.
            return string.Format("{0:00}:{1:00}:{2:00}", (int)time.TotalMinutes, time.Seconds, time.Milliseconds / 10);
        }
    }
}
