<%@ Page Language="C#" Inherits="NormeVo.Web.taobao.open_back.index" %>
