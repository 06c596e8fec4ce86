<%@ Page Language="C#" Inherits="NormeVo.Web.task" %>
<html><body><form id="form1" runat="server">task ok</form></body></html>
