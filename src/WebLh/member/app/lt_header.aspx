<%@ Page Language="C#" Inherits="member_app_lt_header" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>六合彩</title></head>
<body>
  <a id="TmLine" runat="server" href="/App/member/WebLh_FT/order_Tm.aspx?tmClassId=01">特码</a>
  <a id="D3Line" runat="server" href="/member/App/select_lt.aspx?GameType=3D">3D</a>
  <a id="P3Line" runat="server" href="/member/App/select_lt.aspx?GameType=P3">P3</a>
  <a href="/web/vattend_tw/roul_lt_tw.aspx">规则</a>
  <a href="/WebTm/lt_s/sub.aspx">开奖直播</a>
</body>
</html>
