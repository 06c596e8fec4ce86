<%@ Page Language="C#" MasterPageFile="taobao.Master" Inherits="NormeVo.Web.taobao.open_back._default" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<form id="aspnetForm" runat="server">
    <h2>绑定已有帐号</h2>
    <asp:Label ID="Label3" runat="server" Text="用户名" /> <asp:TextBox ID="tb_uid" runat="server" />
    <asp:Label ID="Label4" runat="server" Text="密码" /> <asp:TextBox ID="tb_pwd" runat="server" TextMode="Password" />
    <asp:Button ID="btn_bind" runat="server" Text="绑定" OnClick="btn_bind_Click" />
    <asp:Label ID="lb1" runat="server" />
    <h2>注册新帐号</h2>
    <asp:Button ID="btn_reg" runat="server" Text="注册" OnClick="btn_reg_Click" />
    用户名 <asp:Label ID="uid" runat="server" CssClass="uid" /> 密码 <asp:Label ID="pwd" runat="server" CssClass="pwd" />
</form>
</asp:Content>
