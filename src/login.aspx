<%@ Page Language="C#" Inherits="login" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>会员登录</title></head>
<body>
<form id="form1" runat="server">
  <p>帐号 <asp:TextBox ID="TxtUserId" runat="server" /></p>
  <p>密码 <asp:TextBox ID="TxtPassword" runat="server" TextMode="Password" /></p>
  <p><asp:Button ID="ButLogin" runat="server" Text="登录" OnClick="ButLogin_Click" /> <asp:Label ID="LabMsg" runat="server" /></p>
</form>
</body>
</html>
