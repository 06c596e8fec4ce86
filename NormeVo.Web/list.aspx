<%@ Page Language="C#" MasterPageFile="~/Site.Master" Inherits="NormeVo.Web.list" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<table class="orders">
<!--loop-->
<tr class="order"><td>{item:id}</td><td><a href="claim.aspx?id={item:id}">{item:item_title}</a></td><td>{item:num_iid}</td><td>{item:item_num}</td><td>{item:pay_price}</td><td>{item:pay_time}</td><td class="cashback">{item:fact_commission}</td><td class="status">{item:status_text}</td></tr>
<!--/loop-->
</table>
</asp:Content>
