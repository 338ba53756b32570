//------------------------------------------------------------------------------
// 控件声明 (Web Forms 设计器文件)
//------------------------------------------------------------------------------

public partial class member_WebLh_Default
{
    protected global::System.Web.UI.HtmlControls.HtmlInputText HttpUrl;
    protected global::System.Web.UI.HtmlControls.HtmlInputText HttpUrlA;
    protected global::System.Web.UI.HtmlControls.HtmlInputText HttpText;
    protected global::System.Web.UI.HtmlControls.HtmlTextArea TxtGetHttp;
}
