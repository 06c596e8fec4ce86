/*
 * Drives the site's public pages through a Browser and checks the home search form, the
 * index-to-default redirect, the container callback, the notice, about and task pages. The "site"
 * collection keeps these tests from running in parallel with others sharing it.
 */
using System;
using System.Net;
using Xunit;

namespace NormeVo.Tests
{
    [Collection("site")]
    public class PublicTests
    {
        [Fact]
        public void Home_ShowsSearchBox_IndexRedirectsWithQuery_AndAnswersContainerCallback()
        {
            // Redirects are not followed, so the 301 and its Location header can be checked
            // directly.
            var b = new Browser(followRedirects: false);
            b.Get("/");
            Assert.Equal(HttpStatusCode.OK, b.Response.StatusCode);
            Assert.Contains("action=\"search.aspx\"", b.Html);

            b.Get("index.aspx?x=1");
            Assert.Equal(HttpStatusCode.MovedPermanently, b.Response.StatusCode);
            // The query string is carried over unchanged to default.aspx.
            Assert.Equal("default.aspx?x=1", b.Response.Headers.Location.OriginalString);

            // The parameters are UTF-8 then Base64 encoded, and URI-escaped on the next line
            // because Base64 can contain '+', '/' and '='.
            string parameters = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes("visitor_nick=normevo_tk&x=1"));
            b.Get("default.aspx?top_session=s1&top_parameters=" + Uri.EscapeDataString(parameters));
            Assert.Equal("<script>window.parent.CallBackSuccess('a');</script>", b.Html);
        }

        [Fact]
        public void NoticeShowsConfiguredNotice_AndAboutOpens()
        {
            var b = new Browser();
            Assert.Contains("欢迎光临，购物返现请先注册。", b.Get("notice.aspx"));
            b.Get("about_fxb.aspx");
            Assert.Equal(HttpStatusCode.OK, b.Response.StatusCode);
        }

        [Fact]
        public void TaskPageAnswers()
        {
            var b = new Browser();
            Assert.Contains("task ok", b.Get("task.aspx"));
        }
    }
}
