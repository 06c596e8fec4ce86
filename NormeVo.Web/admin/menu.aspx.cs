/*
 * Admin menu page with no server logic; its markup renders unchanged.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using NormeVo.Globals;
using NormeVo.Models;
using NormeVo.OleDbDAL;


namespace NormeVo.Web.admin
{
    public partial class menu : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
