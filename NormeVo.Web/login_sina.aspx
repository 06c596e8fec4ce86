<%@ Page Language="C#" Inherits="NormeVo.Web.login_sina" %>
<html><body><form id="form1" runat="server"></form></body></html>
