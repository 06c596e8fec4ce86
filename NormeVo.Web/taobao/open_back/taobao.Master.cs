/*
 * Master page for the pages under taobao/open_back that supplies the title, head and main content
 * placeholders; it derives from BaseMasterPage and adds no logic of its own.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using NormeVo.Globals;

namespace NormeVo.Web.taobao.open_back
{
    public class taobao : BaseMasterPage
    {
        protected System.Web.UI.WebControls.ContentPlaceHolder TitleContent;
        protected System.Web.UI.WebControls.ContentPlaceHolder HeadContent;
        protected System.Web.UI.WebControls.ContentPlaceHolder MainContent;

        protected override void OnInit(EventArgs e)
        {
            // Calling the base first keeps whatever BaseMasterPage does during initialisation.
            base.OnInit(e);
        }
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
