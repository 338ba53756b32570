<%@ Page Language="C#" Inherits="member_WebLh_webPropertySX" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>生肖</title>
<script type="text/javascript">function SelectBallType(list) { document.getElementById('SelBall').innerHTML = list; }</script>
</head>
<body>
<form id="form1" runat="server">
  <p>生肖</p>
  <p><asp:HyperLink ID="Cont_1" runat="server" Text="鼠" /> <asp:HyperLink ID="Cont_2" runat="server" Text="牛" /> <asp:HyperLink ID="Cont_3" runat="server" Text="虎" /> <asp:HyperLink ID="Cont_4" runat="server" Text="兔" /> <asp:HyperLink ID="Cont_5" runat="server" Text="龙" /> <asp:HyperLink ID="Cont_6" runat="server" Text="蛇" /> <asp:HyperLink ID="Cont_7" runat="server" Text="马" /> <asp:HyperLink ID="Cont_8" runat="server" Text="羊" /> <asp:HyperLink ID="Cont_9" runat="server" Text="猴" /> <asp:HyperLink ID="Cont_10" runat="server" Text="鸡" /> <asp:HyperLink ID="Cont_11" runat="server" Text="狗" /> <asp:HyperLink ID="Cont_12" runat="server" Text="猪" /></p>
  <p>号码: <span id="SelBall"></span></p>
</form>
</body>
</html>
