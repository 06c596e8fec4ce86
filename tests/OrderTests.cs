/*
 * Follows an order from start to finish. A browser takes an item's click URL from the site and
 * buys on the gateway's item page. The admin then imports today's trades, so fx_report gains rows
 * that the tests read, claim, withdraw against or edit. Buy, ClickUrl, Import and ReportId are the
 * shared steps, and imports always cover today, so each test's new trades are among the imported
 * rows. The timer test instead changes the task interval, restarts the application and waits for
 * the background import. All tests share one database, so counts and ids are read back rather than
 * assumed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace NormeVo.Tests
{
    [Collection("site")]
    public class OrderTests
    {
        public OrderTests(SiteFixture site) { }

        /// <summary>
        /// Formatted the way the import form expects it, and fixed once when the class loads.
        /// </summary>
        static readonly string Today = DateTime.Today.ToString("yyyy-MM-dd");

        /// <summary>Buys an item on the stand-in's item page behind a click URL; returns the trade id.</summary>
        public static string Buy(string clickUrl, int num = 1)
        {
            var shop = new Browser();
            // Click URLs taken from HTML may still contain &amp;.
            shop.Get(WebUtility.HtmlDecode(clickUrl));
            // The gateway page's form takes a quantity, and its reply contains the new trade id.
            shop.Submit(new() { ["num"] = num.ToString() });
            // Returns an empty string when the reply contains no trade_id.
            return Regex.Match(shop.Html, "trade_id=(\\d+)").Groups[1].Value;
        }

        /// <summary>The click URL the search page gives this browser for an item.</summary>
        static string ClickUrl(Browser b, string numIid)
        {
            // Searching by item link returns a landing link that carries this browser's click URL.
            // For a member, that URL is what later ties the trade to the member's id as
            // outer_code.
            b.Get("search.aspx?q=" + Uri.EscapeDataString("http://item.taobao.com/item.htm?id=" + numIid));
            // The click URL is percent-encoded inside the landing link, so it is unescaped here.
            return Uri.UnescapeDataString(Regex.Match(b.Html, "ClickUrl=([^\"]*)\"").Groups[1].Value);
        }

        static string Import(Browser admin, string start, string end)
        {
            admin.Get("admin/import_report.aspx");
            admin.Submit(new() { ["txt_start"] = start, ["txt_end"] = end }, "Button1");
            // Returns text such as "导入总数：3，成功：1", or an empty string when the page shows an error
            // instead.
            return Regex.Match(admin.Html, "导入总数：\\d+，成功：\\d+").Value;
        }

        /// <summary>
        /// Gives an empty string until the trade has been imported; the timer test polls on that.
        /// </summary>
        static string ReportId(string tradeId) { return Db.Scalar($"SELECT id FROM fx_report WHERE trade_id={tradeId}"); }

        [Fact]
        public void ImportReport_InsertsEachTradeOnceWithCashback_RangeChecked()
        {
            var admin = Browser.Admin();
            Assert.Contains("<span class=\"appkey\">21000001</span>", admin.Get("admin/import_report.aspx"));
            var member = Browser.Member(Browser.Unique("imp"));
            // Tests run one after another, so the newest user row is the member just registered.
            string memberId = Db.Scalar("SELECT MAX(id) FROM fx_user");
            string trade = Buy(ClickUrl(member, "20001888"), 2);

            string first = Import(admin, Today, Today);
            Assert.Equal("1", Db.Scalar($"SELECT COUNT(1) FROM fx_report WHERE trade_id={trade}"));
            // Two units give pay_price 598. 598 × 6.5 % = 38.87 commission; the member's rate is
            // 6.5 × 0.5 = 3.25, giving 598 × 3.25 % = 19.435. Status 1 and outer_code equal to the
            // member id are expected.
            Assert.Equal($"1|{memberId}|598|6.5|38.87|3.25|19.435", Db.Scalar(
                $"SELECT status || '|' || outer_code || '|' || pay_price || '|' || commission_rate || '|' || commission || '|' || fact_commission_rate || '|' || fact_commission FROM fx_report WHERE trade_id={trade}"));
            // A second import over the same day finds the trade again but adds nothing, because
            // rows are kept unique by trade id.
            string again = Import(admin, Today, Today);
            int total = int.Parse(Regex.Match(again, "导入总数：(\\d+)").Groups[1].Value);
            Assert.True(total >= 1);
            Assert.EndsWith("成功：0", again);
            Assert.Equal("1", Db.Scalar($"SELECT COUNT(1) FROM fx_report WHERE trade_id={trade}"));

            // A start 91 days back is refused as more than three months ago.
            Import(admin, DateTime.Today.AddDays(-91).ToString("yyyy-MM-dd"), Today);
            Assert.Contains("开始时间距离现在大于3个月", admin.Html);
            // An end date of tomorrow is refused.
            Import(admin, Today, DateTime.Today.AddDays(1).ToString("yyyy-MM-dd"));
            Assert.Contains("结束时间不能大于今天", admin.Html);
        }
    

        [Fact]
        public void MemberOrders_Balance_Withdraw_ThenAdminPays()
        {
            var admin = Browser.Admin();
            string uid = Browser.Unique("wd");
            var member = Browser.Member(uid);
            string memberId = Db.Scalar($"SELECT id FROM fx_user WHERE uid='{uid}'");
            Buy(ClickUrl(member, "20001851"));
            Buy(ClickUrl(member, "20001037"));
            Import(admin, Today, Today);

            member.Get("user/myorder.aspx");
            // Both bought items appear in the member's order list.
            Assert.Equal(2, Regex.Matches(member.Html, "<tr class=\"order\">").Count);
            Assert.Contains("保温杯 不锈钢 500ml", member.Html);
            Assert.Contains("<td class=\"status\">成功</td>", member.Html);

            // 89.00 × 12 % × 0.5 + 39.00 × 5 % × 0.5
            member.Get("user/getmoney.aspx");
            // That is 5.34 + 0.975 = 6.315, shown without rounding.
            Assert.Contains("<span class=\"money_left\">6.315</span>", member.Html);

            member.Get("user/getmoney_request.aspx");
            // 7 is more than the 6.315 balance and is refused.
            member.Submit(new() { ["txt_money"] = "7" }, "Button1");
            Assert.Contains("超额提现", member.Html);
            // Zero is refused with the same message.
            member.Submit(new() { ["txt_money"] = "0" }, "Button1");
            Assert.Contains("超额提现", member.Html);
            member.Submit(new() { ["txt_money"] = "6.3" }, "Button1");
            Assert.Contains("提现申请成功", member.Html);
            // The accepted withdrawal moves both reports to status 2.
            Assert.Equal("2|2", Db.Scalar($"SELECT MIN(status) || '|' || MAX(status) FROM fx_report WHERE outer_code='{memberId}'"));

            member.Get("user/getmoney.aspx");
            // The balance is now 0, not the 0.015 left over, because reports with status 2 no
            // longer count.
            Assert.Contains("<span class=\"money_left\">0</span>", member.Html);
            Assert.Contains("<td class=\"money\">6.3</td><td class=\"status\">正在等待出款</td>", member.Html);

            string id = Db.Scalar($"SELECT id FROM fx_getmoney WHERE user_id={memberId}");
            admin.Get("admin/getmoney.aspx");
            Assert.Contains($"<td class=\"id\">{id}</td><td class=\"user_id\">{memberId}</td><td class=\"money\">6.3</td>", admin.Html);
            // updatestatus1 marks the request paid, and the member then sees it as successful.
            admin.Get($"admin/getmoney.aspx?action=updatestatus1&id={id}");
            Assert.Contains("更新成功", admin.Html);
            member.Get("user/getmoney.aspx");
            Assert.Contains("<td class=\"status\">成功</td>", member.Html);
            // updatestatus0 sets the request's status back to 0.
            admin.Get($"admin/getmoney.aspx?action=updatestatus0&id={id}");
            Assert.Equal("0", Db.Scalar($"SELECT status FROM fx_getmoney WHERE id={id}"));
            admin.Get($"admin/getmoney.aspx?action=del&id={id}");
            Assert.Contains("删除成功", admin.Html);
            Assert.Equal("0", Db.Scalar($"SELECT COUNT(1) FROM fx_getmoney WHERE id={id}"));
        }

        [Fact]
        public void Claim_RightTradeIdClaimsUnownedOrder_WrongRefused_OnlyOnce_WeiboUserPosts()
        {
            var admin = Browser.Admin();
            var guest = new Browser();
            guest.Get("normevobao/default.aspx?q=" + Uri.EscapeDataString("米色"));
            // Takes the link placed just before the item title on the listing and decodes its
            // &amp;.
            string click = WebUtility.HtmlDecode(Regex.Match(guest.Html, "<a href=\"([^\"]*)\">宽松长袖T恤 女款 米色").Groups[1].Value);
            // A guest buys twice, so both trades have no owner and can be claimed.
            string trade = Buy(click), trade2 = Buy(click);
            Import(admin, Today, Today);
            string id = ReportId(trade), id2 = ReportId(trade2);

            // list.aspx links each unowned report to its claim page.
            Assert.Contains($"<a href=\"claim.aspx?id={id}\">宽松长袖T恤 女款 米色</a>", new Browser().Get("list.aspx"));

            string uid = Browser.Unique("cl");
            var member = Browser.Member(uid);
            string memberId = Db.Scalar($"SELECT id FROM fx_user WHERE uid='{uid}'");
            member.Get("claim.aspx?id=" + id);
            // The trade id is masked to its first two characters, eleven asterisks and its last
            // character.
            Assert.Contains("<td class=\"trade_id\">" + trade.Substring(0, 2) + "***********" + trade[^1] + "</td>", member.Html);
            Assert.Contains("<td class=\"cashback\">4.23</td>", member.Html);
            Assert.Contains("<td class=\"status\">正在审核</td>", member.Html);
            // A trade id with an extra leading digit does not match and is refused.
            member.Submit(new() { ["txt_trade_id"] = "1" + trade, ["txt_alipay"] = "a@example.com", ["txt_alipay_name"] = "李四" }, "btn1");
            Assert.Contains("订单号核对错误", member.Html);
            member.Submit(new() { ["txt_trade_id"] = trade, ["txt_alipay"] = "a@example.com", ["txt_alipay_name"] = "李四" }, "btn1");
            Assert.Contains("认领成功", member.Html);
            // A successful claim sets status 1 and the member's id as outer_code, and stores the
            // payout account and name.
            Assert.Equal($"1|{memberId}|a@example.com|李四", Db.Scalar($"SELECT status || '|' || outer_code || '|' || alipay || '|' || alipay_name FROM fx_report WHERE id={id}"));
            member.Get("claim.aspx?id=" + id);
            // A claimed report no longer offers the claim form.
            Assert.DoesNotContain("txt_trade_id", member.Html);

            var weibo = new Browser();
            string sinaId = Browser.Unique("7");
            weibo.Get("login_sina.aspx");
            // The login form is posted with an account id and name but no button.
            weibo.Submit(new() { ["sina_id"] = sinaId, ["sina_name"] = "wb" });
            // btn_reg then registers that account on the site and signs it in.
            weibo.Submit(new(), "btn_reg");
            weibo.Get("claim.aspx?id=" + id2);
            weibo.Submit(new() { ["txt_trade_id"] = trade2, ["txt_alipay"] = "w@example.com", ["txt_alipay_name"] = "王五" }, "btn1");
            Assert.Contains("认领成功", weibo.Html);
            // msg2 reports "ok:" followed by the account id after the claim.
            Assert.Equal("ok:" + sinaId, Regex.Match(weibo.Html, "<span id=\"msg2\" class=\"msg2\">([^<]*)</span>").Groups[1].Value);
        }

        [Fact]
        public void AdminOrders_PagedTwentyAPage_DetailsChangeStatus_Delete()
        {
            var admin = Browser.Admin();
            var guest = new Browser();
            guest.Get("normevobao/default.aspx?q=" + Uri.EscapeDataString("黄色"));
            string click = WebUtility.HtmlDecode(Regex.Match(guest.Html, "<a href=\"([^\"]*)\">纯棉短袖T恤 男款 黄色").Groups[1].Value);
            // 21 purchases make sure the report list needs a second page.
            for (int i = 0; i < 21; i++) Buy(click);
            Import(admin, Today, Today);
            int count = int.Parse(Db.Scalar("SELECT COUNT(1) FROM fx_report"));
            // Ids come back newest first, one per line.
            var ids = Db.Scalar("SELECT id FROM fx_report ORDER BY id DESC").Split('\n');
            // Ampersands in both titles check the HTML encoding on the list and on the details
            // page.
            Db.Scalar("UPDATE fx_report SET shop_title='A&B', item_title=item_title || ' & 袜子' WHERE id=" + ids[1]);

            admin.Get("admin/report.aspx");
            var page1 = Regex.Matches(admin.Html, "<td class=\"id\">(\\d+)</td>").Select(m => m.Groups[1].Value).ToArray();
            // Page 1 shows the 20 newest reports of the whole table.
            Assert.Equal(ids.Take(20), page1);
            Assert.Contains("<td title=\"纯棉短袖T恤 男款 黄色 &amp; 袜子\">", admin.Html);
            Assert.Contains($"<strong>{count}</strong>条记录", admin.Html);
            admin.Get("admin/report.aspx?page=2");
            var page2 = Regex.Matches(admin.Html, "<td class=\"id\">(\\d+)</td>").Select(m => m.Groups[1].Value).ToArray();
            // Page 2 continues with the next twenty ids, or fewer.
            Assert.Equal(ids.Skip(20).Take(20), page2);

            Assert.Contains("<td class=\"shop_title\">A&amp;B</td>", admin.Get("admin/report_details.aspx?id=" + ids[1]));
            admin.Get("admin/report_details.aspx?id=" + ids[0]);
            Assert.Contains("<td class=\"item_title\">纯棉短袖T恤 男款 黄色</td>", admin.Html);
            Assert.Contains("<td class=\"seller_nick\">棉麻小铺</td>", admin.Html);
            // A freshly imported report shows status 0 selected.
            Assert.Contains("<option selected=\"selected\" value=\"0\">", admin.Html);
            // ddl_status is given explicitly because Submit does not read a select's chosen
            // option.
            admin.Submit(new() { ["ddl_status"] = "-1" }, "btn1");
            Assert.Contains("更新成功", admin.Html);
            Assert.Equal("-1", Db.Scalar("SELECT status FROM fx_report WHERE id=" + ids[0]));

            admin.Get("admin/report.aspx?action=del&id=" + ids[0]);
            Assert.Contains("删除成功", admin.Html);
            Assert.Equal("0", Db.Scalar("SELECT COUNT(1) FROM fx_report WHERE id=" + ids[0]));
        }
    

        static int AppEnds()
        {
            // Logs are kept in one file per day; each restart adds one ":Application End!" line.
            string log = Db.SiteFile("content/logs/" + DateTime.Now.ToString("yyyy-MM-dd") + ".txt");
            return System.IO.File.Exists(log) ? Regex.Matches(System.IO.File.ReadAllText(log), ":Application End!").Count : 0;
        }

        static void SetTaskSeconds(Browser admin, string seconds)
        {
            admin.Get("admin/seo.aspx");
            admin.Submit(new() { ["txt_task_monitor_seconds"] = seconds }, "Button1");
            Assert.Contains("修改成功", admin.Html);
            // the timer takes its interval when the application starts: restart it, wait for
            // Application_End's note, then for the new application (the host may lose the first request)
            int ends = AppEnds();
            // Touching web.config makes ASP.NET shut the application down and start it again.
            System.IO.File.SetLastWriteTimeUtc(Db.SiteFile("web.config"), DateTime.UtcNow);
            // Waits up to 100 × 200 ms = 20 s for the new log line.
            for (int i = 0; i < 100 && AppEnds() == ends; i++)
                System.Threading.Thread.Sleep(200);
            Assert.Equal(ends + 1, AppEnds());
            // Probes up to 40 times with a 3-second timeout; failures are ignored, and nothing is
            // asserted after the loop.
            using var probe = new System.Net.Http.HttpClient { Timeout = TimeSpan.FromSeconds(3) };
            for (int i = 0; i < 40; i++)
            {
                try { if (probe.GetAsync(Browser.Site + "task.aspx").Result.IsSuccessStatusCode) break; }
                catch (AggregateException) { }
            }
        }

        [Fact]
        public void Timer_ImportsTodaysTrades_StampsTask_ApplicationEndLogs()
        {
            var admin = Browser.Admin();
            var member = Browser.Member(Browser.Unique("tm"));
            // The column really is spelled minitor_time; the stamp changes when the timer runs.
            string before = Db.Scalar("SELECT minitor_time FROM fx_task");
            // A 2-second interval makes the timer import while the test waits.
            SetTaskSeconds(admin, "2");
            try
            {
                string trade = Buy(ClickUrl(member, "20001296"));
                // Polls up to 60 × 500 ms = 30 s until the trade is imported and the task stamp
                // has changed.
                for (int i = 0; i < 60 && (ReportId(trade) == "" || Db.Scalar("SELECT minitor_time FROM fx_task") == before); i++)
                    System.Threading.Thread.Sleep(500);
                Assert.Equal("1", Db.Scalar($"SELECT status FROM fx_report WHERE trade_id={trade}"));
                Assert.NotEqual(before, Db.Scalar("SELECT minitor_time FROM fx_task"));
            }
            finally
            {
                // Restores 7200 and restarts again, so the timer stops importing during the other
                // tests.
                SetTaskSeconds(admin, "7200");
            }
        }
    }
}
