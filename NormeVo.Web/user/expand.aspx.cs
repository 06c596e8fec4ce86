/*
 * Shows the logged-in user's referral link, built from the site root and the user's id.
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

namespace NormeVo.Web.user
{
    public partial class expand : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            UserModel um = UserCookiesInfo.Load();
            // Removing PathAndQuery leaves scheme, host and port; for example, a request for
            // /user/expand.aspx by user 5 yields that root plus "/?introducer=5".
            string u_url = String.Format("{0}/?introducer={1}", Request.Url.ToString().Replace(Request.Url.PathAndQuery, ""), um.id);
            this.txt_url.Value = u_url;
        }
    }
}
