/*
 * Edits site settings: keywords, description, top ad, task monitor interval, 3DES key, and
 * passport id and key. Page_Load fills the boxes from ConfigDAL.Load only on the first request, so
 * typed values survive the postback. Button1_Click copies the trimmed box values into a new
 * ConfigModel and saves it through ConfigDAL.UpdateSeo.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using NormeVo.Models;
using NormeVo.OleDbDAL;

namespace NormeVo.Web.admin
{
    public partial class seo : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                ConfigModel data = ConfigDAL.Load();
                txt_keywords.Text = data.keywords;
                txt_description.Text = data.description;
                txt_top_ad.Text = data.top_ad;
                txt_task_monitor_seconds.Text = data.task_monitor_seconds.ToString();
                txt_des3_key.Text = data.des3_key;
                TextBox_passport_id.Text = data.passport_id;
                TextBox_passport_key.Text = data.passport_key;
            }
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            if (IsValid)
            {
                int task_monitor_seconds = 7200;
                int.TryParse(txt_task_monitor_seconds.Text.Trim(), out task_monitor_seconds);

                // The model starts empty, so only the fields set below carry values into
                // UpdateSeo.
                ConfigModel model = new ConfigModel();

                model.keywords = txt_keywords.Text.Trim();
                model.description = txt_description.Text.Trim();
                model.top_ad = txt_top_ad.Text.Trim();
                model.task_monitor_seconds = task_monitor_seconds;
                model.des3_key = txt_des3_key.Text.Trim();

                model.passport_id = TextBox_passport_id.Text.Trim();
                model.passport_key = TextBox_passport_key.Text.Trim();


                int updatecount = ConfigDAL.UpdateSeo(model);
                // A count above 0 from UpdateSeo is taken as success, and anything else shows the
                // retry message.
                if (updatecount > 0)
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
