<%@ Page Language="C#" Inherits="NormeVo.Web.gotoitem" %>
<html><head><meta charset="utf-8" /><title>{item:Title}</title></head>
<body>
<h1 class="title">{item:Title}</h1>
<img src="{item:PicUrl}" alt="" />
<p>卖家 <span class="nick">{item:Nick}</span> 信用 <span class="credit">{item:SellerCreditScore}</span>
   价格 <span class="price">{item:Price}</span> 库存 <span class="num">{item:Num}</span></p>
<p>所在地 <span class="state">{item:Location.State}</span> <span class="city">{item:Location.City}</span>
   上架 <span class="list_time">{item:ListTime}</span> 下架 <span class="delist_time">{item:DelistTime}</span></p>
<p>返现 <span class="cashback">{new_Commission}</span>{config:normevo_unit}</p>
<form method="post" action="gotoitem.aspx">
    <input type="hidden" name="action" value="save" />
    <input type="hidden" name="id" value="{QueryString:id}" />
    <input type="hidden" name="ClickUrl" value="{QueryString:ClickUrl}" />
    手机号 <input type="text" name="mobile" /> <input type="submit" value="去淘宝购买" />
</form>
</body></html>
