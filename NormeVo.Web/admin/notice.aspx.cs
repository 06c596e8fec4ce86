/*
 * Admin page for editing the site notice held in the config record. The first load fills the
 * editor from ConfigDAL.Load. On submit, a fresh ConfigModel holding only the notice goes to
 * ConfigDAL.UpdateNotice, and the page shows a success or failure message.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using NormeVo.Models;
using NormeVo.Globals;
using NormeVo.OleDbDAL;

namespace NormeVo.Web.admin
{
    public partial class notice : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Only on the first request, so a postback keeps the edited text instead of reloading
            // it.
            if (!IsPostBack)
            {
                ConfigModel m = ConfigDAL.Load();
                this.txt_notice.Value = m.notice;
                
            }

        }
        protected void Button1_Click(object sender, EventArgs e)
        {
            if (this.IsValid)
            {
                ConfigModel m = new ConfigModel();
                m.notice = txt_notice.Value.Trim();


                // A positive row count shows success; zero or less falls to the failure message.
                int num = ConfigDAL.UpdateNotice(m);
                if (num > 0)
                {
                    this.msg.Text = "恭喜，修改成功";
                }
                else
                {
                    this.msg.Text = "修改失败，请重试";
                }

            }
        }
    }
}
