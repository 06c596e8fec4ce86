<%@ Page Language="C#" MasterPageFile="SiteUser.Master" Inherits="NormeVo.Web.user.expand" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
推广链接 <input id="txt_url" runat="server" size="60" />
</asp:Content>
