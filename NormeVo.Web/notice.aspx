<%@ Page Language="C#" MasterPageFile="~/Site.Master" Inherits="NormeVo.Web.notice" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h1>公告</h1>
    <div class="notice">{config:notice}</div>
</asp:Content>
