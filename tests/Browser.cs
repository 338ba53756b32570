using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using MySqlConnector;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One browser: one cookie container, so one member's session.
public class Browser
{
    public const string Site = "http://127.0.0.1:8080";
    readonly HttpClient mClient = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() });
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
        Url = response.RequestMessage.RequestUri.ToString();
        return mLastPage[path] = response.Content.ReadAsStringAsync().Result;
    }

    // Posts the form of the page back, as its button would, with the page's hidden state.
    public string Post(string path, params (string Name, string Value)[] fields)
    {
        string page = mLastPage.ContainsKey(path) ? mLastPage[path] : Get(path);
        var form = Regex.Matches(page, "name=\"(__[A-Z]+)\"[^>]*value=\"([^\"]*)\"")
            .ToDictionary(m => m.Groups[1].Value, m => WebUtility.HtmlDecode(m.Groups[2].Value));
        foreach (var (name, value) in fields) form[name] = value;
        var response = mClient.PostAsync(Site + path, new FormUrlEncodedContent(form)).Result;
        Url = response.RequestMessage.RequestUri.ToString();
        return mLastPage[path] = response.Content.ReadAsStringAsync().Result;
    }

    public static string[] Alerts(string html) =>
        Regex.Matches(html, @"alert\('([^']*)'").Select(m => m.Groups[1].Value).ToArray();

    // The text of the element with this id (attributes and inner tags left out).
    public static string Text(string html, string id) =>
        Regex.Match(html, "id=\"" + id + "\"[^>]*>(.*?)</", RegexOptions.Singleline).Groups[1].Value;

    public static string Attribute(string html, string id, string attribute) =>
        WebUtility.HtmlDecode(Regex.Match(html, "<[^>]*id=\"" + id + "\"[^>]*" + attribute + "=\"([^\"]*)\"").Groups[1].Value);
}

public static class Db
{
    public static object Scalar(string sql, params object[] values)
    {
        using var connection = new MySqlConnection("Server=127.0.0.1;Port=3306;Database=lh;User ID=lh;Password=lh");
        connection.Open();
        using var command = new MySqlCommand(sql, connection);
        foreach (var value in values) command.Parameters.Add(new MySqlParameter { Value = value });
        return command.CommandText.TrimStart().StartsWith("SELECT", System.StringComparison.OrdinalIgnoreCase)
            ? command.ExecuteScalar() : command.ExecuteNonQuery();
    }

    public static long Rows(string where, params object[] values) =>
        System.Convert.ToInt64(Scalar("SELECT COUNT(*) FROM tmchip WHERE " + where, values));

    public static decimal Used(string user) =>
        (decimal)Scalar("SELECT xyndyy FROM systemusers WHERE UserId = ?", user);
}
