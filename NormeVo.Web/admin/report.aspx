<%@ Page Language="C#" MasterPageFile="SiteAdmin.Master" Inherits="NormeVo.Web.admin.report" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<table class="reports">
<!--loop-->
<tr class="report"><td class="id">{item:id}</td><td title="{item:item_title}">{item:item_title_cut}</td><td>{item:num_iid}</td><td class="trade_id">{item:trade_id}</td><td class="outer_code">{item:outer_code}</td><td>{item:pay_price}</td><td>{item:pay_time}</td><td class="status">{item:status_text}</td><td>{item:commission}</td><td class="cashback">{item:fact_commission}</td><td>{item:item_num}</td><td>{item:claim_time}</td>
<td><a href="report_details.aspx?id={item:id}">详情</a> <a href="report.aspx?action=del&id={item:id}">删除</a></td></tr>
<!--/loop-->
</table>
<ul class="pager">{list:page_view}</ul>
</asp:Content>
