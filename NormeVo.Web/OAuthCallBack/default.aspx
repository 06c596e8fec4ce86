<%@ Page Language="C#" Inherits="NormeVo.Web.OAuthCallBack._default" %>
<html><head><meta charset="utf-8" /><title>QQ登录</title></head><body><p>QQ授权完成</p></body></html>
