<%@ Page Language="C#" Inherits="member_WebLh_Default" %>
<%@ Register Src="WebPageFoot.ascx" TagName="WebPageFoot" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>测试</title></head>
<body>
<form id="form1" runat="server">
  <p>POST 地址 <input type="text" id="HttpUrl" runat="server" size="60" />
     GET 地址 <input type="text" id="HttpUrlA" runat="server" size="60" /></p>
  <p>POST 内容 <input type="text" id="HttpText" runat="server" size="60" /></p>
  <p><input type="submit" id="HttpPost" runat="server" value="POST" onserverclick="HttpPost_ServerClick" />
     <input type="submit" id="HttpGet" runat="server" value="GET" onserverclick="HttpGet_ServerClick" />
     <input type="submit" id="ButSendMail" runat="server" value="发送邮件" onserverclick="SendMail" /></p>
  <p>结果<br /><textarea id="TxtGetHttp" runat="server" rows="20" cols="100"></textarea></p>
</form>
<uc:WebPageFoot ID="WebPageFoot" runat="server" CoName="六合彩会员网" />
</body>
</html>
