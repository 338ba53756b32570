/*
 * On first load, reads every tmCombo row with the caption tmproperty. For each row it points the
 * hyperlink named Cont_ plus the row's Tmid at a client-side SelectBallType call carrying its
 * TmNo. The connection is opened in Page_Load and used by TmPropertyshow while it is open, and
 * errors in either method end in an alert rather than an unhandled exception.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;

public partial class member_WebLh_webPropertySX : System.Web.UI.Page
{
    OleDbConnection myConnection;

    protected void Page_Load(object sender, EventArgs e)
    {       
        try
        {         
            myConnection = new OleDbConnection(Application["MySqlConn"].ToString());
            myConnection.Open();

            if (!this.Page.IsPostBack)
            {
                TmPropertyshow("tmproperty", "Tmid");
            }

            myConnection.Close();
        }
        catch (OleDbException e1)
        {
            Response.Write("<script>alert('提示信息！ " + e1.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + " ')</script>");

        }
        catch (Exception ex)
        {
            Response.Write("<script>alert('错误信息！ " + ex.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + "')</script>");
        }


    }

    /// <summary>
    /// tmCaption is placed inside quotes in the SQL text, so callers pass fixed captions without
    /// quotes. If a row's Cont_ control is not found, the assignment throws. The catch then shows
    /// an alert and the remaining rows are not processed, while links already set keep their URLs.
    /// </summary>
    private void TmPropertyshow(string tmCaption, string vField)
    {
        try
        {
            OleDbCommand myCommand = new OleDbCommand("SELECT Tmid,Tmvalue,  TmNo   FROM tmCombo WHERE TmCaption  ='" + tmCaption + "' ORDER By Tmid ", myConnection);
            OleDbDataReader myReader = myCommand.ExecuteReader();
            while (myReader.Read())
            {
                HyperLink HyperTemp = (HyperLink)FindControl("Cont_" + myReader[vField].ToString()); //用“Cont_”连接各超链                        
                HyperTemp.NavigateUrl = "javascript:SelectBallType('" + myReader["TmNo"].ToString() + "')";
            }

            myReader.Close();

        }
        catch (OleDbException eq)
        {
            Response.Write("<script>alert('提示信息！ " + eq.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + " ')</script>");

        }
        catch (Exception ex)
        {
            Response.Write("<script>alert('错误信息！ " + ex.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + "')</script>");

        }
    }
}
