<%@ Page Language="C#" Inherits="member_WebLh_FT_order_Lm" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>合肖下注</title></head>
<body>
<form id="form1" runat="server">
  <p>第 <span id="Labtmwinno" runat="server" /> 期 会员 <span id="TxtUsername" runat="server" />
     信用额度 <span id="Labxynd" runat="server" /> <span id="LabBzname" runat="server" /></p>
  <p><asp:Label ID="LabTzC" runat="server" /> <asp:Label ID="LabTzName" runat="server" /> @ <asp:Label ID="LabPL" runat="server" /></p>
  <p>最低 <asp:Label ID="LabDd" runat="server" /> 单注最高 <asp:Label ID="LabDc" runat="server" />
     单组限额 <asp:Label ID="LabDz" runat="server" /> 单项可用 <asp:Label ID="LabDx" runat="server" /> (<asp:Label ID="LabTjeA" runat="server" />)</p>
  <p><script type="text/javascript">
    if (typeof ChipNoSx_Tag != 'undefined') for (var i = 1; i < ChipNoSx_Tag.length; i++) document.write(i + '=' + ChipNoSx_Tag[i] + (ChipNoSx_Property[i] ? '(含49)' : '') + ' ');
  </script></p>
  <p>金额 <asp:TextBox ID="gold" runat="server" /></p>
  <p>注单 (组合$说明$金额, 以@分隔, 如 1;2$鼠,牛$10): <input type="text" id="WagerTxt" runat="server" size="60" />
     <asp:Button ID="ButCmdData" runat="server" Text="下注" OnClick="ButOk_Click" /></p>
  <input type="hidden" id="TxtButData" runat="server" />
</form>
</body>
</html>
