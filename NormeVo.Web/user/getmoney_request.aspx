<%@ Page Language="C#" MasterPageFile="SiteUser.Master" Inherits="NormeVo.Web.user.getmoney_request" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<form id="aspnetForm" runat="server">
    可提现余额 <asp:TextBox ID="txt_money_left" runat="server" Text="{user:money_left}" ReadOnly="true" /><br />
    提现金额 <asp:TextBox ID="txt_money" runat="server" />
    <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txt_money" ErrorMessage="请输入金额" />
    <asp:CompareValidator ID="CompareValidator1" runat="server" ControlToValidate="txt_money" Operator="DataTypeCheck" Type="Double" ErrorMessage="请输入数字" /><br />
    <asp:Button ID="Button1" runat="server" Text="申请提现" OnClick="Button1_Click" />
    <asp:Label ID="msg" runat="server" />
</form>
</asp:Content>
