/*
 * Code-behind for a page whose Page_Load does nothing.
 */
using System;

namespace NormeVo.Web.user
{
    public class _default : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
