/*
 * Sends visitors without a valid admin token to the admin login page, passing the current URL as
 * ReturnUrl. Otherwise it picks the ReturnUrl the markup uses, defaulting to main.aspx.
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
    public partial class _default : NormeVo.Globals.BasePage
    {
        protected string ReturnUrl = "";
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);

            UserModel cookies = AdminCookiesInfo.Load();

            if (cookies.id == 0)
            {
                // Response.Redirect ends the request, so the lines below run only for a signed-in
                // admin.
                Response.Redirect("../admin_login.aspx?ReturnUrl=" + Server.UrlEncode(Request.RawUrl));
            }


            this.ReturnUrl = Request.QueryString["ReturnUrl"];
            if (String.IsNullOrEmpty(this.ReturnUrl))
            {
                this.ReturnUrl = "main.aspx";

                
            }
            else
            {
                // A ReturnUrl containing "/default.aspx", or equal to "/admin/", is replaced too,
                // so this page is never sent back to itself.
                if (this.ReturnUrl.IndexOf("/default.aspx") != -1 || this.ReturnUrl == "/admin/")
                {
                    this.ReturnUrl = "main.aspx";
                }
            }
            

        }
        protected void Page_Load(object sender, EventArgs e)
        {
        }
}
}
