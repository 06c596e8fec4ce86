<%@ Page Language="C#" Inherits="NormeVo.Web.admin.top" %>
<html><head><meta charset="utf-8" /></head>
<body>管理员 <span class="uid">{admin:uid}</span> <a href="logout.aspx" target="_top">退出</a></body></html>
