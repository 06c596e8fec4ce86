<%@ Page Language="C#" MasterPageFile="SiteUser.Master" Inherits="NormeVo.Web.user.getmoney" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<p>可提现余额 <span class="money_left">{user:money_left}</span></p>
<table class="getmoney">
<!--loop-->
<tr class="row"><td>{item:get_time}</td><td class="money">{item:money}</td><td class="status">{item:status}</td></tr>
<!--/loop-->
</table>
</asp:Content>
