/*
 * Signs an administrator out during OnInit by expiring the NormeVoAdminToken cookie a minute in
 * the past and redirecting to the parent folder. The redirect ends the request, so Page_Load never
 * runs.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;


namespace NormeVo.Web.admin
{
    public partial class logout : System.Web.UI.Page
    {

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            Response.Cookies["NormeVoAdminToken"].Expires = DateTime.Now.AddMinutes(-1);
            Response.Redirect("../");
        }

        protected void Page_Load(object sender, EventArgs e)
        {

        }

        

    }
}
