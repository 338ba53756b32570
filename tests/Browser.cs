/*
 * Drives the site over HTTP as a member's browser would, and reads and changes the test database
 * directly. Each Browser has its own cookie container, so each instance holds one site session,
 * and it remembers the last HTML per path so Post can send that page's hidden __ fields back as a
 * postback. Db opens a fresh connection for every call. The two shared scenarios use Db to cut a
 * member's credit or add a failing trigger, check alerts and tmchip rows, and undo the change in
 * finally. Tests run one at a time because they change the same rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading;
using MySqlConnector;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One browser: one cookie container, so one member's session.
public class Browser
{
    public const string Site = "http://127.0.0.1:8080";
    readonly HttpClient mClient = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() });
    /// <summary>
    /// Keyed by the full path including its query string, so a Post goes back to the exact page
    /// that was loaded.
    /// </summary>
    readonly Dictionary<string, string> mLastPage = new Dictionary<string, string>();
    public string Url;

    public static Browser LoggedIn(string user = "member1", string password = "pass1")
    {
        var browser = new Browser();
        browser.Post("/login.aspx", ("TxtUserId", user), ("TxtPassword", password), ("ButLogin", "登录"));
        return browser;
    }

    public string Get(string path)
    {
        var response = mClient.GetAsync(Site + path).Result;
        // HttpClient follows redirects, so Url is where the request finally landed, which tests
        // use to see where a login or a guard sent them.
        Url = response.RequestMessage.RequestUri.ToString();
        return mLastPage[path] = response.Content.ReadAsStringAsync().Result;
    }

    // Posts the form of the page back, as its button would, with the page's hidden state.
    public string Post(string path, params (string Name, string Value)[] fields)
    {
        // A path never loaded is fetched first, so even the first post carries that page's hidden
        // state.
        string page = mLastPage.ContainsKey(path) ? mLastPage[path] : Get(path);
        // Captures each field named with two underscores and capitals, such as __VIEWSTATE, only
        // when name comes before value in the tag. The values are HTML-decoded because the page
        // writes them encoded.
        var form = Regex.Matches(page, "name=\"(__[A-Z]+)\"[^>]*value=\"([^\"]*)\"")
            .ToDictionary(m => m.Groups[1].Value, m => WebUtility.HtmlDecode(m.Groups[2].Value));
        // Given fields replace captured ones of the same name and add the rest.
        foreach (var (name, value) in fields) form[name] = value;
        var response = mClient.PostAsync(Site + path, new FormUrlEncodedContent(form)).Result;
        Url = response.RequestMessage.RequestUri.ToString();
        return mLastPage[path] = response.Content.ReadAsStringAsync().Result;
    }

    // Five sessions of member1, with 30 of credit left, post a wager of 20 at the same moment: only one is taken.
    public static void OnlyOneOfFiveAtOnceFitsTheCredit(string path, Func<int, (string Name, string Value)[]> fields)
    {
        var browsers = Enumerable.Range(0, 5).Select(_ => LoggedIn()).ToArray();
        // Each session loads the page itself, so each post carries its own hidden state.
        foreach (var browser in browsers) browser.Get(path);
        decimal used = Db.Used("member1");
        // Sets used credit to xynd minus 30, leaving 30: one wager of 20 fits, while two would
        // need 40.
        Db.Scalar("UPDATE systemusers SET xyndyy = xynd - 30 WHERE UserId = 'member1'");
        try
        {
            // No thread passes SignalAndWait until all five reach it, so the five posts leave
            // together.
            var start = new Barrier(browsers.Length);
            var alerts = new string[browsers.Length][];
            var threads = browsers.Select((browser, i) => new Thread(() => { start.SignalAndWait(); alerts[i] = Alerts(browser.Post(path, fields(i))); })).ToList();
            threads.ForEach(thread => thread.Start());
            threads.ForEach(thread => thread.Join());
            Assert.Single(alerts, answer => answer.Contains("提示信息！金额提交完成！请在下注状况中核对！ "));
            // 30 available minus the one accepted 20 leaves 10.
            Assert.Equal(10m, (decimal)Db.Scalar("SELECT xynd - xyndyy FROM systemusers WHERE UserId = 'member1'"));
        }
        finally
        {
            // Puts back the used credit read before the change, whatever the asserts did.
            Db.Scalar("UPDATE systemusers SET xyndyy = ? WHERE UserId = 'member1'", used);
        }
    }

    // member1 posts the page's form while every update of a member's credit fails in the database: no row of where is left.
    public static void FailedCreditUpdateLeavesNoRow(string path, string where, params (string Name, string Value)[] fields)
    {
        var browser = LoggedIn();
        browser.Get(path);
        // Any UPDATE on systemusers now raises SQLSTATE 45000 with this text, which the page is
        // expected to show in its alert.
        Db.Scalar("CREATE TRIGGER credit_fails BEFORE UPDATE ON systemusers FOR EACH ROW SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'credit update fails'");
        try { Assert.Contains("提示信息！ credit update fails ", Alerts(browser.Post(path, fields))); }
        finally { Db.Scalar("DROP TRIGGER credit_fails"); }
        // Checked after the trigger is gone, with where naming rows only this post could write.
        Assert.Equal(0, Db.Rows(where));
    }

    /// <summary>
    /// Takes the text of each alert('...') call; a message holding an apostrophe is cut there.
    /// </summary>
    public static string[] Alerts(string html) =>
        Regex.Matches(html, @"alert\('([^']*)'").Select(m => m.Groups[1].Value).ToArray();

    // The text of the element with this id (attributes and inner tags left out).
    public static string Text(string html, string id) =>
        Regex.Match(html, "id=\"" + id + "\"[^>]*>(.*?)</", RegexOptions.Singleline).Groups[1].Value;

    /// <summary>
    /// Finds the attribute only when it comes after the id within the same tag.
    /// </summary>
    public static string Attribute(string html, string id, string attribute) =>
        WebUtility.HtmlDecode(Regex.Match(html, "<[^>]*id=\"" + id + "\"[^>]*" + attribute + "=\"([^\"]*)\"").Groups[1].Value);
}

public static class Db
{
    public static object Scalar(string sql, params object[] values)
    {
        // Connects to the database the site uses, so rows the pages write are visible here.
        using var connection = new MySqlConnection("Server=127.0.0.1;Port=3306;Database=lh;User ID=lh;Password=lh");
        connection.Open();
        using var command = new MySqlCommand(sql, connection);
        foreach (var value in values) command.Parameters.Add(new MySqlParameter { Value = value });
        // A statement starting with SELECT returns the first column of the first row; anything
        // else returns the affected row count as an int.
        return command.CommandText.TrimStart().StartsWith("SELECT", System.StringComparison.OrdinalIgnoreCase)
            ? command.ExecuteScalar() : command.ExecuteNonQuery();
    }

    /// <summary>
    /// where is pasted into the SQL as text; only values bind to its ? marks.
    /// </summary>
    public static long Rows(string where, params object[] values) =>
        System.Convert.ToInt64(Scalar("SELECT COUNT(*) FROM tmchip WHERE " + where, values));

    public static decimal Used(string user) =>
        (decimal)Scalar("SELECT xyndyy FROM systemusers WHERE UserId = ?", user);
}
