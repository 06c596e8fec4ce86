<%@ Page Language="C#" Inherits="NormeVo.Web.admin._default" %>
<html><head><meta charset="utf-8" /><title>管理后台</title></head>
<frameset rows="60,*">
    <frame name="top" src="top.aspx" />
    <frameset cols="180,*">
        <frame name="menu" src="menu.aspx" />
        <frame name="main" src="<%= ReturnUrl %>" />
    </frameset>
</frameset>
</html>
