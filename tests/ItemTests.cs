/*
 * Exercises the public item pages: search by item link or by keyword, the search-again redirect,
 * the item landing page with its cashback and mobile form, the commission listing with its pager,
 * and the mobile card search. Item data comes from the gateway reached through the browser's
 * proxy, so the assertions pin the exact titles, prices and nicks it returns. Each test uses a
 * fresh browser; none needs an admin sign-in.
 */
using System;
using System.Collections.Generic;
using System.Net;
using Xunit;

namespace NormeVo.Tests
{
    [Collection("site")]
    public class ItemTests
    {
        /// <summary>
        /// Percent-encodes a query-string value.
        /// </summary>
        static string Q(string s) { return Uri.EscapeDataString(s); }

        [Fact]
        public void SearchByItemLink_ShowsGatewayItem_KeywordGivesEmptyPager_NoQueryGoesHome()
        {
            var b = new Browser();
            // A full item link is read by its id parameter; the extra spm parameter does not
            // change the result.
            b.Get("search.aspx?q=" + Q("http://item.taobao.com/item.htm?spm=1&id=20001037"));
            Assert.Contains("纯棉短袖T恤 男款 白色", b.Html);
            Assert.Contains("<span class=\"price\">39.00</span>", b.Html);
            Assert.Contains("<span class=\"nick\">棉麻小铺</span>", b.Html);
            Assert.Contains("http://127.0.0.1:5656/img/20001037.jpg", b.Html);
            // WebUtility.UrlEncode writes uppercase hex, so both sides are lowercased so that a
            // difference in escape case does not count.
            Assert.Contains(("gotoitem.aspx?id=200010370000000&ClickUrl=" + WebUtility.UrlEncode("http://s.click.taobao.com/item.aspx?id=20001037&outer_code=0")).ToLower(), b.Html.ToLower());

            b.Get("search.aspx?q=" + Q("保温杯"));
            // A keyword with no hits renders no item markup.
            Assert.DoesNotContain("class=\"item\"", b.Html);
            // An empty result still reports one page of zero records.
            Assert.Contains("共<strong>1</strong>页,<strong>0</strong>条记录", b.Html);

            b.Get("search.aspx");
            // Without q, the search page redirects to the home page.
            Assert.EndsWith("/default.aspx", b.Url.AbsolutePath);
        }

        [Fact]
        public void SearchAgain_JoinsBothQueries()
        {
            // Redirects are not followed, so the 302 itself can be checked.
            var b = new Browser(followRedirects: false);
            b.Get("searchagain.aspx?q=a");
            b.Submit(new() { ["TextBox1"] = "红色 T恤" }, "Button1");
            Assert.Equal(HttpStatusCode.Found, b.Response.StatusCode);
            // The new terms are appended to the old query after a '+', which is an encoded space.
            // The comparison is lowercased for the same escape-case reason as above.
            Assert.Equal("/search.aspx?q=a+" + WebUtility.UrlEncode("红色 T恤").ToLower(), b.Response.Headers.Location.OriginalString.ToLower());
        }

        [Fact]
        public void GotoItem_ShowsDetailsAndCashback_PostRecordsMobileAndGoesToClickUrl_MemberGoesStraight()
        {
            string click = "http://s.click.taobao.com/item.aspx?id=20001888&outer_code=0";
            var b = new Browser();
            b.Get("gotoitem.aspx?id=200018880000325&ClickUrl=" + Q(click));
            Assert.Contains("机械键盘 青轴 87键", b.Html);
            // The nick contains an ampersand and must come back HTML-encoded.
            Assert.Contains("<span class=\"nick\">键客&amp;外设</span>", b.Html);
            Assert.Contains("<span class=\"state\">广东</span> <span class=\"city\">深圳</span>", b.Html);
            Assert.Contains("<span class=\"list_time\">2026-12-01 10:00:00</span>", b.Html);
            Assert.Contains("<span class=\"cashback\">3.25</span>元", b.Html);

            // The guest form is posted without a button. The site stores the mobile number and
            // redirects to the click URL, which the browser follows.
            b.Submit(new() { ["mobile"] = "13912345678" });
            Assert.Equal(click, b.Url.ToString());
            // The stored record keeps the item id taken from the landing link.
            Assert.Equal("20001888", Db.Scalar("SELECT num_iid FROM fx_buy_record WHERE mobile='13912345678'"));
            Assert.Contains("立即购买", b.Html);

            var member = Browser.Member(Browser.Unique("buyer"));
            // Members skip the mobile form and are redirected straight to the click URL.
            member.Get("gotoitem.aspx?id=200018880000325&ClickUrl=" + Q(click));
            Assert.Equal(click, member.Url.ToString());
            // only Taobao addresses are followed; an item the gateway doesn't know still opens
            member.Get("gotoitem.aspx?id=200018880000325&ClickUrl=" + Q("http://127.0.0.1:5656/item.aspx?id=20001888"));
            // A click URL on another host is not followed, and the member stays on gotoitem.aspx.
            Assert.EndsWith("/gotoitem.aspx", member.Url.AbsolutePath);
            b.Get("gotoitem.aspx?id=200018880000325&ClickUrl=" + Q("http://127.0.0.1:5656/item.aspx?id=20001888"));
            b.Submit(new() { ["mobile"] = "13912345679" });
            // The guest post with such a click URL also stays on gotoitem.aspx.
            Assert.EndsWith("/gotoitem.aspx", b.Url.AbsolutePath);
            b.Get("gotoitem.aspx?id=999999990000325&ClickUrl=" + Q(click));
            // An item id the gateway doesn't know still renders the page.
            Assert.Equal(HttpStatusCode.OK, b.Response.StatusCode);
        }

        [Fact]
        public void TaobaokePage_ListsMatchingItemsWithPager_AndDetailOfId()
        {
            var b = new Browser();
            // q lists the matching items, and id adds the detail of that one item.
            b.Get("normevobao/default.aspx?q=" + Q("T恤") + "&id=20001888");
            Assert.Contains("<span class=\"total\">22</span>", b.Html);
            // 22 items match but only 20 are listed on a page.
            Assert.Equal(20, b.Html.Split("<li class=\"item\">").Length - 1);
            // highest commission rate first: 890 (1/100 %)
            Assert.Contains("宽松长袖T恤 女款 米色", b.Html.Substring(b.Html.IndexOf("<li class=\"item\">"), 400));
            // The title links to the click URL with an empty outer_code, because this browser has
            // no member.
            Assert.Contains("<a class=\"title\" href=\"http://s.click.taobao.com/item.aspx?id=20001888&outer_code=\">机械键盘 青轴 87键</a>", b.Html);
            Assert.Contains("<span class=\"commission\">19.44</span>", b.Html);
            // The pager links to page 2 with the same query.
            Assert.Contains("&page=2\">下一页</a>", b.Html);

            b.Get("normevobao/default.aspx?q=" + Q("T恤") + "&page=2");
            // Page 2 holds the remaining 22 − 20 = 2 items.
            Assert.Equal(2, b.Html.Split("<li class=\"item\">").Length - 1);
            Assert.Contains("<span class=\"current\">2</span>", b.Html);
        }

        [Fact]
        public void MobileCardSearch_FindsCardInValueRange_UnknownCardGivesNone()
        {
            var b = new Browser();
            // The frame carries the configured pid, the value that the admin settings test saves.
            Assert.Contains("mm_10001_0_0", b.Get("ChongZhi/frame/"));
            b.Get("ChongZhi/mobile_card/");
            // The search takes a region (dq), an operator (yys) and a face value (mz).
            b.Get("ChongZhi/mobile_card_search/default.aspx?dq=" + Q("北京") + "&yys=" + Q("联通") + "&mz=" + Q("50元"));
            Assert.Contains("<span class=\"item_id\">20002184</span>", b.Html);
            // The matching card is listed with its price.
            Assert.Contains("<span class=\"price\">49.80</span>", b.Html);

            b.Get("ChongZhi/mobile_card_search/default.aspx?dq=" + Q("上海") + "&yys=" + Q("电信") + "&mz=" + Q("100元"));
            Assert.Equal(HttpStatusCode.OK, b.Response.StatusCode);
            // A card that can't be found gives an empty item_id span, and the page still returns
            // 200.
            Assert.Contains("<span class=\"item_id\"></span>", b.Html);
        }
    }
}
