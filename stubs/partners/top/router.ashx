<%@ WebHandler Language="C#" Class="X" %>
public class X : System.Web.IHttpHandler { public bool IsReusable { get { return true; } } public void ProcessRequest(System.Web.HttpContext c) { c.Response.Write("hi"); } }
