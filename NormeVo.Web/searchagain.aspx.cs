/*
 * Refines a search by redirecting to search.aspx with the current q and the text box contents
 * joined by a plus, which decodes to a space: shoes and red become q=shoes+red.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using NormeVo.OleDbDAL;
using NormeVo.Models;
using NormeVo.Globals;

namespace NormeVo.Web
{
    public partial class searchagain : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            string url = string.Format("search.aspx?q={0}+{1}", Server.UrlEncode(Request.QueryString["q"]), Server.UrlEncode(TextBox1.Text));
            Response.Redirect(url);
        }

    }
}
