<%@ Page Language="C#" Inherits="roul_lt_tw" %>
<%@ Register Src="UserControl/time.ascx" TagName="time" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>规则</title></head>
<body>
  <uc:time ID="time1" runat="server" />
  <div id="Roul_lt" runat="server"></div>
</body>
</html>
