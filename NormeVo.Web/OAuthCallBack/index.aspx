<%@ Page Language="C#" Inherits="NormeVo.Web.OAuthCallBack.index" %>
<html><body><form id="form1" runat="server"></form></body></html>
