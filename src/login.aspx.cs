using System;
using System.Data.OleDb;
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
        OleDbCommand myCmd = new OleDbCommand("SELECT u.*, (u.xynd - u.xyndyy) AS UserTmXynd, c.MoneyName, w.tmwinno " +
            " FROM systemusers u JOIN coinfo c ON c.CoNo = u.CoNo JOIN TmNoWin w ON w.CoNo = u.CoNo " +
            " WHERE u.UserId = ? AND u.UserPassword = ?", myConnection);
        myCmd.Parameters.AddWithValue("?", TxtUserId.Text);
        myCmd.Parameters.AddWithValue("?", TxtPassword.Text);
        OleDbDataReader myData = myCmd.ExecuteReader();
        if (!myData.Read())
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
        new ClsPlayStop().RefreshSessionStop_ClassId(this, Session["cono"].ToString(), Application["TimeZone"].ToString(), myConnection, "TM", "01");
        myConnection.Close();
        Response.Redirect("WebLh/member/app/lt_header.aspx");
    }
}
