/*
 * Permanently redirects the user folder's index to default.aspx beside it, keeping the original
 * query string; an empty one leaves nothing after the question mark.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace NormeVo.Web.user
{
    public partial class index : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string data = Request.QueryString.ToString();
            Response.Status = "301 Moved Permanently";
            Response.AddHeader("Location", "default.aspx?" + data); 
        }
    }
}
