/*
 * Admin page for the Taobaoke and payout settings in the config record. The first request copies
 * each config field into its text box. Submit reads the boxes back trimmed into a new ConfigModel,
 * saves it through ConfigDAL.UpdateTaobaoke and reports the row count as success or failure.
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
    public partial class taobaoke_set : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Skipped on postback so the user's edits aren't overwritten before Button1_Click
            // reads them.
            if (!IsPostBack)
            {
                ConfigModel m = ConfigDAL.Load();

                txt_alimama_pid.Text = m.alimama_pid;
                txt_taobaoke_app_url.Text = m.taobaoke_app_url;
                txt_taobaoke_app_key.Text = m.taobaoke_app_key;
                txt_taobaoke_app_secret.Text = m.taobaoke_app_secret;
                txt_taobaoke_nick_name.Text = m.taobaoke_nick_name;
                txt_bad_words.Text = m.bad_words;
                // Shown with decimal's default formatting, which decimal.Parse reads back on
                // submit.
                txt_pay_pcnt.Text = m.pay_pcnt.ToString();
            }

        }
        protected void Button1_Click(object sender, EventArgs e)
        {
            // IsValid reflects the page's validators, which run on postback before this handler.
            if (this.IsValid)
            {
                ConfigModel m = new ConfigModel();
                m.alimama_pid = txt_alimama_pid.Text.Trim();
                m.taobaoke_app_url = txt_taobaoke_app_url.Text.Trim();
                m.taobaoke_app_key = txt_taobaoke_app_key.Text.Trim();
                m.taobaoke_app_secret = txt_taobaoke_app_secret.Text.Trim();
                m.taobaoke_nick_name = txt_taobaoke_nick_name.Text.Trim();
                m.bad_words = txt_bad_words.Text.Trim();
                // Text such as "0.5" becomes 0.5m; non-numeric text such as "abc" makes
                // decimal.Parse throw, so nothing is saved.
                m.pay_pcnt = decimal.Parse(txt_pay_pcnt.Text.Trim());




                // A row count above zero is reported as success, anything else as failure.
                int num = ConfigDAL.UpdateTaobaoke(m);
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
