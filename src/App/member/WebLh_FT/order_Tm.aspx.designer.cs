//------------------------------------------------------------------------------
// 控件声明 (Web Forms 设计器文件)
//------------------------------------------------------------------------------

public partial class member_WebLh_FT_order_Tm
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl Labtmwinno;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl TxtUsername;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl Labxynd;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl LabBzname;
    protected global::System.Web.UI.WebControls.Label LabDd;
    protected global::System.Web.UI.WebControls.Label LabDc;
    protected global::System.Web.UI.WebControls.Label LabDz;
    protected global::System.Web.UI.WebControls.Label LabTzC;
    protected global::System.Web.UI.WebControls.Label LabDx;
    protected global::System.Web.UI.WebControls.Label LabTjeA;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden TxtTmpl;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden TxtButData;
    protected global::System.Web.UI.HtmlControls.HtmlInputText WagerTxt;
    protected global::System.Web.UI.WebControls.HyperLink ContTmDr;
    protected global::System.Web.UI.WebControls.HyperLink ContTmSa;
    protected global::System.Web.UI.WebControls.HyperLink ContTmDa;
    protected global::System.Web.UI.WebControls.HyperLink ContTmXa;
    protected global::System.Web.UI.WebControls.HyperLink ContTmRBall;
    protected global::System.Web.UI.WebControls.HyperLink ContTmGBall;
    protected global::System.Web.UI.WebControls.HyperLink ContTmBBall;
    protected global::System.Web.UI.WebControls.HyperLink ContTmHdr;
    protected global::System.Web.UI.WebControls.HyperLink ContTmHSa;
    protected global::System.Web.UI.WebControls.HyperLink ContPa;
    protected global::System.Web.UI.WebControls.HyperLink ContPb;
    protected global::System.Web.UI.WebControls.HyperLink ContPc;
    protected global::System.Web.UI.WebControls.HyperLink ContPd;
    protected global::System.Web.UI.WebControls.HyperLink ContPe;
    protected global::System.Web.UI.WebControls.HyperLink ContPf;
    protected global::System.Web.UI.WebControls.HyperLink ContPg;
    protected global::System.Web.UI.WebControls.HyperLink ContPh;
    protected global::System.Web.UI.WebControls.HyperLink ContPi;
    protected global::System.Web.UI.WebControls.HyperLink ContPj;
    protected global::System.Web.UI.WebControls.HyperLink ContPk;
    protected global::System.Web.UI.WebControls.HyperLink ContPl;
}
