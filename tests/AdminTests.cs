/*
 * Drives the admin pages through a signed-in Browser and checks each change twice: in the HTML the
 * pages render back, and in the database through Db.Scalar for values no page shows. Every test is
 * in the "site" collection, so the SiteFixture install has already run and its admin account, site
 * name and domain exist before the first request. Saves are made with Submit, which resends every
 * field the page rendered, so only the named fields change. The notice test puts back the text it
 * replaced.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace NormeVo.Tests
{
    [Collection("site")]
    public class AdminTests
    {
        /// <summary>
        /// Taking the fixture ties this class to the installed site; the argument itself is not
        /// kept.
        /// </summary>
        public AdminTests(SiteFixture site) { }

        [Fact]
        public void SiteSettings_LoadAndSave()
        {
            var admin = Browser.Admin();
            admin.Get("admin/config.aspx");
            // The install posted this site name, so the form must show it before anything is
            // edited.
            Assert.Contains("value=\"星河返现\"", admin.Html);
            // Only these three fields are given; all other settings go back exactly as the page
            // rendered them.
            admin.Submit(new() { ["txt_site_name"] = "星河返现网", ["txt_icp"] = "ICP-1", ["txt_copyright"] = "星河版权所有" }, "Button1");
            Assert.Contains("修改成功", admin.Html);
            admin.Get("admin/config.aspx");
            Assert.Contains("value=\"ICP-1\"", admin.Html);
            Assert.Contains("星河版权所有</textarea>", admin.Html);
            // The domain was never posted here, so finding the install's value shows that the save
            // left unedited columns alone.
            Assert.Equal("星河返现网|cashback.example", Db.Scalar("SELECT site_name || '|' || [domain] FROM fx_config"));
        }

        [Fact]
        public void SeoSettings_SaveChecked_TaskSecondsInRange_KeyRequired()
        {
            var admin = Browser.Admin();
            admin.Get("admin/seo.aspx");
            Assert.Contains("value=\"7200\"", admin.Html);
            // The stored key is read first so that the last submit can post it back unchanged.
            string key = Db.Scalar("SELECT des3_key FROM fx_config");
            // Zero seconds is out of the accepted range, so the save is refused and no success
            // text appears.
            admin.Submit(new() { ["txt_task_monitor_seconds"] = "0" }, "Button1");
            Assert.DoesNotContain("修改成功", admin.Html);
            // A valid interval with an empty key must also be refused.
            admin.Submit(new() { ["txt_task_monitor_seconds"] = "7200", ["txt_des3_key"] = "" }, "Button1");
            Assert.DoesNotContain("修改成功", admin.Html);
            // The refused postback re-rendered 7200 in the seconds field, so this post carries it
            // along with the restored key.
            admin.Submit(new() { ["txt_des3_key"] = key, ["txt_keywords"] = "返现,淘宝" }, "Button1");
            Assert.Contains("修改成功", admin.Html);
            // passport_id is never edited here; reading it back shows that the save kept it.
            Assert.Equal("返现,淘宝|7200|1001", Db.Scalar("SELECT keywords || '|' || task_monitor_seconds || '|' || passport_id FROM fx_config"));
        }

        [Fact]
        public void TaobaokeSettings_RequiredFields_BadWordsStopSearch()
        {
            var admin = Browser.Admin();
            admin.Get("admin/taobaoke_set.aspx");
            Assert.Contains("value=\"0.5\"", admin.Html);
            // The app key is required, so an empty one blocks the save.
            admin.Submit(new() { ["txt_taobaoke_app_key"] = "" }, "Button1");
            Assert.DoesNotContain("修改成功", admin.Html);
            // Bad words are separated by '|'; once saved, they apply to the public search page.
            admin.Submit(new() { ["txt_taobaoke_app_key"] = "21000001", ["txt_alimama_pid"] = "mm_10001_0_0", ["txt_bad_words"] = "违禁品|假货" }, "Button1");
            Assert.Contains("修改成功", admin.Html);

            var b = new Browser();
            // The query contains one listed word as a substring, so the whole reply is a script
            // that alerts and goes back.
            b.Get("search.aspx?q=" + Uri.EscapeDataString("买假货"));
            Assert.Equal("<script type=\"text/javascript\">alert('您搜索中包含禁止关键字，请重试！');history.back();</script>", b.Html);
            // A query with no listed word gets the normal results page with its pager.
            Assert.Contains("pager", b.Get("search.aspx?q=" + Uri.EscapeDataString("真货")));
        }

        [Fact]
        public void Notice_EditedInEditor_ShowsOnNoticePage()
        {
            var admin = Browser.Admin();
            admin.Get("admin/notice.aspx");
            // Takes the textarea text, skipping the newline after the opening tag, and
            // HTML-decodes it so it can be posted back unchanged.
            string old = WebUtility.HtmlDecode(Regex.Match(admin.Html, "<textarea[^>]*>\\n?([^<]*)</textarea>").Groups[1].Value);
            Assert.Equal(Db.Scalar("SELECT notice FROM fx_config"), old);
            // Markup is saved raw and must appear unescaped on the public notice page.
            admin.Submit(new() { ["txt_notice"] = "<b>双十二返现翻倍</b>" }, "Button1");
            Assert.Contains("修改成功", admin.Html);
            Assert.Contains("<b>双十二返现翻倍</b>", new Browser().Get("notice.aspx"));
            // Restores the earlier notice so later runs start from the same text.
            admin.Submit(new() { ["txt_notice"] = old }, "Button1");
        }

        [Fact]
        public void Members_ListedAndDeleted_DetailsSetNewPassword()
        {
            var admin = Browser.Admin();
            // Random suffixes keep these accounts distinct, because the database outlives each
            // run.
            string uid = Browser.Unique("mem"), other = Browser.Unique("del");
            Browser.Member(uid, "first1");
            Browser.Member(other);
            string id = Db.Scalar($"SELECT id FROM fx_user WHERE uid='{uid}'"), otherId = Db.Scalar($"SELECT id FROM fx_user WHERE uid='{other}'");
            // An ampersand in qq checks that both the list and the details page HTML-encode it.
            Db.Scalar($"UPDATE fx_user SET qq='10001 & 10002' WHERE id={id}");

            admin.Get("admin/user.aspx");
            Assert.Contains($"<td class=\"id\">{id}</td><td class=\"uid\">{uid}</td>", admin.Html);
            Assert.Contains("<td>10001 &amp; 10002</td>", admin.Html);
            // The list shows at most twenty members on a page.
            Assert.True(Regex.Matches(admin.Html, "<tr class=\"user\">").Count <= 20);
            // The record count covers every member, not only those on this page.
            Assert.Contains($"<strong>{Db.Scalar("SELECT COUNT(1) FROM fx_user")}</strong>条记录", admin.Html);

            admin.Get("admin/user_details.aspx?id=" + id);
            Assert.Contains($"<td class=\"uid\">{uid}</td>", admin.Html);
            Assert.Contains($"<td class=\"email\">{uid}@example.com</td>", admin.Html);
            Assert.Contains("<td class=\"qq\">10001 &amp; 10002</td>", admin.Html);
            // Posting btn1 with txt_new_pwd changes the password; the login below proves it was
            // stored.
            admin.Submit(new() { ["txt_new_pwd"] = "second2" }, "btn1");
            Assert.Contains("更新成功", admin.Html);
            var b = new Browser();
            b.Get("login.aspx");
            b.Submit(new() { ["UserName"] = uid, ["Password"] = "second2" }, "LoginButton");
            // A successful member login ends under /user/.
            Assert.EndsWith("/user/", b.Url.AbsolutePath);

            // Deletion is a plain GET with action=del, and only the database confirms the row is
            // gone.
            admin.Get("admin/user.aspx?action=del&id=" + otherId);
            Assert.Equal("0", Db.Scalar($"SELECT COUNT(1) FROM fx_user WHERE id={otherId}"));
        }

        [Fact]
        public void AdminLogout_ExpiresAdminCookie_ReturnAndIndexPagesOpen()
        {
            var admin = Browser.Admin();
            Assert.Contains("进入管理后台", admin.Get("admin/returngo.aspx"));
            // Redirects are not followed, so the Location header can be read. This browser has
            // never signed in.
            var index = new Browser(followRedirects: false);
            index.Get("admin/index.aspx?x=1");
            // index.aspx redirects to default.aspx and keeps the query string as it came.
            Assert.Equal("default.aspx?x=1", index.Response.Headers.Location.OriginalString);

            admin.Get("admin/logout.aspx");
            // Logging out sends the admin to the site root.
            Assert.Equal("/", admin.Url.AbsolutePath);
            admin.Get("admin/config.aspx");
            // The same browser is now sent to admin_login.aspx, so its admin cookie no longer
            // counts.
            Assert.EndsWith("/admin_login.aspx", admin.Url.AbsolutePath);
        }
    }
}
