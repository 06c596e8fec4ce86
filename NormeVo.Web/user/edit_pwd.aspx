<%@ Page Language="C#" MasterPageFile="SiteUser.Master" Inherits="NormeVo.Web.user.edit_pwd" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<form id="aspnetForm" runat="server">
    旧密码 <asp:TextBox ID="txt_old_pwd" runat="server" TextMode="Password" />
    <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txt_old_pwd" ErrorMessage="请输入旧密码" /><br />
    新密码 <asp:TextBox ID="txt_new_pwd" runat="server" TextMode="Password" />
    <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txt_new_pwd" ErrorMessage="请输入新密码" /><br />
    确认 <asp:TextBox ID="txt_confirm_pwd" runat="server" TextMode="Password" />
    <asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="txt_confirm_pwd" ErrorMessage="请确认新密码" />
    <asp:CompareValidator ID="CompareValidator1" runat="server" ControlToValidate="txt_confirm_pwd" ControlToCompare="txt_new_pwd" ErrorMessage="两次密码不一致" /><br />
    <asp:Button ID="Button1" runat="server" Text="修改" OnClick="Button1_Click" />
    <asp:Label ID="msg" runat="server" />
</form>
</asp:Content>
