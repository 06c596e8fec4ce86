/*
 * Lets a signed-in user request a withdrawal. Render fills {user:money_left} with the balance for
 * the cookie's user. Button1_Click checks the requested amount against a freshly read balance and
 * records the request through GetMoneyDAL.Insert.
 */
using NormeVo.Globals;
using NormeVo.Models;
using NormeVo.OleDbDAL.user;
using System;

namespace NormeVo.Web.user
{
    public partial class getmoney_request : System.Web.UI.Page
    {
        protected override void Render(System.Web.UI.HtmlTextWriter writer)
        {
            System.IO.StringWriter sw = new System.IO.StringWriter();
            System.Web.UI.HtmlTextWriter htw = new System.Web.UI.HtmlTextWriter(sw);
            base.Render(htw);
            htw.Close();
            sw.Close();

            string page = sw.ToString();
            UserModel userdata = UserCookiesInfo.Load();
            // The balance is fetched at render time for the user that UserCookiesInfo.Load
            // returns.
            decimal money_left = GetMoneyDAL.MoneyLeft(userdata.id);

            page = page.Replace("{user:money_left}", money_left.ToString());
            writer.Write(page);
        }

        protected void Page_Load(object sender, EventArgs e)
        {

        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            if (IsValid)
            {
                UserModel userdata = UserCookiesInfo.Load();
                // The balance is read again at click time instead of being taken from the shown
                // page. An unparsable amount leaves money at 0 and so is refused as well. For
                // example, with 50 left, 60 and 0 are refused and 50 is accepted.
                decimal money_left = GetMoneyDAL.MoneyLeft(userdata.id);
                decimal money = 0;
                decimal.TryParse(txt_money.Text, out money);

                if (money <= 0 || money > money_left)
                {
                    msg.Text = "超额提现";
                    return;
                }

                int check = GetMoneyDAL.Insert(userdata.id, money);
                if (check > 0)
                {
                    msg.Text = "恭喜，提现申请成功，请等待支付";
                }
                else
                {
                    msg.Text = "提现失败，请重试";
                }
            }
        }
    }
}
