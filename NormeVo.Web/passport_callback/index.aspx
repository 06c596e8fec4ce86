<%@ Page Language="C#" Inherits="NormeVo.Web.passport_callback.index" %>
