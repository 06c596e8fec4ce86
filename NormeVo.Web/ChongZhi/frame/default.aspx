<%@ Page Language="C#" Inherits="NormeVo.Web.ChongZhi.frame._default" %>
<html><head><meta charset="utf-8" /><title>话费充值</title></head>
<body>
<p>淘宝联盟 pid：<span class="pid"><%= alimama_pid %></span></p>
<iframe src="../mobile_card/default.aspx" width="600" height="300"></iframe>
</body></html>
