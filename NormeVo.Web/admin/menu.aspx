<%@ Page Language="C#" Inherits="NormeVo.Web.admin.menu" %>
<html><head><meta charset="utf-8" /></head>
<body>
<ul>
    <li><a href="config.aspx" target="main">网站设置</a></li>
    <li><a href="seo.aspx" target="main">SEO与任务</a></li>
    <li><a href="taobaoke_set.aspx" target="main">淘宝客设置</a></li>
    <li><a href="notice.aspx" target="main">公告</a></li>
    <li><a href="import_report.aspx" target="main">导入订单</a></li>
    <li><a href="report.aspx" target="main">返现订单</a></li>
    <li><a href="user.aspx" target="main">会员</a></li>
    <li><a href="getmoney.aspx" target="main">提现</a></li>
</ul>
</body></html>
