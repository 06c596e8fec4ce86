<%@ Page Language="C#" %>
<%-- Partner stand-in for Taobao's login container: checks the site's sign, asks for a nick and
     returns to the site's taobao/open_back page with taobao_user_nick, signed as the site signs its request. --%>
<script runat="server">
    string error = "";
    void Page_Load(object sender, EventArgs e)
    {
        var q = Request.QueryString;
        string secret = Partners.Setting("TopAppSecret");
        string expected = Partners.Md5(secret + "app_key" + q["app_key"] + "sign_method" + q["sign_method"] + "timestamp" + q["timestamp"] + secret, true);
        if (q["app_key"] != Partners.Setting("TopAppKey") || q["sign"] != expected)
        {
            Response.StatusCode = 403;
            error = "invalid sign";
        }
        else if (!string.IsNullOrEmpty(Request.Form["nick"]))
            Response.Redirect(Partners.Setting("SiteUrl") + "/taobao/open_back/default.aspx?taobao_user_nick=" + Server.UrlEncode(Request.Form["nick"])
                + "&sign=" + Partners.Md5(secret + "taobao_user_nick" + Request.Form["nick"] + secret, true));
    }
</script>
<html><head><meta charset="utf-8" /><title>淘宝登录</title></head>
<body>
<% if (error.Length > 0) { %><p id="error"><%= error %></p><% } else { %>
<form method="post" action="<%= Server.HtmlEncode(Request.RawUrl) %>">淘宝昵称 <input type="text" name="nick" /> <input type="submit" value="登录" /></form>
<% } %>
</body></html>
