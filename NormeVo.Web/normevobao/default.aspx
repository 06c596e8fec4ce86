<%@ Page Language="C#" Inherits="NormeVo.Web.normevobao._default" %>
<html><head><meta charset="utf-8" /><title>淘宝客商品</title></head>
<body>
<form method="get" action="default.aspx"><input type="text" name="q" /> <input type="submit" value="搜索" /></form>
<% if (MyTotal == "1") { %>
<div class="detail">
    <img src="<%= ItemPicUrl %>" alt="" /> <a class="title" href="<%= ClickUrl %>"><%= ItemTitle %></a>
    价格 <span class="price"><%= ItemPrice %></span> 佣金比率 <span class="rate"><%= CommissionRate %></span>
    佣金 <span class="commission"><%= Commission %></span>
</div>
<% } %>
<p>共 <span class="total"><%= TotalResults %></span> 件</p>
<ul class="items">
<% foreach (var item in list) { %>
    <li class="item"><img src="<%= item.PicUrl %>" alt="" /> <a href="<%= item.ClickUrl %>"><%= item.Title %></a>
        价格 <span class="price"><%= item.Price %></span> 佣金 <span class="commission"><%= item.Commission %></span>
        (<span class="rate"><%= item.CommissionRate %></span>)</li>
<% } %>
</ul>
<div class="pager"><asp:Label ID="Label_page_view" runat="server" /></div>
</body></html>
