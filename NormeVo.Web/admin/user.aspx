<%@ Page Language="C#" MasterPageFile="SiteAdmin.Master" Inherits="NormeVo.Web.admin.user" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
<table class="users">
<!--loop-->
<tr class="user"><td class="id">{item:id}</td><td class="uid">{item:uid}</td><td>{item:alipay}</td><td>{item:alipay_name}</td><td>{item:introducer}</td><td>{item:qq}</td><td>{item:reg_time}</td><td>{item:reg_ip}</td><td class="is_admin">{item:is_admin_text}</td>
<td><a href="user_details.aspx?id={item:id}">详情</a> <a href="user.aspx?action=del&id={item:id}">删除</a></td></tr>
<!--/loop-->
</table>
<ul class="pager">{list:page_view}</ul>
</asp:Content>
