<%@ Page Language="C#" Inherits="NormeVo.Web.reg" %>
<html><head><meta charset="utf-8" /><title>注册</title></head>
<body>
<form id="aspnetForm" runat="server">
    用户名 <asp:TextBox ID="txt_uid" runat="server" />
    <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txt_uid" ErrorMessage="请输入用户名" /><br />
    密码 <asp:TextBox ID="txt_pwd" runat="server" TextMode="Password" />
    <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txt_pwd" ErrorMessage="请输入密码" /><br />
    确认密码 <asp:TextBox ID="txt_confirm_pwd" runat="server" TextMode="Password" />
    <asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="txt_confirm_pwd" ErrorMessage="请确认密码" />
    <asp:CompareValidator ID="CompareValidator1" runat="server" ControlToValidate="txt_confirm_pwd" ControlToCompare="txt_pwd" ErrorMessage="两次密码不一致" /><br />
    邮箱 <asp:TextBox ID="txt_email" runat="server" />
    <asp:RequiredFieldValidator ID="RequiredFieldValidator4" runat="server" ControlToValidate="txt_email" ErrorMessage="请输入邮箱" /><br />
    <asp:Button ID="Button1" runat="server" Text="注册" OnClick="Button1_Click" />
    <asp:Label ID="msg" runat="server" />
</form>
</body></html>
