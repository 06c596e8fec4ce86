<%@ Page Language="C#" MasterPageFile="~/Site.Master" Inherits="NormeVo.Web.about_fxb" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h1>关于返现</h1>
    <p>通过本站链接在淘宝购物，认领订单后即可获得返现。</p>
</asp:Content>
