<%@ Page Language="C#" MasterPageFile="SiteAdmin.Master" Inherits="NormeVo.Web.admin.taobaoke_set" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    阿里妈妈PID <asp:TextBox ID="txt_alimama_pid" runat="server" />
    <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txt_alimama_pid" ErrorMessage="请输入阿里妈妈PID" /><br />
    接口地址 <asp:TextBox ID="txt_taobaoke_app_url" runat="server" />
    <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txt_taobaoke_app_url" ErrorMessage="请输入接口地址" /><br />
    AppKey <asp:TextBox ID="txt_taobaoke_app_key" runat="server" />
    <asp:RequiredFieldValidator ID="RequiredFieldValidator5" runat="server" ControlToValidate="txt_taobaoke_app_key" ErrorMessage="请输入AppKey" /><br />
    AppSecret <asp:TextBox ID="txt_taobaoke_app_secret" runat="server" />
    <asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="txt_taobaoke_app_secret" ErrorMessage="请输入AppSecret" /><br />
    淘宝客昵称 <asp:TextBox ID="txt_taobaoke_nick_name" runat="server" />
    <asp:RequiredFieldValidator ID="RequiredFieldValidator4" runat="server" ControlToValidate="txt_taobaoke_nick_name" ErrorMessage="请输入淘宝客昵称" /><br />
    禁止关键字 <asp:TextBox ID="txt_bad_words" runat="server" TextMode="MultiLine" /><br />
    返现比例 <asp:TextBox ID="txt_pay_pcnt" runat="server" />
    <asp:RequiredFieldValidator ID="RequiredFieldValidator6" runat="server" ControlToValidate="txt_pay_pcnt" ErrorMessage="请输入返现比例" />
    <asp:CompareValidator ID="CompareValidator1" runat="server" ControlToValidate="txt_pay_pcnt" Operator="DataTypeCheck" Type="Double" ErrorMessage="返现比例应为数字" /><br />
    <asp:Button ID="Button1" runat="server" Text="保存" OnClick="Button1_Click" />
    <asp:Label ID="msg" runat="server" />
</asp:Content>
