/*
 * Checks a member's id and password against systemusers, joined to the company's coinfo and
 * TmNoWin rows. On a match it copies that row's values into Session, refreshes the company's stop
 * settings through ClsPlayStop and redirects to the header page. When no row is found or the
 * password is wrong, it shows one message for both cases and writes no Session key.
 */
using System;
using System.Data.OleDb;
using System.Security.Cryptography;
using System.Web.UI.WebControls;

/// <summary>
/// 会员登录: 帐号密码核对systemusers, 成功时写入各页所用的Session后转到头部页
/// </summary>
public class login : System.Web.UI.Page
{
    protected TextBox TxtUserId;
    protected TextBox TxtPassword;
    protected Label LabMsg;

    protected void ButLogin_Click(object sender, EventArgs e)
    {
        OleDbConnection myConnection = new OleDbConnection(Application["MySqlConn"].ToString());
        myConnection.Open();
        // UserTmXynd is the credit left: for example, xynd 100000 minus xyndyy 2500 gives 97500.
        // Both joins are inner, so a member whose company lacks a coinfo or TmNoWin row reads as
        // unknown.
        OleDbCommand myCmd = new OleDbCommand("SELECT u.*, (u.xynd - u.xyndyy) AS UserTmXynd, c.MoneyName, w.tmwinno " +
            " FROM systemusers u JOIN coinfo c ON c.CoNo = u.CoNo JOIN TmNoWin w ON w.CoNo = u.CoNo " +
            " WHERE u.UserId = ?", myConnection);
        myCmd.Parameters.AddWithValue("?", TxtUserId.Text);
        OleDbDataReader myData = myCmd.ExecuteReader();
        if (!myData.Read() || !PasswordMatches(TxtPassword.Text, myData["UserPassword"].ToString()))
        {
            myData.Close();
            myConnection.Close();
            LabMsg.Text = "帐号或密码错误！";
            return;
        }
        foreach (string key in new string[] { "UserId", "tmwinno", "UserTmLevel", "PercentNumA", "PercentNumB", "PercentNumC", "PercentNumD",
            "PrintUser", "TmsysUser", "D3sysUser", "P3sysUser", "MoneyName", "UserTmXynd", "UserLevelPl" })
        {
            Session[key] = myData[key].ToString();
        }
        Session["cono"] = myData["CoNo"].ToString();
        Session["tmtypeStop"] = myData["UserTmtypeStop"].ToString();
        Session["ClientIP_User"] = Request.UserHostAddress;
        myData.Close();
        // The reader is closed just before this call, so the connection handed on here has no open
        // reader.
        new ClsPlayStop().RefreshSessionStop_ClassId(this, Session["cono"].ToString(), Application["TimeZone"].ToString(), myConnection, "TM", "01");
        myConnection.Close();
        Response.Redirect("WebLh/member/app/lt_header.aspx");
    }

    //UserPassword 存放 "迭代次数:盐:PBKDF2-SHA256值" (Base64), 不存明文
    private static bool PasswordMatches(string vPassword, string vStored)
    {
        // Any value other than exactly three parts counts as a mismatch, and since Base64 has no
        // colon the split is exact. A non-numeric count or bad Base64 throws instead.
        string[] parts = vStored.Split(':');
        if (parts.Length != 3)
            return false;
        Rfc2898DeriveBytes myPbkdf2 = new Rfc2898DeriveBytes(vPassword, Convert.FromBase64String(parts[1]), int.Parse(parts[0]), HashAlgorithmName.SHA256);
        // The same password, salt and count always derive the same 32 bytes, so comparing the
        // Base64 text is enough.
        return Convert.ToBase64String(myPbkdf2.GetBytes(32)) == parts[2];
    }
}
