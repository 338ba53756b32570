/*
 * End-to-end checks of the running site: they log in through Browser, then compare pages, alert
 * texts and tmchip and systemusers rows read through Db. They depend on seed data such as member1
 * and member2, company C01 in period 2026140, a credit of 100000 and number 10 closed. Rows
 * written by one test stay for the next, so tests compare counts before and after or wager on
 * numbers and amounts no other test uses. Tests that change shared rows undo the change in
 * finally.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Xunit;

public class LoginTests
{
    [Fact]
    public void SeedMemberLogsInToTheHeader()
    {
        var browser = new Browser();
        // Uses a fresh Browser rather than LoggedIn so the login response and its final Url can be
        // checked.
        string html = browser.Post("/login.aspx", ("TxtUserId", "member1"), ("TxtPassword", "pass1"), ("ButLogin", "登录"));
        Assert.EndsWith("/WebLh/member/app/lt_header.aspx", browser.Url);
        // The header page links to the special number page of class 01.
        Assert.Contains("order_Tm.aspx?tmClassId=01", html);
    }

    [Fact]
    public void WrongPasswordGetsTheMessageAndNoSession()
    {
        var browser = new Browser();
        string html = browser.Post("/login.aspx", ("TxtUserId", "member1"), ("TxtPassword", "wrong"), ("ButLogin", "登录"));
        Assert.Contains("帐号或密码错误", html);
        // The failed login left no session, so the order page sends the browser back to the login
        // page.
        browser.Get("/App/member/WebLh_FT/order_Tm.aspx?tmClassId=01");
        Assert.EndsWith("/login.aspx", browser.Url);
        // The stored column is not the password itself.
        string stored = (string)Db.Scalar("SELECT UserPassword FROM systemusers WHERE UserId = 'member1'");
        // Typing the stored hash text as the password must fail too, so knowing the column's value
        // does not let anyone in.
        Assert.Contains("帐号或密码错误", browser.Post("/login.aspx", ("TxtUserId", "member1"), ("TxtPassword", stored), ("ButLogin", "登录")));
    }
}

public class HeaderTests
{
    // Web.config's SysTm3DP3 is "110": P3 is not offered; member1 has no 3D right, member2 has it.
    [Fact]
    public void LinkHiddenWhenItsDigitOrTheMembersRightIsZero()
    {
        string first = Browser.LoggedIn().Get("/WebLh/member/app/lt_header.aspx");
        Assert.Contains("id=\"TmLine\"", first);
        Assert.DoesNotContain("id=\"D3Line\"", first);
        Assert.DoesNotContain("id=\"P3Line\"", first);
        // A second LoggedIn is a new Browser with its own cookies, so member2's header is built
        // from member2's session.
        string second = Browser.LoggedIn("member2", "pass2").Get("/WebLh/member/app/lt_header.aspx");
        Assert.Contains("id=\"D3Line\"", second);
        Assert.DoesNotContain("id=\"P3Line\"", second);
    }
}

public class SpecialNumberTests
{
    const string Page = "/App/member/WebLh_FT/order_Tm.aspx?tmClassId=01";

    static string Link(string html, string id) => Browser.Attribute(html, id, "href");

    [Fact]
    public void PageShowsPeriodMemberCreditAndOddsWithTheClosedNumber()
    {
        string html = Browser.LoggedIn().Get(Page);
        Assert.Equal("2026140", Browser.Text(html, "Labtmwinno"));
        Assert.Equal("member1", Browser.Text(html, "TxtUsername"));
        // Available credit is 100000 minus what member1 has used so far, read at that moment, so
        // wagers left by earlier tests don't break the check.
        Assert.Equal(100000m - Db.Used("member1"), decimal.Parse(Browser.Text(html, "Labxynd"), CultureInfo.InvariantCulture));
        Assert.Equal("港币", Browser.Text(html, "LabBzname"));
        // TxtTmpl holds one odd per number, comma-separated, with index i for number i + 1. Index
        // 9 is number 10, closed in the seed, so its odd reads 0 and its cell takes the Stop
        // class.
        string[] odds = Browser.Attribute(html, "TxtTmpl", "value").Split(',');
        Assert.Equal("0", odds[9]);
        Assert.Equal("left_snq_wagertable_Stop", Browser.Attribute(html, "tm10", "class"));
        // LabDz is the per-number limit of 5000.00 that the 13#5001 wager exceeds below.
        Assert.Equal("5000.00", Browser.Text(html, "LabDz"));
    }

    [Fact]
    public void QuickSelectLinksCarryTheirNumbers()
    {
        string html = Browser.LoggedIn().Get(Page);
        // Builds 01.03.05. up to 49.: 2 * i + 1 for i from 0 to 24 gives 25 numbers, each two
        // digits and a dot.
        string odd = string.Concat(Enumerable.Range(0, 25).Select(i => (2 * i + 1).ToString("00") + "."));
        Assert.Equal("javascript:SelectBallType('" + odd + "')", Link(html, "ContTmDr"));
        Assert.Equal("javascript:SelectBallType('07.19.31.43.')", Link(html, "ContPa"));
        foreach (string value in new[] { "jq", "qian", "jin" })
        {
            // These sets come from tmcombo, so the expected numbers are read from the table rather
            // than written out.
            string numbers = (string)Db.Scalar("SELECT TmNo FROM tmcombo WHERE Tmvalue = ?", value);
            Assert.Equal("javascript:SelectBallType('" + numbers + "')", Link(html, "Cont_" + value));
        }
    }

    [Fact]
    public void TwoNumbersWriteTwoRowsWithTheirOddsAndUseTheCredit()
    {
        var browser = Browser.LoggedIn();
        decimal used = Db.Used("member1");
        // WagerTxt holds number#amount pairs joined by @: here 15 on number 11 and 25 on number
        // 12.
        string html = browser.Post(Page, ("WagerTxt", "11#15@12#25"), ("ButOk", "下注"));
        Assert.Contains("提示信息！金额提交完成！请在下注状况中核对！ ", Browser.Alerts(html));
        Assert.Equal(1, Db.Rows("TmTypeId = '11' AND Amount = 15 AND Pl = 41.5 AND UserId = 'member1'"));
        Assert.Equal(1, Db.Rows("TmTypeId = '12' AND Amount = 25 AND Pl = 41.5 AND UserId = 'member1'"));
        // Used credit grows by 15 + 25 = 40.
        Assert.Equal(used + 40, Db.Used("member1"));
    }

    [Fact]
    public void RejectedWagersWriteNoRow()
    {
        var browser = Browser.LoggedIn();
        // 1 = 1 counts every tmchip row, so any row written by the four refused posts would show.
        long rows = Db.Rows("1 = 1");
        Assert.Contains("提示信息！ 特码号：50 有错误！", Browser.Alerts(browser.Post(Page, ("WagerTxt", "50#10"), ("ButOk", "下注"))));
        // 5001 is one over the limit of 5000.00 shown on the page.
        Assert.Contains("单号金额大于限额！不能提交--特码13  当前可用额度为:5000.00",
            Browser.Alerts(browser.Post(Page, ("WagerTxt", "13#5001"), ("ButOk", "下注"))));
        Assert.Contains("单号已封！不能提交--特码10  当前已封.", Browser.Alerts(browser.Post(Page, ("WagerTxt", "10#20"), ("ButOk", "下注"))));
        // The post also holds a valid 13#20, yet nothing is written: one bad pair refuses the
        // whole post, and -50 is reported against the 10.00 minimum.
        Assert.Contains("单号金额小于最低限额！不能提交--特码16  当前最低限额为:10.00",
            Browser.Alerts(browser.Post(Page, ("WagerTxt", "13#20@16#-50"), ("ButOk", "下注"))));
        Assert.Equal(rows, Db.Rows("1 = 1"));
    }

    [Fact]
    public void FailedCreditUpdateLeavesNoRow() =>
        Browser.FailedCreditUpdateLeavesNoRow(Page, "TmTypeId IN ('17', '18')", ("WagerTxt", "17#10@18#10"), ("ButOk", "下注"));

    [Fact]
    public void WagersPostedAtOnceTakeNoMoreThanTheCredit() =>
        Browser.OnlyOneOfFiveAtOnceFitsTheCredit(Page, i => new[] { ("WagerTxt", (40 + i) + "#20"), ("ButOk", "下注") });

    [Fact]
    public void ClosedPeriodRefusesTheWager()
    {
        var browser = Browser.LoggedIn();
        browser.Get(Page);
        // Moves the company's close time to a day ago. Finally sets it to two days ahead of now
        // rather than back to the old value.
        Db.Scalar("UPDATE TmNoWin SET tmwinend = DATE_SUB(NOW(), INTERVAL 1 DAY) WHERE CoNo = 'C01'");
        try
        {
            string html = browser.Post(Page, ("WagerTxt", "14#10"), ("ButOk", "下注"));
            Assert.Contains("提示信息！ 已封盘不能提交！ ", Browser.Alerts(html));
            // Number 14 is wagered only here.
            Assert.Equal(0, Db.Rows("TmTypeId = '14'"));
        }
        finally
        {
            Db.Scalar("UPDATE TmNoWin SET tmwinend = DATE_ADD(NOW(), INTERVAL 2 DAY) WHERE CoNo = 'C01'");
        }
    }

    [Fact]
    public void WagersPastTheAutoStepLowerTheOddsOnTheNextLoad()
    {
        var browser = Browser.LoggedIn();
        // 1000 on number 15 passes the automatic step, so on reload index 14 (number 15) drops
        // from 41.5 to 41 while index 15 (number 16) keeps 41.5.
        browser.Post(Page, ("WagerTxt", "15#1000"), ("ButOk", "下注"));
        string[] odds = Browser.Attribute(browser.Get(Page), "TxtTmpl", "value").Split(',');
        Assert.Equal("41", odds[14]);
        Assert.Equal("41.5", odds[15]);
    }
}

public class SingleBetTests
{
    const string Page = "/member/WebLh/FT_order.aspx?tmClassId=05&TmTypeId=0501";

    [Fact]
    public void PageShowsOddsAndLimitsAndABetWritesOneRow()
    {
        var browser = Browser.LoggedIn();
        string html = browser.Get(Page);
        // The page shows the type's odds of 1.95, a minimum of 10.00 and its caption.
        Assert.Equal("1.95", Browser.Text(html, "LabPL"));
        Assert.Equal("10.00", Browser.Text(html, "LabDd"));
        Assert.Equal("特码单双", Browser.Text(html, "LabTzC"));
        long rows = Db.Rows("TmTypeId = '0501'");
        // A single bet posts its amount in gold and adds exactly one row of type 0501.
        html = browser.Post(Page, ("gold", "30"), ("ButCmdData", "下注"));
        Assert.Contains("提示信息！金额提交完成！请在下注状况中核对！ ", Browser.Alerts(html));
        Assert.Equal(rows + 1, Db.Rows("TmTypeId = '0501'"));
    }

    [Fact]
    public void AmountUnderTheMinimumIsRefused()
    {
        string html = Browser.LoggedIn().Post(Page, ("gold", "5"), ("ButCmdData", "下注"));
        // 5 is under the 10.00 minimum, so the refusal names the minimum and no row of amount 5
        // exists.
        Assert.Contains("单注金额小于最低限额！不能提交--特单  当前最低限额为:10.00", Browser.Alerts(html));
        Assert.Equal(0, Db.Rows("TmTypeId = '0501' AND Amount = 5"));
    }

    // No other test bets 40 on it.
    [Fact]
    public void FailedCreditUpdateLeavesNoRow() =>
        Browser.FailedCreditUpdateLeavesNoRow(Page, "TmTypeId = '0501' AND Amount = 40", ("gold", "40"), ("ButCmdData", "下注"));

    [Fact]
    public void BetsPostedAtOnceTakeNoMoreThanTheCredit() =>
        Browser.OnlyOneOfFiveAtOnceFitsTheCredit(Page, i => new[] { ("gold", "20"), ("ButCmdData", "下注") });

    [Fact]
    public void NoTypeRedirectsToTheGameList()
    {
        var browser = Browser.LoggedIn();
        browser.Get("/member/WebLh/FT_order.aspx");
        // Without TmTypeId the page sends the member to the game list of type TM.
        Assert.EndsWith("/member/App/select_lt.aspx?GameType=TM", browser.Url);
    }
}

public class CombinationBetTests
{
    const string Page = "/member/App/WebLh_FT_order_Lm.aspx?tmClassId=38&TmTypeId=3801";

    [Fact]
    public void ZodiacScriptIsWrittenAndTwoCombinationsWriteTwoRows()
    {
        var browser = Browser.LoggedIn();
        string html = browser.Get(Page);
        Assert.Contains("ChipNoSx_Tag[1] ='鼠';", html);
        Assert.Contains("ChipNoSx_Property[7] =true;", html);
        // Each combination is numbers$names$amount, and combinations are joined by @: 10 on 3;4
        // named 虎,兔, then 20 on 5;7 named 龙,马.
        html = browser.Post(Page, ("WagerTxt", "3;4$虎,兔$10@5;7$龙,马$20"), ("ButCmdData", "下注"));
        Assert.Contains("提示信息！金额提交完成！请在下注状况中核对！ ", Browser.Alerts(html));
        // The names are stored in TmNoMemo as 二肖(...), and this pair takes odds of 5.2.
        Assert.Equal(1, Db.Rows("TmNoValue = '3;4' AND TmNoMemo = '二肖(虎,兔)' AND Pl = 5.2 AND Amount = 10"));
        // 马 (Tmid 7) holds 49: that combination takes the Pla odds
        Assert.Equal(1, Db.Rows("TmNoValue = '5;7' AND TmNoMemo = '二肖(龙,马)' AND Pl = 4.6 AND Amount = 20"));
    }

    [Fact]
    public void SumAboveTheCreditIsRefused()
    {
        var browser = Browser.LoggedIn();
        browser.Get(Page);
        decimal used = Db.Used("member1");
        // Leaves 5 available, so a wager of 10 is over the credit and the alert shows 5.00.
        Db.Scalar("UPDATE systemusers SET xyndyy = xynd - 5 WHERE UserId = 'member1'");
        try
        {
            string html = browser.Post(Page, ("WagerTxt", "8;9$羊,猴$10"), ("ButCmdData", "下注"));
            Assert.Contains("信誉额度金额超限！不能提交--  当前可用额度为:5.00", Browser.Alerts(html));
            Assert.Equal(0, Db.Rows("TmNoValue = '8;9'"));
        }
        finally
        {
            Db.Scalar("UPDATE systemusers SET xyndyy = ? WHERE UserId = 'member1'", used);
        }
    }

    [Fact]
    public void NegativeAmountIsRefused()
    {
        string html = Browser.LoggedIn().Post(Page, ("WagerTxt", "10;11$狗,猪$-30"), ("ButCmdData", "下注"));
        // A negative amount is reported as a bad amount, not as being under the minimum.
        Assert.Contains("提示信息！ 金额：-30 有错误！", Browser.Alerts(html));
        Assert.Equal(0, Db.Rows("TmNoValue = '10;11'"));
    }

    [Fact]
    public void FailedCreditUpdateLeavesNoRow() =>
        Browser.FailedCreditUpdateLeavesNoRow(Page, "TmNoValue IN ('1;12', '2;12')", ("WagerTxt", "1;12$鼠,猪$10@2;12$牛,猪$10"), ("ButCmdData", "下注"));

    [Fact]
    public void CombinationsPostedAtOnceTakeNoMoreThanTheCredit() =>
        Browser.OnlyOneOfFiveAtOnceFitsTheCredit(Page, i => new[] { ("WagerTxt", "6;" + (i + 7) + "$蛇,x$20"), ("ButCmdData", "下注") });
}

public class LookUpTests
{
    [Fact]
    public void OddsLookUpGivesCaptionOddsAndOddsAWithZeroForTheClosedOne()
    {
        // classStr is a filter passed URL-encoded, here TmTypeId in ('09','10','0501').
        string text = Browser.LoggedIn().Get("/member/WebLh/lg_Gettmpl.aspx?classStr=TmTypeId%20in%20('09','10','0501')");
        // Each entry is caption/odds/odds A followed by a semicolon: type 0501 shows its caption
        // 特单, and the closed number 10 shows 0 for both.
        Assert.Equal("09/41.5/41.5;10/0/0;特单/1.95/1.95;", text.Trim());
        // The filter's quoted values are bound; anything but its columns, and/or/in and comparisons is refused.
        text = Browser.LoggedIn().Get("/member/WebLh/lg_Gettmpl.aspx?classStr=TmClassId%3D(select%20'05')");
        Assert.Contains("类别条件有错误", text);
        Assert.DoesNotContain("特单", text);
    }

    [Fact]
    public void PropertyLinksCarryTheCombosNumbers()
    {
        var browser = Browser.LoggedIn();
        string html = browser.Get("/member/WebLh/webPropertyshow.aspx");
        Assert.Equal("javascript:SelectBallType('01.13.25.37.49.')", Browser.Attribute(html, "Cont_7", "href"));
        // The expected numbers are read from tmcombo, so the links are checked against the table,
        // not against written-out lists.
        Assert.Equal("javascript:SelectBallType('" + Db.Scalar("SELECT TmNo FROM tmcombo WHERE Tmvalue = 'tu'") + "')",
            Browser.Attribute(html, "Cont_tu", "href"));
        string zodiacs = browser.Get("/member/WebLh/webPropertySX.aspx");
        Assert.Equal("javascript:SelectBallType('" + Db.Scalar("SELECT TmNo FROM tmcombo WHERE TmCaption = 'tmproperty' AND Tmid = 1") + "')",
            Browser.Attribute(zodiacs, "Cont_1", "href"));
        Assert.Equal("javascript:SelectBallType('" + Db.Scalar("SELECT TmNo FROM tmcombo WHERE TmCaption = 'tmproperty' AND Tmid = 7") + "')",
            Browser.Attribute(zodiacs, "Cont_7", "href"));
    }
}

public class DrawAndRulesTests
{
    [Fact]
    public void LiveDrawShowsThePeriodAndItsBalls()
    {
        // Needs no login: CoNo in the query names the company.
        string html = new Browser().Get("/WebTm/lt_s/sub.aspx?CoNo=C01");
        Assert.Contains("现场直播 第140期", html);
        Assert.Equal("3", Browser.Text(html, "BallLen"));
        Assert.Contains("<span class=\"ball\">12</span> <span class=\"ball\">25</span> <span class=\"ball\">33</span>", html);
        // With no session and no CoNo it redirects, and still gives its connection back.
        var visitor = new Browser();
        // 110 requests with no session and no CoNo. The database's count of lh connections must
        // then stay between 1 and 50. Db's own query counts as one, and a page keeping one
        // connection per request would pass 110.
        for (int i = 0; i < 110; i++) visitor.Get("/WebTm/lt_s/sub.aspx");
        Assert.InRange(Convert.ToInt64(Db.Scalar("SELECT COUNT(*) FROM information_schema.processlist WHERE user = 'lh'")), 1, 50);
    }

    [Fact]
    public void RulesShowTheCompanysBylawElseTheResourceAndTheTimeControl()
    {
        string html = Browser.LoggedIn().Get("/web/vattend_tw/roul_lt_tw.aspx");
        Assert.Contains("金龙彩特码规则", Browser.Text(html, "Roul_lt"));
        // The day is taken at UTC+8, and DayOfWeek 0 is Sunday, so 3 (Wednesday) picks 三 and gives
        // 星期三.
        string weekday = "星期" + "日一二三四五六"[(int)DateTime.UtcNow.AddHours(8).DayOfWeek];
        Assert.Contains(weekday, Browser.Text(html, "time1_Label1"));
        Assert.StartsWith("农历", Browser.Text(html, "time1_Label4"));
        int day = new ChineseLunisolarCalendar().GetDayOfMonth(DateTime.UtcNow.AddHours(8));
        // A multiple of ten gives 初十, 二十 or 三十. Any other day takes 初, 十 or 廿 by its tens and a
        // digit by its ones, so 5 gives 初五, 15 gives 十五 and 21 gives 廿一.
        string dayText = day % 10 == 0 ? "初二三"[day / 10 - 1] + "十" : "初十廿"[day / 10] + "十一二三四五六七八九"[day % 10].ToString();
        Assert.Contains("月" + dayText, Browser.Text(html, "time1_Label4"));
        string other = Browser.LoggedIn("member2", "pass2").Get("/web/vattend_tw/roul_lt_tw.aspx");
        // member2's company shows a different rules text from member1's.
        Assert.Contains("六合彩规则", Browser.Text(other, "Roul_lt"));
    }
}

public class TestPageTests
{
    const string Page = "/WebLh/member/WebLh/Default.aspx";

    /// <summary>
    /// The textarea's text, HTML-decoded so it can be compared with the fetched page.
    /// </summary>
    static string Result(string html) => WebUtility.HtmlDecode(Browser.Text(html, "TxtGetHttp"));

    [Fact]
    public void GetAndPostShowTheAnswerAndAnErrorWhereNothingListens()
    {
        var browser = new Browser();
        // The site compiles a page on its first request, which can outlast the test page's 2000 ms.
        browser.Get("/WebTm/lt_s/sub.aspx?CoNo=C01");
        browser.Get("/WebTm/gbook.aspx");
        // A GET sends only HttpUrlA; a POST below sends HttpUrl with HttpText as its body.
        string html = browser.Post(Page, ("HttpUrlA", Browser.Site + "/WebTm/lt_s/sub.aspx?CoNo=C01"), ("HttpGet", "GET"));
        Assert.Contains("现场直播 第140期", Result(html));
        html = browser.Post(Page, ("HttpUrl", Browser.Site + "/WebTm/gbook.aspx"), ("HttpText", "a=1"), ("HttpPost", "POST"));
        Assert.Contains("留言簿", Result(html));
        // Nothing listens on port 9 of this machine, so the page shows the socket's error text
        // instead of an answer.
        html = browser.Post(Page, ("HttpUrlA", "http://127.0.0.1:9/"), ("HttpGet", "GET"));
        Assert.Contains("Connection refused", Result(html));
        // Only the hosts of the setting HttpAllowHosts are asked.
        html = browser.Post(Page, ("HttpUrlA", "http://localhost:8080/WebTm/gbook.aspx"), ("HttpGet", "GET"));
        Assert.Equal("不允许请求此地址: http://localhost:8080/WebTm/gbook.aspx", Result(html));
    }

    // scripts/test.sh points smtp.sina.com, which the page names, at 127.0.0.1.
    [Fact]
    public void SendMailDeliversTwoMails()
    {
        var browser = new Browser();
        // The first send happens while nothing listens on port 25; after waiting, the page must
        // still load with its button.
        browser.Post(Page, ("ButSendMail", "发送邮件"));
        Thread.Sleep(2000);
        Assert.Contains("发送邮件", browser.Get(Page));
        // Only now does a listener take port 25, so the second send reaches ReceiveMail.
        var listener = new TcpListener(IPAddress.Loopback, 25);
        listener.Start();
        try
        {
            browser.Post(Page, ("ButSendMail", "发送邮件"));
            // Each mail comes on its own connection and is taken in turn.
            var mails = new[] { ReceiveMail(listener), ReceiveMail(listener) };
            Assert.All(mails, mail => Assert.Contains("aaa123", mail));
            Assert.Contains(mails, mail => mail.Contains("RCPT TO:<mailuser1@mail.example>"));
            Assert.Contains(mails, mail => mail.Contains("RCPT TO:<mailuser2@mail.example>"));
        }
        finally
        {
            listener.Stop();
        }
    }

    // Just enough SMTP to take one mail: every command gets 250, DATA 354 until the lone dot.
    static string ReceiveMail(TcpListener listener)
    {
        var accept = listener.AcceptTcpClientAsync();
        // Waits up to 20 seconds for each connection before failing.
        Assert.True(accept.Wait(20000), "no mail came");
        using var client = accept.Result;
        var stream = client.GetStream();
        var reader = new System.IO.StreamReader(stream, Encoding.ASCII);
        void Say(string line) { var bytes = Encoding.ASCII.GetBytes(line + "\r\n"); stream.Write(bytes, 0, bytes.Length); }
        var mail = new StringBuilder();
        Say("220 ready");
        bool data = false;
        string line;
        while ((line = reader.ReadLine()) != null)
        {
            // Every line, commands included, goes into the transcript, so the RCPT TO lines can be
            // checked as well as the body.
            mail.AppendLine(line);
            if (data) { if (line == ".") { data = false; Say("250 ok"); } }
            else if (line.StartsWith("DATA")) { data = true; Say("354 go on"); }
            else if (line.StartsWith("QUIT")) { Say("221 bye"); break; }
            else Say("250 ok");
        }
        // The whole session as one string, from the first command to QUIT or the closed stream.
        return mail.ToString();
    }
}

public class OtherPagesTests
{
    [Fact]
    public void GbookAndRandomballOpenAndTheFootersShowTheirCoName()
    {
        var browser = Browser.LoggedIn();
        // Each page must open: gbook shows its title, randomball its LabWShow element.
        Assert.Contains("留言簿", browser.Get("/WebTm/gbook.aspx"));
        Assert.Contains("id=\"LabWShow\"", browser.Get("/WebTm/lt_s/randomball.aspx"));
        // The footer shows the company's name both on the member test page and on the single bet
        // page.
        Assert.Contains("版权所有 &copy; 六合彩会员网", browser.Get("/WebLh/member/WebLh/Default.aspx"));
        Assert.Contains("版权所有 &copy; 六合彩会员网", browser.Get("/member/WebLh/FT_order.aspx?tmClassId=05&TmTypeId=0501"));
    }
}
