<%@ WebHandler Language="C#" Class="QQRequestToken" %>
// Partner stand-in for QQ's OAuth request-token endpoint: a fresh token/secret pair for the
// registered consumer key.
using System;
using System.Web;

public class QQRequestToken : IHttpHandler
{
    public bool IsReusable { get { return true; } }

    public void ProcessRequest(HttpContext context)
    {
        if (context.Request.QueryString["oauth_consumer_key"] != Partners.Setting("QqAppKey") || string.IsNullOrEmpty(context.Request.QueryString["oauth_signature"]))
        {
            context.Response.StatusCode = 401;
            return;
        }
        context.Response.Write("oauth_token=" + Guid.NewGuid().ToString("N") + "&oauth_token_secret=" + Guid.NewGuid().ToString("N"));
    }
}
