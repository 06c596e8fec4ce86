<%@ Application Inherits="NormeVo.Web.Global" Language="C#" %>
