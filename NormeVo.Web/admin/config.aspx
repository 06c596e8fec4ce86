<%@ Page Language="C#" MasterPageFile="SiteAdmin.Master" Inherits="NormeVo.Web.admin.config" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    网站名称 <asp:TextBox ID="txt_site_name" runat="server" /><br />
    统计代码 <asp:TextBox ID="txt_stat_code" runat="server" TextMode="MultiLine" /><br />
    首页标题 <asp:TextBox ID="txt_home_title" runat="server" /><br />
    备案号 <asp:TextBox ID="txt_icp" runat="server" /><br />
    域名 <asp:TextBox ID="txt_domain" runat="server" /><br />
    网址 <asp:TextBox ID="txt_url" runat="server" /><br />
    版权 <asp:TextBox ID="txt_copyright" runat="server" TextMode="MultiLine" /><br />
    <asp:Button ID="Button1" runat="server" Text="保存" OnClick="Button1_Click" />
    <asp:Label ID="msg" runat="server" />
</asp:Content>
