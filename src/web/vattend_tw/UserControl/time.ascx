<%@ Control Language="C#" Inherits="WebJTClient.time" %>
<div id="DIV1" runat="server">
  <asp:Label ID="Label3" runat="server" /><asp:Label ID="Label5" runat="server" />日
  <asp:Label ID="Label1" runat="server" /> <asp:Label ID="Label2" runat="server" /> <asp:Label ID="Label4" runat="server" />
</div>
