<%@ Page Language="C#" MasterPageFile="SiteUser.Master" Inherits="NormeVo.Web.user._default" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server"><h1>会员中心</h1></asp:Content>
