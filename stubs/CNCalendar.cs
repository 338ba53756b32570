// Stand-in for the outside lunar calendar library CNCalendar (used by web/vattend_tw/UserControl/time.ascx.cs).
// Only CNDate(DateTime) and GetLunarHolDay(), computed with .NET's ChineseLunisolarCalendar.
using System;
using System.Globalization;

namespace CNCalendar
{
    public class CNDate
    {
        private static readonly ChineseLunisolarCalendar Lunar = new ChineseLunisolarCalendar();
        private static readonly string[] MonthNames = { "正", "二", "三", "四", "五", "六", "七", "八", "九", "十", "冬", "腊" };
        private static readonly string[] DayNames = { "初", "十", "廿", "三" };
        private static readonly string[] Digits = { "十", "一", "二", "三", "四", "五", "六", "七", "八", "九" };

        private readonly int mMonth;
        private readonly int mDay;
        private readonly bool mLeap;
        private readonly bool mLastDayOfYear;

        public CNDate(DateTime date)
        {
            int year = Lunar.GetYear(date);
            int month = Lunar.GetMonth(date);
            int leapMonth = Lunar.GetLeapMonth(year);
            mLeap = month == leapMonth;
            mMonth = leapMonth > 0 && month >= leapMonth ? month - 1 : month;
            mDay = Lunar.GetDayOfMonth(date);
            mLastDayOfYear = Lunar.GetDayOfYear(date) == Lunar.GetDaysInYear(year);
        }

        //农历月日，节日时附节日名
        public string GetLunarHolDay()
        {
            string text = (mLeap ? "闰" : "") + MonthNames[mMonth - 1] + "月" + DayText(mDay);
            string holiday = Holiday();
            return holiday == "" ? text : text + " " + holiday;
        }

        private static string DayText(int day)
        {
            if (day == 10) return "初十";
            if (day == 20) return "二十";
            if (day == 30) return "三十";
            return DayNames[day / 10] + Digits[day % 10];
        }

        private string Holiday()
        {
            if (mLastDayOfYear) return "除夕";
            if (mLeap) return "";
            switch (mMonth * 100 + mDay)
            {
                case 101: return "春节";
                case 115: return "元宵节";
                case 202: return "龙抬头";
                case 505: return "端午节";
                case 707: return "七夕";
                case 715: return "中元节";
                case 815: return "中秋节";
                case 909: return "重阳节";
                case 1208: return "腊八节";
                default: return "";
            }
        }
    }
}
