/*
 * Shows the site notice. The page's markup is rendered into a string, the {config:notice}
 * placeholder is replaced with the notice text from the stored configuration, and the result is
 * written out. Page_Load does nothing, so all the work happens during Render.
 */
using System;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using NormeVo.Globals;
using NormeVo.Models;
using NormeVo.OleDbDAL;

namespace NormeVo.Web
{
    public class notice : System.Web.UI.Page
    {
        #region 模板摸出来

        protected override void Render(System.Web.UI.HtmlTextWriter writer)
        {
            System.IO.StringWriter oStringWriter = new System.IO.StringWriter();
            System.Web.UI.HtmlTextWriter oHtmlTextWriter = new System.Web.UI.HtmlTextWriter(oStringWriter);
            base.Render(oHtmlTextWriter);
            oHtmlTextWriter.Close();
            oStringWriter.Close();

            string pageContent = oStringWriter.ToString();


            // The configuration is loaded again on every render; this page keeps no copy between
            // requests.
            NormeVo.Models.ConfigModel ConfigModel = NormeVo.OleDbDAL.ConfigDAL.Load();
            pageContent = pageContent.Replace("{config:notice}", ConfigModel.notice);



            writer.Write(pageContent);
        }
        #endregion

        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
