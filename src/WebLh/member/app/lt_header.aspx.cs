/*
 * Hides three header links according to an application switch string and per-user session flags.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.OleDb;

public partial class member_app_lt_header : System.Web.UI.Page
{
    protected System.Web.UI.HtmlControls.HtmlAnchor TmLine;
    protected System.Web.UI.HtmlControls.HtmlAnchor D3Line;
    protected System.Web.UI.HtmlControls.HtmlAnchor P3Line;

    protected void Page_Load(object sender, EventArgs e)
    {

        string sysc;
        sysc = Application["SysTm3DP3"].ToString();

        // SysTm3DP3 needs at least three characters, and a "0" in positions 0, 1 or 2 hides
        // TmLine, D3Line or P3Line. For example, "101" hides only D3Line.
        if (sysc.Substring(0,1)=="0")
        {
              TmLine.Visible =false ;
        }


        if (sysc.Substring(1, 1) == "0")
        {
            D3Line.Visible = false;
        }
        if (sysc.Substring(2, 1) == "0")
        {
            P3Line.Visible = false;
        }




        // A session flag hides its link only when the flag is present and not "1". A missing flag
        // leaves the application setting in effect, and no check here ever makes a hidden link
        // visible again.
        if (Session["TmsysUser"] !=null && Session["TmsysUser"].ToString() != "1")
        {
            TmLine.Visible = false;
        }



        if (Session["D3sysUser"] != null  && Session["D3sysUser"].ToString() != "1")
        {
            D3Line.Visible = false;
        }


        if (Session["P3sysUser"] != null  && Session["P3sysUser"].ToString() != "1")
        {
            P3Line.Visible = false;
        }
    }
}
