<%@ Page Language="C#" MasterPageFile="SiteAdmin.Master" Inherits="NormeVo.Web.admin.notice" ValidateRequest="false" %>
<%@ Register TagPrefix="FCKeditorV2" Namespace="FredCK.FCKeditorV2" Assembly="NormeVo.Web" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <FCKeditorV2:FCKeditor ID="txt_notice" runat="server" />
    <asp:Button ID="Button1" runat="server" Text="保存" OnClick="Button1_Click" />
    <asp:Label ID="msg" runat="server" />
</asp:Content>
