/*
 * Master page for the admin area that turns away requests with no admin login before any content
 * page runs. OnInit loads the admin cookie record and, when it carries no id, redirects to the
 * admin login page with the current URL, so login can return there.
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


namespace NormeVo.Web.admin
{
    public partial class SiteAdmin : NormeVo.Globals.BaseMasterPage
    {
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);


            UserModel cookies = AdminCookiesInfo.Load();

            // An id of 0 is treated as no admin login.
            if (cookies.id == 0)
            {
                // Response.Redirect with its default endResponse stops the request here, so the
                // child page never loads.
                Response.Redirect("../admin_login.aspx?ReturnUrl=" + Server.UrlEncode(Request.RawUrl));
            }

        }

        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
