<%@ Page Language="C#" Inherits="member_WebLh_lg_Gettmpl" %><%= mTmnoPl %>
