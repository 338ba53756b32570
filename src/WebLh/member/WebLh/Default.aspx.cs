/*
 * Sends HTTP GET or POST requests to a URL typed into the form and shows the response text or an
 * error message in TxtGetHttp. Both request handlers read the URL and parameter fields and reject
 * the URL unless AllowedUrl accepts it. They then set up a ClsHttpWebGet with a 2000 timeout and
 * pass WebRequestGetBack and WebRequestErrorBack as the callbacks that fill TxtGetHttp. SendMail
 * passes two fixed sets of mail arguments to ClsSendMails.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
public partial class member_WebLh_Default : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {


    }

    public void SendMail(object Obj, EventArgs E)
    {
        ClsSendMails csd = new ClsSendMails();
        csd.SendMails("mailuser1@mail.example", "mailuser1@mail.example", "smtp.sina.com", "mailuser1", "MAIL_PASSWORD_PLACEHOLDER", "aa异步", "aaa123", "1");
        csd.SendMails("mailuser2@mail.example", "mailuser2@mail.example", "smtp.sina.com", "mailuser2", "MAIL_PASSWORD_PLACEHOLDER", "aa异步", "aaa123", "1");
    }
    protected void HttpPost_ServerClick(object sender, EventArgs e)
    {
        string Path;
        string Parm;
        Path = HttpUrl.Value;
        Parm = HttpText.Value;
        // AllowedUrl has already written the rejection message into TxtGetHttp, so returning here
        // leaves that message on the page.
        if (!AllowedUrl(Path))
            return;
        ClsHttpWebGet clht = new ClsHttpWebGet(); //新建

        clht.Timeout = 2000;
        clht.WebUrl = Path;

        // The result comes back through one of the two callbacks, not as a return value, and Parm
        // is sent as the POST body.
        clht.OpenHttp_Post_Async(Path, new ClsHttpWebGet.RequestGetBack(this.WebRequestGetBack), Parm, new ClsHttpWebGet.RequestErrorBack(this.WebRequestErrorBack)); //POST方式获得结果



    }

    public void WebRequestGetBack(String vGetHttpText)
    {

        TxtGetHttp.Value = vGetHttpText;

    }





    protected void HttpGet_ServerClick(object sender, EventArgs e)
    {
        string Path,Parm;
        Path = HttpUrlA.Value;
        Parm = HttpText.Value;
        if (!AllowedUrl(Path))
            return;





        ClsHttpWebGet clht = new ClsHttpWebGet(); //新建

        clht.Timeout = 2000;
        clht.WebUrl = Path;

        // GET takes no body, so the Parm value read above is not sent.
        clht.OpenHttp_Get_Async(Path, new ClsHttpWebGet.RequestGetBack(this.WebRequestGetBack), new ClsHttpWebGet.RequestErrorBack(this.WebRequestErrorBack)); //GET方式获得结果


    }


    public void WebRequestErrorBack(String vErrorInfo)
    {
        TxtGetHttp.Value = vErrorInfo;
    
    }

    //只请求设置HttpAllowHosts所列主机的http/https地址
    private bool AllowedUrl(string vUrl)
    {
        Uri myUri;
        if (Uri.TryCreate(vUrl, UriKind.Absolute, out myUri) && (myUri.Scheme == Uri.UriSchemeHttp || myUri.Scheme == Uri.UriSchemeHttps)
            && Array.IndexOf(Application["HttpAllowHosts"].ToString().Split(','), myUri.Host) != -1)
            return true;
        WebRequestErrorBack("不允许请求此地址: " + vUrl);
        return false;
    }




}
