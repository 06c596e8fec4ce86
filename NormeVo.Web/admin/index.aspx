<%@ Page Language="C#" Inherits="NormeVo.Web.admin.index" %>
