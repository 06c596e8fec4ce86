<%@ Page Language="C#" Inherits="NormeVo.Web.user.logout" %>
<html><body><form id="form1" runat="server"></form></body></html>
