<%@ Page Language="C#" Inherits="NormeVo.Web.admin.returngo" %>
<html><head><meta charset="utf-8" /></head><body><form id="form1" runat="server"><a href="default.aspx">进入管理后台</a></form></body></html>
