/*
 * User control that holds one string, set and read through CoName, and has an empty load handler.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

/// <summary>
/// WebPageFoot 的摘要说明
/// </summary>
public partial class member_WebLh_WebPageFoot : System.Web.UI.UserControl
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
