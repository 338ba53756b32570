/*
 * Shows the company bylaw text to a signed-in user, with a global resource string as the default
 * and the company's stored text in its place when a lookup for the session's company succeeds.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public class roul_lt_tw : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
    protected HtmlGenericControl Roul_lt;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Without a UserId in the session the page returns early, and Roul_lt keeps its markup
        // content.
        if (Session["UserId"] == null)
        {
            return;
        }

        // The resource text is set first so the div still has content when the lookup below fails.
        this.Roul_lt.InnerHtml = GetGlobalResourceObject("Resource", "CoBylaw").ToString();

        ClsDataManage objDataManage = new ClsDataManage(Application["TimeZone"].ToString());
        objDataManage.SqlConn = Application["MySqlConn"].ToString();
        objDataManage.load();

        string wrkCoBylaw = "";
        // CoInfo_CoBylaw fills wrkCoBylaw by reference for the session's company code with "TM";
        // only a true result replaces the default.
        if (objDataManage.CoInfo_CoBylaw(Session["Cono"].ToString(), ref wrkCoBylaw, "TM"))
        {
            this.Roul_lt.InnerHtml = wrkCoBylaw;
        }

        // Unload pairs with the load call above.
        objDataManage.Unload();
        objDataManage = null;
    }
}
