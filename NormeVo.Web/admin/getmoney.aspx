<%@ Page Language="C#" MasterPageFile="SiteAdmin.Master" Inherits="NormeVo.Web.admin.getmoney" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<table class="getmoney">
<!--loop-->
<tr class="row"><td class="id">{item:id}</td><td class="user_id">{item:user_id}</td><td class="money">{item:money}</td><td>{item:get_time}</td><td class="report_ids">{item:report_ids}</td><td class="status">{item:status_text}</td>
<td><a href="getmoney.aspx?action=del&id={item:id}">删除</a> <a href="getmoney.aspx?action=updatestatus0&id={item:id}">等待</a> <a href="getmoney.aspx?action=updatestatus1&id={item:id}">已支付</a></td></tr>
<!--/loop-->
</table>
<ul class="pager">{list:page_view}</ul>
</asp:Content>
