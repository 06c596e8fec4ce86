<%@ Page Language="C#" Inherits="NormeVo.Web.admin.main" %>
<html><head><meta charset="utf-8" /></head><body><h1>欢迎使用管理后台</h1></body></html>
