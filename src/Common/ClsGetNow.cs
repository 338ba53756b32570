/*
 * Derives local time as UTC plus an hour offset given as text. From that time and a shared Random
 * it builds hexadecimal numbers for a whole submission and prefixes for single bets.
 */
using System;

/// <summary>
/// 按设定时区取得当前时间及单号
/// </summary>
public static class ClsGetNow
{
    private static readonly Random mRandom = new Random();

    //时区(与UTC相差的小时数)的当前时间
    public static DateTime GetNowTimeZone(string vTimeZone)
    {
        // double.Parse throws on text that isn't a number; "8" gives UTC+8 and "-5" gives UTC-5.
        return DateTime.UtcNow.AddHours(double.Parse(vTimeZone));
    }

    //一次提交的单号: 当天日期时间加随机数的十六进制
    public static string GetTodayRandomHex(string vTimeZone)
    {
        DateTime now = GetNowTimeZone(vTimeZone);
        return Convert.ToString(long.Parse(now.ToString("yyMMddHHmmss")), 16) + NextRandom(0x10000).ToString("x4");
    }

    //每注流水号的前缀: 当前时间(毫秒)加随机数的十六进制
    public static string GetNowTimeRandomHex(string vTimeZone)
    {
        DateTime now = GetNowTimeZone(vTimeZone);
        // At 13:05:07.123 the digits 130507123 are parsed as one number and written in hex, then
        // two hex digits from 0–255 follow.
        return Convert.ToString(long.Parse(now.ToString("HHmmssfff")), 16) + NextRandom(0x100).ToString("x2");
    }

    private static int NextRandom(int vMax)
    {
        // The lock is needed because one Random instance is shared by every caller, and Random is
        // not thread-safe.
        lock (mRandom)
        {
            return mRandom.Next(vMax);
        }
    }
}
