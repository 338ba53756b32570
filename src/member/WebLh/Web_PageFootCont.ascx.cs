/*
 * Stores a company name that the hosting page can set and read through the CoName property; its
 * load handler does no work.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class member_WebLh_Web_PageFootCont : System.Web.UI.UserControl
{
    private string mCoName;

    public string CoName
    {
        get { return mCoName; }
        set { mCoName = value; }
    }

    protected void Page_Load(object sender, EventArgs e)
    {

    }
}
