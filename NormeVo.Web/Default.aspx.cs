/*
 * When top_session is on the query string, it is kept in Session. If top_parameters passes
 * TopUtils.VerifyTopResponse with the configured app key and secret, visitor_nick is read from its
 * Base64 name=value list. A nick equal to the configured taobaoke_nick_name marks the session as
 * admin, and the response is then ended with a script that calls CallBackSuccess on the parent
 * window.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using NormeVo.Models;
using NormeVo.Globals;
using NormeVo.OleDbDAL;
using Taobao.Top.Api.Util;


namespace NormeVo.Web
{
    public partial class _default : NormeVo.Globals.BasePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string nick_name = "";//淘宝昵称
            if (!String.IsNullOrEmpty(Request.QueryString["top_session"]))
            {
                //将顶级入口页面的sessionkey存入当前session
                Session["SessionKey"] = Request.QueryString["top_session"];
                ConfigModel cfg = ConfigDAL.Load();
                //获取当前登录用户的昵称（参数须带有效的 top_sign）
                if (!String.IsNullOrEmpty(Request.QueryString["top_parameters"]) && TopUtils.VerifyTopResponse(Request.QueryString["top_parameters"], Request.QueryString["top_session"], Request.QueryString["top_sign"], cfg.taobaoke_app_key, cfg.taobaoke_app_secret))
                {
                    // The decoded text is an "a=b&c=d" list. Empty pieces are skipped and only the
                    // visitor_nick pair is kept, so "visitor_nick=x&ts=1" yields "x".
                    string top_parameters = Globals.V6.Base64Decode(Request.QueryString["top_parameters"]);
                    string[] top_parameter_array = top_parameters.Split('&');

                    foreach (string item in top_parameter_array)
                    {
                        if (!String.IsNullOrEmpty(item))
                        {
                            string[] name_value = item.Split('=');
                            if (name_value[0] == "visitor_nick")
                                nick_name = name_value[1];

                        }
                    }


                }

                //判断是不是管理员
                if (nick_name == cfg.taobaoke_nick_name)
                {
                    //是管理员
                    Session["is_admin"] = 1;

                }
                
                Response.Write("<script>window.parent.CallBackSuccess('a');</script>");
                // Response.End stops the page here, so nothing else renders for such a request. A
                // request without top_session falls through and renders normally.
                Response.End();
            }
        }
    }
}
