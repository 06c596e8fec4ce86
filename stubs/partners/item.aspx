<%@ Page Language="C#" %>
<%-- Partner stand-in for a Taobao item page reached by a click URL: "buy" records a trade with the
     click's outer_code, which the gateway's report.get then returns. --%>
<script runat="server">
    System.Xml.XmlElement item;
    string message = "";
    void Page_Load(object sender, EventArgs e)
    {
        item = Partners.Item(Request.QueryString["id"] ?? "");
        if (item == null) { Response.StatusCode = 404; Response.End(); }
        if (Request.HttpMethod == "POST")
        {
            int num = 1;
            int.TryParse(Request.Form["num"], out num);
            message = "trade_id=" + Partners.Buy(item, Request.QueryString["outer_code"], Math.Max(num, 1));
        }
    }
</script>
<html><head><meta charset="utf-8" /><title><%= Server.HtmlEncode(Partners.F(item, "title")) %></title></head>
<body>
<h1><%= Server.HtmlEncode(Partners.F(item, "title")) %></h1>
<p>价格 <%= Partners.F(item, "price") %> 卖家 <%= Server.HtmlEncode(Partners.F(item, "nick")) %></p>
<form method="post" action="item.aspx?id=<%= Partners.F(item, "num_iid") %>&amp;outer_code=<%= Server.UrlEncode(Request.QueryString["outer_code"] ?? "") %>">
<input type="text" name="num" value="1" /> <input type="submit" value="立即购买" />
</form>
<p id="bought"><%= message %></p>
</body></html>
