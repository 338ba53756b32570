/*
 * Decides whether betting is open using the caller's open connection and the company's local time.
 * It runs two queries in order: the period window from TmNoWin, then the stop flag of the play
 * class, which is checked only while the result is still "play".
 */
using System;
using System.Data.OleDb;
using System.Web.UI;

/// <summary>
/// 封盘判断
/// </summary>
public class ClsPlayStop
{
    //本期开盘时间内且玩法未停时为"play", 否则"stop"; 结果存入Session[GameType + "Stop"]
    public string RefreshSessionStop_ClassId(Page vPage, string vCono, string vTimeZone, OleDbConnection vConnection, string vGameType, string vtmClassId)
    {
        DateTime now = ClsGetNow.GetNowTimeZone(vTimeZone);
        string result = "stop";
        OleDbCommand myCmd = new OleDbCommand("SELECT tmwinstart, tmwinend FROM TmNoWin WHERE CoNo = ?", vConnection);
        myCmd.Parameters.AddWithValue("?", vCono);
        OleDbDataReader myData = myCmd.ExecuteReader();
        // Only the first TmNoWin row for the company is checked, and the bounds are inclusive. No
        // row gives "stop". The casts need both columns to hold dates.
        if (myData.Read() && now >= (DateTime)myData["tmwinstart"] && now <= (DateTime)myData["tmwinend"])
            result = "play";
        myData.Close();

        if (result == "play")
        {
            // A nonzero TmClassStop on this class turns "play" into "stop". A null class id is
            // compared as an empty string, which normally matches no row.
            OleDbCommand myCmd1 = new OleDbCommand("SELECT TmClassId FROM tmclass WHERE TmClassId = ? AND TmClassStop <> 0", vConnection);
            myCmd1.Parameters.AddWithValue("?", vtmClassId ?? "");
            OleDbDataReader myData1 = myCmd1.ExecuteReader();
            if (myData1.Read())
                result = "stop";
            myData1.Close();
        }
        vPage.Session[vGameType + "Stop"] = result;
        return result;
    }
}
