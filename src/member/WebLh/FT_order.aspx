<%@ Page Language="C#" Inherits="member_WebLh_FT_order" %>
<%@ Register Src="Web_PageFootCont.ascx" TagName="PageFootCont" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>单注下注</title></head>
<body>
<form id="form1" runat="server">
  <p>第 <span id="Labtmwinno" runat="server" /> 期 会员 <span id="TxtUsername" runat="server" />
     信用额度 <span id="Labxynd" runat="server" /> <span id="LabBzname" runat="server" /></p>
  <p><asp:Label ID="LabTzC" runat="server" /> <asp:Label ID="LabTzName" runat="server" /> @ <asp:Label ID="LabPL" runat="server" /></p>
  <p>最低 <asp:Label ID="LabDd" runat="server" /> 单注最高 <asp:Label ID="LabDc" runat="server" />
     单号可用 <asp:Label ID="LabDz" runat="server" /> (<asp:Label ID="LabTjeA" runat="server" />) 单项可用 <asp:Label ID="LabDx" runat="server" /></p>
  <p>金额 <asp:TextBox ID="gold" runat="server" /> <asp:Button ID="ButCmdData" runat="server" Text="下注" OnClick="ButOk_Click" /></p>
  <asp:TextBox ID="TxtButData" runat="server" Visible="false" />
</form>
<uc:PageFootCont ID="PageFootCont" runat="server" CoName="六合彩会员网" />
</body>
</html>
