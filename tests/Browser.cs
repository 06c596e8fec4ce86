/*
 * Helpers for tests against the running site. Browser wraps one HttpClient whose cookie container
 * keeps a session across calls. Get and Submit both go through Send, which records the last
 * response, the final URL and the body. Submit parses its form out of that last Html, so a page
 * must be loaded before it. Member and Admin build signed-in browsers from these steps.
 * SiteFixture runs the installer once for the "site" collection, and Db reads the site's SQLite
 * file by running the sqlite3 command-line tool. Parallel tests are turned off for the assembly
 * because all tests share one site and one database.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace NormeVo.Tests
{
    /// <summary>A browser of the running site: cookies, redirects (outside hosts through the
    /// partner stand-in, as the site's proxy), and WebForms postbacks.</summary>
    public class Browser
    {
        /// <summary>
        /// Every relative path that tests pass is resolved against this base.
        /// </summary>
        public const string Site = "http://127.0.0.1:8080/";
        /// <summary>
        /// Cookies stay in this container for the browser's lifetime, which is how a sign-in
        /// carries over to later requests.
        /// </summary>
        public readonly CookieContainer Cookies = new CookieContainer();
        private readonly HttpClient client;

        public Browser(bool followRedirects = true)
        {
            // All requests go to the proxy at port 5656; the second WebProxy argument asks to skip
            // it for local addresses. With followRedirects false, 3xx replies come back as they
            // are.
            client = new HttpClient(new HttpClientHandler
            {
                CookieContainer = Cookies,
                AllowAutoRedirect = followRedirects,
                Proxy = new WebProxy("http://127.0.0.1:5656", true),
                UseProxy = true,
            });
        }

        public string Html { get; private set; }
        public Uri Url { get; private set; }
        public HttpResponseMessage Response { get; private set; }

        public string Get(string url)
        {
            // url is relative to Site, for example "admin/config.aspx".
            return Send(new HttpRequestMessage(HttpMethod.Get, new Uri(new Uri(Site), url)));
        }

        private string Send(HttpRequestMessage request)
        {
            // The call is synchronous; Response, Url and Html are replaced on every request.
            Response = client.Send(request);
            // After automatic redirects the request message is the last hop, so Url is where the
            // browser ended up, and tests use it to check redirects.
            Url = Response.RequestMessage.RequestUri;
            Html = Response.Content.ReadAsStringAsync().Result;
            return Html;
        }

        /// <summary>Posts the page's first form: its fields as the page holds them, the given ones
        /// (matched by the end of their name) set, and the named button pressed.</summary>
        public string Submit(Dictionary<string, string> values, string button = null)
        {
            // Only the first form with a double-quoted action is taken: group 1 is the action,
            // group 2 the inner markup. Without a form, no fields are sent and the post goes to
            // the current Url.
            Match form = Regex.Match(Html, "<form[^>]*?action=\"([^\"]*)\"[^>]*>([\\s\\S]*?)</form>");
            var fields = new List<KeyValuePair<string, string>>();
            // Textareas give their content in group 1, without a leading newline. Selects are
            // matched by tag only, so unless a value is given they send their own value attribute
            // or an empty string.
            foreach (Match input in Regex.Matches(form.Groups[2].Value, "<textarea\\b[^>]*>\n?([^<]*)</textarea>|<(input|select)\\b[^>]*>"))
            {
                string name = Attr(input.Value, "name"), type = Attr(input.Value, "type") ?? "text";
                // Buttons are left out so that only the pressed one is added below. Checkboxes are
                // left out too, because sending them would always mark them checked.
                if (name == null || type == "submit" || type == "image" || type == "checkbox") continue;
                // A key matches the full name or the part after a '$', so "txt_uid" finds
                // "ctl00$Main$txt_uid". The first matching key wins.
                string key = values.Keys.FirstOrDefault(k => name == k || name.EndsWith("$" + k));
                string value = input.Groups[1].Success ? input.Groups[1].Value : Attr(input.Value, "value") ?? "";
                // Page values are HTML-decoded because attributes hold encoded text such as &amp;;
                // given values are sent as they are.
                fields.Add(new(name, key != null ? values[key] : WebUtility.HtmlDecode(value)));
            }
            if (button != null)
            {
                // The button is matched by the end of its name, so prefixed WebForms names are
                // found. A missing button fails the test at once.
                Match b = Regex.Match(form.Groups[2].Value, "<input[^>]*name=\"([^\"]*" + Regex.Escape(button) + ")\"[^>]*>");
                Assert.True(b.Success, "no button " + button);
                fields.Add(new(b.Groups[1].Value, WebUtility.HtmlDecode(Attr(b.Value, "value") ?? "")));
                // Image buttons also send click coordinates, which WebForms needs in order to
                // raise their click.
                if (Attr(b.Value, "type") == "image") { fields.Add(new(b.Groups[1].Value + ".x", "1")); fields.Add(new(b.Groups[1].Value + ".y", "1")); }
            }
            // The action may be relative and may contain &amp;, so it is decoded and resolved
            // against the current Url.
            var request = new HttpRequestMessage(HttpMethod.Post, new Uri(Url, WebUtility.HtmlDecode(form.Groups[1].Value)));
            request.Content = new FormUrlEncodedContent(fields);
            return Send(request);
        }

        private static string Attr(string tag, string name)
        {
            // Only double-quoted attributes preceded by whitespace are found; other forms give
            // null.
            Match m = Regex.Match(tag, "\\s" + name + "=\"([^\"]*)\"");
            return m.Success ? m.Groups[1].Value : null;
        }

        /// <summary>A new member, registered and signed in through reg.aspx.</summary>
        public static Browser Member(string uid, string pwd = "pass1234")
        {
            var b = new Browser();
            b.Get("reg.aspx");
            // The email is built from the uid; the admin details test expects exactly that
            // address.
            b.Submit(new() { ["txt_uid"] = uid, ["txt_pwd"] = pwd, ["txt_confirm_pwd"] = pwd, ["txt_email"] = uid + "@example.com" }, "Button1");
            return b;
        }

        /// <summary>The administrator installed by the fixture, signed in on admin_login.aspx.</summary>
        public static Browser Admin()
        {
            var b = new Browser();
            b.Get("login.aspx");
            // The admin first signs in as an ordinary member. admin_login.aspx then asks only for
            // the password again.
            b.Submit(new() { ["UserName"] = SiteFixture.AdminUid, ["Password"] = SiteFixture.AdminPwd }, "LoginButton");
            b.Get("admin_login.aspx");
            b.Submit(new() { ["Password"] = SiteFixture.AdminPwd }, "LoginButton");
            return b;
        }

        /// <summary>
        /// The prefix is followed by the first 8 hex digits of a new GUID, for example
        /// "mem3f9a0c1d".
        /// </summary>
        public static string Unique(string prefix) { return prefix + Guid.NewGuid().ToString("N").Substring(0, 8); }
    }

    /// <summary>Installs the fresh site once (install/), as its owner does first.</summary>
    public class SiteFixture
    {
        public const string AdminUid = "admin", AdminPwd = "admin888";
        public string FirstInstall { get; }
        /// <summary>The install posted first with an empty admin name and password, and what it left behind.</summary>
        public string EmptyInstall { get; }
        public bool EmptyInstallLocked { get; }
        public string EmptyInstallAdmins { get; }
        /// <summary>The install form posted once more after the install, and the site name then.</summary>
        public string AgainInstall { get; }
        public string AgainInstallSiteName { get; }

        public SiteFixture()
        {
            var b = new Browser();
            b.Get("install/default.aspx");
            // On an already installed site the form is gone, so the constructor returns and every
            // property stays null or false.
            if (!b.Html.Contains("txt_uid")) return;
            var fields = new Dictionary<string, string>
            {
                ["txt_uid"] = "", ["txt_pwd"] = "", ["txt_site_name"] = "星河返现",
                ["txt_home_title"] = "返现首页", ["txt_domain"] = "cashback.example", ["txt_url"] = "http://127.0.0.1:8080",
            };
            // The first post leaves the name and password empty. The checks that follow record
            // whether it still wrote the lock file or an admin row.
            EmptyInstall = b.Submit(fields, "Button1");
            EmptyInstallLocked = System.IO.File.Exists(Db.SiteFile("install/install_lock.txt"));
            EmptyInstallAdmins = Db.Scalar("SELECT COUNT(*) FROM fx_user WHERE is_admin=1");
            fields["txt_uid"] = AdminUid;
            fields["txt_pwd"] = AdminPwd;
            // The same browser posts again from the page the failed attempt rendered, this time
            // with the real credentials.
            FirstInstall = b.Submit(fields, "Button1");
            fields["txt_site_name"] = "重新安装";
            // A third post after a successful install; the site name read back shows whether it
            // overwrote the saved configuration.
            AgainInstall = b.Submit(fields, "Button1");
            AgainInstallSiteName = Db.Scalar("SELECT site_name FROM fx_config");
        }
    }

    /// <summary>
    /// xUnit creates one SiteFixture and shares it with every class marked [Collection("site")].
    /// </summary>
    [CollectionDefinition("site")]
    public class SiteCollection : ICollectionFixture<SiteFixture> { }
}

namespace NormeVo.Tests
{
    /// <summary>Reads the site's database file (for values no page shows) with the sqlite3 tool.</summary>
    public static class Db
    {
        public static string SiteFile(string path)
        {
            // Goes four directories up from the test output folder and into the web project.
            return System.IO.Path.Combine(AppContext.BaseDirectory, "../../../../NormeVo.Web", path);
        }

        public static string Scalar(string sql)
        {
            // The SQL is passed as a single argument. Several result rows come back on separate
            // lines, and no rows give an empty string.
            var psi = new System.Diagnostics.ProcessStartInfo("sqlite3", new[] { SiteFile("App_Data/normevo.db"), sql })
            { RedirectStandardOutput = true };
            using var p = System.Diagnostics.Process.Start(psi);
            // Standard output is read to the end before waiting, so a full pipe can't block the
            // child process.
            string output = p.StandardOutput.ReadToEnd().Trim();
            p.WaitForExit();
            return output;
        }
    }
}
