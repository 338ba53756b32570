/*
 * Member order page for single-number wagers on the numbers 1 to 49 within one class, with the
 * class id taken from the query string. On the first load, Page_Load reads account, percentage and
 * credit values from session into fields. It then fills the odds list, the per-class limits and
 * the quick-select links that pick groups of numbers in the browser. On submit, ButOk_Click turns
 * the posted text into a 49-slot wager array shared by DataCheck and DataButton. It then checks
 * that the market is open, checks every limit and the credit line, and writes all wagers plus the
 * credit usage in one transaction. Every message back to the user is an alert script written into
 * the response.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Web.Profile;

public partial class member_WebLh_FT_order_Tm : System.Web.UI.Page
{
    /// <summary>
    /// Comma-separated odds, one entry per type row in TmTypeId order, with "0" for a stopped type;
    /// built by tmplshow and copied into the hidden TxtTmpl field.
    /// </summary>
    public string TmPlStr = "";
    private OleDbConnection myConnection;
    private OleDbTransaction myTrans;
    /// <summary>
    /// Wager amount per number, where index = number - 1; a null slot means the number was not
    /// wagered. Filled by ButOk_Click, then read by DataCheck and DataButton.
    /// </summary>
    private string[] MTmNoWager = new string[49];
    private string mtmClassId = "";
    private string mSysNowDt = "";
    /// <summary>
    /// Running total of this request's wagers, built in DataCheck and compared there with the
    /// remaining credit.
    /// </summary>
    private double MUserTmje = 0;
    /// <summary>
    /// Per-request sequence number passed to each ChipTm_Add call; it starts at the int default of
    /// 0 and rises by one per wager written.
    /// </summary>
    private int mRandomNo;
    private string mtmwinno, mCono, mUserId, mClientIP_User, mUserLevel, mPercentNumD, mPercentNumC, mPercentNumB, mPercentNumA;
    private string mtmtypeStop = "";
    /// <summary>
    /// Runs before any click handler, so the session fields loaded here are ready when ButOk_Click,
    /// DataCheck and DataButton run. If login verification fails, the method returns before the
    /// fields or labels are set.
    /// </summary>
    protected void Page_Load(object sender, System.EventArgs e)
    {
        try
        {
            // Submit timestamp in the page time zone; DataButton passes it with the first wager
            // and refreshes it after each one.
            mSysNowDt = ClsGetNow.GetNowTimeZone(Application["TimeZone"].ToString()).ToString("yyyy-MM-dd HH:mm:ss:Ms");
            myConnection = new OleDbConnection(Application["MySqlConn"].ToString());

            SystemItemClass myClass = new SystemItemClass(Application["TimeZone"].ToString());
            myClass.SqlConn = Application["MySqlConn"].ToString();//帐号判断
            if(!myClass.User_Login_Verification(this.Page, Application["UserLogoutUrl"].ToString()))
                return;

            mtmClassId = Request.QueryString["tmClassId"];
            mtmwinno = Session["tmwinno"].ToString();
            mCono = Session["cono"].ToString();
            mUserId = Session["UserId"].ToString();
            mClientIP_User = Session["ClientIP_User"].ToString();
            mUserLevel = Session["UserTmLevel"].ToString();
            mPercentNumD = Session["PercentNumD"].ToString();
            mPercentNumC = Session["PercentNumC"].ToString();
            mPercentNumB = Session["PercentNumB"].ToString();
            mPercentNumA = Session["PercentNumA"].ToString();

            mtmtypeStop = Session["tmtypeStop"].ToString();

            Labtmwinno.InnerHtml = Session["tmwinno"].ToString();
            TxtUsername.InnerHtml = Session["UserId"].ToString();
            Labxynd.InnerHtml = Session["UserTmXynd"].ToString();
            LabBzname.InnerHtml = Session["MoneyName"].ToString();

            // Opened only for the first-load display queries and closed again below; ButOk_Click
            // opens the same connection object again for its own work.
            myConnection.Open();

            // The odds, limit labels and select links are built only on the first GET; on a
            // postback the values already in the controls are kept.
            if (!this.IsPostBack)
            {
                tmplshow(mtmClassId);
                TmPropertyshow("tmpropertytype");
                TmPropertyshow("TmQianHou");
                TmPropertyshow("wx");
                tmnosetup();
            }
            myConnection.Close();
        }
        catch (SqlException E)
        {
            Response.Write("<script>alert('错误信息！" + E.Message.ToString() + "')</script>");
            myConnection.Close();
        }
    }
    //***********************显示赔率************************//
    private void tmplshow(string vtmClassId)
    {


        try
        {
            OleDbCommand myCmd = new OleDbCommand("SELECT TmTypeId, TmTypeCaption, " + Session["UserLevelPl"].ToString() + ", TmClassId " +
                " FROM v_tmtype " +
                " WHERE tmClassId = ? and  cono = ? " +
                "ORDER By TmTypeId ", myConnection);
            myCmd.Parameters.AddWithValue("?", vtmClassId ?? "");
            myCmd.Parameters.AddWithValue("?", mCono);
            OleDbDataReader myData = myCmd.ExecuteReader();
            
            while (myData.Read())
            {
                // A stopped type contributes "0" so later positions keep their place. Its table
                // cell "tm"+TmTypeId gets the stop style, and its click handler is cleared so it
                // can't be picked.
                if (myData["TmTypeStop"].ToString() == "1")
                {
                    TmPlStr = TmPlStr + "0" + ",";
                    HtmlTableCell td = ((HtmlTableCell)this.FindControl("tm" + myData["TmTypeId"].ToString()));
                    td.Attributes.Add("class", "left_snq_wagertable_Stop");
                    td.Attributes.Add("OnClick", "");
                }
                else

                    TmPlStr = TmPlStr + decimal.Parse(myData["TmTypePl"].ToString()).ToString("0.###") + ",";
            }
            TxtTmpl.Value = TmPlStr;
            myData.Close();
            tmXnshow(vtmClassId);
        }
        catch (OleDbException Ex)
        {
            Response.Write("<script>alert('提示信息！ " + Ex.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + " ')</script>");
        }
        catch (Exception e)
        {
            Response.Write("<script>alert('错误信息！ " + e.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + "')</script>");
        }
    }
    /// <summary>
    /// Fills the limit labels from the user's class row, where TmTypeDxyy is the class limit minus
    /// the amount already used. It then reloads the remaining credit, xynd - xyndyy, into both
    /// session and label. If there are several rows, the last one wins. If there are none, the
    /// labels keep their markup values. Returns false only when a query throws.
    /// </summary>
    private Boolean tmXnshow(string vtmClassId)
    {
        try
        {
            OleDbCommand myCmd = new OleDbCommand("SELECT  TmClassId, TmClassName,  (TmTypeDx-tmje) as TmTypeDxyy,TmTypeDz,TmTypeDc,TmTypeDd," +
                " UserId  FROM v_tmclass_user " +
                " WHERE tmClassId = ? and Userid = ?  ", myConnection);
            myCmd.Parameters.AddWithValue("?", vtmClassId ?? "");
            myCmd.Parameters.AddWithValue("?", mUserId);
            OleDbDataReader myData = myCmd.ExecuteReader();

            while (myData.Read())
            {
                LabDd.Text = myData["TmTypeDd"].ToString();
                LabDc.Text = myData["TmTypeDc"].ToString();
                LabDz.Text = myData["TmTypeDz"].ToString();
                LabTzC.Text = myData["TmClassName"].ToString();
                LabDx.Text = myData["TmTypeDxyy"].ToString();
                LabTjeA.Text = myData["TmTypeDxyy"].ToString();
            }
            myData.Close();

            OleDbCommand myCmd1 = new OleDbCommand("select    (xynd-xyndyy) as xynd From systemusers WHERE  Userid = ?  ", myConnection);
            myCmd1.Parameters.AddWithValue("?", mUserId);
            OleDbDataReader myData1 = myCmd1.ExecuteReader();

            while (myData1.Read())
            {
                // Refreshing the session value here keeps the credit shown, and the credit
                // DataButton later subtracts from, in step with the database.
                Session["UserTmXynd"] = myData1["xynd"].ToString();
                Labxynd.InnerHtml = Session["UserTmXynd"].ToString();
            }
            myData1.Close();

            return true;
        }
        catch (OleDbException Ex)
        {
            Response.Write("<script>alert('提示信息！ " + Ex.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + " ')</script>");
            return false;
        }
        catch (Exception e)
        {
            Response.Write("<script>alert('错误信息！ " + e.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + "')</script>");
            return false;
        }
    }
    //*********************显示玩法设置************************//
    private void tmnosetup()
    {
        try
        {
            //单双
            ContTmDr.NavigateUrl = "javascript:SelectBallType('" + DataTDr("xa ", "dr", "单") + "')";
            ContTmSa.NavigateUrl = "javascript:SelectBallType('" + DataTDr("xa ", "sa", "双") + "')";

            //大小
            ContTmDa.NavigateUrl = "javascript:SelectBallType('" + DataTDr("da ", "da", "大") + "')";
            ContTmXa.NavigateUrl = "javascript:SelectBallType('" + DataTDr("da ", "xa", "小") + "')";

            //波色
            ContTmRBall.NavigateUrl = "javascript:SelectBallType('" + DataTDr("tmball ", "r", "红波") + "')";
            ContTmGBall.NavigateUrl = "javascript:SelectBallType('" + DataTDr("tmball ", "g", "绿波") + "')";
            ContTmBBall.NavigateUrl = "javascript:SelectBallType('" + DataTDr("tmball ", "b", "兰波") + "')";

            //半波
            ContTmHdr.NavigateUrl = "javascript:SelectBallType('" + DataTDr("hxa ", "dr", "合单") + "')";
            ContTmHSa.NavigateUrl = "javascript:SelectBallType('" + DataTDr("hxa ", "sa", "合双") + "')";

            //生肖
            ContPa.NavigateUrl = "javascript:SelectBallType('" + DataTDr("TmProperty ", "鼠", "合双") + "')";
            ContPb.NavigateUrl = "javascript:SelectBallType('" + DataTDr("TmProperty ", "牛", "合双") + "')";
            ContPc.NavigateUrl = "javascript:SelectBallType('" + DataTDr("TmProperty ", "虎", "合双") + "')";
            ContPd.NavigateUrl = "javascript:SelectBallType('" + DataTDr("TmProperty ", "兔", "合双") + "')";
            ContPe.NavigateUrl = "javascript:SelectBallType('" + DataTDr("TmProperty ", "龙", "合双") + "')";
            ContPf.NavigateUrl = "javascript:SelectBallType('" + DataTDr("TmProperty ", "蛇", "合双") + "')";
            ContPg.NavigateUrl = "javascript:SelectBallType('" + DataTDr("TmProperty ", "马", "合双") + "')";
            ContPh.NavigateUrl = "javascript:SelectBallType('" + DataTDr("TmProperty ", "羊", "合双") + "')";
            ContPi.NavigateUrl = "javascript:SelectBallType('" + DataTDr("TmProperty ", "猴", "合双") + "')";
            ContPj.NavigateUrl = "javascript:SelectBallType('" + DataTDr("TmProperty ", "鸡", "合双") + "')";
            ContPk.NavigateUrl = "javascript:SelectBallType('" + DataTDr("TmProperty ", "狗", "合双") + "')";
            ContPl.NavigateUrl = "javascript:SelectBallType('" + DataTDr("TmProperty ", "猪", "合双") + "')";
        }
        catch (OleDbException Ex)
        {
            Response.Write("<script>alert('提示信息！ " + Ex.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + " ')</script>");
        }
        catch (Exception e)
        {
            Response.Write("<script>alert('错误信息！ " + e.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + "')</script>");
        }
    }
    //***********************显示生肖尾数等功能************************//
    private void TmPropertyshow(string vTmCaption)
    {
        try
        {
            OleDbCommand myCmd = new OleDbCommand("SELECT Tmvalue, TmCombo, TmNo " +
              "  FROM tmcombo " +
              " WHERE TmCaption  = ? ORDER By Tmid ", myConnection);
            myCmd.Parameters.AddWithValue("?", vTmCaption ?? "");
            OleDbDataReader myData = myCmd.ExecuteReader();

            while (myData.Read())
            {
                // A Tmvalue with no matching control gives a null here, and the exception is
                // reported by the generic catch, which stops the rest of the rows.
                HyperLink td = (HyperLink)this.FindControl("Cont_" + myData["Tmvalue"].ToString());
                td.NavigateUrl = "javascript:SelectBallType('" + myData["TmNo"].ToString() + "')";
            }
            myData.Close();
        }
        catch (OleDbException Ex)
        {
            Response.Write("<script>alert('提示信息！ " + Ex.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + " ')</script>");
        }
        catch (Exception e)
        {
            Response.Write("<script>alert('错误信息！ " + e.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + "')</script>");
        }
    }
    /// <summary>
    /// Returns the TmTypeIds of class '01' whose column vFieldName equals vValue, each followed by
    /// a dot. For example, ids 01 and 13 give "01.13.". Returns "" when nothing matches or the
    /// query fails.
    /// </summary>
    private string DataTDr(string vFieldName, string vValue, string TmCaption)
    {
        try
        {
            OleDbCommand myCmd = new OleDbCommand("SELECT TmTypeId, TmTypeCaption, TmTypePl,  TmClassId " +
               " FROM v_tmtype  " +
               " WHERE tmClassId ='01' and  cono = ?  and  " + vFieldName + "= ?  ORDER By TmTypeId ", myConnection);
            myCmd.Parameters.AddWithValue("?", mCono);
            myCmd.Parameters.AddWithValue("?", vValue ?? "");
            OleDbDataReader myData = myCmd.ExecuteReader();
            string TmStr = "";
            while (myData.Read())
            {
                TmStr = TmStr + myData["TmTypeId"].ToString() + ".";
            }
            myData.Close();

            return TmStr;
        }
        catch (OleDbException Ex)
        {
            Response.Write("<script>alert('提示信息！ " + Ex.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + " ')</script>");
            return "";
        }
        catch (Exception e)
        {
            Response.Write("<script>alert('错误信息！ " + e.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + "')</script>");
            return "";
        }
    }

    //**********************金额提交*************************//
    protected void ButOk_Click(object sender, System.EventArgs e)
    {

        try
        {
            TxtButData.Value = "";
            string[] DataTmArr = new string[0];
            string DataTmWagerStr = WagerTxt.Value;

            // The client posts entries joined by '@', each either two digits of number followed by
            // the amount, or number#amount.
            DataTmArr = DataTmWagerStr.Split('@');
            WagerTxt.Value = "";

            string DataTmNo;
            string DataTmWager;

            //*************檢查资料 把值付入数组******************//
            foreach (string CheckNo in DataTmArr)
            {
                // Entries of two characters or fewer, including empty pieces from a leading or
                // trailing '@', are skipped.
                if (CheckNo.Length > 2)
                {
                    if (CheckNo.IndexOf("#") == -1)
                    {
                        // Without '#', "0550" splits into number "05" and amount "50". With '#',
                        // "5#100" splits into "5" and "100".
                        DataTmNo = CheckNo.Substring(0, 2);
                        DataTmWager = CheckNo.Substring(2);
                    }
                    else
                    {
                        DataTmNo = CheckNo.Substring(0, CheckNo.IndexOf("#"));
                        DataTmWager = CheckNo.Substring(CheckNo.IndexOf("#") + 1);
                    }
                    // A number that does not parse throws FormatException, which lands in the
                    // generic catch. A number outside 1..49 stops the whole submit before anything
                    // touches the database.
                    if (int.Parse(DataTmNo) < 1 || int.Parse(DataTmNo) > 49)
                    {
                        Response.Write("<script>alert('提示信息！ 特码号：" + DataTmNo + " 有错误！')</script>");
                        return;
                    }
                    // A repeated number overwrites the earlier amount, so only the last entry for
                    // that number counts.
                    MTmNoWager[int.Parse(DataTmNo) - 1] = DataTmWager;
                }
            }


            myConnection.Open();
            ClsPlayStop Play_stop = new ClsPlayStop();
            //***********是否封盤***************//
            string PlayResult = Play_stop.RefreshSessionStop_ClassId(this.Page, mCono, Application["TimeZone"].ToString(), myConnection, "TM", mtmClassId);
            if (PlayResult != "play")
            {
                myConnection.Close();
                Response.Write("<script>alert('提示信息！ 已封盘不能提交！ ')</script>");
                return;
            }


            //***********資料檢查&******************//
            if (!DataCheck(mtmClassId))
            {
                myConnection.Close();
                return;
            }

            //***********資料寫入******************//

            string PrintUser = Session["PrintUser"].ToString();//狀态 0 不开启打印局  1开启
            string TPrintNo = "";
            if (!DataButton(mtmClassId, out TPrintNo))
            {
                myConnection.Close();
                return;
            }

            //****************自动刷新赔率*****************
            SystemItemClass myClass = new SystemItemClass(Application["TimeZone"].ToString());
            // Runs after the commit, so odds adjustment sees the wagers just written.
            myClass.Systme_AutoPl(mtmClassId, mCono, myConnection);

            //*************************//
            myConnection.Close();

            //***********自动打开页面******************//
            if (PrintUser == "1")
                Response.Write("<script language=\"JavaScript\" type=\"text/javascript\"> \r\n "
                    + "window.open('../App/today_wagers_print.aspx?GameType=TM&PrintNo=" + TPrintNo + "','weldanex_mem_order'); \r\n "
                    + "</script>");
            else
                Response.Write("<script language=\"JavaScript\" type=\"text/javascript\"> \r\n "
                    + "window.open('../App/today_wagers_List.aspx?GameType=TM&UserXynd=" + Session["UserTmXynd"] + "','weldanex_mem_order'); \r\n "
                    + "</script>");


            Response.Write("<script>alert('提示信息！金额提交完成！请在下注状况中核对！ ','body')</script>");
        }
        catch (OleDbException Ex)
        {
            Response.Write("<script>alert('提示信息！ " + Ex.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + " ')</script>");
        }
        catch (Exception Ex)
        {
            Response.Write("<script>alert('错误信息！ " + Ex.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + "')</script>");
        }
    }
    //*************写数据库**************//
    private Boolean DataButton(string vtmClassId, out string vPrintNo)
    {
        vPrintNo = "";
        try
        {
            myTrans = myConnection.BeginTransaction();
            string vTodayRandom = "";
            string vTodayRandomHex = "";
            string vRandomHex = "";
            string VTmNoWager;
            //******先产生当天随机数******//
            vTodayRandom = ClsGetNow.GetTodayRandomHex(Application["TimeZone"].ToString());
            vTodayRandomHex = ClsGetNow.GetNowTimeRandomHex(Application["TimeZone"].ToString());
            vPrintNo = vTodayRandom;
            //*******读取下注号码信息******//
            OleDbDataAdapter myDa = new OleDbDataAdapter("SELECT  TmTypeId,TmTypeName,TmTypeValue,TmTypeCaption, " + Session["UserLevelPl"].ToString() + "  FROM v_tmtype " +
                " WHERE tmClassId = ? and  cono = ? ORDER By TmTypeId ", myConnection);
            myDa.SelectCommand.Parameters.AddWithValue("?", vtmClassId ?? "");
            myDa.SelectCommand.Parameters.AddWithValue("?", mCono);
            // A command on a connection with an open transaction must be enlisted in it, or the
            // fill fails.
            myDa.SelectCommand.Transaction = myTrans;
            DataSet myDs = new DataSet();
            myDa.Fill(myDs, "v_tmtypeUser");

            double UserTmXynd = 0;
            SystemItemClsChipManage SysClass = new SystemItemClsChipManage(Application["SystemChipSpeed"].ToString(), Application["TimeZone"].ToString());
            SysClass.NowDateTime = ClsGetNow.GetNowTimeZone(Application["TimeZone"].ToString());
            Boolean ifInsertOK;
            for (int J = 0; J < myDs.Tables["v_tmtypeUser"].Rows.Count; J++)
            {
                DataRow myRow = myDs.Tables["v_tmtypeUser"].Rows[J];
                // TmTypeCaption holds the number 1..49, so caption "07" reads slot 6 of the wager
                // array.
                VTmNoWager = MTmNoWager[int.Parse(myRow["TmTypeCaption"].ToString()) - 1];
                if (VTmNoWager != null)
                {
                    // Per-wager key: the time-based hex plus the counter in hex, so with counter
                    // 10 it ends in "a".
                    vRandomHex = vTodayRandomHex + System.Convert.ToString(mRandomNo, 16);
                    //******下注金额存储过程*******//
                    ifInsertOK = SysClass.ChipTm_Add(myConnection, myTrans, "2", vtmClassId, mtmwinno,
                        myRow["TmTypeId"].ToString(), myRow["TmTypeName"].ToString(), myRow["TmTypeValue"].ToString(), myRow["TmTypeName"].ToString(), myRow["TmTypePl"].ToString(),
                        myRow["TmTypePla"].ToString(),
                        mCono, mUserId, mClientIP_User, mUserLevel, mPercentNumD, mPercentNumC, mPercentNumB, mPercentNumA,
                        VTmNoWager, mRandomNo.ToString(), mSysNowDt, vTodayRandom, vRandomHex);

                    // The timestamp and counter are advanced after each call, so consecutive
                    // wagers differ in both.
                    mSysNowDt = ClsGetNow.GetNowTimeZone(Application["TimeZone"].ToString()).ToString("yyyy-MM-dd HH:mm:ss:Ms");
                    mRandomNo = mRandomNo + 1;

                    // Only wagers that ChipTm_Add reports as inserted count toward the credit
                    // deducted.
                    if (ifInsertOK)
                        UserTmXynd = UserTmXynd + double.Parse(VTmNoWager);
                }
            }
            myDs.Clear();
            //******返回个人信誉额度******//
            if (UserTmXynd > 0)
            {
                // The WHERE clause makes the deduction conditional. For example, with xynd 5000,
                // xyndyy 4900 and a total of 200, only 100 is left, so no row updates. The
                // exception that follows rolls back every wager written above.
                OleDbCommand myCmd = new OleDbCommand("update systemusers  set xyndyy = xyndyy+ " + UserTmXynd.ToString() + "  where userid = ? and xynd-xyndyy >= " + UserTmXynd.ToString(), myConnection);
                myCmd.Parameters.AddWithValue("?", mUserId);
                myCmd.Transaction = myTrans;
                if (myCmd.ExecuteNonQuery() == 0)
                    throw new Exception("信誉额度金额超限！不能提交");
            }
            // The session credit is lowered only after the commit, e.g. "1000" with a total of 150
            // becomes 850.
            myTrans.Commit();

            Session["UserTmXynd"] = double.Parse(Session["UserTmXynd"].ToString()) - UserTmXynd;
            return true;
        }
        catch (OleDbException Ex)
        {
            Response.Write("<script>alert('提示信息！ " + Ex.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + " ')</script>");
            // myTrans is null only if BeginTransaction itself failed, so there is nothing to roll
            // back.
            if (myTrans != null) myTrans.Rollback();
            return false;
        }
        catch (Exception e)
        {
            Response.Write("<script>alert('错误信息！ " + e.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + "')</script>");
            if (myTrans != null) myTrans.Rollback();
            return false;
        }
    }
    //*************数据检查**************//
    private Boolean DataCheck(string vtmClassId)
    {
        try
        {
            // TmTypeDzA is the per-number limit minus the amount already wagered on it. The
            // session value tmtypeStop is placed into the select list as the tmtypeStop column.
            OleDbCommand myCmd = new OleDbCommand("SELECT  TmTypeCaption,TmTypeName,  TmTypeDz, TmTypeDd ,(TmTypeDz- Tmje) as TmTypeDzA ," + mtmtypeStop + " as tmtypeStop " +
                                                    " FROM v_tmtype_user WHERE tmClassId = ? and Userid = ? ORDER By TmTypeId ", myConnection);
            myCmd.Parameters.AddWithValue("?", vtmClassId ?? "");
            myCmd.Parameters.AddWithValue("?", mUserId);
            OleDbDataReader myData = myCmd.ExecuteReader();
            string VTmNo = "";
            double MTmje = 0;
            while (myData.Read())
            {
                VTmNo = MTmNoWager[int.Parse(myData["TmTypeCaption"].ToString()) - 1];
                if (VTmNo != null)//未下注的号码为null
                {
                    //*********先檢查單號是否關閉及檢查是否大於單號限額**************//
                    if (int.Parse(myData["tmtypeStop"].ToString()) != 0)
                    {
                        Response.Write("<script>alert('单号已封！不能提交--" + myData["TmTypeName"].ToString() + "  当前已封.')</script>");
                        myData.Close();
                        return false;
                    }

                    if (double.Parse(VTmNo) < double.Parse(myData["TmTypeDd"].ToString()))
                    {
                        Response.Write("<script>alert('单号金额小于最低限额！不能提交--" + myData["TmTypeName"].ToString()
                            + "  当前最低限额为:" + myData["TmTypeDd"].ToString() + "')</script>");
                        myData.Close();
                        return false;
                    }

                    // With TmTypeDz 1000 and Tmje 800, 200 remains, so a wager of 250 is rejected.
                    if (double.Parse(VTmNo) > double.Parse(myData["TmTypeDzA"].ToString()))
                    {
                        Response.Write("<script>alert('单号金额大于限额！不能提交--" + myData["TmTypeName"].ToString()
                            + "  当前可用额度为:" + myData["TmTypeDzA"].ToString() + "')</script>");
                        myData.Close();
                        return false;
                    }
                    //*********再統計資料來檢查生肖項領及檢查總信用額度******************//
                    MTmje = MTmje + double.Parse(VTmNo);
                    MUserTmje = MUserTmje + double.Parse(VTmNo);
                }
            }
            myData.Close();
            //*******先檢查生肖項領******//
            OleDbCommand myCmd1 = new OleDbCommand("SELECT  TmClassId, TmClassName,  (TmTypeDx-tmje) as TmTypeDxyy,UserId  " +
                        "  FROM v_tmclass_user WHERE tmClassId = ? and Userid = ?  ", myConnection);
            myCmd1.Parameters.AddWithValue("?", vtmClassId ?? "");
            myCmd1.Parameters.AddWithValue("?", mUserId);
            OleDbDataReader myData1 = myCmd1.ExecuteReader();
            double TmclassDx = 0;
            string TmclassName = "";
            while (myData1.Read())
            {
                TmclassDx = double.Parse(myData1["TmTypeDxyy"].ToString());
                TmclassName = myData1["TmClassName"].ToString();
            }
            myData1.Close();
            // When the user has no class row, TmclassDx stays 0, so any positive total is
            // rejected.
            if (MTmje > 0 && MTmje > TmclassDx)
            {
                Response.Write("<script>alert('单项金额大于限额！不能提交--" + TmclassName
                    + "  当前可用额度为:" + TmclassDx.ToString() + "')</script>");
                return false;
            }
            //*****最后检查总信用额度******//
            OleDbCommand myCmd2 = new OleDbCommand("select    (xynd-xyndyy) as xynd From systemusers WHERE  Userid = ?  ", myConnection);
            myCmd2.Parameters.AddWithValue("?", mUserId);
            OleDbDataReader myData2 = myCmd2.ExecuteReader();
            double UserXyndyy = 0;
            while (myData2.Read())
            {
                UserXyndyy = double.Parse(myData2["xynd"].ToString());
            }
            myData2.Close();
            // xynd - xyndyy is the credit still unused. If no user row is found the value stays 0
            // and any wager is refused. DataButton repeats this check atomically in its update.
            if (MUserTmje > UserXyndyy)
            {
                Response.Write("<script>alert('信誉额度金额超限！不能提交--  当前可用额度为:" + UserXyndyy.ToString() + "')</script>");
                return false;
            }
            return true;
        }
        catch (OleDbException Ex)
        {
            Response.Write("<script>alert('提示信息！ " + Ex.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + " ')</script>");
            return false;
        }
        catch (Exception e)
        {
            Response.Write("<script>alert('错误信息！ " + e.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + "')</script>");
            return false;
        }
    }
}
