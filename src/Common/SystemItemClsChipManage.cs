/*
 * Inserts one bet row into tmchip inside the caller's transaction, binding every value by
 * position. Set NowDateTime first, because it supplies ChipDate.
 */
using System;
using System.Data.OleDb;

/// <summary>
/// 下注单写入
/// </summary>
public class SystemItemClsChipManage
{
    private string mChipSpeed;
    private string mTimeZone;
    /// <summary>
    /// Set by the caller. If left unset, DateTime.MinValue is written as ChipDate.
    /// </summary>
    public DateTime NowDateTime;

    public SystemItemClsChipManage(string vChipSpeed, string vTimeZone)
    {
        mChipSpeed = vChipSpeed;
        mTimeZone = vTimeZone;
    }

    //写入一笔注单, 成功时为真
    public bool ChipTm_Add(OleDbConnection vConnection, OleDbTransaction vTrans, string vChipType, string vtmClassId, string vtmwinno,
        string vTmTypeId, string vTmTypeName, string vTmNoValue, string vTmNoMemo, string vPl, string vPla,
        string vCono, string vUserId, string vClientIP, string vUserLevel,
        string vPercentNumD, string vPercentNumC, string vPercentNumB, string vPercentNumA,
        string vAmount, string vRandomNo, string vNowText, string vPrintNo, string vSerial)
    {
        OleDbCommand myCmd = new OleDbCommand("INSERT INTO tmchip (ChipType, TmClassId, tmwinno, TmTypeId, TmTypeName, TmNoValue, TmNoMemo, Pl, Pla, " +
            " CoNo, UserId, ClientIP, UserLevel, PercentNumD, PercentNumC, PercentNumB, PercentNumA, Amount, RandomNo, NowText, PrintNo, Serial, ChipDate) " +
            " VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)", vConnection);
        // OleDb parameters bind by position, not name. The 22 arguments plus NowDateTime must stay
        // in the order of the 23 columns and placeholders above.
        foreach (object value in new object[] { vChipType, vtmClassId, vtmwinno, vTmTypeId, vTmTypeName, vTmNoValue, vTmNoMemo, vPl, vPla,
            vCono, vUserId, vClientIP, vUserLevel, vPercentNumD, vPercentNumC, vPercentNumB, vPercentNumA, vAmount, vRandomNo, vNowText, vPrintNo, vSerial, NowDateTime })
        {
            myCmd.Parameters.AddWithValue("?", value);
        }
        // A command on a connection with a pending transaction must be enlisted in it, or
        // ExecuteNonQuery throws.
        myCmd.Transaction = vTrans;
        // True only when exactly one row was inserted; commit or rollback is left to the caller.
        return myCmd.ExecuteNonQuery() == 1;
    }
}
