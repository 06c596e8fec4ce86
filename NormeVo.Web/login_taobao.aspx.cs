/*
 * Starts a Taobao container login by redirecting to its identify URL with a signed query. The sign
 * is the uppercase MD5 hex of the secret, then the name/value pairs, then the secret again, so the
 * key, method and local timestamp must match the values sent.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using NormeVo.Models;
using NormeVo.Globals;
using NormeVo.OleDbDAL;


namespace NormeVo.Web
{
    public partial class login_taobao : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string timestamp = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            string sign_method = "md5";
            ConfigModel cfg = ConfigDAL.Load();
            string url = "http://container.api.taobao.com/container/identify/?timestamp={0}&app_key={1}&sign_method={2}&sign={3}";

            string baseString = "{0}app_key{1}sign_method{2}timestamp{3}";
            // The pairs are in name order: app_key, sign_method, timestamp. With key k and secret
            // s, the string is "sapp_keyksign_methodmd5timestamp" plus the time, and s is appended
            // below.
            baseString = string.Format(baseString, cfg.taobaoke_app_secret, cfg.taobaoke_app_key, sign_method, timestamp);
            string sign = FormsAuthentication.HashPasswordForStoringInConfigFile(baseString + cfg.taobaoke_app_secret, sign_method);

            // Only the timestamp is URL-encoded, because it holds a space and colons; its raw form
            // was signed.
            url = string.Format(url, Server.UrlEncode(timestamp), cfg.taobaoke_app_key, sign_method, sign);


            Response.Redirect(url);
        }
    }
}
