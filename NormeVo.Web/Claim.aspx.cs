/*
 * Renders a report's claim page and fills its placeholders with order and payment details before
 * writing it out. Render and btn1_Click both load the report named by the id query value through
 * ReportDAL, and both load the current user through UserCookiesInfo. A claim is saved through
 * ClaimDAL only when the typed trade number matches the stored one. Users with a bound Sina Weibo
 * account then get a share message posted.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.IO;
using NormeVo.Globals;
using NormeVo.Web.cn.fendevio.passport;
using NormeVo.Models;
using NormeVo.OleDbDAL;

namespace NormeVo.Web
{
    public partial class claim : System.Web.UI.Page
    {
        protected override void Render(HtmlTextWriter writer)
        {
            // Rendering into this buffer lets the markup be edited as a string before it reaches
            // the real writer.
            StringWriter sw = new StringWriter();
            HtmlTextWriter htw = new HtmlTextWriter(sw);

            base.Render(htw);

            htw.Close();
            sw.Close();

            string html = sw.ToString();

            int cid = 0;
            // A missing or non-numeric id leaves cid at 0.
            int.TryParse(Request.QueryString["id"], out cid);
            ReportModel model = ReportDAL.GetDetails(cid);
            UserModel umodel = UserCookiesInfo.Load();
            UserModel user_model = UserDAL.GetDetails(umodel.id);
            if (model.id > 0)
            {
                // Keeps the first two digits and the last digit around eleven asterisks, whatever
                // the length: 1234567890123 becomes 12***********3.
                string taobao_tid = model.trade_id.ToString().Substring(0, 2) + "***********" + model.trade_id.ToString().Substring(model.trade_id.ToString().Length - 1, 1);


                html = html.Replace("{item:item_title}", Server.HtmlEncode(model.item_title))
                    .Replace("{item:item_num}", model.item_num.ToString())
                    .Replace("{item:trade_id_hidden}", taobao_tid)
                    .Replace("{item:pay_price}", model.pay_price.ToString())
                    .Replace("{item:fact_commission_rate}", model.fact_commission_rate.ToString())
                    .Replace("{item:fact_commission}", model.fact_commission.ToString())
                    .Replace("{item:status_text}", StringFormat.ReportStatus(model.status));
                if (user_model.id > 0)
                {
                    html = html.Replace("{user:alipay}", user_model.alipay);
                    html = html.Replace("{user:alipay_name}", user_model.alipay_name);
                }
                else
                {
                    // Empty replacements keep raw tokens out of the page when the cookie user has
                    // no stored record.
                    html = html.Replace("{user:alipay}", "");
                    html = html.Replace("{user:alipay_name}", "");

                }


                //待认领状态时出现此合同
                if (model.status == 0)
                {

                    // The lazy match pairs each opening marker with the nearest closing one.
                    // Keeping group 1 drops only the markers while the report awaits a claim, and
                    // the else branch removes the block together with its content.
                    html = System.Text.RegularExpressions.Regex.Replace(html, "{template:status_0}([\\s\\S\\r\\n\\.]*?){/template:status_0}", "$1");
                }
                else
                {
                    html = System.Text.RegularExpressions.Regex.Replace(html, "{template:status_0}([\\s\\S\\r\\n\\.]*?){/template:status_0}", "");
                }

            }
            writer.Write(html);
        }

        protected void Page_Load(object sender, EventArgs e)
        {
        }

        protected void btn1_Click(object sender, EventArgs e)
        {

            if (IsValid)
            {
                int cid = 0;
                int.TryParse(Request.QueryString["id"], out cid);
                ReportModel model = ReportDAL.GetDetails(cid);
                UserModel umodel = UserCookiesInfo.Load();
                // The typed number must match the stored one as text, so long.Parse below only
                // ever sees a valid long's string form.
                if (txt_trade_id.Text.Trim() == model.trade_id.ToString())
                {
                    ReportModel item = ReportDAL.GetDetails(cid);


                    ClaimModel cmodel = new ClaimModel();
                    cmodel.id = cid;
                    cmodel.trade_id = long.Parse(txt_trade_id.Text.Trim());
                    cmodel.outer_code = umodel.id.ToString();
                    cmodel.alipay = txt_alipay.Text.Trim();
                    cmodel.alipay_name = txt_alipay_name.Text.Trim();
                    cmodel.ip = Request.UserHostAddress;
                    // A positive count from ClaimDAL.update means success; otherwise the message
                    // links back to this report so the user can retry.
                    int result = ClaimDAL.update(cmodel);
                    if (result > 0)
                    {
                        ConfigModel config = ConfigDAL.Load();
                        msg.Text = "认领成功，等待支付";

                        if (umodel.id > 0 && umodel.bind_sina.Length > 0)//分享已绑定到新浪微博的帐户
                        {
                            UserModel user_model = UserDAL.GetDetails(umodel.id);
                            SinaWeibo weibo = new SinaWeibo();
                            msg1.Text = "太开心了！！刚刚通过星河返现网http://cashback.example购买了" + item.item_title + "节省了" + item.fact_commission.ToString() + "元";
                            // The signature is the md5 of passport id, key, Weibo binding and
                            // trimmed message concatenated in that order. These match the values
                            // passed to UpdateStatus, so they must change together.
                            string pass_sign = V6.md5(config.passport_id + config.passport_key + user_model.bind_sina + msg1.Text.Trim());
                            string outString = weibo.UpdateStatus(config.passport_id, config.passport_key, user_model.bind_sina, msg1.Text.Trim(), pass_sign);
                            msg2.Text = outString;
                        }
                    }
                    else
                    {
                        msg.Text = "认领失败，请<a href=\"claim.aspx?id=" + cid + "\">刷新</a>后请重试";
                    }

                }
                else
                {

                    msg.Text = "订单号核对错误，请登录淘宝网仔细核对";

                }
            }


        }




    }
}
