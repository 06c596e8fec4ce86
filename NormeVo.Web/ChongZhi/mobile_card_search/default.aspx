<%@ Page Language="C#" Inherits="NormeVo.Web.ChongZhi.mobile_card_search._default" %>
<html><head><meta charset="utf-8" /><title>充值卡</title></head>
<body>
<p>商品 <span class="item_id"><%= item_id_num %></span> 价格 <span class="price"><%= price %></span></p>
</body></html>
