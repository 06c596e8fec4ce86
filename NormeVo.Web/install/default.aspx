<%@ Page Language="C#" Inherits="NormeVo.Web.install._default" %>
<html><head><meta charset="utf-8" /><title>安装</title></head>
<body>
<form id="form1" runat="server">
    管理员 <asp:TextBox ID="txt_uid" runat="server" />
    <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txt_uid" ErrorMessage="请输入用户名" /><br />
    密码 <asp:TextBox ID="txt_pwd" runat="server" TextMode="Password" />
    <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txt_pwd" ErrorMessage="请输入密码" /><br />
    网站名称 <asp:TextBox ID="txt_site_name" runat="server" /><br />
    首页标题 <asp:TextBox ID="txt_home_title" runat="server" /><br />
    域名 <asp:TextBox ID="txt_domain" runat="server" /><br />
    网址 <asp:TextBox ID="txt_url" runat="server" /><br />
    <asp:Button ID="Button1" runat="server" Text="安装" OnClick="Button1_Click" />
    <asp:Label ID="msg" runat="server" />
</form>
</body></html>
