/*
 * Forwards every request reaching this callback folder to default.aspx in the same folder with a
 * permanent 301, carrying the whole query string across unchanged.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using NormeVo.Globals;
using NormeVo.Models;
using NormeVo.OleDbDAL;

namespace NormeVo.Web.OAuthCallBack
{
    public class index : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
            // The query string is taken as one piece so every parameter reaches default.aspx as it
            // came; with no query the Location ends in a bare '?'.
            string qURL = Request.QueryString.ToString();
            Response.Status = "301 Moved Permanently";
            Response.AddHeader("Location", "default.aspx?" + qURL);
        }
    }
}
