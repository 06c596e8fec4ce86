<%@ Page Language="C#" Inherits="NormeVo.Web.open.back.index" %>
<html><body><form id="form1" runat="server"></form></body></html>
