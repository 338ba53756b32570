/*
 * Checks that the signed-in user still exists, using a new connection opened from SqlConn. Also
 * recomputes the odds of one play class with a single UPDATE on the caller's connection.
 */
using System;
using System.Data.OleDb;
using System.Web.UI;

/// <summary>
/// 会员帐号验证及自动刷新赔率
/// </summary>
public class SystemItemClass
{
    private string mTimeZone;
    public string SqlConn = "";

    public SystemItemClass(string vTimeZone)
    {
        mTimeZone = vTimeZone;
    }

    //会话中的帐号仍在systemusers中时为真，否则转到登出页
    public bool User_Login_Verification(Page vPage, string vLogoutUrl)
    {
        bool found = false;
        // Without a UserId in the session, no query runs and the user counts as not found.
        if (vPage.Session["UserId"] != null)
        {
            OleDbConnection myConnection = new OleDbConnection(SqlConn);
            myConnection.Open();
            OleDbCommand myCmd = new OleDbCommand("SELECT UserId FROM systemusers WHERE UserId = ?", myConnection);
            myCmd.Parameters.AddWithValue("?", vPage.Session["UserId"].ToString());
            OleDbDataReader myData = myCmd.ExecuteReader();
            found = myData.Read();
            myData.Close();
            myConnection.Close();
        }
        if (!found)
            vPage.Response.Redirect(vLogoutUrl);
        return found;
    }

    //自动刷新赔率: 本期每下注满TmTypeAutoJe, 赔率由基本赔率降TmTypeAutoPl
    public void Systme_AutoPl(string vtmClassId, string vCono, OleDbConnection vConnection)
    {
        // Example: base odds 1.98, step 0.01, threshold 1000, and 2500 bet this period give
        // FLOOR(2.5)=2, so the odds become 1.96. With no bets, COALESCE gives 0 and the odds
        // return to base. Rows with a threshold of 0 are excluded, so nothing is divided by zero.
        OleDbCommand myCmd = new OleDbCommand("UPDATE tmtype t SET t.TmTypePl = t.TmTypePlBase - t.TmTypeAutoPl * FLOOR(" +
            "(SELECT COALESCE(SUM(c.Amount), 0) FROM v_tmchip_now c WHERE c.TmTypeId = t.TmTypeId AND c.CoNo = t.CoNo) / t.TmTypeAutoJe) " +
            " WHERE t.TmClassId = ? AND t.CoNo = ? AND t.TmTypeAutoJe > 0", vConnection);
        myCmd.Parameters.AddWithValue("?", vtmClassId ?? "");
        myCmd.Parameters.AddWithValue("?", vCono);
        myCmd.ExecuteNonQuery();
    }
}
