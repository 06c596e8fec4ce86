<%@ Page Language="C#" Inherits="NormeVo.Web.passport_callback._default" %>
<html><head><meta charset="utf-8" /><title>微博登录</title></head>
<body>
<form id="form1" runat="server">
    <h2>绑定已有帐号</h2>
    <asp:Label ID="Label3" runat="server" Text="用户名" /> <asp:TextBox ID="tb_uid" runat="server" />
    <asp:Label ID="Label4" runat="server" Text="密码" /> <asp:TextBox ID="tb_pwd" runat="server" TextMode="Password" />
    <asp:Button ID="btn_bind" runat="server" Text="绑定" OnClick="btn_bind_Click" />
    <asp:Label ID="lb1" runat="server" />
    <h2>注册新帐号</h2>
    <asp:Button ID="btn_reg" runat="server" Text="注册" OnClick="btn_reg_Click" />
    用户名 <asp:Label ID="uid" runat="server" CssClass="uid" /> 密码 <asp:Label ID="pwd" runat="server" CssClass="pwd" />
    <asp:Button ID="Button2" runat="server" Text="修改密码" OnClick="Button2_Click" />
</form>
</body></html>
