/*
 * Handles one bet on a single type: on first load it shows the type's odds, limits and the
 * member's remaining credit, and on the order button it checks the stake and writes the bet.
 * Page_Load runs on every request before ButOk_Click. It fills the session-derived fields and
 * mTmTypeId/mtmClassId from the query string, and the click handler and its helpers read these.
 * The click path opens the shared myConnection and calls the stop check, DataCheck, DataButton and
 * the auto-odds step in that order, closing the connection on each early return. DataButton writes
 * the bet rows and the credit update inside one transaction.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;

public partial class member_WebLh_FT_order : System.Web.UI.Page
{
    /// <summary>
    /// Shared by every helper in the request. Page_Load creates it and closes it after the
    /// first-load display, and ButOk_Click opens it again, so the helpers expect it to be open
    /// already.
    /// </summary>
    OleDbConnection myConnection;

    /// <summary>
    /// Starts at 0 on each request because a new page instance serves each one. DataButton appends
    /// it in hex to the bet's random key and raises it after each insert attempt, so a value of 10
    /// is appended as "a".
    /// </summary>
    private int mRandomNo;
    /// <summary>
    /// Timestamp text passed with each bet; DataButton refreshes it after every insert so a
    /// following bet carries a newer time.
    /// </summary>
    private string mSysNowDt = "";
    private string mtmwinno;
    private string mCono;
    private string mUserId;
    private string mClientIP_User;
    private string mUserLevel;
    /// <summary>
    /// SQL expression text taken from the session, spliced into DataCheck's select and read back as
    /// tmtypeStop; any non-zero result blocks the bet.
    /// </summary>
    private string mtmtypeStop = "";
    private string mPercentNumD;
    private string mPercentNumC;
    private string mPercentNumB;
    private string mPercentNumA;

    private string mTmTypeId;
    private string mtmClassId;

    protected void Page_Load(object sender, EventArgs e)
    {

        try
        {
            //取得系统时间
            mSysNowDt = ClsGetNow.GetNowTimeZone(Application["TimeZone"].ToString()).ToString("yyyy-MM-dd HH:mm:ss:Ms");

            myConnection = new OleDbConnection(Application["MySqlConn"].ToString());

            //检查权限
            SystemItemClass myclass = new SystemItemClass(Application["TimeZone"].ToString());
            myclass.SqlConn = Application["MySqlConn"].ToString();
            // On a failed login check the method returns before any session value below is read.
            if (!myclass.User_Login_Verification(this.Page, Application["UserLogoutUrl"].ToString()))
            {
                return;
            }

            // Every session key read here must exist, because ToString on a missing entry throws
            // NullReferenceException.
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
            TxtUsername.InnerHtml = Session["UserId"].ToString();//用户姓名      
            Labxynd.InnerHtml = Session["UserTmXynd"].ToString();
            LabBzname.InnerHtml = Session["MoneyName"].ToString();


            // Without TmTypeId there is nothing to show, so the member is sent back to the
            // selection page. tmClassId is not checked and may be null, which the helpers turn
            // into an empty parameter.
            if (Request.QueryString["TmTypeId"] == null)
            {
                Response.Redirect("../App/select_lt.aspx?GameType=TM");
                return;
            }

            mTmTypeId = Request.QueryString["TmTypeId"];
            mtmClassId = Request.QueryString["tmClassId"];
            myConnection.Open();
            // Odds and limits are loaded only on the first request. On a postback the labels keep
            // their view-state text, and ButOk_Click updates the credit and remaining amounts
            // itself.
            if (!this.Page.IsPostBack)
            {
                tmplshow(mtmClassId, mTmTypeId);//当前赔率     
            }


            myConnection.Close();

        }
        catch (System.Data.SqlClient.SqlException Excep)
        {
            Response.Write("<script>alert('错误信息！" + Excep.Message.ToString() + "')</script>");
            myConnection.Close();

        }

    }
    /// <summary>
    /// Shows the odds and name of one type for the member's company. TmTypeStop and TmTypePl are
    /// not in the fixed select list, so they must come from the column list held in
    /// Session["UserLevelPl"]. A stopped type shows 封 and disables the order button; otherwise the
    /// odds are trimmed, so 9.8500 shows as 9.85. It then calls tmXnshow on the same open
    /// connection.
    /// </summary>
    private void tmplshow(string vtmClassId, string vTmTypeId)
    {
        try
        {
            OleDbCommand myCommand = new OleDbCommand("SELECT TmTypeId, TmTypeName, TmTypeCaption, " + Session["UserLevelPl"].ToString() + ", TmClassId  FROM v_tmtype WHERE TmTypeId =? and  cono =? ORDER By TmTypeCaption ", myConnection);
            myCommand.Parameters.AddWithValue("@TmTypeId", vTmTypeId ?? "");
            myCommand.Parameters.AddWithValue("@cono", Convert.ToString(Session["CoNo"]));
            OleDbDataReader myReader = myCommand.ExecuteReader();
            while (myReader.Read())
            {
                if (myReader["TmTypeStop"].ToString() == "1")
                {
                    LabPL.Text = "封";
                    LabPL.Attributes.Add("class", "Show_PlStop");
                    ButCmdData.Attributes.Add("disabled", "disabled");
                }
                else
                {
                    LabPL.Text = decimal.Parse(myReader["TmTypePl"].ToString()).ToString("0.###");
                }
                LabTzName.Text = myReader["TmTypeName"].ToString();
            }
            // The reader has to be closed before tmXnshow runs, because an OleDbConnection refuses
            // new commands while a reader on it is open.
            myReader.Close();
            tmXnshow(vtmClassId, vTmTypeId);//取得可下额度
        }
        catch (System.Data.SqlClient.SqlException Excep)
        {
            Response.Write("<script>alert('错误信息！" + Excep.Message.ToString() + "')</script>");
        }
    }

    /// <summary>
    /// Fills the limit labels from three per-member queries run in order: first the type's minimum,
    /// cap and remaining amount, then the class's remaining total, then the remaining credit. It
    /// also writes the credit back to Session["UserTmXynd"]. When a query returns no row, its
    /// labels keep their earlier text. On any error it shows an alert and returns false.
    /// </summary>
    private bool tmXnshow(string vtmClassId, string vTmTypeId)
    {
        try
        {
            OleDbCommand myCommand = new OleDbCommand("SELECT  TmTypeCaption,TmTypeName,  TmTypeDz, TmTypeDd ,(TmTypeDz- Tmje) as TmTypeDzA,TmTypeDc  FROM v_tmtype_user WHERE TmTypeId =? and Userid = ? ORDER By TmTypeCaption ", myConnection);
            myCommand.Parameters.AddWithValue("@TmTypeId", vTmTypeId ?? "");
            myCommand.Parameters.AddWithValue("@Userid", Convert.ToString(Session["UserId"]));
            OleDbDataReader myReader = myCommand.ExecuteReader();
            while (myReader.Read())
            {
                LabDd.Text = myReader["TmTypeDd"].ToString();
                // TmTypeDzA is the cap less the amount already staked, so a cap of 5000 with 1200
                // staked gives 3800. DataCheck compares the stake with this same value.
                LabTjeA.Text = myReader["TmTypeDzA"].ToString();

                LabDc.Text = myReader["TmTypeDc"].ToString();
                LabDz.Text = myReader["TmTypeDzA"].ToString();//限额基数
            }
            myReader.Close();

            OleDbCommand myCommand2 = new OleDbCommand("SELECT  TmClassId, TmClassName,  (TmTypeDx-tmje) as TmTypeDxyy,UserId  FROM v_tmclass_user WHERE tmClassId =? and Userid = ?  ", myConnection);
            myCommand2.Parameters.AddWithValue("@tmClassId", vtmClassId ?? "");
            myCommand2.Parameters.AddWithValue("@Userid", Convert.ToString(Session["UserId"]));
            OleDbDataReader myReader2 = myCommand2.ExecuteReader();
            while (myReader2.Read())
            {
                LabTzC.Text = myReader2["TmClassName"].ToString();
                LabDx.Text = myReader2["TmTypeDxyy"].ToString();
            }
            myReader2.Close();


            OleDbCommand myCommand3 = new OleDbCommand("select    (xynd-xyndyy) as xynd From systemusers WHERE  Userid = ?  ", myConnection);
            myCommand3.Parameters.AddWithValue("@Userid", Convert.ToString(Session["UserId"]));
            OleDbDataReader myReader3 = myCommand3.ExecuteReader();
            while (myReader3.Read())
            {
                // Refreshing the session here keeps the credit that DataButton later subtracts
                // from in step with the database.
                Session["UserTmXynd"] = myReader3["xynd"].ToString();
                Labxynd.InnerHtml = Session["UserTmXynd"].ToString();

            }
            myReader3.Close();


            return true;
        }
        catch (OleDbException Excep)
        {
            Response.Write("<script>alert('提示信息！ " + Excep.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + " ')</script>");
            return false;


        }
        catch (Exception ex)
        {
            Response.Write("<script>alert('错误信息！ " + ex.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + "')</script>");
            return false;
        }

    }

    /// <summary>
    /// Checks the stake in gold against the limits in order and stops with an alert at the first
    /// failure. The type must not be stopped, and the stake must lie between the type's minimum and
    /// its remaining amount. It must also not exceed the class's remaining total or the member's
    /// remaining credit. Example: a stake of 100 with minimum 10 and type remaining 500 passes the
    /// type checks, but fails if the class has only 80 left. Returns true only when every check
    /// passes.
    /// </summary>
    private bool DataCheck(string vtmClassId, string vTmTypeId)
    {
        try
        {
            //验证金额
            OleDbCommand myCommand = new OleDbCommand("SELECT  TmTypeCaption,TmTypeName,  TmTypeDz, TmTypeDd ,(TmTypeDz- Tmje) as TmTypeDzA ," + mtmtypeStop + " as tmtypeStop  FROM v_tmtype_user WHERE  tmClassId =? and  TmTypeId =? and Userid = ? ORDER By TmTypeCaption ", myConnection);
            myCommand.Parameters.AddWithValue("@tmClassId", vtmClassId ?? "");
            myCommand.Parameters.AddWithValue("@TmTypeId", vTmTypeId ?? "");
            myCommand.Parameters.AddWithValue("@Userid", Convert.ToString(Session["UserId"]));
            OleDbDataReader myReader = myCommand.ExecuteReader();

            // A stake that is not a number throws FormatException here; the general catch turns it
            // into an alert and false.
            double mboxmoney = double.Parse(gold.Text);


            // If the type query returns no row, none of the type checks run and the method moves
            // on to the class check.
            while (myReader.Read())
            {
                if (int.Parse(myReader["tmtypeStop"].ToString()) != 0)
                {
                    Response.Write("<script>alert('单号已封！不能提交--" + myReader["TmTypeName"].ToString() + "  当前已封.')</script>");
                    myReader.Close();
                    return false;
                }
                else if (double.Parse(gold.Text) < double.Parse(myReader["TmTypeDd"].ToString()))
                {
                    Response.Write("<script>alert('单注金额小于最低限额！不能提交--" + myReader["TmTypeName"].ToString() + "  当前最低限额为:" + myReader["TmTypeDd"].ToString() + "')</script>");
                    myReader.Close();
                    return false;
                }
                else if (double.Parse(gold.Text) > double.Parse(myReader["TmTypeDzA"].ToString()))
                {
                    Response.Write("<script>alert('单号金额大于限额！不能提交--" + myReader["TmTypeName"].ToString() + "  当前可用额度为:" + myReader["TmTypeDzA"].ToString() + "')</script>");
                    myReader.Close();
                    return false;
                }
            }

            myReader.Close();

            //验证项目总额
            OleDbCommand myCommand2 = new OleDbCommand("SELECT  TmClassId, TmClassName,  (TmTypeDx-tmje) as TmTypeDxyy,UserId  FROM v_tmclass_user WHERE tmClassId =? and Userid = ?  ", myConnection);
            myCommand2.Parameters.AddWithValue("@tmClassId", vtmClassId ?? "");
            myCommand2.Parameters.AddWithValue("@Userid", Convert.ToString(Session["UserId"]));
            OleDbDataReader myReader2 = myCommand2.ExecuteReader();
            // Dx stays 0 when the member has no row for the class, so the check below refuses any
            // positive stake.
            double Dx = 0;
            string vTmTypeClassName = "";
            while (myReader2.Read())
            {
                Dx = double.Parse(myReader2["TmTypeDxyy"].ToString());
                vTmTypeClassName = myReader2["TmClassName"].ToString();
            }
            myReader2.Close();

            if (mboxmoney > Dx)
            {
                Response.Write("<script>alert('单项金额大于限额！不能提交--" + vTmTypeClassName + "  当前可用额度为:" + Dx.ToString() + "')</script>");
                return false;
            }



            //验证信誉额度
            OleDbCommand myCommand3 = new OleDbCommand("select    (xynd-xyndyy) as xynd From systemusers WHERE  Userid = ?  ", myConnection);
            myCommand3.Parameters.AddWithValue("@Userid", Convert.ToString(Session["UserId"]));
            OleDbDataReader myReader3 = myCommand3.ExecuteReader();
            // The same rule holds for credit: if there is no user row, xynd stays 0 and any
            // positive stake is refused.
            double xynd = 0;
            while (myReader3.Read())
            {
                xynd = double.Parse(myReader3["xynd"].ToString());
            }
            myReader3.Close();

            if (double.Parse(gold.Text) > xynd)
            {
                Response.Write("<script>alert('信誉额度金额超限！不能提交--  当前可用额度为:" + xynd.ToString() + "')</script>");
                return false;
            }

            return true;

        }
        catch (OleDbException Excep)
        {
            Response.Write("<script>alert('提示信息！ " + Excep.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + " ')</script>");
            return false;

        }
        catch (Exception ex)
        {
            Response.Write("<script>alert('错误信息！ " + ex.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + "')</script>");
            return false;
        }

    }

    /// <summary>
    /// Relies on Page_Load having set mCono, mtmClassId, mTmTypeId and the session fields for this
    /// postback. Each failed step closes the connection and returns. DataCheck and DataButton show
    /// their own alerts, while the alert for the stop check is written here.
    /// </summary>
    protected void ButOk_Click(object sender, EventArgs e)
    {
        try
        {
            TxtButData.Text = "";
            myConnection.Open();

            //檢查封盤待用
            ClsPlayStop myPlayStop = new ClsPlayStop();
            // Only the exact text "play" lets the bet go on; any other returned value is treated
            // as closed.
            string pstop = myPlayStop.RefreshSessionStop_ClassId(this.Page, mCono, Application["TimeZone"].ToString(), myConnection, "TM", mtmClassId);
            if (pstop != "play")
            {
                myConnection.Close();
                Response.Write("<script>alert('提示信息！ 已封盘不能提交！ ')</script>");
                return;
            }

            if (!DataCheck(mtmClassId, mTmTypeId))
            {
                myConnection.Close();
                return;
            }

            //檢查是否列印
            string sPrint = Session["PrintUser"].ToString();
            string sPrintNo = "";

            //提交数据库
            if (!DataButton(mtmClassId, mTmTypeId, out sPrintNo))
            {
                myConnection.Close();
                return;
            }

            //系统单双自动计算，限制下一盘口单双号下注
            SystemItemClass myclass = new SystemItemClass(Application["TimeZone"].ToString());
            // Runs only after DataButton has committed, on the same open connection and outside
            // that transaction.
            myclass.Systme_AutoPl(mtmClassId, mCono, myConnection);


            myConnection.Close();

            // DataButton has lowered Session["UserTmXynd"] by the committed stake, so the label
            // now shows the reduced credit.
            Labxynd.InnerHtml = Session["UserTmXynd"].ToString();

            //列印
            if (sPrint == "1")
            {

                // With printing on, the order number returned by DataButton picks the ticket to
                // print; otherwise the list page receives the updated credit. Both branches open
                // the same named window, so a later bet reuses it.
                Response.Write("<script language=\"JavaScript\" type=\"text/javascript\"> \r\n window.open('../App/today_wagers_print.aspx?GameType=TM&PrintNo=" + sPrintNo + "','weldanex_mem_order'); \r\n </script>");

            }
            else
            {
                Response.Write("<script language=\"JavaScript\" type=\"text/javascript\"> \r\n window.open('../App/today_wagers_List.aspx?GameType=TM&UserXynd=" + Session["UserTmXynd"] + "','weldanex_mem_order'); \r\n </script>");

            }


            Response.Write("<script>alert('提示信息！金额提交完成！请在下注状况中核对！ ');</script>");
        }
        catch (OleDbException Excep)
        {
            Response.Write("<script>alert('提示信息！ " + Excep.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + " ')</script>");

        }
        catch (Exception ex)
        {
            Response.Write("<script>alert('错误信息！ " + ex.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + "')</script>");
        }
    }

    /// <summary>
    /// Reads the type row with its odds columns, then in one transaction adds a chip through
    /// ChipTm_Add and raises the member's used credit by the total stake. The order number is
    /// handed back through vPrintNo, which is set before any database work.
    /// </summary>
    private bool DataButton(string vtmClassId, string vTmTypeId, out string vPrintNo)
    {
        vPrintNo = "";

        SystemItemClsChipManage objChipTemp = null;
        int i;
        OleDbTransaction myTrans = null;
        try
        {
            string vOrderNo = ClsGetNow.GetTodayRandomHex(Application["TimeZone"].ToString());
            string vRandom = ClsGetNow.GetNowTimeRandomHex(Application["TimeZone"].ToString());
            string vRandom2 = "";

            vPrintNo = vOrderNo;

            //标题
            OleDbDataAdapter myDa = new OleDbDataAdapter("SELECT  TmTypeId,TmTypeName,TmTypeValue,TmTypeCaption, " + Session["UserLevelPl"].ToString() + ", TmClassId  FROM v_tmtype  WHERE tmClassId =? and  TmTypeId =?  and  cono =? ORDER By TmTypeCaption ", myConnection);
            myDa.SelectCommand.Parameters.AddWithValue("@tmClassId", vtmClassId ?? "");
            myDa.SelectCommand.Parameters.AddWithValue("@TmTypeId", vTmTypeId ?? "");
            myDa.SelectCommand.Parameters.AddWithValue("@cono", Convert.ToString(Session["CoNo"]));
            DataSet myDs = new DataSet();
            myDa.Fill(myDs, "v_tmtypeUser");
            // The adapter fills before the transaction begins, so the type read is not part of it;
            // everything written after this line is rolled back on any exception.
            myTrans = myConnection.BeginTransaction();

            double mXynd = 0;

            objChipTemp = new SystemItemClsChipManage(Application["SystemChipSpeed"].ToString(), Application["TimeZone"].ToString());
            objChipTemp.NowDateTime = ClsGetNow.GetNowTimeZone(Application["TimeZone"].ToString());
            for (i = 0; i < myDs.Tables["v_tmtypeUser"].Rows.Count; i++)
            {
                DataRow dr1 = myDs.Tables["v_tmtypeUser"].Rows[i];

                // A successful insert clears gold, so only the first row that inserts uses the
                // stake and later rows are skipped. A failed insert leaves gold set, so the next
                // row, if there is one, tries again.
                if (gold.Text != "")
                {
                    vRandom2 = vRandom + System.Convert.ToString(mRandomNo, 16);

                    bool isCreated = objChipTemp.ChipTm_Add(myConnection, myTrans, "1",
                        vtmClassId, mtmwinno,
                        dr1["TmTypeId"].ToString(),
                        dr1["TmTypeName"].ToString(),
                        dr1["TmTypeValue"].ToString(),
                        dr1["TmTypeName"].ToString(),
                        dr1["TmTypePl"].ToString(),
                        dr1["TmTypePla"].ToString(),
                        mCono, mUserId, mClientIP_User, mUserLevel,
                        mPercentNumD, mPercentNumC, mPercentNumB, mPercentNumA,
                        gold.Text, mRandomNo.ToString(), mSysNowDt,
                        vOrderNo, vRandom2);
                    mSysNowDt = ClsGetNow.GetNowTimeZone(Application["TimeZone"].ToString()).ToString("yyyy-MM-dd HH:mm:ss:Ms");

                    // Raised even when the insert fails, so each attempt gets its own key suffix.
                    mRandomNo = mRandomNo + 1;
                    if (isCreated)
                    {
                        mXynd = mXynd + double.Parse(gold.Text);
                        // Updates the display only: the stake is taken off the class and type
                        // remaining labels without reading the database again, so 3800 becomes
                        // 3700 for a stake of 100.
                        LabDx.Text = (double.Parse(LabDx.Text) - double.Parse(gold.Text)).ToString();
                        LabDz.Text = (double.Parse(LabDz.Text) - double.Parse(gold.Text)).ToString();
                        gold.Text = "";
                    }
                }
            }


            myDs.Clear();

            if (mXynd > 0)
            {
                // The where clause makes the update conditional. With xynd 1000 and xyndyy 950, a
                // stake of 100 finds only 50 left, no row changes, and the exception rolls back
                // the bet rows too.
                OleDbCommand myCommand = new OleDbCommand("update systemusers  set xyndyy = xyndyy+ " + mXynd.ToString() + "  where userid = ? and xynd-xyndyy >= " + mXynd.ToString(), myConnection);
                myCommand.Parameters.AddWithValue("@userid", Convert.ToString(Session["UserId"]));
                myCommand.Transaction = myTrans;
                if (myCommand.ExecuteNonQuery() == 0)
                    throw new Exception("信誉额度金额超限！不能提交");
            }
            myTrans.Commit();


            // Applied only after Commit, so a rolled-back bet leaves the session credit as it was.
            Session["UserTmXynd"] = double.Parse(Session["UserTmXynd"].ToString()) - mXynd;

            return true;
        }
        catch (OleDbException Excep)
        {
            Response.Write("<script>alert('提示信息！ " + Excep.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + " ')</script>");
            if (myTrans != null) myTrans.Rollback();
            return false;

        }
        catch (Exception ex)
        {
            Response.Write("<script>alert('错误信息！ " + ex.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + "')</script>");
            if (myTrans != null) myTrans.Rollback();
            return false;
        }
    }
}
