<%@ Page Language="C#" Inherits="member_WebLh_FT_order_Tm" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>特码</title>
<script type="text/javascript">
function SelectBallType(list) { document.getElementById('SelBall').innerHTML = list; }
function Pick(no) { var w = document.getElementById('WagerTxt'); w.value += (w.value == '' ? '' : '@') + no + '#'; w.focus(); }
</script>
</head>
<body>
<form id="form1" runat="server">
  <p>第 <span id="Labtmwinno" runat="server" /> 期 会员 <span id="TxtUsername" runat="server" />
     信用额度 <span id="Labxynd" runat="server" /> <span id="LabBzname" runat="server" /></p>
  <p><asp:Label ID="LabTzC" runat="server" /> 最低 <asp:Label ID="LabDd" runat="server" /> 单注最高 <asp:Label ID="LabDc" runat="server" />
     单号限额 <asp:Label ID="LabDz" runat="server" /> 单项可用 <asp:Label ID="LabDx" runat="server" /> (<asp:Label ID="LabTjeA" runat="server" />)</p>
  <table border="1">
      <tr><td id="tm01" runat="server" onclick="Pick('01')">01</td><td id="tm02" runat="server" onclick="Pick('02')">02</td><td id="tm03" runat="server" onclick="Pick('03')">03</td><td id="tm04" runat="server" onclick="Pick('04')">04</td><td id="tm05" runat="server" onclick="Pick('05')">05</td><td id="tm06" runat="server" onclick="Pick('06')">06</td><td id="tm07" runat="server" onclick="Pick('07')">07</td><td id="tm08" runat="server" onclick="Pick('08')">08</td><td id="tm09" runat="server" onclick="Pick('09')">09</td><td id="tm10" runat="server" onclick="Pick('10')">10</td></tr>
      <tr><td id="tm11" runat="server" onclick="Pick('11')">11</td><td id="tm12" runat="server" onclick="Pick('12')">12</td><td id="tm13" runat="server" onclick="Pick('13')">13</td><td id="tm14" runat="server" onclick="Pick('14')">14</td><td id="tm15" runat="server" onclick="Pick('15')">15</td><td id="tm16" runat="server" onclick="Pick('16')">16</td><td id="tm17" runat="server" onclick="Pick('17')">17</td><td id="tm18" runat="server" onclick="Pick('18')">18</td><td id="tm19" runat="server" onclick="Pick('19')">19</td><td id="tm20" runat="server" onclick="Pick('20')">20</td></tr>
      <tr><td id="tm21" runat="server" onclick="Pick('21')">21</td><td id="tm22" runat="server" onclick="Pick('22')">22</td><td id="tm23" runat="server" onclick="Pick('23')">23</td><td id="tm24" runat="server" onclick="Pick('24')">24</td><td id="tm25" runat="server" onclick="Pick('25')">25</td><td id="tm26" runat="server" onclick="Pick('26')">26</td><td id="tm27" runat="server" onclick="Pick('27')">27</td><td id="tm28" runat="server" onclick="Pick('28')">28</td><td id="tm29" runat="server" onclick="Pick('29')">29</td><td id="tm30" runat="server" onclick="Pick('30')">30</td></tr>
      <tr><td id="tm31" runat="server" onclick="Pick('31')">31</td><td id="tm32" runat="server" onclick="Pick('32')">32</td><td id="tm33" runat="server" onclick="Pick('33')">33</td><td id="tm34" runat="server" onclick="Pick('34')">34</td><td id="tm35" runat="server" onclick="Pick('35')">35</td><td id="tm36" runat="server" onclick="Pick('36')">36</td><td id="tm37" runat="server" onclick="Pick('37')">37</td><td id="tm38" runat="server" onclick="Pick('38')">38</td><td id="tm39" runat="server" onclick="Pick('39')">39</td><td id="tm40" runat="server" onclick="Pick('40')">40</td></tr>
      <tr><td id="tm41" runat="server" onclick="Pick('41')">41</td><td id="tm42" runat="server" onclick="Pick('42')">42</td><td id="tm43" runat="server" onclick="Pick('43')">43</td><td id="tm44" runat="server" onclick="Pick('44')">44</td><td id="tm45" runat="server" onclick="Pick('45')">45</td><td id="tm46" runat="server" onclick="Pick('46')">46</td><td id="tm47" runat="server" onclick="Pick('47')">47</td><td id="tm48" runat="server" onclick="Pick('48')">48</td><td id="tm49" runat="server" onclick="Pick('49')">49</td></tr>
  </table>
  <p><asp:HyperLink ID="ContTmDr" runat="server" Text="单" /> <asp:HyperLink ID="ContTmSa" runat="server" Text="双" /> <asp:HyperLink ID="ContTmDa" runat="server" Text="大" /> <asp:HyperLink ID="ContTmXa" runat="server" Text="小" /> <asp:HyperLink ID="ContTmRBall" runat="server" Text="红波" /> <asp:HyperLink ID="ContTmGBall" runat="server" Text="绿波" /> <asp:HyperLink ID="ContTmBBall" runat="server" Text="兰波" /> <asp:HyperLink ID="ContTmHdr" runat="server" Text="合单" /> <asp:HyperLink ID="ContTmHSa" runat="server" Text="合双" /> <asp:HyperLink ID="ContPa" runat="server" Text="鼠" /> <asp:HyperLink ID="ContPb" runat="server" Text="牛" /> <asp:HyperLink ID="ContPc" runat="server" Text="虎" /> <asp:HyperLink ID="ContPd" runat="server" Text="兔" /> <asp:HyperLink ID="ContPe" runat="server" Text="龙" /> <asp:HyperLink ID="ContPf" runat="server" Text="蛇" /> <asp:HyperLink ID="ContPg" runat="server" Text="马" /> <asp:HyperLink ID="ContPh" runat="server" Text="羊" /> <asp:HyperLink ID="ContPi" runat="server" Text="猴" /> <asp:HyperLink ID="ContPj" runat="server" Text="鸡" /> <asp:HyperLink ID="ContPk" runat="server" Text="狗" /> <asp:HyperLink ID="ContPl" runat="server" Text="猪" /></p>
  <p><asp:HyperLink ID="Cont_jq" runat="server" Text="家禽" /> <asp:HyperLink ID="Cont_ys" runat="server" Text="野兽" /> <asp:HyperLink ID="Cont_qian" runat="server" Text="前肖" /> <asp:HyperLink ID="Cont_hou" runat="server" Text="后肖" /> <asp:HyperLink ID="Cont_jin" runat="server" Text="金" /> <asp:HyperLink ID="Cont_mu" runat="server" Text="木" /> <asp:HyperLink ID="Cont_shui" runat="server" Text="水" /> <asp:HyperLink ID="Cont_huo" runat="server" Text="火" /> <asp:HyperLink ID="Cont_tu" runat="server" Text="土" /></p>
  <p>已选: <span id="SelBall"></span></p>
  <p>注单 (号码#金额, 以@分隔): <input type="text" id="WagerTxt" runat="server" size="60" />
     <asp:Button ID="ButOk" runat="server" Text="下注" OnClick="ButOk_Click" /></p>
  <input type="hidden" id="TxtTmpl" runat="server" />
  <input type="hidden" id="TxtButData" runat="server" />
</form>
<script type="text/javascript">
var pl = document.getElementById('TxtTmpl').value.split(',');
for (var i = 1; i <= 49; i++) { var td = document.getElementById('tm' + (i < 10 ? '0' : '') + i); if (td) td.innerHTML += '<br/>' + pl[i - 1]; }
</script>
</body>
</html>
