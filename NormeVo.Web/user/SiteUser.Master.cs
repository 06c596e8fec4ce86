/*
 * Master page for the user area that sends visitors with no user login to the login page before
 * any content page runs.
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
    public partial class SiteUser : NormeVo.Globals.BaseMasterPage
    {
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);

            
            UserModel cookies = UserCookiesInfo.Load();
            // A cookie record with id 0 is treated as not logged in.
            if (cookies.id == 0)
            {
                Response.Redirect("../login.aspx");
                Response.End();
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
