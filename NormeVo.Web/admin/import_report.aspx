<%@ Page Language="C#" MasterPageFile="SiteAdmin.Master" Inherits="NormeVo.Web.admin.import_report" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <p>AppKey <span class="appkey"><%= appkey %></span></p>
    开始 <asp:TextBox ID="txt_start" runat="server" /> 结束 <asp:TextBox ID="txt_end" runat="server" />
    <asp:Button ID="Button1" runat="server" Text="导入" OnClick="Button1_Click" />
    <asp:Label ID="msg" runat="server" />
</asp:Content>
