<%@ Page Language="C#" Inherits="NormeVo.Web.login_taobao" %>
<html><body><form id="form1" runat="server"></form></body></html>
