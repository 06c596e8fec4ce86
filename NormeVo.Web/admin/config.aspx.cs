/*
 * Admin settings page. The first load copies seven site settings from ConfigDAL into text boxes. A
 * valid submit sends the trimmed values back through ConfigDAL.UpdateConfig and reports success
 * when it returns a positive count.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Security.Cryptography;

using NormeVo.Models;
using NormeVo.Globals;
using NormeVo.OleDbDAL;

namespace NormeVo.Web.admin
{
    public partial class config : System.Web.UI.Page
    {


        protected void Page_Load(object sender, EventArgs e)
        {
            // Filling only on the first request keeps the values the administrator typed, since a
            // postback would otherwise reset the boxes before Button1_Click reads them.
            if (!IsPostBack)
            {
                ConfigModel model = ConfigDAL.Load();
                txt_site_name.Text = model.site_name;
                txt_stat_code.Text = model.stat_code;
                txt_home_title.Text = model.home_title;
                
                txt_icp.Text = model.icp;
                txt_domain.Text = model.domain;
                txt_url.Text = model.url;
                txt_copyright.Text = model.copyright;

            }
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            if (IsValid)
            {
                // The model is built fresh, so only these seven fields carry form values; every
                // other ConfigModel field keeps its default when passed to UpdateConfig.
                ConfigModel model = new ConfigModel();
                model.site_name = txt_site_name.Text.Trim();
                model.stat_code = txt_stat_code.Text.Trim();
                model.home_title = txt_home_title.Text.Trim();
                model.icp = txt_icp.Text.Trim();
                model.domain = txt_domain.Text.Trim();
                model.url = txt_url.Text.Trim();
                model.copyright = txt_copyright.Text.Trim();
                
                int result = ConfigDAL.UpdateConfig(model);
                if (result  > 0)
                {
                    msg.Text = "恭喜，修改成功";
                }
                else
                {
                    msg.Text = "修改失败，请重试";
                }
            }
        }

       
    }
}
