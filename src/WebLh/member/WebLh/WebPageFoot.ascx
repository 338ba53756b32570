<%@ Control Language="C#" Inherits="member_WebLh_WebPageFoot" %>
<p>版权所有 &copy; <%= CoName %></p>
