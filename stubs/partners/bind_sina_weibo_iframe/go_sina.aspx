<%@ Page Language="C#" %>
<%-- Partner stand-in for the Sina passport: for the registered passport id, asks for a Weibo id and
     name and returns to the site's passport_callback with sina_id, sina_name and sign. --%>
<script runat="server">
    void Page_Load(object sender, EventArgs e)
    {
        if (Request.QueryString["fxid"] != Partners.Setting("PassportId"))
        {
            Response.StatusCode = 403;
            Response.Write("unknown passport id");
            Response.End();
        }
        string id = Request.Form["sina_id"];
        if (!string.IsNullOrEmpty(id))
            Response.Redirect(Partners.Setting("SiteUrl") + "/passport_callback/default.aspx?sina_id=" + Server.UrlEncode(id)
                + "&sina_name=" + Server.UrlEncode(Request.Form["sina_name"])
                + "&sign=" + Partners.Md5(Partners.Setting("PassportId") + Partners.Setting("PassportKey") + id, false));
    }
</script>
<html><head><meta charset="utf-8" /><title>微博登录</title></head>
<body>
<form method="post" action="<%= Server.HtmlEncode(Request.RawUrl) %>">微博ID <input type="text" name="sina_id" /> 昵称 <input type="text" name="sina_name" /> <input type="submit" value="授权" /></form>
</body></html>
