<%@ Page Language="C#" MasterPageFile="~/Site.Master" Inherits="NormeVo.Web._default" %>
<asp:Content ContentPlaceHolderID="TitleContent" runat="server">NormeVo 返现 - 首页</asp:Content>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <form action="search.aspx" method="get" id="search">
        <input type="text" name="q" /> <input type="submit" value="搜索返现" />
    </form>
    <p><a href="normevobao/default.aspx">淘宝客商品</a> | <a href="ChongZhi/mobile_card/default.aspx">话费充值</a> | <a href="about_fxb.aspx">关于返现</a></p>
</asp:Content>
