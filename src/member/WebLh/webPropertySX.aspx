<%@ Page Language="C#" Inherits="member_WebLh_webPropertySX" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>生肖</title></head>
<body>
<form id="form1" runat="server">
  <p>生肖</p>
</form>
</body>
</html>
