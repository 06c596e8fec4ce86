<%@ WebHandler Language="C#" Class="ShopSearch" %>
// Partner stand-in for the top-up shop's search page (njjd.taobao.com/search.htm, reached through
// the site's proxy): the catalogue's cards whose title holds the keyword and whose price is in
// range, in gb2312, always inside the item3line1 block the site's page parses.
using System;
using System.Globalization;
using System.Text;
using System.Web;
using System.Xml;

public class ShopSearch : IHttpHandler
{
    public bool IsReusable { get { return true; } }

    public void ProcessRequest(HttpContext context)
    {
        Encoding gb2312 = Encoding.GetEncoding("gb2312");
        var query = HttpUtility.ParseQueryString(context.Request.Url.Query.TrimStart('?'), gb2312);
        string keyword = query["keyword"] ?? "";
        decimal low = string.IsNullOrEmpty(query["lowPrice"]) ? 0 : decimal.Parse(query["lowPrice"], CultureInfo.InvariantCulture);
        decimal high = string.IsNullOrEmpty(query["highPrice"]) ? decimal.MaxValue : decimal.Parse(query["highPrice"], CultureInfo.InvariantCulture);
        StringBuilder html = new StringBuilder("<html><head><meta charset=\"gb2312\" /></head><body>\n<div class=\"item3line1\">\n");
        foreach (XmlElement item in Partners.Items())
        {
            decimal price = Partners.D(item, "price");
            if (Partners.F(item, "category_name") == "话费充值" && Partners.F(item, "title").Contains(keyword) && price >= low && price <= high)
                html.Append("<dl class=\"item\"><dd class=\"detail\">\n<a class=\"item-name\" href=\"http://item.taobao.com/item.htm?id=")
                    .Append(Partners.F(item, "num_iid")).Append("\" target=\"_blank\">").Append(HttpUtility.HtmlEncode(Partners.F(item, "title")))
                    .Append("</a>\n<span class=\"c-price\">").Append(Partners.F(item, "price")).Append(" </span></dd></dl>\n");
        }
        html.Append("</div>\n</body></html>");
        context.Response.ContentType = "text/html";
        context.Response.ContentEncoding = gb2312;
        context.Response.Write(html.ToString());
    }
}
