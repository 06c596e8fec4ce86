<%@ Page Language="C#" Inherits="NormeVo.Web.admin.logout" %>
