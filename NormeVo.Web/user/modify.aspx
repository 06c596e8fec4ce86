<%@ Page Language="C#" MasterPageFile="SiteUser.Master" Inherits="NormeVo.Web.user.modify" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<form id="aspnetForm" runat="server">
    淘宝 <asp:TextBox ID="bind_taobao" runat="server" Text="{user:bind_taobao}" ReadOnly="true" />
    微博 <asp:TextBox ID="bind_sina" runat="server" Text="{user:bind_sina}" ReadOnly="true" /><br />
    邮箱 <asp:TextBox ID="txt_email" runat="server" Text="{user:email}" /><br />
    QQ <asp:TextBox ID="txt_qq" runat="server" Text="{user:qq}" /><br />
    电话 <asp:TextBox ID="txt_tel" runat="server" Text="{user:tel}" /><br />
    支付宝 <asp:TextBox ID="txt_alipay" runat="server" Text="{user:alipay}" />
    <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txt_alipay" ErrorMessage="请输入支付宝帐号" /><br />
    支付宝姓名 <asp:TextBox ID="txt_alipay_name" runat="server" Text="{user:alipay_name}" />
    <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txt_alipay_name" ErrorMessage="请输入支付宝姓名" /><br />
    <asp:Button ID="Button1" runat="server" Text="保存" OnClick="Button1_Click" />
    <asp:Label ID="msg" runat="server" />
</form>
</asp:Content>
