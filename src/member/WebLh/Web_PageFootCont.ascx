<%@ Control Language="C#" Inherits="member_WebLh_Web_PageFootCont" %>
<p>版权所有 &copy; <%= CoName %></p>
