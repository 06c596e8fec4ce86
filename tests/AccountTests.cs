/*
 * Drives the site's account pages end to end through a browser-like client: install, registration,
 * login and logout, sign-in through QQ, the Taobao container and the Sina passport, profile and
 * password changes, referral links and the admin area. Most tests create their own member under a
 * name from Browser.Unique and then judge each step by the page's final Url or by text in its
 * HTML. The callback pages check a sign, and the tests rebuild that sign from secrets stored in
 * fx_config, so they can call those pages just as the partner would. The install test only checks
 * outcomes that the shared fixture recorded.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace NormeVo.Tests
{
    /// <summary>
    /// Test classes in the "site" collection share one SiteFixture instance, and xUnit runs them
    /// one after another rather than in parallel, so every test sees the same installed site and
    /// database.
    /// </summary>
    [Collection("site")]
    public class AccountTests
    {
        /// <summary>
        /// Only the install test reads this field; the other tests reach the running site through
        /// new Browser instances.
        /// </summary>
        private readonly SiteFixture site;
        public AccountTests(SiteFixture site) { this.site = site; }

        /// <summary>
        /// Loads the form page before posting it with LoginButton. Callers judge the outcome by the
        /// final Url: /user/ after a right password, /login.aspx after a wrong one.
        /// </summary>
        static Browser Login(string uid, string pwd)
        {
            var b = new Browser();
            b.Get("login.aspx");
            b.Submit(new() { ["UserName"] = uid, ["Password"] = pwd }, "LoginButton");
            return b;
        }

        /// <summary>
        /// Convert.ToHexString gives upper-case hex, so this result is upper case; PassportSign
        /// lowers it.
        /// </summary>
        static string Md5(string text)
        {
            return Convert.ToHexString(System.Security.Cryptography.MD5.HashData(System.Text.Encoding.UTF8.GetBytes(text)));
        }

        /// <summary>The sign the login container adds to its callback.</summary>
        static string TaobaoSign(string nick)
        {
            string secret = Db.Scalar("SELECT taobaoke_app_secret FROM fx_config");
            return Md5(secret + "taobao_user_nick" + nick + secret);
        }

        /// <summary>The sign the Sina passport adds to its callback.</summary>
        static string PassportSign(string sinaId)
        {
            // The SQL || joins passport_id and passport_key into one string. The Sina id is
            // appended before hashing, and the lower-case hex is what passport_callback accepts as
            // sign.
            return Md5(Db.Scalar("SELECT passport_id || passport_key FROM fx_config") + sinaId).ToLower();
        }

        /// <summary>
        /// Checks three posts to the installer that the fixture recorded: one with empty fields,
        /// the first real install and a repeat. The empty post must show both field prompts, write
        /// no success text, leave the installer unlocked and create no admin.
        /// </summary>
        [Fact]
        public void Install_SetsConfigAndAdmin_ThenSaysInstalled()
        {
            Assert.Contains("请输入用户名", site.EmptyInstall);
            Assert.Contains("请输入密码", site.EmptyInstall);
            Assert.DoesNotContain("安装成功", site.EmptyInstall);
            Assert.False(site.EmptyInstallLocked);
            Assert.Equal("0", site.EmptyInstallAdmins);
            Assert.Contains("安装成功", site.FirstInstall);
            Assert.Equal("cashback.example|http://127.0.0.1:8080", Db.Scalar("SELECT [domain] || '|' || url FROM fx_config"));
            // The key must be exactly 24 letters or digits.
            // BindSina_WritesNickDecryptedWithSiteKey uses its ASCII bytes directly as a 24-byte
            // TripleDES key, so any other length would break that test.
            Assert.Matches("^[A-Za-z0-9]{24}$", Db.Scalar("SELECT des3_key FROM fx_config"));
            Assert.NotEqual("", Db.Scalar("SELECT install_time FROM fx_config"));
            Assert.Equal("1", Db.Scalar("SELECT is_admin FROM fx_user WHERE uid='admin'"));
            // A fresh browser with no session must also be told the system is already installed.
            Assert.Contains("系统已经安装", new Browser().Get("install/default.aspx"));
            // a post to the installed form changes nothing
            Assert.Contains("系统已经安装", site.AgainInstall);
            // If the repeat post had overwritten the config, the site name recorded after it would
            // differ from this one.
            Assert.Equal("星河返现", site.AgainInstallSiteName);
        }

        [Fact]
        public void Register_SignsInAndOpensMemberArea_TakenUidAndBadFieldsRefused()
        {
            string uid = Browser.Unique("reg");
            // The browser lands on /user/ showing the member-centre heading, which proves that
            // registration also signed the new member in.
            var b = Browser.Member(uid);
            Assert.EndsWith("/user/", b.Url.AbsolutePath);
            Assert.Contains("会员中心", b.Html);

            // Registering the same uid a second time must show the taken-name message instead of
            // signing in.
            var again = Browser.Member(uid);
            Assert.Contains("用户名已存在", again.Html);

            var bad = new Browser();
            bad.Get("reg.aspx");
            // An empty uid and mismatched passwords are sent together. The page must stay on
            // reg.aspx, and no row with an empty uid may be written.
            bad.Submit(new() { ["txt_uid"] = "", ["txt_pwd"] = "a1", ["txt_confirm_pwd"] = "b2", ["txt_email"] = "x@example.com" }, "Button1");
            Assert.EndsWith("/reg.aspx", bad.Url.AbsolutePath);
            Assert.Equal("0", Db.Scalar("SELECT COUNT(1) FROM fx_user WHERE uid=''"));
        }

        [Fact]
        public void Login_WithRightPassword_WrongOneStays_MemberAreaNeedsSignIn()
        {
            string uid = Browser.Unique("login");
            Browser.Member(uid, "secret1");
            var b = Login(uid, "secret1");
            Assert.EndsWith("/user/", b.Url.AbsolutePath);
            // A non-empty login_ip shows that a successful login records the client address on the
            // member row.
            Assert.NotEqual("", Db.Scalar($"SELECT login_ip FROM fx_user WHERE uid='{uid}'"));

            var wrong = Login(uid, "secret2");
            Assert.EndsWith("/login.aspx", wrong.Url.AbsolutePath);

            var guest = new Browser();
            guest.Get("user/");
            Assert.EndsWith("/login.aspx", guest.Url.AbsolutePath);
            guest.Get("index.aspx");
            // With followRedirects false, the redirect answer itself is kept, so its Location
            // header can be read. It must be the relative default.aspx with the query a=1 carried
            // over unchanged.
            var index = new Browser(followRedirects: false);
            index.Get("user/index.aspx?a=1");
            Assert.Equal("default.aspx?a=1", index.Response.Headers.Location.OriginalString);
        }

        [Fact]
        public void QQButton_ShowsRequestToken_AndOpensAuthorizeUrl_CallbackOpens()
        {
            var b = new Browser();
            b.Get("login.aspx");
            // Posting the QQ image button must print a request token and secret of 32 lower-case
            // hex digits each, plus an imgBtnClick call whose argument is the authorize URL.
            b.Submit(new(), "imgBtnQQ");
            Assert.Matches("oauth_token:[0-9a-f]{32}&oauth_token_secret:[0-9a-f]{32}", b.Html);
            string url = Regex.Match(b.Html, "imgBtnClick\\('([^']*)'\\)").Groups[1].Value;
            Assert.StartsWith("http://127.0.0.1:5656/qq/authorize.aspx?oauth_token=", url);
            b.Get(url);
            // Posting the authorize page's form unchanged must bring the browser back to the
            // site's OAuthCallBack page.
            b.Submit(new());
            Assert.EndsWith("/OAuthCallBack/default.aspx", b.Url.AbsolutePath);
            Assert.Contains("QQ授权完成", b.Html);
        }

        [Fact]
        public void TaobaoLogin_ContainerAcceptsSign_NewNickRegisters_BoundNickSignsIn_BindExisting()
        {
            string nick = Browser.Unique("tb");
            var b = new Browser();
            b.Get("login_taobao.aspx");
            // The login page must send the browser to the container host. The form there takes the
            // nick and posts back to taobao/open_back.
            Assert.Equal("container.api.taobao.com", b.Url.Host);
            b.Submit(new() { ["nick"] = nick });
            Assert.EndsWith("/taobao/open_back/default.aspx", b.Url.AbsolutePath);
            // btn_reg creates a member for the new nick and shows its generated uid and password.
            // The test scrapes both from the uid and pwd spans and uses them for an ordinary
            // login.
            b.Submit(new(), "btn_reg");
            string uid = Regex.Match(b.Html, "class=\"uid\">([^<]*)<").Groups[1].Value;
            string pwd = Regex.Match(b.Html, "class=\"pwd\">([^<]*)<").Groups[1].Value;
            Assert.StartsWith(nick + "_", uid);
            Assert.EndsWith("/user/", Login(uid, pwd).Url.AbsolutePath);

            var again = new Browser();
            again.Get("taobao/open_back/default.aspx?taobao_user_nick=" + nick);
            // Without a sign, the callback must refuse with the sign error. With TaobaoSign's
            // value, the nick (already bound by the registration above) goes straight to /user/.
            Assert.Contains("签名错误", again.Html);
            again.Get("taobao/open_back/default.aspx?taobao_user_nick=" + nick + "&sign=" + TaobaoSign(nick));
            Assert.EndsWith("/user/", again.Url.AbsolutePath);

            // A second nick is bound to an existing member instead. A wrong password must show the
            // user-info error; the right one must land on /user/ and write the nick into
            // bind_taobao.
            string member = Browser.Unique("tbm"), nick2 = Browser.Unique("tb");
            Browser.Member(member, "pw12345");
            var bind = new Browser();
            bind.Get("taobao/open_back/default.aspx?taobao_user_nick=" + nick2 + "&sign=" + TaobaoSign(nick2));
            bind.Submit(new() { ["tb_uid"] = member, ["tb_pwd"] = "bad" }, "btn_bind");
            Assert.Contains("用户信息错误", bind.Html);
            bind.Submit(new() { ["tb_uid"] = member, ["tb_pwd"] = "pw12345" }, "btn_bind");
            Assert.EndsWith("/user/", bind.Url.AbsolutePath);
            Assert.Equal(nick2, Db.Scalar($"SELECT bind_taobao FROM fx_user WHERE uid='{member}'"));
        }

        [Fact]
        public void WeiboLogin_PassportReturns_NewIdRegisters_BoundIdSignsIn_BindExisting()
        {
            string sinaId = Browser.Unique("9");
            var b = new Browser();
            b.Get("login_sina.aspx");
            Assert.StartsWith("http://127.0.0.1:5656/bind_sina_weibo_iframe/go_sina.aspx?fxid=1001", b.Url.ToString());
            // The name contains an ampersand, so the generated uid shown on the page must start
            // with it HTML-encoded as 微博&amp;用户_.
            b.Submit(new() { ["sina_id"] = sinaId, ["sina_name"] = "微博&用户" });
            Assert.EndsWith("/passport_callback/default.aspx", b.Url.AbsolutePath);
            b.Submit(new(), "btn_reg");
            Assert.StartsWith("微博&amp;用户_", Regex.Match(b.Html, "class=\"uid\">([^<]*)<").Groups[1].Value);
            b.Submit(new(), "Button2");
            // Button2 on the callback page leads to the member's password page.
            Assert.EndsWith("/user/edit_pwd.aspx", b.Url.AbsolutePath);

            var again = new Browser();
            again.Get("passport_callback/default.aspx?sina_id=" + sinaId + "&sina_name=x");
            Assert.Contains("签名错误", again.Html);
            again.Get("passport_callback/default.aspx?sina_id=" + sinaId + "&sina_name=x&sign=" + PassportSign(sinaId));
            Assert.EndsWith("/user/", again.Url.AbsolutePath);

            string member = Browser.Unique("wbm"), sina2 = Browser.Unique("8");
            Browser.Member(member, "pw12345");
            var bind = new Browser();
            bind.Get("passport_callback/default.aspx?sina_id=" + sina2 + "&sina_name=x&sign=" + PassportSign(sina2));
            // The bind form here uses the same tb_uid and tb_pwd field names as the Taobao
            // callback. On success, the Sina id is stored in bind_sina.
            bind.Submit(new() { ["tb_uid"] = member, ["tb_pwd"] = "pw12345" }, "btn_bind");
            Assert.EndsWith("/user/", bind.Url.AbsolutePath);
            Assert.Equal(sina2, Db.Scalar($"SELECT bind_sina FROM fx_user WHERE uid='{member}'"));
        }

        [Fact]
        public void BindSina_WritesNickDecryptedWithSiteKey()
        {
            var des = System.Security.Cryptography.TripleDES.Create();
            des.Key = System.Text.Encoding.ASCII.GetBytes(Db.Scalar("SELECT des3_key FROM fx_config"));
            des.Mode = System.Security.Cryptography.CipherMode.ECB;
            byte[] plain = System.Text.Encoding.UTF8.GetBytes("淘宝昵称42");
            string cipher = Convert.ToBase64String(des.CreateEncryptor().TransformFinalBlock(plain, 0, plain.Length));
            // EscapeDataString is needed because Base64 text can contain +, / and =, which would
            // otherwise change meaning in the query string.
            Assert.Equal("淘宝昵称42", new Browser().Get("bind_sina.aspx?taobao_user_nick=" + Uri.EscapeDataString(cipher)));
        }

        [Fact]
        public void OpenPlatformCallback_GoesToAdminReturnPage()
        {
            var b = new Browser();
            // top_parameters is the Base64 of visitor_nick=normevo_tk. Only it and top_session=s
            // are sent, and the page must redirect to admin/returngo.aspx.
            string p = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes("visitor_nick=normevo_tk"));
            b.Get("open/back/?top_session=s&top_parameters=" + Uri.EscapeDataString(p));
            Assert.EndsWith("/admin/returngo.aspx", b.Url.AbsolutePath);
        }

        [Fact]
        public void Profile_SavesFields_AlipayRequired()
        {
            var b = Browser.Member(Browser.Unique("prof"));
            b.Get("user/modify.aspx");
            b.Submit(new() { ["txt_email"] = "p@example.com", ["txt_qq"] = "10001", ["txt_tel"] = "13700000000", ["txt_alipay"] = "pay@example.com", ["txt_alipay_name"] = "张三 \"A&B\"" }, "Button1");
            Assert.Contains("修改成功", b.Html);
            b.Get("user/modify.aspx");
            Assert.Contains("value=\"pay@example.com\"", b.Html);
            // The alipay name holds a quote and an ampersand, so the reloaded form must show both
            // HTML-encoded inside the value attribute.
            Assert.Contains("value=\"张三 &quot;A&amp;B&quot;\"", b.Html);
            Assert.Contains("value=\"10001\"", b.Html);

            // A post with the alipay account emptied must not report success.
            b.Submit(new() { ["txt_alipay"] = "" }, "Button1");
            Assert.DoesNotContain("修改成功", b.Html);
        }

        [Fact]
        public void Password_ChangedWithRightOldOne_OldThenFailsAtLogin_WrongOldRefused()
        {
            string uid = Browser.Unique("pwd");
            var b = Browser.Member(uid, "old123");
            b.Get("user/edit_pwd.aspx");
            b.Submit(new() { ["txt_old_pwd"] = "nope", ["txt_new_pwd"] = "new456", ["txt_confirm_pwd"] = "new456" }, "Button1");
            Assert.Contains("旧密码错误", b.Html);
            // The wrong old password is tried first and must change nothing. Only then is the
            // right one used, and afterwards the old password must fail at login while the new one
            // succeeds.
            b.Submit(new() { ["txt_old_pwd"] = "old123", ["txt_new_pwd"] = "new456", ["txt_confirm_pwd"] = "new456" }, "Button1");
            Assert.Contains("密码修改成功", b.Html);
            Assert.EndsWith("/login.aspx", Login(uid, "old123").Url.AbsolutePath);
            Assert.EndsWith("/user/", Login(uid, "new456").Url.AbsolutePath);
        }

        [Fact]
        public void ReferralLink_CarriesMemberId()
        {
            string uid = Browser.Unique("exp");
            var b = Browser.Member(uid);
            string id = Db.Scalar($"SELECT id FROM fx_user WHERE uid='{uid}'");
            Assert.Contains("value=\"http://127.0.0.1:8080/?introducer=" + id + "\"", b.Get("user/expand.aspx"));
        }

        [Fact]
        public void Logout_ExpiresCookies_BackToLogin()
        {
            var b = Browser.Member(Browser.Unique("out"));
            b.Get("user/logout.aspx");
            Assert.EndsWith("/login.aspx", b.Url.AbsolutePath);
            // After logout, the same browser must be sent to login again when opening the member
            // area.
            b.Get("user/");
            Assert.EndsWith("/login.aspx", b.Url.AbsolutePath);
        }

        [Fact]
        public void AdminLogin_AfterMemberLogin_OpensFrames_NonAdminRefused_GuestToLogin()
        {
            // The admin area is a frameset. top.aspx must show the signed-in uid, menu.aspx must
            // link to config.aspx, and main.aspx must show the welcome text.
            var admin = Browser.Admin();
            Assert.EndsWith("/admin/", admin.Url.AbsolutePath);
            Assert.Contains("src=\"main.aspx\"", admin.Html);
            Assert.Contains("<span class=\"uid\">admin</span>", admin.Get("admin/top.aspx"));
            Assert.Contains("config.aspx", admin.Get("admin/menu.aspx"));
            Assert.Contains("欢迎使用管理后台", admin.Get("admin/main.aspx"));

            string uid = Browser.Unique("nadm");
            var member = Browser.Member(uid, "pw");
            member.Get("admin_login.aspx");
            // A signed-in member who is not an admin stays on admin_login.aspx after posting the
            // password. Opening an admin page directly sends the member back there too.
            member.Submit(new() { ["Password"] = "pw" }, "LoginButton");
            Assert.EndsWith("/admin_login.aspx", member.Url.AbsolutePath);
            member.Get("admin/config.aspx");
            Assert.EndsWith("/admin_login.aspx", member.Url.AbsolutePath);

            // A guest without a member sign-in is sent from admin_login.aspx to the member login
            // first, so admin login always follows member login.
            var guest = new Browser();
            guest.Get("admin_login.aspx");
            Assert.EndsWith("/login.aspx", guest.Url.AbsolutePath);
        }
    }
}
