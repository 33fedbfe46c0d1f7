/*
 * Date helpers over one text format, read and written with the invariant culture and compared with
 * local time.
 */
using System;
using System.Globalization;

public static class Util
{
    const string format24 = "yyyy-MM-dd HH:mm:ss";

    public static string Now24()
    {
        return DateTime.Now.ToString(format24, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Seconds left until date + sec; zero or less once that time has passed.
    /// </summary>
    public static int GetRemainSec24(string date, int sec)
    {
        // The result is rounded up: 0.2 s left gives 1, and 0.2 s past gives 0, so the wait counts
        // as over.
        return (int)Math.Ceiling(GetRemainTime(date, sec).TotalSeconds);
    }

    public static string GetDiffTime24(string date, int sec)
    {
        TimeSpan remain = GetRemainTime(date, sec);
        // Hours are total hours, so 26 h 5 min 3 s gives "26:05:03".
        return string.Format("{0:00}:{1:00}:{2:00}", (int)remain.TotalHours, remain.Minutes, remain.Seconds);
    }

    public static string GetRemainServerDate(string date)
    {
        TimeSpan remain = GetRemainTime(date, 0);
        // A date in the past shows as all zeros.
        if (remain < TimeSpan.Zero)
        {
            remain = TimeSpan.Zero;
        }

        return string.Format("{0}{1} {2:00}:{3:00}:{4:00}", remain.Days, Locale.Text("d"), remain.Hours, remain.Minutes, remain.Seconds);
    }

    public static int GetDiffDay(string date)
    {
        // Whole days passed, truncated: 1 day 23 hours gives 1.
        return (int)(DateTime.Now - Parse(date)).TotalDays;
    }

    static TimeSpan GetRemainTime(string date, int sec)
    {
        return Parse(date).AddSeconds(sec) - DateTime.Now;
    }

    static DateTime Parse(string date)
    {
        return DateTime.ParseExact(date, format24, CultureInfo.InvariantCulture);
    }
}
