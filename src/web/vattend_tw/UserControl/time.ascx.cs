/*
 * Shows the current date and time, in the zone named by the application's TimeZone setting, as
 * Chinese text spread over five labels on each page load. Page_Load gets the zone's current time
 * from ClsGetNow.GetNowTimeZone and splits it into year and month, day, weekday, long time and a
 * lunar-calendar line built by CNCalendar.CNDate. OnInit runs the empty InitializeComponent before
 * the base initialisation.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace WebJTClient
{
    public class time : System.Web.UI.UserControl
    {
        protected HtmlGenericControl DIV1;
        protected Label Label1;
        protected Label Label2;
        protected Label Label3;
        protected Label Label4;
        protected Label Label5;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Label3 gets the year and month joined with the Chinese year and month characters,
            // and Label5 gets the day number on its own.
            Label3.Text = ClsGetNow.GetNowTimeZone(Application["TimeZone"].ToString()).Year.ToString() + "年" + ClsGetNow.GetNowTimeZone(Application["TimeZone"].ToString()).Month.ToString() + "月";
            Label5.Text = ClsGetNow.GetNowTimeZone(Application["TimeZone"].ToString()).Day.ToString();
            // The lunar date is built from the date part only, so the Label4 text depends on the
            // day, not the time of day.
            CNCalendar.CNDate c = new CNCalendar.CNDate(ClsGetNow.GetNowTimeZone(Application["TimeZone"].ToString()).Date);
            // DayOfWeek.ToString() yields the English enum name, and all seven names are matched,
            // so Label1 is set on every load.
            switch (ClsGetNow.GetNowTimeZone(Application["TimeZone"].ToString()).DayOfWeek.ToString())
            {
                case "Monday":
                    Label1.Text = "星期一";
                    break;
                case "Tuesday":
                    Label1.Text = "星期二";
                    break;
                case "Wednesday":
                    Label1.Text = "星期三";
                    break;
                case "Thursday":
                    Label1.Text = "星期四";
                    break;
                case "Friday":
                    Label1.Text = "星期五";
                    break;
                case "Saturday":
                    Label1.Text = "星期六";
                    break;
                case "Sunday":
                    Label1.Text = "星期日";
                    break;
            }
            Label2.Text = ClsGetNow.GetNowTimeZone(Application["TimeZone"].ToString()).ToLongTimeString();
            // The text from GetLunarHolDay is shown after a lunar-calendar prefix.
            Label4.Text = "农历" + c.GetLunarHolDay();
        }

        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
        }
    }
}
