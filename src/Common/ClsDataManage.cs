/*
 * Looks up a company's rule text for one game over a single OleDb connection. Set SqlConn before
 * load opens the connection, and call CoInfo_CoBylaw only before Unload closes it.
 */
using System;
using System.Data.OleDb;

/// <summary>
/// 公司资料读取
/// </summary>
public class ClsDataManage
{
    private string mTimeZone;
    private OleDbConnection mConnection;
    public string SqlConn = "";

    public ClsDataManage(string vTimeZone)
    {
        mTimeZone = vTimeZone;
    }

    public void load()
    {
        mConnection = new OleDbConnection(SqlConn);
        mConnection.Open();
    }

    public void Unload()
    {
        mConnection.Close();
    }

    //公司该游戏的规则, 有则为真
    public bool CoInfo_CoBylaw(string vCono, ref string vCoBylaw, string vGameType)
    {
        // The game type is appended to the column name, so vGameType "A" reads column CoBylawA.
        // Only the company number is a parameter.
        OleDbCommand myCmd = new OleDbCommand("SELECT CoBylaw" + vGameType + " AS CoBylaw FROM coinfo WHERE CoNo = ?", mConnection);
        myCmd.Parameters.AddWithValue("?", vCono);
        OleDbDataReader myData = myCmd.ExecuteReader();
        // False when no row matches or the column is empty; vCoBylaw then keeps the caller's
        // value.
        bool found = myData.Read() && myData["CoBylaw"].ToString() != "";
        if (found)
            vCoBylaw = myData["CoBylaw"].ToString();
        myData.Close();
        return found;
    }
}
