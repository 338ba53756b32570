//------------------------------------------------------------------------------
// 控件声明 (Web Forms 设计器文件)
//------------------------------------------------------------------------------

public partial class member_WebLh_FT_order
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl Labtmwinno;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl TxtUsername;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl Labxynd;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl LabBzname;
    protected global::System.Web.UI.WebControls.Label LabPL;
    protected global::System.Web.UI.WebControls.Label LabTzName;
    protected global::System.Web.UI.WebControls.Label LabDd;
    protected global::System.Web.UI.WebControls.Label LabTjeA;
    protected global::System.Web.UI.WebControls.Label LabDc;
    protected global::System.Web.UI.WebControls.Label LabDz;
    protected global::System.Web.UI.WebControls.Label LabTzC;
    protected global::System.Web.UI.WebControls.Label LabDx;
    protected global::System.Web.UI.WebControls.Button ButCmdData;
    protected global::System.Web.UI.WebControls.TextBox gold;
    protected global::System.Web.UI.WebControls.TextBox TxtButData;
}
