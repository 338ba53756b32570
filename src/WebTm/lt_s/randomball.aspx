<%@ Page Language="C#" Inherits="WebTm.lt_s.randomball" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>摇奖</title></head>
<body>
  <table><tr><td id="LabWShow" runat="server">摇奖中</td></tr></table>
</body>
</html>
