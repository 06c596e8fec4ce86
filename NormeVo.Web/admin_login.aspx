<%@ Page Language="C#" Inherits="NormeVo.Web.admin_login" %>
<html><head><meta charset="utf-8" /><title>管理员登录</title></head>
<body>
<form id="form1" runat="server">
    <asp:Login ID="Login1" runat="server" OnAuthenticate="Login1_Authenticate" />
</form>
</body></html>
