/*
 * Page code-behind that hands the alimama_pid app setting to its markup; Page_Load does nothing.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace NormeVo.Web.ChongZhi.frame
{
    public partial class _default : System.Web.UI.Page
    {
        /// <summary>
        /// Read from appSettings for each page instance; it is null when the key is absent.
        /// </summary>
        protected string alimama_pid = ConfigurationManager.AppSettings["alimama_pid"];
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
