<%@ Page Language="C#" %>
<%-- Partner stand-in for QQ's OAuth authorize page: "授权" returns to the callback with a verifier. --%>
<script runat="server">
    void Page_Load(object sender, EventArgs e)
    {
        if (Request.HttpMethod == "POST")
            Response.Redirect(Request.QueryString["oauth_callback"] + "?oauth_token=" + Server.UrlEncode(Request.QueryString["oauth_token"]) + "&oauth_vericode=" + Guid.NewGuid().ToString("N").Substring(0, 8));
    }
</script>
<html><head><meta charset="utf-8" /><title>QQ授权</title></head>
<body><form method="post" action="<%= Server.HtmlEncode(Request.RawUrl) %>"><input type="submit" value="授权" /></form></body></html>
