<%@ Page Language="C#" Inherits="NormeVo.Web.bind_taobao" %>
