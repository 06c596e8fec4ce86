/*
 * Code-behind for the task page; Page_Load does nothing, and form1 is its only control.
 */
using System;
using NormeVo.Globals;
using NormeVo.Models;
using NormeVo.OleDbDAL;
using System.Web.UI.HtmlControls;

namespace NormeVo.Web
{
    public partial class task : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
          
        }
    }
}
