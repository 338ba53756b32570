/*
 * Lets a logged-in member enter and submit wagers for one play type within a class, taken from the
 * query string. Page_Load checks the login and copies session values into fields. On first load it
 * shows odds, limits and remaining credit, and for class ids 38, 43, 44 and 45 it loads a property
 * table into mTmProperty, also writing it out as JavaScript arrays. ButOk_Click parses the wager
 * text, builds WHERE fragments and runs the stop check, the per-number check, the class-limit
 * check and the credit check in that order. Only after all four pass does DataButton insert every
 * wager and raise the user's used credit inside one transaction. The page handlers open and close
 * the shared connection, and the helper methods expect it to be open already.
 */
using System;
using System.Data;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;
//香肖组

public partial class member_WebLh_FT_order_Lm : System.Web.UI.Page
{
    //器域声明
    OleDbTransaction myTrans;
    /// <summary>
    /// Every query method uses this connection. Page_Load and ButOk_Click open it and close it on
    /// each exit path, so the helpers only work between those calls. DataButton assigns myTrans and
    /// rolls it back on failure.
    /// </summary>
    OleDbConnection myConnection;
    //当前时间
    string mSysNowDt = "";
    //随机方法的声明
    int mRandomNo;
    //注单期数
    string mtmwinno;
    //公司代号
    string mCono;
    //操盘帐号
    string mUserId;
    //用户IP
    string mClientIP_User;
    //操盘权限
    string mUserLevel;
    //占成
    string mPercentNumD;
    /// <summary>
    /// These and mPercentNumD are copied as strings from session in Page_Load and passed unchanged
    /// to ChipTm_Add for each wager.
    /// </summary>
    string mPercentNumC;
    string mPercentNumB;
    string mPercentNumA;
    /// <summary>
    /// This text goes straight into the SELECT lists of DataCheck and DataCheck_Dh_Value as a
    /// column expression aliased tmtypeStop. It must be SQL the database can evaluate, and a
    /// nonzero result blocks the submission.
    /// </summary>
    string mtmtypeStop = "";
    //波色号码属性分类
    string mTmTypeId;
    /// <summary>
    /// Both ids are re-read from the query string on every request, postbacks included. Class ids
    /// 38, 43, 44 and 45 switch on the property-table handling.
    /// </summary>
    string mtmClassId;
    //号码属性号码x分类
    string mChipNoSx_Property_Sx = "";
    /// <summary>
    /// Indexed by Tmid: row 0 holds TmValue, row 1 TmNo and row 2 Tmid. A Tmid outside 0 to 12
    /// throws IndexOutOfRangeException, which TmPropertyshow catches as a general exception.
    /// </summary>
    string[,] mTmProperty = new string[3, 13];

    protected void Page_Load(object sender, EventArgs e)
    {
        // 会话是否有效验证
        try
        {
            // In this custom format the trailing "Ms" gives the month specifier followed by the
            // seconds specifier. DataButton passes the value as each wager's time and refreshes it
            // after every insert.
            mSysNowDt = ClsGetNow.GetNowTimeZone(Application["TimeZone"].ToString()).ToString("yyyy-MM-dd HH:mm:ss:Ms");

            //创建连接

            myConnection = new OleDbConnection(Application["MySqlConn"].ToString());

            //判断用户有效性
            SystemItemClass mySystemItemClass = new SystemItemClass(Application["TimeZone"].ToString());
            mySystemItemClass.SqlConn = Application["MySqlConn"].ToString();
            // If verification fails, the method returns before any session value is read or the
            // connection is opened, so the controls keep their markup defaults.
            if (!mySystemItemClass.User_Login_Verification(this.Page, Application["UserLogoutUrl"].ToString()))  //进行用户登陆初步验证
            {
                return;
            }
            else
            {
                //初始化各变量
                mtmwinno = Session["tmwinno"].ToString();
                // Each session read calls ToString, so a missing key throws
                // NullReferenceException. The catch below only handles SqlException, so that
                // exception leaves this method.
                mCono = Session["cono"].ToString();
                mUserId = Session["UserId"].ToString();
                mClientIP_User = Session["ClientIP_User"].ToString();
                mUserLevel = Session["UserTmLevel"].ToString();

                mPercentNumD = Session["PercentNumD"].ToString();
                mPercentNumC = Session["PercentNumC"].ToString();
                mPercentNumB = Session["PercentNumB"].ToString();
                mPercentNumA = Session["PercentNumA"].ToString();
                Labtmwinno.InnerHtml = Session["tmwinno"].ToString();
                TxtUsername.InnerHtml = Session["UserId"].ToString();
                // This is an initial display value. On first load tmXnshow overwrites it with a
                // fresh credit figure from the database.
                Labxynd.InnerHtml = Session["UserTmXynd"].ToString();
                LabBzname.InnerHtml = Session["MoneyName"].ToString();
                mtmtypeStop = Session["tmtypeStop"].ToString();

                // Either id can be null when the query string lacks it. The helper queries bind ""
                // in that case through the ?? operator.
                mTmTypeId = Request.QueryString["TmTypeId"];
                mtmClassId = Request.QueryString["tmClassId"];

                //打开数据库连接
                myConnection.Open();
                //*******************以下为玩法开始**********

                //当开始执行时
                if (!this.Page.IsPostBack)
                {
                    //押注金额初始化

                    gold.Text = Request.QueryString["Tmje"];
                    // These run only on the first request, so the odds, limits and labels shown
                    // are from that load and are not refreshed on a postback.
                    tmplshow(mtmClassId, mTmTypeId);
                    tmXnshow(mtmClassId, mTmTypeId);
                    //合肖类
                    if (mtmClassId == "38" || mtmClassId == "43" || mtmClassId == "44" || mtmClassId == "45")
                    {
                        // With true, the property table also goes out to the browser as
                        // ChipNoSx_Tag and ChipNoSx_Property script arrays.
                        TmPropertyshow("tmproperty", true);
                    }

                }
                else
                {
                    //合肖类
                    if (mtmClassId == "38" || mtmClassId == "43" || mtmClassId == "44" || mtmClassId == "45")
                    {
                        // On a postback no script is written, but mTmProperty and
                        // mChipNoSx_Property_Sx are refilled. ButOk_Click runs after Page_Load and
                        // DataButton reads mChipNoSx_Property_Sx. Without this refill it would be
                        // empty and the TmTypePla choice for class ids 38, 43, 44 and 45 could not
                        // match.
                        TmPropertyshow("tmproperty", false);
                    }
                }

                //关闭数据库连接
                myConnection.Close();
                //*******************以上为玩法-----
            }

        }
        catch (System.Data.SqlClient.SqlException SQLexc)
        {
            // Only SqlException is caught here, so an OleDbException or any other exception raised
            // in this block is not handled by this method.
            Response.Write("<script>alert('错误信息！" + SQLexc.Message.ToString() + "')</script>");
            myConnection.Close();

        }
    }

    //转义SQL字符串中的单引号
    string SqlText(string vValue)
    {
        // Doubles each single quote so the value can sit inside a quoted SQL literal, and turns
        // null into "". For example, a'b becomes a''b.
        return (vValue ?? "").Replace("'", "''");
    }

    //玩法赔率链接表的赔率
    void tmplshow(string vtmClassId, string vTmTypeId)
    {
        // Shows the odds and name for the current type. The reader reads TmTypeStop, TmTypePl and
        // TmTypePla, none of which is in the fixed column list, so the Session["UserLevelPl"] text
        // spliced into the SELECT must produce them.
        try
        {
            OleDbCommand myOleDbCommand = new OleDbCommand("SELECT TmTypeId, TmTypeName, TmTypeCaption, " + Session["UserLevelPl"].ToString() + ", TmClassId  "
                 + " FROM v_tmtype WHERE TmTypeId = ? and  cono = ? ORDER By TmTypeCaption ", myConnection);
            // OLE DB binds "?" placeholders by position, so these must be added in the order the
            // placeholders appear: type id first, then company id.
            myOleDbCommand.Parameters.AddWithValue("?", vTmTypeId ?? "");
            myOleDbCommand.Parameters.AddWithValue("?", mCono);
            OleDbDataReader myDataReader = myOleDbCommand.ExecuteReader();
            //显示检查数据
            while (myDataReader.Read())
            {
                // A stop flag of "1" shows the stop label and disables the submit button.
                // Otherwise the odds are shown.
                if (myDataReader["TmTypeStop"].ToString() == "1")
                {
                    LabPL.Text = "封";
                    LabPL.Attributes.Add("class", "Show_PlStop");
                    ButCmdData.Attributes.Add("disabled", "disabled");
                }
                else
                {
                    // Format "0.###" drops trailing zeros and keeps at most three decimals: 9.8000
                    // shows as 9.8 and 40 as 40. The TmTypePla odds go into the label's value
                    // attribute.
                    LabPL.Text = decimal.Parse(myDataReader["TmTypePl"].ToString()).ToString("0.###");
                    LabPL.Attributes.Add("value", decimal.Parse(myDataReader["TmTypePla"].ToString()).ToString("0.###"));
                }
                // If several rows match, each pass overwrites the labels, so the last row read
                // wins.
                LabTzName.Text = myDataReader["TmTypeName"].ToString();
            }
            myDataReader.Close();
        }
        catch (System.Data.SqlClient.SqlException SQLexc)
        {
            Response.Write("<script>alert('错误信息！" + SQLexc.Message.ToString() + "')</script>");
        }
    }

    //扩展属性的赔率
    void TmPropertyshow(string vTmCaption, bool vWriteScript)
    //bool vWriteScript 表示是否显示脚本
    {
        // Reads every tmcombo row with the given caption in Tmid order. It fills mTmProperty and
        // mChipNoSx_Property_Sx, and when vWriteScript is true it also streams matching JavaScript
        // straight into the response.
        try
        {
            OleDbCommand myOleDbCommand = new OleDbCommand("SELECT Tmid, TmCombo, TmNo,tmvalue, TmCaption  FROM tmcombo WHERE TmCaption  = ? ORDER By Tmid ", myConnection);
            myOleDbCommand.Parameters.AddWithValue("?", vTmCaption ?? "");
            OleDbDataReader myDataReader = myOleDbCommand.ExecuteReader();
            //显示检查数据
            if (vWriteScript)
            {
                // The script block is opened here and closed after the loop. An exception in
                // between leaves it open, and the catch then writes its own script tag.
                Response.Write("<script language=\"JavaScript\" type=\"text/javascript\">\r\n");
                Response.Write("var ChipNoSx_Tag = new Array();\r\n");
                Response.Write("var ChipNoSx_Property = new Array();\r\n");
            }
            while (myDataReader.Read())
            {
                // Tmid is parsed as an integer and used as the column index for all three rows of
                // mTmProperty.
                mTmProperty[0, int.Parse(myDataReader["Tmid"].ToString())] = myDataReader["TmValue"].ToString();
                mTmProperty[1, int.Parse(myDataReader["Tmid"].ToString())] = myDataReader["TmNo"].ToString();
                mTmProperty[2, int.Parse(myDataReader["Tmid"].ToString())] = myDataReader["Tmid"].ToString();
                if (vWriteScript)
                {
                    // Emits ChipNoSx_Tag[Tmid] set to the TmCombo text inside single quotes, one
                    // statement per row.
                    Response.Write("ChipNoSx_Tag[" + myDataReader["Tmid"].ToString() + "] ='" + myDataReader["TmCombo"].ToString() + "';\r\n");
                    //创建属性组对象
                    if (myDataReader["TmNo"].ToString().IndexOf("49") != -1)
                    {
                        Response.Write("ChipNoSx_Property[" + myDataReader["Tmid"].ToString() + "] =true;//首肖含49码\r\n");
                        // Later matching rows overwrite earlier ones, so the last matching Tmid in
                        // Tmid order is kept.
                        mChipNoSx_Property_Sx = myDataReader["Tmid"].ToString();
                    }
                    else
                    {
                        Response.Write("ChipNoSx_Property[" + myDataReader["Tmid"].ToString() + "] =false;//普通肖\r\n");
                    }
                }
                else if (myDataReader["TmNo"].ToString().IndexOf("49") != -1)
                {
                    // The same selection as the script branch, without any output, so a postback
                    // ends with the same mChipNoSx_Property_Sx as the first load.
                    mChipNoSx_Property_Sx = myDataReader["Tmid"].ToString();
                }
            }
            if (myDataReader != null)
            {
                myDataReader.Close();
            }
            if (vWriteScript)
            {
                Response.Write("</script>");
            }

        }
        catch (OleDbException myOleDbException)
        {
            // Single quotes and CRLF pairs are replaced with spaces so the message cannot end the
            // JavaScript string literal or break the line inside alert.
            Response.Write("<script>alert('提示信息！ " + myOleDbException.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + " ')</script>");
        }
        catch (Exception Ex_all)
        {
            Response.Write("<script>alert('错误信息！ " + Ex_all.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + "')</script>");
        }
    }
    //扩展属性的赔率(属性No到属性Name处理)
    string TmPropertyNoToValue(string vTmNo)
    {
        // Maps a ';'-separated list of Tmid numbers to their TmValue entries in mTmProperty,
        // keeping the trailing ';' after each one. For example, "3;7;" gives the TmValue of 3, a
        // ';', the TmValue of 7 and a ';'.
        try
        {
            string[] myArrayList = vTmNo.Split(';');
            string returnStr = "";
            for (int i = 0; i < myArrayList.Length; i++)
            {
                // Empty pieces are skipped, including the one after a trailing ';'. Any other
                // non-numeric piece throws FormatException and the method returns "".
                if (myArrayList[i] != "")
                {
                    returnStr += mTmProperty[0, int.Parse(myArrayList[i])] + ";";
                }
            }
            return returnStr;
        }
        catch (OleDbException myOleDbException)
        {
            Response.Write("<script>alert('提示信息！ " + myOleDbException.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + " ')</script>");
            return "";
        }
        catch (Exception Ex_all)
        {
            Response.Write("<script>alert('错误信息！ " + Ex_all.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + "')</script>");
            return "";
        }
    }

    //玩法限额和操盘手限额和信誉额读取
    bool tmXnshow(string vtmClassId, string vTmTypeId)
    {
        // Runs three reads in sequence on the same connection. Each reader is closed before the
        // next command executes because only one open reader per connection is used here.
        try
        {
            OleDbCommand myOleDbCommand = new OleDbCommand("SELECT  TmTypeCaption,TmTypeName,TmTypeDc,   Tmje ,(TmTypeDz) as TmTypeDz,TmTypeDd  FROM v_tmtype_user WHERE TmTypeId = ? and Userid = ? ORDER By TmTypeCaption ", myConnection);
            myOleDbCommand.Parameters.AddWithValue("?", vTmTypeId ?? "");
            myOleDbCommand.Parameters.AddWithValue("?", mUserId);
            OleDbDataReader myDataReader = myOleDbCommand.ExecuteReader();
            //显示检查数据
            while (myDataReader.Read())
            {
                // The per-type minimum, the TmTypeDc value and the per-type ceiling from
                // v_tmtype_user are shown as they come from the view.
                LabDd.Text = myDataReader["TmTypeDd"].ToString();
                LabDc.Text = myDataReader["TmTypeDc"].ToString();
                LabDz.Text = myDataReader["TmTypeDz"].ToString();

            }
            myDataReader.Close();
            // TmTypeDx minus tmje is the class amount still available. For example, 5000 and 4200
            // give 800, which is shown in both LabDx and LabTjeA.
            OleDbCommand myOleDbCommand1 = new OleDbCommand("SELECT  TmClassId, TmClassName,  (TmTypeDx-tmje) as TmTypeDxyy,UserId  FROM v_tmclass_user WHERE tmClassId = ? and Userid = ?  ", myConnection);
            myOleDbCommand1.Parameters.AddWithValue("?", vtmClassId ?? "");
            myOleDbCommand1.Parameters.AddWithValue("?", mUserId);
            OleDbDataReader myDataReader1 = myOleDbCommand1.ExecuteReader();
            while (myDataReader1.Read())
            {
                LabTzC.Text = myDataReader1["TmClassName"].ToString();
                LabDx.Text = myDataReader1["TmTypeDxyy"].ToString();
                LabTjeA.Text = myDataReader1["TmTypeDxyy"].ToString();
            }
            myDataReader1.Close();

            //信誉度读取
            OleDbCommand myOleDbCommand2 = new OleDbCommand("select    (xynd-xyndyy) as xynd From systemusers WHERE  Userid = ?  ", myConnection);
            myOleDbCommand2.Parameters.AddWithValue("?", mUserId);
            OleDbDataReader myDataReader2 = myOleDbCommand2.ExecuteReader();
            while (myDataReader2.Read())
            {
                // The session copy is refreshed here because DataButton later subtracts the
                // committed total from this session value.
                Session["UserTmXynd"] = myDataReader2["xynd"].ToString();
                Labxynd.InnerHtml = Session["UserTmXynd"].ToString();
            }
            myDataReader2.Close();
            // Returns true even when no row matched, in which case the labels keep their previous
            // text. Page_Load does not use the return value.
            return true;
        }
        catch (OleDbException myOleDbException)
        {
            Response.Write("<script>alert('提示信息！ " + myOleDbException.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + " ')</script>");
            return false;
        }
        catch (Exception Ex_all)
        {
            Response.Write("<script>alert('错误信息！ " + Ex_all.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + "')</script>");
            return false;
        }
    }

    //按钮开始
    protected void ButOk_Click(object sender, EventArgs e)
    {
        // Runs the whole submit path. It parses the wagers, builds the SQL fragments, opens the
        // connection, runs four checks in order, writes the wagers, then opens a print or list
        // window. Each failing step closes the connection and returns after its own alert.
        try
        {
            //初始化几个变量的值
            TxtButData.Value = "";
            // WagerTxt holds items separated by '@', each in the form number-list$label$amount.
            // For example, "3;7$A$50@12$B$20@" gives numbers [3;7, 12], amounts [50, 20] and
            // labels [A, B].
            string strTeJData = WagerTxt.Value;
            //分解成数组
            string[] strTjeGAy = strTeJData.Split('@');
            // These are three parallel lists kept in step by index: 0 holds number lists, 1 holds
            // amounts and 2 holds labels. Note that this is not the order the fields appear in
            // each item.
            ArrayList[] myArrayList = new ArrayList[3];
            myArrayList[0] = new ArrayList();
            myArrayList[1] = new ArrayList();
            myArrayList[2] = new ArrayList();
            foreach (string strTjeGAyStr in strTjeGAy)
            {
                // Items of two characters or fewer are skipped, which drops the empty piece after
                // a trailing '@'. An item with fewer than three '$' fields throws
                // IndexOutOfRangeException, caught at the end of this method.
                if (strTjeGAyStr.Length > 2)
                {
                    string strchipno = strTjeGAyStr.Split('$')[0];
                    string strchipno_b = strTjeGAyStr.Split('$')[1];
                    string strje = strTjeGAyStr.Split('$')[2];
                    myArrayList[0].Add(strchipno);
                    myArrayList[1].Add(strje);
                    myArrayList[2].Add(strchipno_b);
                }
            }

            //初始化字符串数组变量
            string[] sValue;

            //定义变量
            string sTmClassId;
            string sTmTypeId;
            string sTmtje;
            string tmYxCode;
            string wherestr_YuanYou;
            string wherestr_yyCheck;
            string wherestr_CombinationCheck;
            string wherestr_TJTmClassId;

            decimal iTjeS = 0;
            decimal DefTjeSum = 0;


            #region 定义变量
            //初始化变量数值
            tmYxCode = "";
            wherestr_YuanYou = "";
            wherestr_yyCheck = "";
            wherestr_CombinationCheck = "";
            wherestr_TJTmClassId = "";
            iTjeS = 0;

            //开始赋值
            sTmClassId = SqlText(mtmClassId);
            sTmTypeId = SqlText(mTmTypeId);
            sTmtje = WagerTxt.Value;

            //串出字符串
            sValue = sTmtje.Split('@');
            #endregion
            ////////////////////////////////////
            /////以下的代码为动态对数据进行的验证

            wherestr_YuanYou = "";
            wherestr_yyCheck = "";
            wherestr_TJTmClassId = "";
            tmYxCode = "";

            wherestr_CombinationCheck = "";
            DefTjeSum = 0;
            //取出当前玩法的值/串出玩法
            foreach (string strV in sValue)
            {
                if (strV != "")
                {
                    // WagerTxt is split a second time for validation. This loop skips only fully
                    // empty items, unlike the Length > 2 test above.
                    string tmActual_No = SqlText(strV.Split('$')[0]);
                    string tmActual_Je = strV.Split('$')[2];
                    // A single zero or negative amount rejects the whole submission before the
                    // connection is opened. A non-numeric amount throws FormatException instead.
                    if (decimal.Parse(tmActual_Je) <= 0)
                    {
                        Response.Write("<script>alert('提示信息！ 金额：" + tmActual_Je + " 有错误！')</script>");
                        return;
                    }
                    // Escaped number lists build an OR chain. With the example above this gives
                    // "TmNoValue = '3;7' or TmNoValue = '12' or ".
                    wherestr_CombinationCheck += "TmNoValue = '" + tmActual_No + "' or "; //限额检查用 
                    // Totals all amounts, so the example gives 50 + 20 = 70.
                    DefTjeSum += decimal.Parse(tmActual_Je);
                }
            }
            //号码列表以参数占位，值在检查方法中按顺序绑定
            foreach (string strChipNoItem in myArrayList[0])
            {
                // Adds one placeholder per wager. DataCheck_Dh_Value binds the number values in
                // the same list order.
                tmYxCode += "  ?  , ";
            }

            // Removes the last three characters of the trailing ", " group. Two wagers give "  ?
            // ,   ?  , " and then "  ?  ,   ? ". With no wagers the string is empty, Substring
            // throws ArgumentOutOfRangeException and the generic catch reports it.
            tmYxCode = tmYxCode.Substring(0, tmYxCode.Length - 3);
            // Placeholder order is class id, type id, then one per number. DataCheck_Dh_Value must
            // bind in exactly this order.
            wherestr_YuanYou += "(tmClassId = ? and TmTypeId = ? and TmNoValue in (" + tmYxCode + ") ) or ";
            // The total is written into the SQL as a number, so this fragment matches only when
            // the class's remaining amount is below it. With a total of 70, a class with 60 left
            // matches.
            wherestr_TJTmClassId += "(tmClassId = ? and (TmTypeDx-tmje) <" + DefTjeSum.ToString() + ") or ";
            // Cutting the last three characters removes the final "or " from the OR chain.
            wherestr_CombinationCheck = wherestr_CombinationCheck.Substring(0, wherestr_CombinationCheck.Length - 3);
            wherestr_yyCheck += "(tmClassId ='" + sTmClassId + "' and (" + wherestr_CombinationCheck + ")) or ";
            wherestr_YuanYou = wherestr_YuanYou.Substring(0, wherestr_YuanYou.Length - 3); //源有金额
            wherestr_TJTmClassId = wherestr_TJTmClassId.Substring(0, wherestr_TJTmClassId.Length - 3); //玩法限额-当前金额
            wherestr_yyCheck = wherestr_yyCheck.Substring(0, wherestr_yyCheck.Length - 3); //信誉额度
            // iTjeS starts at 0 and only receives DefTjeSum, so it equals the submission total.
            iTjeS += DefTjeSum; //检查整单金额信誉额

            myConnection.Open();

            //对封盘做验证
            ClsPlayStop myPlayStop = new ClsPlayStop();
            // Stop state is refreshed for this class before any limit check. Any result other than
            // "play" aborts the submission.
            string JudgeStop_Str = myPlayStop.RefreshSessionStop_ClassId(this.Page, mCono, Application["TimeZone"].ToString(), myConnection, "TM", mtmClassId);//刷新前台封盘
            if (JudgeStop_Str != "play")
            {
                myConnection.Close();
                Response.Write("<script>alert('提示信息！ 已封盘不能提交！ ')</script>");
                return;
            }

            //调用方法检查赔率和金额的异常修改
            if (!DataCheck_Dh_Value(wherestr_YuanYou, myArrayList)) //检查赔率和投单金额 
            {
                myConnection.Close();
                return;
            }
            //调用方法检查顶注信息和限额
            if (!DataClassCheck(wherestr_TJTmClassId)) //检查玩法限额顶注 
            {
                myConnection.Close();
                return;
            }
            //调用方法检查信誉额
            if (!DataSumCheck(iTjeS)) //检查玩法限额和信誉额 
            {
                myConnection.Close();
                return;
            }
            // PrintUser is read before DataButton runs, so a missing session key throws here and
            // nothing is written to the database.
            string PrintUser = Session["PrintUser"].ToString();
            //执行数据写入
            string tmPrintNo = "";
            // On success tmPrintNo receives the batch value that DataButton also passes to every
            // inserted wager.
            if (!DataButton(mtmClassId, mTmTypeId, myArrayList, out tmPrintNo)) //执行数据写入并执行打印 
            {
                myConnection.Close();
                return;
            }

            SystemItemClass mySystemItemClass = new SystemItemClass(Application["TimeZone"].ToString());
            // Systme_AutoPl runs only after DataButton has committed, while the connection is
            // still open.
            mySystemItemClass.Systme_AutoPl(mtmClassId, mCono, myConnection);


            myConnection.Close();


            // A PrintUser of "1" opens the print page for this batch. Otherwise the list page
            // opens with the credit value just updated in session.
            if (PrintUser == "1")
            {
                    Response.Write("<script language=\"JavaScript\" type=\"text/javascript\"> \r\n" +
                    " window.open('../App/today_wagers_print.aspx?GameType=TM&PrintNo=" + tmPrintNo + "','weldanex_mem_order'); \r\n </script>");
            }
            else
            {
                Response.Write("<script language=\"JavaScript\" type=\"text/javascript\"> \r\n" +
                " window.open('../App/today_wagers_List.aspx?GameType=TM&UserXynd=" + Session["UserTmXynd"] + "','weldanex_mem_order'); \r\n </script>");
            }

            //操作成功，需要界面提醒
            Response.Write("<script>alert('提示信息！金额提交完成！请在下注状况中核对！ ','body')</script>");
        }
        catch (OleDbException myOleDbException)
        {
            Response.Write("<script>alert('提示信息！ " + myOleDbException.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + " ')</script>");
        }
        catch (Exception Ex_all)
        {
            Response.Write("<script>alert('错误信息！ " + Ex_all.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + "')</script>");
        }

    }

 #region 执行数据动作
    //处理数据库的方法 

    bool DataButton(string vtmClassId, string vTmTypeId, System.Collections.ArrayList[] myList, out string vPrintNo)
    {
        // Loads the odds row for the class and type, inserts every parsed wager through
        // ChipTm_Add, then adds the total of created wagers to xyndyy. All of it runs in one
        // transaction, so any failure rolls back the inserts and the credit change together.
        vPrintNo = "";
        try
        {
            // Every command on this connection must now run inside myTrans. That is why the
            // adapter's SelectCommand and the credit update both set Transaction before they
            // execute.
            myTrans = myConnection.BeginTransaction();
            string subDateRandom = ClsGetNow.GetTodayRandomHex(Application["TimeZone"].ToString());
            string subTmnoOnly = ClsGetNow.GetNowTimeRandomHex(Application["TimeZone"].ToString());
            string myRanDomStr = "";
            // The print number is the day-based random value, and it is also passed to each wager.
            vPrintNo = subDateRandom;
            // Session["UserLevelPl"] must supply the TmTypePl and TmTypePla columns read below.
            OleDbDataAdapter myDataAdapter = new OleDbDataAdapter("SELECT  TmTypeId,TmTypeName,TmTypeValue,TmTypeCaption, "
                + Session["UserLevelPl"].ToString() + "  FROM v_tmtype  WHERE tmClassId = ? and  TmTypeId = ?  and  cono = ? ORDER By TmTypeId ", myConnection);
            myDataAdapter.SelectCommand.Parameters.AddWithValue("?", vtmClassId ?? "");
            myDataAdapter.SelectCommand.Parameters.AddWithValue("?", vTmTypeId ?? "");
            myDataAdapter.SelectCommand.Parameters.AddWithValue("?", mCono);
            // OLE DB refuses to execute a command on a connection with a pending local transaction
            // unless the command is enlisted in that transaction.
            myDataAdapter.SelectCommand.Transaction = myTrans;
            DataSet myDataSetTmUser = new DataSet();
            myDataAdapter.Fill(myDataSetTmUser, "v_tmtypeUser");
            decimal myJeSum = 0;
            string strChipNo;
            string strChipNo_b;
            string strMoney;
            bool isCreated;
            //投注金额组合判断
            bool bSendXxzH = false;


            //投注单的自动入账
            SystemItemClsChipManage mySystemItemClsChipManage = new SystemItemClsChipManage(Application["SystemChipSpeed"].ToString(), Application["TimeZone"].ToString());
            mySystemItemClsChipManage.NowDateTime = ClsGetNow.GetNowTimeZone(Application["TimeZone"].ToString());
            // The outer loop runs once per returned type row, and each wager is inserted once per
            // row. No matching row means nothing is inserted and only the commit runs.
            for (int i = 0; i < myDataSetTmUser.Tables["v_tmtypeUser"].Rows.Count; i++)
            {
                DataRow myDatarow = myDataSetTmUser.Tables["v_tmtypeUser"].Rows[i];


                int j = 0;
                // j walks the number and label lists in step with the amounts, relying on the
                // three lists having equal length.
                string[] ChipNoList = (string[])myList[0].ToArray(typeof(string));
                foreach (string ChipJeStr in myList[1])
                {
                    strChipNo = ChipNoList[j];
                    strChipNo_b = myList[2][j].ToString();
                    j += 1;
                    strMoney = ChipJeStr;
                    if (strMoney != null)
                    {
                        //判断是否为生肖类，如果为生肖类，则需要特殊处理不中时的值(非正常退款，开奖号码重复中奖时的)

                        bSendXxzH = false;
                        // For class ids 38, 43, 44 and 45, a number list containing the id stored
                        // in mChipNoSx_Property_Sx switches the wager to the TmTypePla odds.
                        if (vtmClassId == "38" || vtmClassId == "43" || vtmClassId == "44" || vtmClassId == "45")
                        {
                            if (System.Array.IndexOf(strChipNo.Split(';'), mChipNoSx_Property_Sx) != -1)
                            {
                                bSendXxzH = true;
                            }
                        }
                        // For class ids 39, 46, 47 and 48, a number list containing the entry "0"
                        // switches the wager to the TmTypePla odds.
                        if (vtmClassId == "39" || vtmClassId == "46" || vtmClassId == "47" || vtmClassId == "48")
                        {
                            if (System.Array.IndexOf(strChipNo.Split(';'), "0") != -1)
                            {
                                bSendXxzH = true;
                            }
                        }
                        string NowNo = "";
                        if (bSendXxzH)
                        {
                            NowNo = myDatarow["TmTypePla"].ToString();
                        }
                        else
                        {
                            NowNo = myDatarow["TmTypePl"].ToString();
                        }

                        // mRandomNo is never set before this point, so it starts at 0 on each
                        // request and counts up. The suffixes run "0", "1", and so on up to "a"
                        // for 10, each in hex.
                        myRanDomStr = subTmnoOnly + System.Convert.ToString(mRandomNo, 16);

                        isCreated = mySystemItemClsChipManage.ChipTm_Add(myConnection, myTrans, "2", vtmClassId, mtmwinno, myDatarow["TmTypeId"].ToString(), myDatarow["TmTypeName"].ToString(), strChipNo, myDatarow["TmTypeName"].ToString() + "(" + strChipNo_b + ")", NowNo, myDatarow["TmTypePla"].ToString(), mCono, mUserId, mClientIP_User, mUserLevel, mPercentNumD, mPercentNumC, mPercentNumB, mPercentNumA, strMoney, mRandomNo.ToString(), mSysNowDt, subDateRandom, myRanDomStr);

                        // The time is refreshed after each insert so the next wager gets its own
                        // timestamp.
                        mSysNowDt = ClsGetNow.GetNowTimeZone(Application["TimeZone"].ToString()).ToString("yyyy-MM-dd HH:mm:ss:Ms");
                        mRandomNo += 1;

                        // Only wagers that ChipTm_Add reports as created are added to the credit
                        // charge.
                        if (isCreated)
                        {
                            myJeSum += decimal.Parse(strMoney); //判断是否可以提交
                        }
                    }
                }
            }
            
            myDataSetTmUser.Clear();
            //扣当前用户信誉额
            if (myJeSum > 0)
            {
                // The WHERE clause applies the charge only if enough credit remains. For example,
                // xynd 1000 and xyndyy 950 leave 50, so a charge of 70 updates no row and the
                // exception below rolls back every inserted wager.
                OleDbCommand kkxy_Mycommand = new OleDbCommand("update systemusers  set xyndyy = xyndyy+ " + myJeSum.ToString() + "  where userid = ? and xynd-xyndyy >= " + myJeSum.ToString(), myConnection);
                kkxy_Mycommand.Parameters.AddWithValue("?", mUserId);
                kkxy_Mycommand.Transaction = myTrans;
                if (kkxy_Mycommand.ExecuteNonQuery() == 0)
                    throw new Exception("信誉额度金额超限！不能提交");
            }
            // The session credit is lowered only after the commit. A failure before this point
            // leaves the session value unchanged.
            myTrans.Commit();
            Session["UserTmXynd"] = decimal.Parse(Session["UserTmXynd"].ToString()) - myJeSum;
            return true;
        }
        catch (OleDbException myOleDbException)
        {
            Response.Write("<script>alert('提示信息！ " + myOleDbException.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + " ')</script>");
            // myTrans is checked for null because BeginTransaction itself can be the call that
            // failed.
            if (myTrans != null) myTrans.Rollback();
            return false;
        }
        catch (Exception Ex_all)
        {
            Response.Write("<script>alert('错误信息！ " + Ex_all.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + "')</script>");
            if (myTrans != null) myTrans.Rollback();
            return false;
        }
    }

    #endregion

 #region 投注检查
    //资料修改检查，如果错误则回退数据
    bool DataCheck(String vtmClassId, String vTmTypeId, System.Collections.IEnumerable[] myList)
    {
        // Checks each amount against the type's ceiling and stop flag, then the total against the
        // class's remaining amount, then against credit. myList[1] must hold amount strings, and
        // the checks stop at the first failure.
        try
        {

            double wagerSumScore = 0;
            //查询限额顶注赔率
            OleDbCommand myOleDbCommand = new OleDbCommand("SELECT  TmTypeCaption,TmTypeName,  TmTypeDz, Tmje ,(TmTypeDz) as TmTypeDzA ,"
                + mtmtypeStop + " as tmtypeStop  FROM v_tmtype_user WHERE tmClassId = ? and  TmTypeId = ? and Userid = ? ORDER By TmTypeId ", myConnection);
            // Parameters are bound in placeholder order: class id, type id, then user id.
            myOleDbCommand.Parameters.AddWithValue("?", vtmClassId ?? "");
            myOleDbCommand.Parameters.AddWithValue("?", vTmTypeId ?? "");
            myOleDbCommand.Parameters.AddWithValue("?", mUserId);
            OleDbDataReader myDataReader = myOleDbCommand.ExecuteReader();
            string strItemName = "";
            double MoneyOver = 0;
            //显示检查数据
            while (myDataReader.Read())
            {
                // The amount loop runs once per returned type row, so with several rows every
                // amount is checked and summed again for each row.
                foreach (String ChipNo in myList[1])
                {
                    strItemName = ChipNo;
                    if (strItemName != null)
                    {
                      
                        
                        //检查是否封盘
                        if (int.Parse(myDataReader["tmtypeStop"].ToString()) != 0)
                        {
                            Response.Write("<script>alert('单号已封！不能提交--" + myDataReader["TmTypeName"].ToString() + "  当前已封.')</script>");
                            myDataReader.Close();
                            return false;
                        }


                        //检查限额
                        if (double.Parse(strItemName) > double.Parse(myDataReader["TmTypeDzA"].ToString()))
                        {
                            Response.Write("<script>alert('单号金额大于限额！不能提交--" + myDataReader["TmTypeName"].ToString() + "  当前可用额度为:" + myDataReader["TmTypeDzA"].ToString() + "')</script>");
                            myDataReader.Close();
                            return false;
                        }
                        MoneyOver = MoneyOver + double.Parse(strItemName);
                        //总汇总
                        wagerSumScore = wagerSumScore + double.Parse(strItemName);
                    }
                }
            }
            myDataReader.Close();


            //检查玩法限额
            OleDbCommand myOleDbCommand1 = new OleDbCommand("SELECT  TmClassId, TmClassName,  (TmTypeDx-tmje) as TmTypeDxyy,UserId  FROM v_tmclass_user WHERE tmClassId = ? and Userid = ?  ", myConnection);
            myOleDbCommand1.Parameters.AddWithValue("?", vtmClassId ?? "");
            myOleDbCommand1.Parameters.AddWithValue("?", mUserId);
            OleDbDataReader myDataReader1 = myOleDbCommand1.ExecuteReader();
            double TmTypeDxyy = 0;
            string TmTypeName = "";
            while (myDataReader1.Read())
            {
                TmTypeDxyy = double.Parse(myDataReader1["TmTypeDxyy"].ToString());
                TmTypeName = myDataReader1["TmClassName"].ToString();
            }
            myDataReader1.Close();
            // The class check is skipped when the total is 0. Otherwise a total of 900 against 800
            // remaining fails.
            if (wagerSumScore > 0 && wagerSumScore > TmTypeDxyy)
            {
                Response.Write("<script>alert('单项金额大于限额！不能提交--" + TmTypeName + "  当前可用额度为:" + TmTypeDxyy + "')</script>");
                return false;
            }

            //信誉额度
            OleDbCommand myOleDbCommand2 = new OleDbCommand("select    (xynd-xyndyy) as xynd From systemusers WHERE  Userid = ?  ", myConnection);
            myOleDbCommand2.Parameters.AddWithValue("?", mUserId);
            OleDbDataReader myDataReader2 = myOleDbCommand2.ExecuteReader();
            double iScore = 0;
            while (myDataReader2.Read())
            {
                iScore = double.Parse(myDataReader2["xynd"].ToString());
            }
            myDataReader2.Close();
            // A total above the remaining credit (xynd minus xyndyy) fails. For example, 700
            // against 650 fails.
            if (wagerSumScore > iScore)
            {
                Response.Write("<script>alert('信誉额度金额超限！不能提交--  当前可用额度为:" + iScore + "')</script>");
                return false;
            }
            return true;
        }
        catch (OleDbException myOleDbException)
        {
            Response.Write("<script>alert('提示信息！ " + myOleDbException.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + " ')</script>");
            return false;
        }
        catch (Exception Ex_all)
        {
            Response.Write("<script>alert('错误信息！ " + Ex_all.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + "')</script>");
            return false;
        }
    }
    //资料修改检查，如果错误则回退数据
    //检查玩法赔率及限额检查
    bool DataCheck_Dh_Value(string vWhereCheckStr, System.Collections.ArrayList[] myList)
    {
        // Fetches one limit row per submitted number that exists in the view for this class, type
        // and user, then checks each number's amount against its stop flag, minimum and remaining
        // ceiling. Numbers with no row in the view get no check here.
        try
        {
            //查询限额顶注赔率
            OleDbCommand myOleDbCommand = new OleDbCommand("SELECT   TmTypeCaption,TmTypeName, tmNoValue,tmnoMemo, TmTypeDz, TmTypeDd ,(TmTypeDz- Tmje) as TmTypeDzA ,"
                + mtmtypeStop + " as tmtypeStop  FROM v_Tmtype_user_tmvalue  WHERE (" + vWhereCheckStr + ") and Userid = ? ORDER By TmTypeCaption ", myConnection);
            // These bindings fill the placeholders inside vWhereCheckStr in its order: class id,
            // type id, one value per number. The user id goes last for the trailing "Userid = ?".
            myOleDbCommand.Parameters.AddWithValue("?", mtmClassId ?? "");
            myOleDbCommand.Parameters.AddWithValue("?", mTmTypeId ?? "");
            foreach (string strChipNoValue in myList[0])
            {
                myOleDbCommand.Parameters.AddWithValue("?", strChipNoValue ?? "");
            }
            myOleDbCommand.Parameters.AddWithValue("?", mUserId);
            OleDbDataReader myDataReader = myOleDbCommand.ExecuteReader();
            string strItemName = "";
            //显示检查数据
            while (myDataReader.Read())
            {
                // Finds the row's number in the submitted list and takes the amount at the same
                // index. If a number appears twice, IndexOf returns the first, so the first amount
                // is checked each time. A value not in the list gives index -1 and the indexer
                // throws.
                strItemName = myList[1][System.Array.IndexOf((string[])myList[0].ToArray(typeof(string)), myDataReader["tmNoValue"].ToString())].ToString();
                if (strItemName != "")
                {

                    //检查是否封盘
                    if (int.Parse(myDataReader["tmtypeStop"].ToString()) != 0)
                    {
                        Response.Write("<script>alert('单号已封！不能提交--" + myDataReader["TmTypeName"].ToString() + "  当前已封.')</script>");
                        myDataReader.Close();
                        return false;
                    }

                    //检查限额最低限额
                    if (double.Parse(strItemName) < double.Parse(myDataReader["TmTypeDd"].ToString()))
                    {
                        Response.Write("<script>alert('单号金额小于最低限额！不能提交--" + myDataReader["TmTypeName"].ToString() + "  当前最低限额为:" + myDataReader["TmTypeDd"].ToString() + "')</script>");
                        myDataReader.Close();
                        return false;
                    }


                    //检查限额
                    if (double.Parse(strItemName) > double.Parse(myDataReader["TmTypeDzA"].ToString()))
                    {
                        Response.Write("<script>alert('单号金额大于限额！不能提交--" + myDataReader["tmnoMemo"].ToString() + "  当前可用额度为:" + myDataReader["TmTypeDzA"].ToString() + "')</script>");
                        myDataReader.Close();
                        return false;
                    }
                }
            }
            myDataReader.Close();
            return true;
        }
        catch (OleDbException myOleDbException)
        {
            Response.Write("<script>alert('提示信息！ " + myOleDbException.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + " ')</script>");
            return false;
        }
        catch (Exception Ex_all)
        {
            Response.Write("<script>alert('错误信息！ " + Ex_all.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + "')</script>");
            return false;
        }
    }

    //检查玩法限额及限额检查
    bool DataClassCheck(string vWhereCheckClsStr)
    {
        // The fragment from ButOk_Click matches only when the class's remaining amount is below
        // the submission total, so any returned row means failure and no row means success.
        try
        {
            //检查玩法限额
            OleDbCommand myOleDbCommand1 = new OleDbCommand("SELECT  TmClassId, TmClassName,  (TmTypeDx-tmje) as TmTypeDxyy,UserId  FROM v_tmclass_user WHERE ("
                + vWhereCheckClsStr + ") and Userid = ?  ", myConnection);
            // Binds the class id to the "?" inside vWhereCheckClsStr, then the user id for "Userid
            // = ?".
            myOleDbCommand1.Parameters.AddWithValue("?", mtmClassId ?? "");
            myOleDbCommand1.Parameters.AddWithValue("?", mUserId);
            OleDbDataReader myDataReader1 = myOleDbCommand1.ExecuteReader();
            double TmTypeDxyy = 0;
            string TmTypeName = "";
            while (myDataReader1.Read())
            {
                TmTypeDxyy = double.Parse(myDataReader1["TmTypeDxyy"].ToString());
                TmTypeName = myDataReader1["TmClassName"].ToString();

                // The first returned row triggers the alert and the early return, which closes the
                // reader first.
                Response.Write("<script>alert('单项金额大于限额！不能提交--" + TmTypeName + "  当前可用额度为:" + TmTypeDxyy + "')</script>");
                myDataReader1.Close();
                return false;
            }
            myDataReader1.Close();
            return true;
        }
        catch (OleDbException myOleDbException)
        {
            Response.Write("<script>alert('提示信息！ " + myOleDbException.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + " ')</script>");
            return false;
        }
        catch (Exception Ex_all)
        {
            Response.Write("<script>alert('错误信息！ " + Ex_all.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + "')</script>");
            return false;
        }
    }

    //检查信誉额度及限额检查
    bool DataSumCheck(decimal vSumMoney)
    {
        // Returns a row only when remaining credit is below the total. For example, credit of 50
        // against a total of 70 returns a row, and the method reports the 50 and fails. DataButton
        // repeats this condition inside its credit update, under the transaction.
        try
        {
            //信誉额度
            //检查限额
            OleDbCommand myOleDbCommand2 = new OleDbCommand("select    (xynd-xyndyy) as xynd From systemusers WHERE  (xynd-xyndyy) < "
                + vSumMoney.ToString() + " and Userid = ?  ", myConnection);
            myOleDbCommand2.Parameters.AddWithValue("?", mUserId);
            OleDbDataReader myDataReader2 = myOleDbCommand2.ExecuteReader();
            decimal iScore = 0;
            while (myDataReader2.Read())
            {
                iScore = decimal.Parse(myDataReader2["xynd"].ToString());
                Response.Write("<script>alert('信誉额度金额超限！不能提交--  当前可用额度为:" + iScore + "')</script>");
                myDataReader2.Close();
                return false;
            }
            myDataReader2.Close();
            return true;
        }
        catch (OleDbException myOleDbException)
        {
            Response.Write("<script>alert('提示信息！ " + myOleDbException.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + " ')</script>");
            return false;
        }
        catch (Exception Ex_all)
        {
            Response.Write("<script>alert('错误信息！ " + Ex_all.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + "')</script>");
            return false;
        }
    }
    #endregion

}
