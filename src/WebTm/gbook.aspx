<%@ Page Language="C#" Inherits="WebTm.gbook" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>留言</title></head>
<body>
<form id="Form1" runat="server">
  <p>留言簿</p>
</form>
</body>
</html>
