<%@ Page Language="C#" Inherits="NormeVo.Web.ChongZhi.mobile_card._default" %>
<html><head><meta charset="utf-8" /><title>手机充值卡</title></head>
<body>
<form method="get" action="../mobile_card_search/default.aspx">
    <select name="dq"><option>广东</option><option>北京</option><option>上海</option></select>
    <select name="yys"><option>移动</option><option>联通</option><option>电信</option></select>
    <select name="mz"><option>10元</option><option>20元</option><option>30元</option><option>50元</option><option selected="selected">100元</option><option>200元</option><option>300元</option><option>500元</option></select>
    <input type="submit" value="查询" />
</form>
</body></html>
