/*
 * Code-behind for a page whose Page_Load does nothing.
 */
using System;
using NormeVo.Globals;
using NormeVo.OleDbDAL;
using System.Web.UI;

namespace NormeVo.Web.ChongZhi.mobile_card
{
    public class _default : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            
        }

    }
}
