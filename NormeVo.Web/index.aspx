<%@ Page Language="C#" Inherits="NormeVo.Web.index" %>
