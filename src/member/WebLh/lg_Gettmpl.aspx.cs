/*
 * Builds a text list of odds for the type captions chosen by the classStr query filter and stores
 * it in the public field mTmnoPl. Page_Load skips all of this when the session has no UserId, and
 * then mTmnoPl stays empty. tmplshow turns the filter into a parameterised where clause through
 * SqlFilter. It then binds the values SqlFilter pulled out, followed by the company number, so
 * that they line up with the positional placeholders.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class member_WebLh_lg_Gettmpl : System.Web.UI.Page
{
    private OleDbConnection myConnection;

    private string mtmwinno;
    private string mcono;
    public string mTmnoPl = "";
    public string mTmnoLabel = "";
    private string mtmtypeStop = "";


    protected void Page_Load(object sender, EventArgs e)
    {

        try
        {

        
            myConnection = new OleDbConnection(Application["MySqlConn"].ToString());

           

            //检查权限
            if (Session["UserId"] == null)
            {
                return;
            }

            mtmwinno = Session["tmwinno"].ToString();
            mcono = Session["cono"].ToString();
            mtmtypeStop =Session["tmtypeStop"].ToString();
           


            myConnection.Open();

            if (!this.Page.IsPostBack)
            {
                string classStr = Request.QueryString["classStr"];

                mTmnoPl = tmplshow(classStr);//当前赔率     
            }

            myConnection.Close();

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
    /// Each row adds caption/odds/second odds, so a caption 01 with odds 9.85 and 9.5 adds
    /// "01/9.85/9.5;", while a stopped type reports 0 for both odds. TmTypeStop, TmTypePl and
    /// TmTypePla must come from the column list in Session["UserLevelPl"]. Returns an empty string
    /// after an alert if anything fails.
    /// </summary>
    private string tmplshow(string classStr)
    {
        try
        {
            List<string> myValues = new List<string>();
            OleDbCommand myCommand = new OleDbCommand("SELECT  TmTypeCaption, " + Session["UserLevelPl"].ToString() + "  FROM v_tmtype WHERE (" + SqlFilter(classStr, myValues) + ") and  cono = ? ORDER By TmTypeCaption ", myConnection);
            foreach (string myValue in myValues)
                myCommand.Parameters.AddWithValue("?", myValue);
            myCommand.Parameters.AddWithValue("?", mcono);
            OleDbDataReader myReader = myCommand.ExecuteReader();

            string sreturn = "";

            while (myReader.Read())
            {

                if (myReader["TmTypeStop"].ToString() == "1" )
                {
                    //赔率停用
                    sreturn = sreturn + myReader["TmTypeCaption"].ToString() + "/0/0;";
                }
                else
                {
                    sreturn = sreturn + myReader["TmTypeCaption"].ToString() + "/" + decimal.Parse(myReader["TmTypePl"].ToString()).ToString("0.###") + "/" + decimal.Parse(myReader["TmTypePla"].ToString()).ToString("0.###") + ";";
                }

            }
            myReader.Close();

            return sreturn;
        }
        catch (OleDbException Excep)
        {
            Response.Write("<script>alert('提示信息！ " + HttpUtility.JavaScriptStringEncode(Excep.Message.ToString()) + " ')</script>");

            return "";
        }
        catch (Exception ex)
        {
            Response.Write("<script>alert('错误信息！ " + HttpUtility.JavaScriptStringEncode(ex.Message.ToString()) + "')</script>");

            return "";
        }
    }
    //类别条件只认列名、and/or/in、比较符、括号及逗号，引号中的值改为参数
    private string SqlFilter(string vFilter, List<string> vValues)
    {
        string sFilter = "";
        // Tokens are quoted strings (with '' as an escaped quote), runs of word characters, <>, or
        // any other single non-space character. For example, tmclassid = 'A' and tmtypeid in
        // ('b','c') becomes tmclassid = ? and tmtypeid in ( ? , ? ) with the values A, b, c. Bare
        // numbers and a lone unmatched quote of length 1 fail the whitelist and throw; keyword
        // matching ignores case.
        foreach (Match myMatch in Regex.Matches(vFilter ?? "", @"'(?:[^']|'')*'|\w+|<>|\S"))
        {
            string sToken = myMatch.Value;
            if (sToken.Length > 1 && sToken.StartsWith("'"))
            {
                vValues.Add(sToken.Substring(1, sToken.Length - 2).Replace("''", "'"));
                sToken = "?";
            }
            else if (Array.IndexOf(new string[] { "tmclassid", "tmtypeid", "tmtypecaption", "and", "or", "in", "=", "<>", "(", ")", "," }, sToken.ToLower()) == -1)
                throw new Exception("类别条件有错误: " + sToken);
            sFilter += " " + sToken;
        }
        return sFilter;
    }
}
