/*
 * Logs out both admins and users by expiring their token cookies, then sends the browser to the
 * login page.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace NormeVo.Web.user
{
    public partial class logout : System.Web.UI.Page
    {
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);

            // An Expires a minute in the past makes the browser drop the cookie; running in OnInit
            // means no page content renders.
            Response.Cookies["NormeVoAdminToken"].Expires = DateTime.Now.AddMinutes(-1);
            Response.Cookies["NormeVoUserToken"].Expires = DateTime.Now.AddMinutes(-1);
            Response.Redirect("../login.aspx");
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            
        }
    }
}
