<%@ Page Language="C#" MasterPageFile="~/Site.Master" Inherits="NormeVo.Web.search" %>
<asp:Content ContentPlaceHolderID="TitleContent" runat="server">搜索返现商品</asp:Content>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <p class="sort">排序：{QueryString:sort}</p>
    <ul class="items">
<!--loop-->
        <li class="item">
            <img src="{item:PicUrl}" alt="{item:TitleKey}" />
            <a class="title" href="gotoitem.aspx?id={item:gotoitem}&ClickUrl={item:ClickUrl}">{item:Title}</a>
            <span class="num_iid">{item:NumIid}</span> 卖家 <span class="nick">{item:Nick}</span>
            信用 <span class="credit">{item:SellerCreditScore}</span> 价格 <span class="price">{item:Price}</span>
            返现 <span class="cashback">{item:new_Commission}</span>{config:normevo_unit}
        </li>
<!--/loop-->
    </ul>
    <ul class="pager">{list:page_view}</ul>
</asp:Content>
