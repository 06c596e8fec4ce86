/*
 * Sends the visitor to the v6 passport site's Sina Weibo binding page for this site. The config
 * record's passport_id is appended as fxid to the v6passport_url app setting.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using NormeVo.Models;
using NormeVo.Globals;
using NormeVo.OleDbDAL;

using System.Security.Cryptography;



namespace NormeVo.Web
{
    public partial class login_sina : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            /*
             * 拿到网站绑定的ID，到v6查询是否已经绑定了相应的新浪微博信息
             */

            //读取本地ID
            ConfigModel m = ConfigDAL.Load();
            // A missing v6passport_url setting leaves the URL starting at the path alone.
            string url = ConfigurationManager.AppSettings["v6passport_url"] + "/bind_sina_weibo_iframe/go_sina.aspx?fxid=" + m.passport_id;

            // Redirect ends the response, so nothing else on the page renders.
            Response.Redirect(url);
        }
    }
}
