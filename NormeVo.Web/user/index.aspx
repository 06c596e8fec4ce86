<%@ Page Language="C#" Inherits="NormeVo.Web.user.index" %>
