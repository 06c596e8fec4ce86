/*
 * Master page built on BaseMasterPage with an empty Page_Load; its content placeholders are the
 * title, head and main regions.
 */
using NormeVo.Globals;
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace NormeVo.Web
{
    public partial class Site : BaseMasterPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            

        }

    }
}
